/*
 * Moves and resizes existing shapes. Mouse down hit-tests shapes from the topmost down: a handle
 * hit, a result above 0, enters Size mode on that shape, while a body hit, a result of 0, enters
 * Move mode and selects it. Either a body hit or a miss clears the other selections unless Ctrl
 * alone is held. Mouse down always captures the mouse, moves act only under capture, and mouse up
 * releases capture and resets the mode. The canvas's Wasmove flag is cleared on each press and set
 * by each move or resize.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace GraphEditor.DrawCanvas
{
    public enum SelectionMode
    {
        None,
        Move,
        Size
    }
    public class ToolPointer  : Tool
    {
        /// <summary>
        /// Cursor position at the last press or move; Move mode shifts the shape by the difference
        /// from it.
        /// </summary>
        private Point lastPoint = new Point(0, 0);
        private SelectionMode selectMode;
        private GraphicsBase resizedObject;
        private GraphicsBase movedObject;
        /// <summary>
        /// Handle number from the hit test, passed back to MoveHandleTo on every move of the drag.
        /// </summary>
        private int resizedObjectHandle;
        public GraphicsBase ResizeObject
        {
            get { return resizedObject; }
            set { if (resizedObject != value) { resizedObject = value; } }
        }
        public SelectionMode SelectMode
        {
            get { return selectMode; }
            set { if (selectMode != value) { selectMode = value; } }
        }
        public ToolPointer() 
        {
        }
        public override void OnMouseDown(DrawingCanvas drawingCanvas, MouseButtonEventArgs e)
        {
            Point downPoint = e.GetPosition(drawingCanvas);
            selectMode = SelectionMode.None;
            movedObject = null;
            // Wasmove and HandleNumber are reset so that a press which hits nothing leaves no
            // movement and no handle recorded.
            drawingCanvas.Wasmove = false;
            int hitHandle = -1;
            drawingCanvas.HandleNumber = hitHandle;
            IEnumerable<GraphicsBase> l=drawingCanvas.Selection;
            int ll=drawingCanvas.SelectionCount;
            if (drawingCanvas.Count > 0)
            {
                // Objects are tested from the topmost, the last drawn, down, and the first hit wins.
                for(int i=drawingCanvas.Count-1;i>=0;--i)
                {
                    GraphicsBase g = drawingCanvas[i];
                    hitHandle = g.MakeHitTest(downPoint);
                    // A handle hit leaves the current selection unchanged; only a body hit or a
                    // miss changes it.
                    if (hitHandle > 0)
                    {
                        selectMode = SelectionMode.Size;
                        resizedObject = g;
                        resizedObjectHandle = hitHandle;
                    }
                    // A handle hit takes Size mode before the body of the same object is tried.
                    if (selectMode == SelectionMode.None)
                    {
                        if (g.MakeHitTest(downPoint) == 0)
                        {
                            movedObject = g;
                        }
                        if (movedObject != null)
                        {
                            selectMode = SelectionMode.Move;
                            // Only Ctrl on its own adds to the selection; any other modifier
                            // state, Ctrl with Shift included, replaces it.
                            if (Keyboard.Modifiers != ModifierKeys.Control)
                            {
                                HelperFunctions.UnselectAll(drawingCanvas);
                            }
                            movedObject.IsSelected = true;
                            drawingCanvas.Cursor = Cursors.SizeAll;
                        }
                    }
                    if (selectMode != SelectionMode.None)
                    {
                        break;
                    }
                }
            }
            if (selectMode == SelectionMode.None)
            {
                if (Keyboard.Modifiers != ModifierKeys.Control)
                {
                    HelperFunctions.UnselectAll(drawingCanvas);
                }
            }
            lastPoint = downPoint;

            // hitHandle holds the result for the hit object, or -1 when nothing was hit.
            if(hitHandle==-1)
            {
                // SelectIndex is set to -1 only in this case; otherwise it keeps its earlier
                // value.
                drawingCanvas.SetParameter("SelectIndex",-1);
            }
            drawingCanvas.HandleNumber = hitHandle;
            drawingCanvas.CaptureMouse();
        }
        public override void OnMouseMove(DrawingCanvas drawingCanvas, MouseEventArgs e)
        {
            if (e.MiddleButton == MouseButtonState.Pressed ||
                e.RightButton == MouseButtonState.Pressed)
            {
                drawingCanvas.Cursor = HelperFunctions.DefaultCursor;
                return;
            }
            Point downPoint = e.GetPosition(drawingCanvas);
            if (!drawingCanvas.IsMouseCaptured)
                return;
            // Move mode uses the change since the last event, for example lastPoint (100,50) and
            // cursor (104,47) give Move(4,-3), while Size mode uses the absolute cursor position.
            double deltaX = downPoint.X - lastPoint.X;
            double deltaY = downPoint.Y - lastPoint.Y;
            lastPoint = downPoint;
            if ((selectMode == SelectionMode.Size) && (resizedObject != null))
            {
                resizedObject.MoveHandleTo(downPoint, resizedObjectHandle);
                drawingCanvas.Wasmove = true;
            }
            if ((selectMode == SelectionMode.Move) && (movedObject != null))
            {
                // Only the shape that was hit moves, even when Ctrl has kept other shapes
                // selected.
                movedObject.Move(deltaX, deltaY);
                drawingCanvas.Wasmove = true;
            }
        }
        public override void OnMouseUp(DrawingCanvas drawingCanvas, MouseButtonEventArgs e)
        {
            // Without capture there is no drag to finish, so only the cursor and the mode are
            // reset.
            if (!drawingCanvas.IsMouseCaptured)
            {
                drawingCanvas.Cursor = HelperFunctions.DefaultCursor;
                selectMode = SelectionMode.None;
                return;
            }
            if (resizedObject != null)
            {
                // After a resize, rectangle-based shapes refresh their aspect ratio from the new
                // size; a move does not trigger this.
                if (resizedObject is GraphicsRectangleBase)
                {
                    GraphicsRectangleBase r = resizedObject as GraphicsRectangleBase;
                    r.RefreshAspectRatio();
                }
                resizedObject = null;
            }
            if (movedObject != null)
            {
                movedObject = null;
            }
            drawingCanvas.ReleaseMouseCapture();
            drawingCanvas.Cursor = HelperFunctions.DefaultCursor;
            selectMode = SelectionMode.None;
        }
        public override void SetCursor(DrawingCanvas drawingCanvas)
        {
            drawingCanvas.Cursor = HelperFunctions.DefaultCursor; 
        }

        public override bool IsNewAction()
        {
            return true;
        }
    }
}
