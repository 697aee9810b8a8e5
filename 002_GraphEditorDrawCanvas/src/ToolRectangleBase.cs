/*
 * Shared drag and release for box-shaped tools. While the left button is held under capture, each
 * move drags handle 5 of the last-added shape to the cursor. On release the canvas's
 * GraphicsObject, if it is rectangle-based, refreshes its aspect ratio before ToolObject releases
 * capture.
 */
using System.Windows;
using System.Windows.Input;

namespace GraphEditor.DrawCanvas
{
    public abstract class ToolRectangleBase : ToolObject
    {
        public override void OnMouseMove(DrawingCanvas drawingCanvas, MouseEventArgs e)
        {
            drawingCanvas.Cursor = this.ToolCursor;
            // The Count check keeps an empty canvas from being indexed at -1.
            if (e.LeftButton == MouseButtonState.Pressed && drawingCanvas.IsMouseCaptured && drawingCanvas.Count > 0)
            {
                drawingCanvas[drawingCanvas.Count - 1].MoveHandleTo(e.GetPosition(drawingCanvas), 5);
            }
        }
        public override void OnMouseUp(DrawingCanvas drawingCanvas, MouseButtonEventArgs e)
        {
            GraphicsBase g = drawingCanvas.GraphicsObject;
            if (g is GraphicsRectangleBase)
            {
                (g as GraphicsRectangleBase).RefreshAspectRatio();
            }
            base.OnMouseUp(drawingCanvas, e);
        }
    }
}
