/*
 * Models an editable quadratic Bezier curve between lineStart and lineEnd, bent so that it passes
 * through curvePoint at its middle parameter. ctlPoint is recomputed from curvePoint by
 * GetControlPts on every Draw. tangentsStart and tangentsEnd are tangent lines extended to the
 * canvas border by GetLineWithWindowTangents. Draw first rescales every stored point to the
 * current canvas size in CalcResize, then renders the curve and its guide lines only while
 * selected. Four handles drive editing through MoveHandleTo: the endpoints rebuild a straight
 * curve, handle 3 rotates everything around curvePoint, and handle 4 reshapes the bend and
 * refreshes the tangents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace GraphEditor.DrawCanvas
{
    /// <summary>
    /// Summary description for GraphicsCurve
    /// </summary>
    public class GraphicsCurve : GraphicsBase
    {
        // 起点坐标，从属双图元
        protected Point lineStart;
        // 终点坐标，从属双图元
        protected Point lineEnd;
        // 贝塞尔线半路径长开始点
        protected Point curvePoint;
        // 开始点切线
        protected Point tangentsStart;
        // 结束点切线
        protected Point tangentsEnd;
        // 贝塞尔线控制点
        protected Point ctlPoint;

        /// <summary>
        /// Line data for the chord lineStart–lineEnd from GraphicsHelper.GetLineInfo. It is rebuilt
        /// by the full constructor, SetParamCurve, CalcCLine and the rotation branch of
        /// MoveHandleTo, and it is handed to CalcHandPoint to place handlePoint.
        /// </summary>
        private LineInfo lineInfo;
        /// <summary>
        /// Direction in degrees of the vector from curvePoint to handlePoint, written by CalcResize
        /// on each Draw; MoveHandleTo uses its own local of the same name.
        /// </summary>
        private double angle;

        /// <summary>
        /// Sets only the endpoints, center, canvas size and pen settings; curvePoint, ctlPoint, the
        /// tangents and lineInfo keep their default values until CalcCLine or SetParamCurve fills
        /// them.
        /// </summary>
        public GraphicsCurve(Point start, Point end,
            double width, double height, double lineWidth,
            Color objectColor, double actualScale)
        {
            lineStart = start;
            lineEnd = end;
            // center is the chord midpoint, e.g. endpoints (0,0) and (100,40) give (50,20).
            center.X = (lineStart.X + lineEnd.X) / 2;
            center.Y = (lineStart.Y + lineEnd.Y) / 2;

            // canvasWidth/canvasHeight and canvasW/canvasH start equal, so the first CalcResize
            // sees a ratio of 1 and scales nothing.
            canvasWidth = width;
            canvasHeight = height;

            canvasW = width;
            canvasH = height;

            graphicsLineWidth = lineWidth;
            graphicsObjectColor = objectColor;
            graphicsActualScale = actualScale;
            effectLineWidth = lineWidth;
        }

        /// <summary>
        /// Restores a curve from saved points; handlePoint is not an argument and is recomputed
        /// from the chord and curvePoint.
        /// </summary>
        public GraphicsCurve(Point start, Point end, Point cPoint,
            Point ctlPoint, Point tanStartPts, Point tanEndPts,
            double width, double height, double lineWidth,
            Color objectColor, double actualScale)
        {
            lineStart = start;
            lineEnd = end;
            center.X = (lineStart.X + lineEnd.X) / 2;
            center.Y = (lineStart.Y + lineEnd.Y) / 2;
            curvePoint = cPoint;
            this.ctlPoint = ctlPoint;
            tangentsStart = tanStartPts;
            tangentsEnd = tanEndPts;

            canvasWidth = width;
            canvasHeight = height;

            canvasW = width;
            canvasH = height;

            graphicsLineWidth = lineWidth;
            graphicsObjectColor = objectColor;
            graphicsActualScale = actualScale;
            effectLineWidth = lineWidth;
            lineInfo = GraphicsHelper.GetLineInfo(lineStart, lineEnd);

            // (0,0) is read as "no bend given", and curvePoint falls back to the chord midpoint,
            // which makes the curve straight; a real curve point at the canvas origin is treated
            // the same way.
            if (curvePoint.X == 0 && curvePoint.Y == 0)
            {
                CalcCurvePoint();
            }
            handlePoint = GraphicsHelper.CalcHandPoint(lineInfo, curvePoint);
        }

        /// <summary>
        /// Reapplies every parameter of the full constructor to an existing object, with the same
        /// (0,0) fallback for curvePoint; effectLineWidth is left as it was.
        /// </summary>
        public void SetParamCurve(Point start, Point end, Point cPoint,
            Point ctlPoint, Point tanStartPts, Point tanEndPts,
            double width, double height, double lineWidth,
            Color objectColor, double actualScale)
        {
            lineStart = start;
            lineEnd = end;
            center.X = (lineStart.X + lineEnd.X) / 2;
            center.Y = (lineStart.Y + lineEnd.Y) / 2;
            curvePoint = cPoint;
            this.ctlPoint = ctlPoint;
            tangentsStart = tanStartPts;
            tangentsEnd = tanEndPts;

            canvasWidth = width;
            canvasHeight = height;

            canvasW = width;
            canvasH = height;

            graphicsLineWidth = lineWidth;
            graphicsObjectColor = objectColor;
            graphicsActualScale = actualScale;

            lineInfo = GraphicsHelper.GetLineInfo(lineStart, lineEnd);

            if (curvePoint.X == 0 && curvePoint.Y == 0)
            {
                CalcCurvePoint();
            }
            handlePoint = GraphicsHelper.CalcHandPoint(lineInfo, curvePoint);
        }

        /// <summary>
        /// The Start and End setters store the point only; center, lineInfo and handlePoint are not
        /// recomputed.
        /// </summary>
        public Point Start
        {
            get { return lineStart; }
            set { lineStart = value; }
        }
        public Point End
        {
            get { return lineEnd; }
            set { lineEnd = value; }
        }


        public Point HandlePoint
        {
            get { return handlePoint; }
            set { handlePoint = value; }
        }

        public Point CurvePoint
        {
            get { return curvePoint; }
            set { curvePoint = value; }
        }

        /// <summary>
        /// The tangent and control point setters assign only on change and update no other state.
        /// </summary>
        public Point StartTangentsPoint
        {
            get { return tangentsStart; }
            set
            {
                if (tangentsStart != value)
                {
                    tangentsStart = value;
                }
            }
        }

        public Point EndTangentsPoint
        {
            get { return tangentsEnd; }
            set
            {
                if (tangentsEnd != value)
                {
                    tangentsEnd = value;
                }
            }
        }

        public Point ControlPoint
        {
            get { return ctlPoint; }
            set
            {
                if (ctlPoint != value)
                {
                    ctlPoint = value;
                }
            }
        }

        /// <summary>
        /// Scales every stored point by the ratio of the current canvas size (canvasW, canvasH) to
        /// the size the points were last laid out for (canvasWidth, canvasHeight). It then records
        /// the new size, so the next call sees a ratio of 1.
        /// </summary>
        private void CalcResize()
        {

            double ratioW = canvasW / canvasWidth;
            double ratioH = canvasH / canvasHeight;
            Point temp = new Point(End.X - Start.X, End.Y - Start.Y);
            // Chord direction in degrees, with the sign taken from the Y component. A chord vector
            // of (0,10) gives acos(0) = 90, so +90; (0,-10) gives -90; (-10,0) gives acos(-1) with
            // a negative sign, so -180.
            RotateAngle = (temp.Y > 0 ? 1 : -1) * Math.Acos(temp.X / Math.Sqrt(temp.X * temp.X + temp.Y * temp.Y)) / Math.PI * 180;
            temp.X = handlePoint.X - curvePoint.X;
            temp.Y = handlePoint.Y - curvePoint.Y;
            angle = (temp.Y > 0 ? 1 : -1) * Math.Acos(temp.X / Math.Sqrt(temp.X * temp.X + temp.Y * temp.Y)) / Math.PI * 180;

            // Both angles are computed before this check, so they are refreshed on every call even
            // when the size is unchanged.
            if (ratioW == 1 && ratioH == 1)
            {
                return;
            }

            // Example: ratioW 1.5 and ratioH 1 move a start at (100,50) to (150,50).
            lineStart = new Point(lineStart.X * ratioW, lineStart.Y * ratioH);
            lineEnd = new Point(lineEnd.X * ratioW, lineEnd.Y * ratioH);
            center = new Point(center.X * ratioW, center.Y * ratioH);
            handlePoint = new Point(handlePoint.X * ratioW, handlePoint.Y * ratioH);
            curvePoint = new Point(curvePoint.X * ratioW, curvePoint.Y * ratioH);
            ctlPoint = new Point(ctlPoint.X * ratioW, ctlPoint.Y * ratioH);
            tangentsStart.X *= ratioW;
            tangentsStart.Y *= ratioH;
            tangentsEnd.X *= ratioW;
            tangentsEnd.Y *= ratioH;
            canvasWidth = canvasW;
            canvasHeight = canvasH;
        }

        /// <summary>
        /// Runs CalcResize and rebuilds ctlPoint on every call, even when nothing is drawn; the
        /// curve, its guides and handles 3 and 4 appear only while selected and while IsDraw
        /// accepts the endpoints.
        /// </summary>
        public override void Draw(DrawingContext drawingContext)
        {
            if (drawingContext == null)
            {
                throw new ArgumentNullException("drawingContext");
            }
            CalcResize();
            double startangle = 0f;
            double endangle = 0f;

            // Without isRefresh, only ctlPoint is rebuilt here; the tangent points stay as the
            // last handle-4 edit left them, and both angle variables stay 0.
            CalcCurveLine(ref startangle, ref endangle);
            if (selected && IsDraw(lineStart, lineEnd))
            {
                StreamGeometry streamgeometry = new StreamGeometry();
                using (StreamGeometryContext smctx = streamgeometry.Open())
                {
                    smctx.BeginFigure(this.lineStart, true, false);
                    // ctlPoint equals 2·curvePoint − (start + end)/2, so this quadratic segment
                    // passes through curvePoint.
                    smctx.QuadraticBezierTo(this.ctlPoint, this.lineEnd, true, true);
                }
                drawingContext.DrawGeometry(null, new Pen(GraphicsBase.handleBrush4, this.ActualLineWidth), streamgeometry);
                //画curvePoint点到handlePoint的线
                drawingContext.DrawLine(new Pen(GraphicsBase.handleBrush4, this.ActualLineWidth), this.curvePoint, this.handlePoint);
                //画开始点到开始切线的线
                drawingContext.DrawLine(new Pen(GraphicsBase.handleBrush4, this.ActualLineWidth), this.lineStart, this.tangentsStart);
                //画结束点到结束开切线的线
                drawingContext.DrawLine(new Pen(GraphicsBase.handleBrush4, this.ActualLineWidth), this.lineEnd, this.tangentsEnd);

                //画用来旋转曲线的点
                DrawTrackerRectangle(drawingContext, GetHandleRectangle(3));
                //画线中间用来调整曲线宽度的点
                DrawTrackerRectangle(drawingContext, GetHandleRectangle(4));

            }
        }

        /// <summary>
        /// Draws three nested squares: black across the whole rectangle, white inset by an eighth
        /// on each side, and handleBrush4 inset by a quarter. An 8×8 rectangle gives a 6×6 white
        /// square at offset 1 and a 4×4 centre at offset 2.
        /// </summary>
        private void DrawTrackerRectangle(DrawingContext drawingContext, Rect rectangle)
        {
            drawingContext.DrawRectangle(new SolidColorBrush(Color.FromArgb((byte)255, (byte)0, (byte)0, (byte)0)), null, rectangle);
            drawingContext.DrawRectangle(new SolidColorBrush(Color.FromArgb((byte)255, (byte)255, (byte)255, (byte)255)), null, new Rect(rectangle.Left + rectangle.Width / 8, rectangle.Top + rectangle.Height / 8, rectangle.Width * 6 / 8, rectangle.Height * 6 / 8));
            drawingContext.DrawRectangle(GraphicsBase.handleBrush4, null, new Rect(rectangle.Left + rectangle.Width / 4, rectangle.Top + rectangle.Height / 4, rectangle.Width / 2, rectangle.Height / 2));
        }


        /// <summary>
        /// 是否在图元内部
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public override bool Contains(Point point)
        {
            // If curvePoint lies within hit width of the straight chord, the curve is treated as a
            // line and only the chord is tested. Otherwise a point hits when some Bezier parameter
            // t produces both its X and its Y, or when it lies on either tangent guide.
            if (StraightContains(curvePoint))
            {
                return StraightContains(point);
            }
            bool isSelected = false;
            // CalcQuaExp returns every t in [0,1] where the curve's X (then Y) equals the point's
            // coordinate, and the point is on the curve when an X root and a Y root agree within
            // 0.02. Example: start (0,0), control (50,40), end (100,0) and point (50,20) give t =
            // 0.5 on both axes, so it hits.
            List<double> seriesx = CalcQuaExp(point.X, lineStart.X, ctlPoint.X, lineEnd.X);
            List<double> seriesy = CalcQuaExp(point.Y, lineStart.Y, ctlPoint.Y, lineEnd.Y);
            // A null list means no t in [0,1] reaches that coordinate, so the curve part of the
            // test fails.
            if (seriesx != null && seriesy != null)
            {
                foreach (double x in seriesx)
                {
                    foreach (double y in seriesy)
                    {
                        if (Math.Abs(x - y) <= 0.02)
                        {
                            isSelected = true;
                        }
                    }
                }
            }
            // The tangent guides are hit-tested with the same LineHitTestWidth pen as the chord,
            // whether or not the curve is selected.
            LineGeometry lgs = new LineGeometry(lineStart, tangentsStart);
            LineGeometry lge = new LineGeometry(lineEnd, tangentsEnd);

            return (isSelected || lgs.StrokeContains(new Pen(Brushes.Black, LineHitTestWidth), point) || lge.StrokeContains(new Pen(Brushes.Black, LineHitTestWidth), point));
        }

        /// <summary>
        /// Hit test against the chord lineStart–lineEnd with a pen of width LineHitTestWidth, which
        /// gives a tolerance of half that width on each side.
        /// </summary>
        public bool StraightContains(Point point)
        {
            LineGeometry lg = new LineGeometry(lineStart, lineEnd);
            return lg.StrokeContains(new Pen(Brushes.Black, LineHitTestWidth), point);
        }

        /// <summary>
        ///  小白块数量
        /// </summary>
        public override int HandleCount
        {
            // Handle numbering used by GetHandle, GetHandleCursor and MoveHandleTo: 1 start, 2
            // end, 3 the rotation handle handlePoint, 4 curvePoint.
            get { return 4; }
        }

        /// <summary>
        /// 或者左右起点的控制点
        /// </summary>
        /// <param name="handleNumber"></param>
        /// <returns></returns>
        public override Point GetHandle(int handleNumber)
        {
            if (handleNumber == 1)
            {
                return lineStart;
            }
            if (handleNumber == 2)
            {
                return lineEnd;
            }
            if (handleNumber == 3)
            {
                return handlePoint;
            }
            if (handleNumber == 4)
            {
                return curvePoint;
            }
            // Any other handle number yields the origin rather than an error.
            return new Point(0, 0);
        }

        /// <summary>
        /// 检测左键选中的小白块
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public override int MakeHitTest(Point point)
        {
            // Handles are hit only while selected and are tried in order 1 to 4, so where their
            // rectangles overlap the lower number wins; 0 means the body and -1 a miss.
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

        /// <summary>
        /// Every handle shows SizeAll; numbers outside 1–4 get the default cursor.
        /// </summary>
        public override Cursor GetHandleCursor(int handleNumber)
        {
            switch (handleNumber)
            {
                case 1:
                case 2:
                    return Cursors.SizeAll;
                case 4:
                    return Cursors.SizeAll;
                case 3:
                    return Cursors.SizeAll;
                default:
                    return HelperFunctions.DefaultCursor;
            }
        }


        /// <summary>
        /// Applies a drag of one handle; every branch ends by recentring on the chord midpoint and
        /// refreshing the drawing.
        /// </summary>
        public override void MoveHandleTo(Point point, int handleNumber)
        {
            if (handleNumber == 1)
            {
                // Moving either end rebuilds the control and tangent points as a straight line.
                lineStart = point;
                // Besides the control and tangent points, CalcCLine also resets curvePoint and
                // handlePoint from the new chord.
                CalcCLine();
            }
            else if (handleNumber == 2)
            {
                lineEnd = point;
                CalcCLine();
            }
            else if (handleNumber == 3)
            {
                // A pointer exactly on the pivot gives a zero vector with no defined angle, so
                // that drag is ignored.
                if (curvePoint != point)
                {
                    Vector v1 = handlePoint - curvePoint;
                    Vector v2 = point - curvePoint;
                    // Vector.AngleBetween returns the signed angle in degrees from the old handle
                    // direction to the pointer direction; all points rotate by it about
                    // curvePoint, which itself stays put.
                    double angle = Vector.AngleBetween(v1, v2);
                    if (IsShiftKeyDown())
                    {
                        // Shift snaps the angle by truncating toward zero to a whole multiple of
                        // ROTATE_DEGREE_STEP, so partial steps in either direction are dropped.
                        angle = (int)(angle / ROTATE_DEGREE_STEP) * ROTATE_DEGREE_STEP;
                    }
                    // RotatePoint receives the angle in radians.
                    angle = angle / 180 * (Math.PI);
                    lineStart = GraphicsHelper.RotatePoint(lineStart, angle, curvePoint);
                    lineEnd = GraphicsHelper.RotatePoint(lineEnd, angle, curvePoint);
                    ctlPoint = GraphicsHelper.RotatePoint(ctlPoint, angle, curvePoint);
                    tangentsStart = GraphicsHelper.RotatePoint(tangentsStart, angle, curvePoint);
                    tangentsEnd = GraphicsHelper.RotatePoint(tangentsEnd, angle, curvePoint);

                    // The chord has turned, so its line data and the handle position are rebuilt
                    // from it.
                    lineInfo = GraphicsHelper.GetLineInfo(lineStart, lineEnd);

                    handlePoint = GraphicsHelper.CalcHandPoint(lineInfo, curvePoint);
                }
            }
            else if (handleNumber == 4)
            {
                // Handle 4 bends the curve: the new control point makes it pass through the
                // pointer, and isRefresh = true then recomputes both tangent guides. lineInfo is
                // reused because the endpoints have not moved.
                curvePoint = point;
                ctlPoint = GetControlPts(lineStart, lineEnd, curvePoint);
                handlePoint = GraphicsHelper.CalcHandPoint(lineInfo, curvePoint);

                double startangle = 0f, endangle = 0f;
                CalcCurveLine(ref startangle, ref endangle,true);
            }

            // center tracks the chord midpoint after every kind of handle move.
            center.X = (lineStart.X + lineEnd.X) / 2;
            center.Y = (lineStart.Y + lineEnd.Y) / 2;

            RefreshDrawing();
        }


        /// <summary>
        /// 更新小白块的数据
        /// </summary>
        /// <param name="deltaX"></param>
        /// <param name="deltaY"></param>
        public override void Move(double deltaX, double deltaY)
        {
            // Shifts every stored point, center included, by the same delta; translation keeps the
            // shape, so nothing is recomputed.
            this.lineStart.X += deltaX;
            this.lineStart.Y += deltaY;
            this.lineEnd.X += deltaX;
            this.lineEnd.Y += deltaY;

            center.X += deltaX;
            center.Y += deltaY;

            this.handlePoint.X += deltaX;
            this.handlePoint.Y += deltaY;
            this.tangentsStart.X += deltaX;
            this.tangentsStart.Y += deltaY;
            this.tangentsEnd.X += deltaX;
            this.tangentsEnd.Y += deltaY;
            this.curvePoint.X += deltaX;
            this.curvePoint.Y += deltaY;
            this.ctlPoint.X += deltaX;
            this.ctlPoint.Y += deltaY;

            RefreshDrawing();

        }

        /// <summary>
        /// Rebuilds the curve as a straight segment. A curvePoint at the chord midpoint puts
        /// ctlPoint on the midpoint too: start (0,0) and end (100,0) give curvePoint and ctlPoint
        /// (50,0). The tangent guides collapse onto the endpoints.
        /// </summary>
        public void CalcCLine()
        {
            lineInfo = GraphicsHelper.GetLineInfo(lineStart, lineEnd);
            CalcCurvePoint();
            ctlPoint = GetControlPts(lineStart, lineEnd, curvePoint);

            tangentsStart = lineStart;
            tangentsEnd = lineEnd;
            handlePoint = GraphicsHelper.CalcHandPoint(lineInfo, curvePoint);
        }
        /// <summary>
        /// 计算贝塞尔曲线切线
        /// </summary>
        public void CalcLineEx()
        {
            // Without isRefresh this only recomputes ctlPoint from curvePoint, and the angles are
            // discarded.
            double startangle = 0f, endangle = 0f;
            CalcCurveLine(ref startangle, ref endangle);
        }


        /// <summary>
        /// 计算贝塞尔曲线切线
        /// </summary>
        /// <param name="startangle"></param>
        /// <param name="endangle"></param>
        private void CalcCurveLine(ref double startangle, ref double endangle,bool isRefresh=false)
        {
            // ctlPoint is rebuilt first because GetLineWithWindowTangents reads it through
            // GetVectorMult to choose which border crossing to return.
            ctlPoint = GetControlPts(lineStart, lineEnd, curvePoint);
            if (isRefresh)//设置了编辑标志　才会刷新切线
            {
                // Derivative directions in radians: at t = 0 the direction is ctlPoint −
                // lineStart, and at t = 1 it is lineEnd − ctlPoint.
                startangle = GetQuaBezierAngle(lineStart, ctlPoint, lineEnd, 0);
                endangle = GetQuaBezierAngle(lineStart, ctlPoint, lineEnd, 1);

                tangentsStart = GetLineWithWindowTangents(startangle, lineStart);
                // (0,0) signals that no border point was chosen, and the guide then shrinks to the
                // endpoint itself.
                if (tangentsStart.X == 0 && tangentsStart.Y == 0)
                {
                    tangentsStart = lineStart;
                }

                tangentsEnd = GetLineWithWindowTangents(endangle, lineEnd);
                if (tangentsEnd.X == 0 && tangentsEnd.Y == 0)
                {
                    tangentsEnd = lineEnd;
                }
            }
        }

        private void CalcCurvePoint()
        {
            curvePoint = new Point((lineStart.X + lineEnd.X) / 2, (lineStart.Y + lineEnd.Y) / 2);
        }

        /// <summary>
        /// 计算贝塞尔曲线控制点
        /// </summary>
        /// <param name="pstart"></param>
        /// <param name="pend"></param>
        /// <param name="pt"></param>
        /// <returns></returns>
        private Point GetControlPts(Point pstart, Point pend, Point pt)
        {
            // Inverts the quadratic Bezier at t = 0.5, where B(0.5) = 0.25·start + 0.5·ctr +
            // 0.25·end, so ctr = 2·pt − (start + end)/2. Start (0,0), end (100,0) and pt (50,20)
            // give ctr (50,40).
            Point ctr = new Point();
            double t = 0.5;
            ctr.X = (pt.X - Math.Pow(1 - t, 2) * pstart.X - t * t * pend.X) / (2 * (1 - t) * t);
            ctr.Y = (pt.Y - Math.Pow(1 - t, 2) * pstart.Y - t * t * pend.Y) / (2 * (1 - t) * t);
            return ctr;
        }

        private double GetQuaBezierAngle(Point ps, Point p, Point pe, double t)
        {
            // The derivative 2(1−t)(p−ps) + 2t(pe−p), written out per axis and turned into a
            // direction with Atan2, in radians.
            double dx = (-2) * ps.X * (1 - t) + 2 * p.X * (1 - t + (-1) * t) + 2 * pe.X * (t);
            double dy = (-2) * ps.Y * (1 - t) + 2 * p.Y * (1 - t + (-1) * t) + 2 * pe.Y * (t);
            return Math.Atan2(dy, dx);
        }

        /// <summary>
        /// 求矢量切线
        /// </summary>
        /// <param name="tangle"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        public Point GetLineWithWindowTangents(double tangle, Point point)
        {
            // Extends the line through point with slope tan(tangle) toward the canvas rectangle
            // and returns a border crossing on the far side of point from ctlPoint, or (0,0) when
            // none is chosen.
            double k = Math.Tan(tangle);
            double b = point.Y - k * point.X;
            Point point1 = new Point();
            Point point2 = new Point();
            if (k == Double.NaN)
            {
                //tangle 为90°或270°时的情况
                point1.X = point.X;
                point1.Y = 0;
                point2.X = point.X;
                point2.Y = canvasHeight;
            }
            else if (k == 0)
            {
                //tangle 为0°或180°时的情况
                point1.X = 0;
                point1.Y = point.Y;
                point2.X = canvasWidth;
                point2.Y = point.Y;
            }
            else
            {
                // Crossings with the left edge x = 0, the right edge x = canvasWidth, the top y =
                // 0 and the bottom y = canvasHeight; the first pair with both ends inside the
                // rectangle, edges included, is taken.
                Point[] pts = new Point[4];
                pts[0].X = 0; pts[0].Y = b;
                pts[1].X = canvasWidth; pts[1].Y = k * canvasWidth + b;
                pts[2].Y = 0; pts[2].X = -b / k;
                pts[3].Y = canvasHeight; pts[3].X = (canvasHeight - b) / k;

                Rect rect = new Rect(0, 0, canvasWidth, canvasHeight);
                if (rect.Contains(pts[0]) && rect.Contains(pts[1]))
                {
                    point1 = pts[0]; point2 = pts[1];
                }
                else if (rect.Contains(pts[0]) && rect.Contains(pts[2]))
                {
                    point1 = pts[0]; point2 = pts[2];
                }
                else if (rect.Contains(pts[0]) && rect.Contains(pts[3]))
                {
                    point1 = pts[0]; point2 = pts[3];
                }
                else if (rect.Contains(pts[1]) && rect.Contains(pts[2]))
                {
                    point1 = pts[2]; point2 = pts[1];
                }
                else if (rect.Contains(pts[1]) && rect.Contains(pts[3]))
                {
                    point1 = pts[1]; point2 = pts[3];
                }
                else if (rect.Contains(pts[2]) && rect.Contains(pts[3]))
                {
                    point1 = pts[2]; point2 = pts[3];
                }
                // If point already sits on the border, that crossing is returned directly.
                if (GraphicsHelper.IsSamePoint(point1, point))
                {
                    return point1;
                }
                if (GraphicsHelper.IsSamePoint(point2, point))
                {
                    return point2;
                }
                // A non-positive dot product with the direction to ctlPoint means the crossing
                // lies away from the control point. Example: point (100,100), ctlPoint (50,50) and
                // slope 1 on a 400×400 canvas give crossings (0,0) and (400,400); the first scores
                // +10000 and the second −30000, so (400,400) is returned.
                double vm = GetVectorMult(point1, point);
                double vm1 = GetVectorMult(point2, point);
                if (vm <= 0)
                {
                    return point1;
                }
                if (vm1 <= 0)
                {
                    return point2;
                }
            }
            return new Point(0, 0);
        }
        /// <summary>
        /// 计算向量之间的点积
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        private double GetVectorMult(Point p1, Point p)
        {
            // Dot product of (p1 − p) and (ctlPoint − p); it reads the ctlPoint field, so that
            // field must be current before the call.
            double cm = (p1.X - p.X) * (ctlPoint.X - p.X) + (p1.Y - p.Y) * (ctlPoint.Y - p.Y);
            return cm;

        }

        private List<double> CalcQuaExp(double x0, double x1, double xc, double x2)
        {
            // Solves B(t) = x0 for one coordinate. Expanding (1−t)²x1 + 2t(1−t)xc + t²x2 gives a =
            // x1 − 2xc + x2, b = 2(xc − x1) and c = x1 − x0, and only roots in [0,1] lie on the
            // drawn segment.
            double a = x1 - 2 * xc + x2;
            double b = -2 * x1 + 2 * xc;
            double c = x1 - x0;
            List<double> t = new List<double>();
            double temp = b * b - 4 * a * c;
            if (a == 0)
            {
                // With the control point midway the equation is b t + c = 0, with one root.
                if (b != 0 && -c / b >= 0 && -c / b <= 1)
                {
                    t.Add(-c / b);
                }
            }
            else if (temp >= 0)
            {
                // A double root (temp = 0) is added twice; Contains only looks for any matching
                // pair, so the duplicate changes nothing.
                double t0 = (-b + Math.Sqrt(temp)) / (2 * a);
                double t1 = (-b - Math.Sqrt(temp)) / (2 * a);
                if (t0 >= 0 && t0 <= 1)
                {
                    t.Add(t0);
                }

                if (t1 >= 0 && t1 <= 1)
                {
                    t.Add(t1);
                }


            }

            // An empty result becomes null, which Contains checks before looping.
            return t.Count > 0 ? t : null;
        }
    }
}
