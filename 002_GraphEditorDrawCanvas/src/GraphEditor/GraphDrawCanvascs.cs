using System.Windows.Media;

namespace GraphEditor
{
    /// <summary>
    /// The editor's canvas: a drawing canvas with undo and redo, and a background so that a click
    /// on the empty canvas reaches it.
    /// </summary>
    public class GraphDrawCanvascs : DrawCanvas.DrawingCanvas
    {
        public GraphDrawCanvascs()
        {
            EnableUndoRedo = true;
            Background = Brushes.White;
        }
    }
}
