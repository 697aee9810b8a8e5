/*
 * Base for tools that create shapes. Subclasses call AddNewObject from mouse down, which adds the
 * shape and captures the mouse so that later moves reach the canvas. Mouse up restores the default
 * cursor, releases capture and, when the canvas asks for it, switches to the canvas's SpecifyTool.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace GraphEditor.DrawCanvas
{
    public abstract class ToolObject : Tool
    {
        private Cursor toolCursor;
        protected Cursor ToolCursor
        {
            get { return toolCursor; }
            set { toolCursor = value; }
        }
        public override void OnMouseUp(DrawingCanvas drawingCanvas, MouseButtonEventArgs e)
        {
            drawingCanvas.Cursor = HelperFunctions.DefaultCursor;
            drawingCanvas.ReleaseMouseCapture();
            if (drawingCanvas.SwitchToSpecifyToolWhenMouseUp)
            {
                // The switch is queued on the dispatcher rather than made inline, so it runs after
                // the current mouse-up handling has returned.
                drawingCanvas.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => { drawingCanvas.Tool = drawingCanvas.SpecifyTool; }));
            }
        }
        protected static void AddNewObject(DrawingCanvas drawingCanvas, GraphicsBase o)
        {
            drawingCanvas.AddGraphics(o);
            // Capture is what the subclasses' move handlers check before they edit the last
            // object.
            drawingCanvas.CaptureMouse();
        }
        public override void  SetCursor(DrawingCanvas drawingCanvas)
        {
            drawingCanvas.Cursor = toolCursor;
        }
        public override bool IsNewAction()
        {
            return true;
        }
    }
}
