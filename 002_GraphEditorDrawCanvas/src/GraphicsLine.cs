/*
 * Straight-line shape with two end handles and a third rotation handle beside its midpoint.
 * lineStart and lineEnd are the stored geometry. center, handlePoint and lineInfo are derived from
 * them through GraphicsHelper.GetLineInfo and CalcHandPoint, either in CalcLineEx or after a
 * handle move, while Move shifts all four points together. Draw first runs CalcResize, which
 * updates RotateAngle and rescales every point when the current canvas size canvasW/canvasH
 * differs from the recorded canvasWidth/canvasHeight. Hit testing checks the handles before the
 * stroke.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace GraphEditor.DrawCanvas
{
    public class GraphicsLine : GraphicsBase
    {
        protected Point lineStart;
        protected Point lineEnd;
        /// <summary>
        /// Holds the slope, intercept and direction from the last GetLineInfo call; CalcHandPoint
        /// reads it to decide where handlePoint goes.
        /// </summary>
        private LineInfo lineInfo;

        public GraphicsLine(Point start, Point end, double width, double height, double lineWidth, Color objectColor, double actualScale)
        {
            lineStart = start;

            lineEnd = end;

            canvasWidth = width;

            canvasHeight = height;

            // Both size pairs start equal, so the first CalcResize leaves the points unscaled.
            canvasW = width;

            canvasH = height;

            graphicsLineWidth = lineWidth;

            graphicsObjectColor = objectColor;

            graphicsActualScale = actualScale;

            effectLineWidth = lineWidth;

            // center and handlePoint are not computed here; CalcLineEx or a handle move sets them.
            lineInfo = new LineInfo();
        }

        public void SetParam(Point start, Point end, double width, double height, double lineWidth, Color objectColor, double actualScale)
        {
            lineStart = start;
            lineEnd = end;

            // Derived values are refreshed from the new endpoints without adjusting them. Only
            // canvasW and canvasH change afterwards, so the next CalcResize scales the points by
            // the new size over canvasWidth and canvasHeight.
            this.CalcLineEx(false);

            canvasW = width;
            canvasH = height;

            graphicsLineWidth = lineWidth;

            graphicsObjectColor = objectColor;

            graphicsActualScale = actualScale;

            effectLineWidth = lineWidth;
        }

        public Point Start
        {
            get
            {
                return lineStart;
            }
            set
            {
                lineStart = value;
            }
        }

        public Point End
        {
            get
            {
                return lineEnd;
            }
            set
            {
                lineEnd = value;
            }
        }

        public Point HandlePoint
        {
            get
            {
                return handlePoint;
            }
            set
            {
                handlePoint = value;
            }
        }


        private void CalcResize()
        {
            // These are the ratios of the current canvas size to the size the points were last
            // scaled to. Example: a width growing from 800 to 1600 doubles every X.
            double deltaW = canvasW / canvasWidth;
            double deltaH = canvasH / canvasHeight;


            // 线段角度
            Point endPoint = new Point(this.End.X - this.Start.X, this.End.Y - this.Start.Y);

            // RotateAngle is the direction from Start to End in degrees, negative when End is
            // above Start: an offset of (0,5) gives 90 and (-5,0) gives -180. Coincident endpoints
            // give NaN. It is set before the early return, so every call updates it.
            RotateAngle = ((endPoint.Y > 0) ? 1 : (-1)) * Math.Acos(endPoint.X / Math.Sqrt(endPoint.X * endPoint.X + endPoint.Y * endPoint.Y)) / Math.PI * 180;


            // 画布大小未变化
            if (deltaW == 1.0 && deltaH == 1.0)
            {
                return;
            }

            lineStart = new Point(lineStart.X * deltaW, lineStart.Y * deltaH);

            lineEnd = new Point(lineEnd.X * deltaW, lineEnd.Y * deltaH);

            center = new Point(center.X * deltaW, center.Y * deltaH);
            handlePoint = new Point(handlePoint.X * deltaW, handlePoint.Y * deltaH);

            // Recording the new size makes later calls return early until the canvas changes
            // again.
            canvasWidth = canvasW;

            canvasHeight = canvasH;
        }

        public override void Draw(DrawingContext drawingContext)
        {
            if (drawingContext == null)
            {
                throw new ArgumentNullException("drawingContext");
            }

            CalcResize();

            // Nothing is drawn while the line is unselected. When it is selected, the stem from
            // center to handlePoint is drawn first, then the line.
            if (selected && IsDraw(lineStart, lineEnd)) //判断是否要绘制该图形的标志
            {
                drawingContext.DrawLine(new Pen(GraphicsBase.handleBrush4, ActualLineWidth), center, handlePoint);
                drawingContext.DrawLine(new Pen(GraphicsBase.handleBrush4, ActualLineWidth), lineStart, lineEnd);

                base.Draw(drawingContext);
            }
        }

        public override bool Contains(Point point)
        {
            LineGeometry lineGeometry = new LineGeometry(lineStart, lineEnd);
            // The hit area is the segment stroked at LineHitTestWidth, which is separate from the
            // drawn width.
            return lineGeometry.StrokeContains(new Pen(Brushes.Black, LineHitTestWidth), point);
        }

        public override int HandleCount
        {
            get
            {
                return 3;
            }
        }


        public override Point GetHandle(int handleNumber)
        {
            // Handle 1 is the start, 2 the end and 3 the rotation handle; any other number gives
            // (0,0).
            if (handleNumber == 1)
            {
                return lineStart;
            }
            else if (handleNumber == 2)
            {
                return lineEnd;
            }
            else if (handleNumber == 3)
            {
                return handlePoint;
            }
            return new Point(0.0, 0.0);
        }
        public override int MakeHitTest(Point point)
        {
            // Handles are checked only when the line is selected and take priority over the body.
            // The result is a handle number, 0 for the body, or -1 for a miss.
            if (IsSelected)
            {
                for (int i = 1; i <= HandleCount; i++)
                {
                    if (GetHandleRectangle(i).Contains(point))
                    {
                        return i;
                    }
                }
            }
            if (Contains(point))
            {
                return 0;
            }
            return -1;
        }

        public override Cursor GetHandleCursor(int handleNumber)
        {
            switch (handleNumber)
            {
                case 1:
                case 2:
                    return Cursors.SizeAll;
                case 3:
                    return Cursors.SizeAll;
                default:
                    return HelperFunctions.DefaultCursor;
            }
        }


        public override void MoveHandleTo(Point point, int handleNumber)
        {
            if (handleNumber == 1)
            {
                lineStart = point;
            }
            else if (handleNumber == 2)
            {
                lineEnd = point;
            }
            else if (handleNumber == 3 && center != point)
            {
                // 以center为源点，开始旋转

                // 原手柄方向
                Vector vtStart = handlePoint - center;

                // 新手柄方向
                Vector vtEnd = point - center;

                // X顺-Y向上为正
                double angle = Vector.AngleBetween(vtStart, vtEnd);

                // 按住SHIFT
                if (IsShiftKeyDown())
                {
                    // The int cast drops the fraction toward zero before the step arithmetic with
                    // ROTATE_DEGREE_STEP.
                    angle = ((int)(angle) / GraphicsBase.ROTATE_DEGREE_STEP) * GraphicsBase.ROTATE_DEGREE_STEP;
                }

                // The signed degrees from AngleBetween become radians for RotatePoint. Turning
                // both ends about center keeps the midpoint where it was.
                angle = (angle / 180) * Math.PI;

                lineStart = GraphicsHelper.RotatePoint(lineStart, angle, center);
                lineEnd = GraphicsHelper.RotatePoint(lineEnd, angle, center);
            }

            // These run for every handle number, including when rotation is skipped because point
            // equals center, so lineInfo, center and handlePoint always follow the current
            // endpoints.
            lineInfo = GraphicsHelper.GetLineInfo(this.lineStart, this.lineEnd);
            center = new Point((lineStart.X + lineEnd.X) / 2, (lineStart.Y + lineEnd.Y) / 2);
            handlePoint = GraphicsHelper.CalcHandPoint(lineInfo, center);
            RefreshDrawing();
        }
        public override void Move(double deltaX, double deltaY)
        {
            this.lineStart.X = this.lineStart.X + deltaX;
            this.lineStart.Y = this.lineStart.Y + deltaY;
            this.lineEnd.X = this.lineEnd.X + deltaX;
            this.lineEnd.Y = this.lineEnd.Y + deltaY;

            this.center.X = this.center.X + deltaX;
            this.center.Y = this.center.Y + deltaY;

            // The handle moves with the line, so its offset from the centre is kept without
            // recomputing it.
            handlePoint.X = handlePoint.X + deltaX;
            handlePoint.Y = handlePoint.Y + deltaY;

            RefreshDrawing();
        }

        public void CalcLineEx(bool isRefreshLine)
        {
            // CalcLine receives both endpoints by ref. center is computed after it runs, but
            // lineInfo, which decides the handle's side, is taken before it.
            lineInfo = GraphicsHelper.GetLineInfo(lineStart, lineEnd);
            if (isRefreshLine)
            {
                CalcLine(lineInfo, ref lineStart, ref lineEnd);
            }

            center.X = (lineStart.X + lineEnd.X) / 2;
            center.Y = (lineStart.Y + lineEnd.Y) / 2;
            handlePoint = GraphicsHelper.CalcHandPoint(lineInfo, center);
        }
    }
}
