/*
 * Records a freehand stroke as a list of path points. The first press builds a GraphicsFreeHand
 * holding one point, adds it with capture and keeps it in _tempG. Later presses, and every move
 * with the left button down while the figure is open, append another point at the cursor. The
 * figure stays open across releases until ClosePath; since _isClosed starts true, ClosePath before
 * any press does nothing. The Pen cursor comes from ToolPath.
 */
using System.Windows;
using System.Windows.Input;

namespace GraphEditor.DrawCanvas
{
    public class ToolFreeHand : ToolPath 
    {
        public override void OnMouseDown(DrawingCanvas drawingCanvas, MouseButtonEventArgs e)
        {
            Point downPoint = e.GetPosition(drawingCanvas);
            // _tempG is null before the first press and again after ClosePath, so this branch
            // starts a new figure.
            if (_tempG == null)
            {
                
                GraphicsFreeHand g = new GraphicsFreeHand(drawingCanvas);
                // Every recorded point has both control points on the point itself, with both
                // flagged as present.
                PathPoint firstPt = new PathPoint()
                {
                    CurPoint = downPoint,
                    PreControl = downPoint,
                    NextControl = downPoint,
                    HasPreControl = true,
                    HasNextControl = true
                };
                g.AddPoint(firstPt);

                ToolObject.AddNewObject(drawingCanvas, g);
                _tempG = g;
                _isClosed = false;
            }
            else
            {
                PathPoint newPt = new PathPoint()
                {
                    CurPoint = downPoint,
                    PreControl = downPoint,
                    NextControl = downPoint,
                    HasPreControl = true,
                    HasNextControl = true
                };
                (_tempG as GraphicsFreeHand).AddPoint(newPt);
            }
        }
        public override void OnMouseMove(DrawingCanvas drawingCanvas, MouseEventArgs e)
        {
            drawingCanvas.Cursor = this.ToolCursor;
            Point downPoint = e.GetPosition(drawingCanvas);
            // A point is appended for each move event while the button is held, so the number of
            // points follows the rate of mouse events; moves before any press find _tempG null and
            // add nothing.
            if (e.LeftButton == MouseButtonState.Pressed && !_isClosed && _tempG != null)
            {
                PathPoint newPt = new PathPoint()
                {
                    CurPoint = downPoint,
                    PreControl = downPoint,
                    NextControl = downPoint,
                    HasPreControl = true,
                    HasNextControl = true
                };
                (_tempG as GraphicsFreeHand).AddPoint(newPt);
            }
        }

        /// <summary>
        /// Thins the recorded points, marks the figure closed and clears _tempG so the next press
        /// starts a new figure; repeated calls do nothing.
        /// </summary>
        public override void ClosePath()
        {
            if (!_isClosed)
            {
                (_tempG as GraphicsFreeHand).RefreshPointList();
                (_tempG as GraphicsFreeHand).IsClosed = true;
                _isClosed = true;
                _tempG = null;
            }
        }

    }
}
