/*
 * Creates a heart shape on mouse down, spanning the press point to one unit right and below it,
 * and captures the mouse; ToolRectangleBase handles the drag and the release.
 */
using System.Windows.Input;
using System.Windows;

namespace GraphEditor.DrawCanvas
{
    public class ToolHeart:ToolRectangleBase
    {
        public ToolHeart()
        {
            this.ToolCursor = Cursors.Cross;
        }
        public override void OnMouseDown(DrawingCanvas drawingCanvas, MouseButtonEventArgs e)
        {
            Point downPoint = e.GetPosition(drawingCanvas);
            ToolObject.AddNewObject(drawingCanvas,new GraphicsHeart(downPoint.X,downPoint.Y,downPoint.X+1,downPoint.Y+1,drawingCanvas.ActualWidth,
                                                                drawingCanvas.ActualHeight,drawingCanvas.LineWidth,drawingCanvas.ObjectColor,drawingCanvas.ActualScale));
        }
    }
}
