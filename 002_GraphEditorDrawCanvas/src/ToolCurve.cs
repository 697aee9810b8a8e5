/*
 * Draws a curve by press and drag. Mouse down creates a GraphicsCurve at the press point and adds
 * it through AddNewObject, which also captures the mouse. While the left button stays down and
 * capture holds, each move drags handle 2 of the last object to the cursor. Release comes from
 * ToolObject.
 */
using System.Windows;
using System.Windows.Input;

namespace GraphEditor.DrawCanvas
{
    public class ToolCurve : ToolObject
    {
        public ToolCurve()
        {
            this.ToolCursor = Cursors.Cross;
        }
        public override void OnMouseDown(DrawingCanvas drawingCanvas, MouseButtonEventArgs e)
        {
            Point downPoint = e.GetPosition(drawingCanvas);
            // The end starts one unit right and one unit below the press point, so the two points
            // differ before any drag, for example a press at (40,20) gives an end at (41,21).
            ToolObject.AddNewObject(drawingCanvas,new GraphicsCurve(downPoint,new Point(downPoint.X+1,downPoint.Y+1),drawingCanvas.ActualWidth,
                                                                drawingCanvas.ActualHeight,drawingCanvas.LineWidth,drawingCanvas.ObjectColor,drawingCanvas.ActualScale));
        }
        public override void OnMouseMove(DrawingCanvas drawingCanvas, MouseEventArgs e)
        {
            drawingCanvas.Cursor = this.ToolCursor;
            // Capture is taken when mouse down adds the curve, so the last added object is that
            // curve.
            if (e.LeftButton == MouseButtonState.Pressed && drawingCanvas.IsMouseCaptured && drawingCanvas[drawingCanvas.Count - 1] != null)
            {
                drawingCanvas[drawingCanvas.Count - 1].MoveHandleTo(e.GetPosition(drawingCanvas), 2);
            }
        }
      
    }
}
