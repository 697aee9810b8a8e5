/*
 * Defines the contract for drawing tools. Each tool receives the canvas with mouse down, move and
 * up events, sets the canvas cursor, and reports through IsNewAction whether it starts a new
 * action.
 */
using System.Windows.Input;

namespace GraphEditor.DrawCanvas
{
    /// <summary>
    /// 画图工具抽象类
    /// </summary>
    public abstract class Tool
    {
        /// <summary>
        /// Each handler receives the canvas itself, so a tool needs no stored reference to it.
        /// </summary>
        public abstract void OnMouseDown(DrawingCanvas drawingCanvas, MouseButtonEventArgs e);
        public abstract void OnMouseMove(DrawingCanvas drawingCanvas, MouseEventArgs e);
        public abstract void OnMouseUp(DrawingCanvas drawingCanvas, MouseButtonEventArgs e);
        /// <summary>
        /// 设置光标
        /// </summary>
        /// <param name="drawingCanvas">DrawingCanvas画布</param>
        public abstract void SetCursor(DrawingCanvas drawingCanvas);
        /// <summary>
        /// 判断是不是新动作
        /// </summary>
        /// <returns>是否是新动作</returns>
        public abstract bool IsNewAction();
    }
}
