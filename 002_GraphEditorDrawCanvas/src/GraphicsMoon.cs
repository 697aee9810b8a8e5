/*
 * Draws a crescent as two cubic Bezier curves that share both end points and bulge to the right of
 * the bounding box by different amounts. Draw first calls CalcResize. RefreshPointList then
 * rebuilds the six points in _pointList: the two end points, followed by two pairs of control
 * points. Draw builds the geometry from those points only after that. Contains tests hits against
 * pointsegList, a separate point list held in a field and handed to transBeziertoSeg on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows;

namespace GraphEditor.DrawCanvas
{
    /// <summary>
    /// 月牙图形类
    /// </summary>
    public class GraphicsMoon : GraphicsUnique
    {
        /// <summary>
        /// Buffer reused for hit testing in Contains. Both constructors allocate it before Contains
        /// can pass it on.
        /// </summary>
        List<Point> pointsegList;

        public GraphicsMoon(double left, double top, double right, double bottom, double width, double height, 
            double lineWidth, System.Windows.Media.Color objectColor, double actualScale)
            : base(left, top, right, bottom, width, height, lineWidth, objectColor, actualScale)
        {
            pointsegList = new List<Point>();
        }

        public GraphicsMoon(List<System.Windows.Point> pl, Point center, double rotate, double ExterWidth, double ExterHeight, 
            double width, double height, double lineWidth, System.Windows.Media.Color objectColor, double actualScale,
            Point tlpt, Point trpt, Point brpt, Point blpt)
            : base(pl, center, rotate, ExterWidth, ExterHeight, width, height, lineWidth, objectColor, actualScale,
            tlpt, trpt, brpt, blpt)
        {
            pointsegList = new List<Point>();
        }

        public override void Draw(DrawingContext drawingContext)
        {
            if (null == drawingContext)
            {
                throw new System.ArgumentNullException("drawingContext");
            }

            // 缩放后的包围框坐标点（canvas控件中的坐标）
            CalcResize();

            // 刷新坐标点
            RefreshPointList();

            if (_pointList.Count <= 0) return;

            if (IsDraw(TLPt, BRPt) == true)
            {
                PathGeometry pathGeometry = new PathGeometry();
                
                PathFigure pathFigure = new PathFigure();
                // Both figures start at _pointList[0] and end at _pointList[1]. The first curve
                // uses control points 2 and 3, the second uses 4 and 5, so RefreshPointList must
                // keep writing them in that order.
                pathFigure.StartPoint = _pointList[0];
                BezierSegment bezierSegment = new BezierSegment(_pointList[2], _pointList[3], _pointList[1], true);
                pathFigure.Segments.Add(bezierSegment);
                pathGeometry.Figures.Add(pathFigure);

                PathFigure pathFigure2 = new PathFigure();
                pathFigure2.StartPoint = _pointList[0];
                BezierSegment bezierSegment2 = new BezierSegment(_pointList[4], _pointList[5], _pointList[1], true);
                pathFigure2.Segments.Add(bezierSegment2);
                pathGeometry.Figures.Add(pathFigure2);

                // The brush is null, so the crescent is only stroked, never filled.
                drawingContext.DrawGeometry(null, new Pen(GraphicsBase.handleBrush4, ActualLineWidth), pathGeometry);

                // 画包围框
                base.Draw(drawingContext);
            }
        }

        public override bool Contains(Point point)
        {
            // transBeziertoSeg receives the reused list by reference. GraphicsHelper.Containsfunc
            // then tests the point against whatever that list holds afterwards.
            transBeziertoSeg(ref pointsegList);
            return GraphicsHelper.Containsfunc(pointsegList, point);
        }

        /// <summary>
        /// 计算点坐标
        /// </summary>
        private void RefreshPointList()
        {
            // 计算贝塞尔控制点
            Point[] bcpts = new Point[6];
            Point tl = TransPoint(TLPt);
            Point tr = TransPoint(TRPt);
            Point br = TransPoint(BRPt);
            Point bl = TransPoint(BLPt);
            Point ptt;
            ptt = new Point();
            double w = tr.X - tl.X;
            double h = bl.Y - tl.Y;
            double left = tl.X;
            double top = tl.Y;
            // Both curve ends lie a quarter of the width from the left, one on the top edge and
            // one on the bottom edge. For example, a box at (0,0) with w 100 and h 80 gives ends
            // (25,0) and (25,80).
            bcpts[0].X = left + w / 4;
            bcpts[0].Y = top;
            bcpts[1].X = left + w / 4;
            bcpts[1].Y = top + h;
            ptt.X = left + w / 2;
            ptt.Y = top + h / 2;

            // ptt is the middle point handed to CalcCubicBezierCtlPts with the two ends; (50,40),
            // the box centre, in the example. The first two entries of the result become the first
            // curve's control points.
            List<Point> bezPts = GraphicsHelper.CalcCubicBezierCtlPts(bcpts[0], ptt, bcpts[1]);
            bcpts[2] = bezPts[0];
            bcpts[3] = bezPts[1];
            // The second curve is given the midpoint of the right edge, (100,40) in the example.
            // It therefore reaches further right than the first curve, and the gap between the two
            // arcs forms the crescent.
            ptt.X = left + w;
            ptt.Y = top + h / 2;

            bezPts = GraphicsHelper.CalcCubicBezierCtlPts(bcpts[0], ptt, bcpts[1]);
            bcpts[4] = bezPts[0];
            bcpts[5] = bezPts[1];

            if (this._pointList == null) return;

            _pointList.Clear();
            foreach(var pt in bcpts)
            {
                // Every point here is computed in the frame returned by TransPoint on the corners.
                // Each one goes through TransPoint2 before it is stored, the same order the
                // pentagon and star classes use.
                Point res = TransPoint2(pt);
                _pointList.Add(res);
            }
         }


    }
}
