/*
 * Builds a multi-point path across several presses, in a mode chosen by IsDrawLine. The first
 * press creates a GraphicsPathLine, adds it with capture and keeps it in _tempG; each later press
 * appends one point, and a drag with the left button down edits the last point. In line mode the
 * drag moves the last point; otherwise it sets that point's outgoing control at the cursor and
 * mirrors the incoming one through the point. The path stays open, and IsNewAction returns false,
 * until ClosePath runs.
 */
using System.Windows;
using System.Windows.Input;

namespace GraphEditor.DrawCanvas
{   
    public class ToolLinePath : ToolPath 
    {
        private bool _isDrawLine;//点，是否是没有控制柄的点
        /// <summary>
        /// When true, new points carry no control points and a drag moves the last point; when
        /// false, a drag shapes the last point's control handles.
        /// </summary>
        public bool IsDrawLine { get { return _isDrawLine; } set { _isDrawLine = value; } }
        public override void OnMouseDown(DrawingCanvas drawingCanvas, MouseButtonEventArgs e)
        {
            Point downPoint = e.GetPosition(drawingCanvas);
            if (_tempG == null)
            {
                
                GraphicsPathLine g = new GraphicsPathLine(drawingCanvas);
                if (_isDrawLine)
                {
                    PathPoint firstPt = new PathPoint()
                    {
                        CurPoint = downPoint,
                        HasPreControl = false,
                        HasNextControl = false
                    };
                    // The first point is added twice, so the path has a fixed start and a separate
                    // last point for MoveLastPtTo to replace during the drag.
                    g.AddPoint(firstPt);
                    g.AddPoint(firstPt);
                }
                else
                {
                    PathPoint firstPt = new PathPoint()
                    {
                        CurPoint = downPoint,
                        PreControl = downPoint,
                        NextControl = downPoint,
                        HasPreControl = true,
                        HasNextControl = true
                    };
                    g.AddPoint(firstPt);
                }
                ToolObject.AddNewObject(drawingCanvas, g);
                _tempG = g;
                _isClosed = false;
            }
            else
            {
                // In line mode a later press adds one point at the press position; it becomes the
                // last point, so a drag after it carries that point to the cursor.
                if (_isDrawLine)
                {
                    PathPoint firstPt = new PathPoint()
                    {
                        CurPoint = downPoint,
                        HasPreControl = false,
                        HasNextControl = false
                    };
                    (_tempG as GraphicsPathLine).AddPoint(firstPt);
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
                    (_tempG as GraphicsPathLine).AddPoint(newPt);
                }
                
            }
        }
        public override void OnMouseMove(DrawingCanvas drawingCanvas, MouseEventArgs e)
        {
            drawingCanvas.Cursor = this.ToolCursor;
            Point downPoint = e.GetPosition(drawingCanvas);
            if (e.LeftButton == MouseButtonState.Pressed && !_isClosed && _tempG!=null)
            {
                if (_isDrawLine)
                {
                    PathPoint newPt = new PathPoint()
                    {
                        CurPoint = downPoint,
                        HasPreControl = false,
                        HasNextControl = false
                    };
                    (_tempG as GraphicsPathLine).MoveLastPtTo(newPt);
                }
                else
                {
                    // Without this guard, an empty PathList would make the index below -1.
                    if ((_tempG as GraphicsPathLine).PathList.Count > 0)
                    {
                        // PathPoint is a struct, so newPt is a copy; the edits below reach the
                        // path only when MoveLastPtTo receives it.
                        PathPoint newPt = (_tempG as GraphicsPathLine).PathList[(_tempG as GraphicsPathLine).PathList.Count - 1];
                        newPt.NextControl = downPoint;
                        // The incoming control mirrors the outgoing one through the point: for
                        // CurPoint (10,10) and the cursor at (14,13), NextControl is (14,13) and
                        // PreControl is (6,7).
                        newPt.PreControl = new Point(newPt.CurPoint.X * 2 - newPt.NextControl.X, newPt.CurPoint.Y * 2 - newPt.NextControl.Y);
                        (_tempG as GraphicsPathLine).MoveLastPtTo(newPt);
                    }
                }
                
            }
        }
        /// <summary>
        /// Marks the path closed and clears _tempG so the next press starts a new path; unlike
        /// ToolFreeHand it leaves the point list as drawn, and repeated calls do nothing.
        /// </summary>
        public override void ClosePath()
        {
            if (!_isClosed)
            {
                (_tempG as GraphicsPathLine).IsClosed = true;
                _isClosed = true;
                _tempG = null;
            }
        }
       

    }
}
