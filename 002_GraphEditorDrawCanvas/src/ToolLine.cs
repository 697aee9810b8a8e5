/*
 * Declares an eight-way direction enum and the straight-line tool. Mouse down adds a GraphicsLine
 * from the press point to one unit right and down of it and captures the mouse. Each move with the
 * left button held and capture active drags handle 2 of the last object to the cursor.
 */
using System.Windows;
using System.Windows.Input;

namespace GraphEditor.DrawCanvas
{
    /// <summary>
    /// Eight directions listed clockwise from UP; MAX takes the value 8, the count of directions.
    /// </summary>
    public enum LineDirection
    {
        UP,
        RIGHTUP,
        RIGHT,
        RIGHTDOWN,
        DOWN,
        LEFTDOWN,
        LEFT,
        LEFTUP,
        MAX
    }
    public class ToolLine  : ToolObject
    {
        public ToolLine()
        {
            this.ToolCursor = Cursors.Cross;
        }
        public override void OnMouseDown(DrawingCanvas drawingCanvas, MouseButtonEventArgs e)
        {
            Point downPoint = e.GetPosition(drawingCanvas);
            ToolObject.AddNewObject(drawingCanvas,new GraphicsLine(downPoint,new Point(downPoint.X+1,downPoint.Y+1),drawingCanvas.ActualWidth,
                                                                drawingCanvas.ActualHeight,drawingCanvas.LineWidth,drawingCanvas.ObjectColor,drawingCanvas.ActualScale));
        }


        public override void OnMouseMove(DrawingCanvas drawingCanvas, MouseEventArgs e)
        {
            drawingCanvas.Cursor = ToolCursor;
            // Capture is taken when mouse down adds the line, so the last added object is that
            // line.
            if (e.LeftButton == MouseButtonState.Pressed && drawingCanvas.IsMouseCaptured && drawingCanvas[drawingCanvas.Count - 1] != null)
            {
                drawingCanvas[drawingCanvas.Count - 1].MoveHandleTo(e.GetPosition(drawingCanvas), 2);
            }
        }
    }
}
