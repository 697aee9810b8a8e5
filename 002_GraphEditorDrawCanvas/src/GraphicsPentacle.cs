/*
 * Draws a five-pointed star whose ten corners are derived from the bounding box. RefreshPointList
 * places the five tips, intersects the five lines that join every second tip to find the five
 * inner corners, and stores all ten in outline order in _pointList. Draw refreshes these points
 * after CalcResize and strokes them as one closed polyline. The Points property also refreshes
 * them before returning the list.
 */
using System;
using System.Linq;
using System.Windows.Media;
using System.Windows;
using System.Collections.Generic;
using System.Xml;

namespace GraphEditor.DrawCanvas
{
    /// <summary>
    /// 五角星形图形类
    /// </summary>
    public class GraphicsPentacle : GraphicsUnique
    {
        public GraphicsPentacle()
            : base()
        { }

        public GraphicsPentacle(double left, double top, double right, double bottom, double width, double height, double lineWidth, System.Windows.Media.Color objectColor, double actualScale)
            : base(left, top, right, bottom, width, height, lineWidth, objectColor, actualScale)
        {
        }

        public GraphicsPentacle(List<System.Windows.Point> pl, Point center, double rotate, double ExterWidth, double ExterHeight, double width, double height, double lineWidth, System.Windows.Media.Color objectColor, double actualScale,
            Point tlpt, Point trpt, Point brpt, Point blpt)
            : base(pl, center, rotate, ExterWidth, ExterHeight, width, height, lineWidth, objectColor, actualScale,
            tlpt, trpt, brpt, blpt)
        {
        }
        public override void Draw(DrawingContext drawingContext)
        {
            if (null == drawingContext)
            {
                throw new ArgumentNullException("drawingContext");
            }

            // 缩放后的包围框坐标点（canvas控件中的坐标）
            CalcResize();

            // 刷新坐标点
            RefreshPointList();

            if (_pointList.Count <= 0) return;

            if (IsDraw(TLPt, BRPt) == true)
            {
                StreamGeometry sg = new StreamGeometry();
                using (StreamGeometryContext sgc = sg.Open())
                {
                    sgc.BeginFigure(_pointList[0], true, true);
                    PointCollection points = new PointCollection();
                    for (int i = 1; i < _pointList.Count; i++)
                    {
                        points.Add(_pointList[i]);
                    }
                    sgc.PolyLineTo(points, true, true);
                }

                drawingContext.DrawGeometry(null, new Pen(GraphicsBase.handleBrush4, ActualLineWidth), sg);
                base.Draw(drawingContext);
            }
        }

        protected override void Store(ref XmlElement element)
        {
            element.SetAttribute("type", "GraphicsPentacle");
            base.Store(ref element);
        }

        /// <summary>
        /// 计算点坐标
        /// </summary>
        private void RefreshPointList()
        {
            Point tl = TransPoint(TLPt);
            Point tr = TransPoint(TRPt);
            Point br = TransPoint(BRPt);
            Point bl = TransPoint(BLPt);
            double[] A = new double[5];
            double[] B = new double[5];
            double width = tr.X - tl.X;
            double height = bl.Y - tl.Y;
            double left = tl.X;
            double top = tl.Y;
            Point[] pt = new Point[10];
            // The tips fill the even slots. For example, if TransPoint2 left points unchanged, a
            // box at (0,0) with width 100 and height 80 gives (0,30), (20,80), (80,80), (100,30)
            // and (50,0).
            pt[0] = TransPoint2(new System.Windows.Point(left, top + height * 3 / 8));
            pt[2] = TransPoint2(new System.Windows.Point(left + width / 5, top + height));
            pt[4] = TransPoint2(new System.Windows.Point(left + width * 4 / 5, top + height));
            pt[6] = TransPoint2(new System.Windows.Point(left + width, top + height * 3 / 8));
            pt[8] = TransPoint2(new System.Windows.Point(left + width / 2, top));
            for (int i = 0; i < 5; i++)
            {
                int m1 = ((2 * i + 4) % 10);
                int m2 = (2 * i);
                A[i] = (pt[m1].Y - pt[m2].Y) / (pt[m1].X - pt[m2].X);
                B[i] = (pt[m1].X * pt[m2].Y - pt[m2].X * pt[m1].Y) / (pt[m1].X - pt[m2].X);
            }
            for (int i = 0; i < 5; i++)
            {
                Point temp;
                temp = new System.Windows.Point();
                int k = ((i + 1) % 5);
                temp.X = (B[k] - B[i]) / (A[i] - A[k]);
                temp.Y = (A[i] * B[k] - A[k] * B[i]) / (A[i] - A[k]);
                pt[(2 * i + 3) % 10] = temp;
            }
            if (this._pointList == null) return;

            // The inner corners come from tips that have already been transformed, so unlike the
            // tips they do not pass through TransPoint2.
            _pointList.Clear();
            foreach (var p in pt)
            {
                _pointList.Add(p);
            }
        }

        /// <summary>
        /// Recomputes the corners on every read, so callers get points for the current box without
        /// waiting for a Draw.
        /// </summary>
        public override List<Point> Points
        {
            get
            {
                RefreshPointList();
                return _pointList;
            }
        }
    }
}
