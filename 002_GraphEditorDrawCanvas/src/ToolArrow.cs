/*
 * Arrow-drawing tool that shows a cross cursor and, on mouse down, adds a new arrow shape at the
 * pointer. Any further mouse handling comes from ToolRectangleBase.
 */
using System.Windows;
using System.Windows.Input;

namespace GraphEditor.DrawCanvas{
    /// <summary>
    /// 箭头工具类
    /// </summary>
    public class ToolArrow : ToolRectangleBase
    {
        /// <summary>
        /// 重写ToolArrow类的构造方法
        /// </summary>
        public ToolArrow()
        {
            ToolCursor = Cursors.Cross;
        }

        /// <summary>
        /// 鼠标左键点击事件
        /// </summary>
        /// <param name="drawingCanvas">DrawingCanvas画布</param>
        /// <param name="e">MouseButtonEventArgs</param>
        public override void OnMouseDown(DrawingCanvas drawingCanvas, MouseButtonEventArgs e)
        {
            Point point = e.GetPosition(drawingCanvas);
            // The arrow starts as a 1 × 1 box with its top-left at the pointer. It takes the
            // canvas's actual size, line width, colour and scale from the canvas.
            ToolObject.AddNewObject(drawingCanvas, new GraphicsArrow(point.X, point.Y, point.X + 1, point.Y + 1, drawingCanvas.ActualWidth, drawingCanvas.ActualHeight, drawingCanvas.LineWidth, drawingCanvas.ObjectColor, drawingCanvas.ActualScale));
           
        }

    }
}
