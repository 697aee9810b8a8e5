/*
 * Draws a pentagon from five points placed on the edges of the bounding box. Draw calls CalcResize
 * and lets RefreshPointList rebuild _pointList. It then strokes the points as one closed polyline
 * and finishes with the base drawing, when IsDraw allows it.
 */
using System;
using System.Linq;
using System.Windows.Media;
using System.Windows;
using System.Collections.Generic;


namespace GraphEditor.DrawCanvas
{
    /// <summary>
    /// 五角形图形类
    /// </summary>
    public class GraphicsPentagon : GraphicsUnique
    {
        public GraphicsPentagon(double left, double top, double right, double bottom, double width, double height, double lineWidth, System.Windows.Media.Color objectColor, double actualScale)
            : base(left, top, right, bottom, width, height, lineWidth, objectColor, actualScale)
        {
        }

        public GraphicsPentagon(List<System.Windows.Point> pl, Point center, double rotate, double ExterWidth, double ExterHeight, double width, double height, double lineWidth, System.Windows.Media.Color objectColor, double actualScale,
            Point tlpt, Point trpt, Point brpt, Point blpt)
            : base(pl, center, rotate, ExterWidth, ExterHeight, width, height, lineWidth, objectColor, actualScale,
            tlpt, trpt, brpt, blpt)
        { }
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

            // IsDraw receives the box corners TLPt and BRPt. When it returns false, neither the
            // outline nor the base drawing is produced, though the points have already been
            // refreshed.
            if (IsDraw(TLPt, BRPt) == true)
            {
                StreamGeometry sg = new StreamGeometry();
                using (StreamGeometryContext sgc = sg.Open())
                {
                    // The first point starts the figure and the other four go into one PolyLineTo.
                    // Because isClosed is true, the edge from the last point back to the first is
                    // added without a sixth point.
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
        /// <summary>
        /// 计算点坐标
        /// </summary>
        private void RefreshPointList()
        {
            
            // The four corners go through TransPoint and the width and height are measured from
            // them. Each vertex built in that frame then goes through TransPoint2.
            Point tl = TransPoint(TLPt);
            Point tr = TransPoint(TRPt);
            Point br = TransPoint(BRPt);
            Point bl = TransPoint(BLPt);
            double width = tr.X - tl.X;
            double height = bl.Y - tl.Y;
            double left = tl.X;
            double top = tl.Y;
            Point[] pt = new Point[5];
            // Vertices are listed in outline order, starting on the left edge 3/8 of the height
            // down. For example, if TransPoint2 left points unchanged, a box at (0,0) with width
            // 100 and height 80 gives (0,30), (20,80), (80,80), (100,30) and (50,0), the same five
            // points the star uses as its tips.
            pt[0] = TransPoint2(new System.Windows.Point(left, top + height * 3 / 8));
            pt[1] = TransPoint2(new System.Windows.Point(left + width / 5, top + height));
            pt[2] = TransPoint2(new System.Windows.Point(left + width * 4 / 5, top + height));
            pt[3] = TransPoint2(new System.Windows.Point(left + width, top + height * 3 / 8));
            pt[4] = TransPoint2(new System.Windows.Point(left + width / 2, top));
            if (this._pointList == null) return;
            
            _pointList.Clear();
            foreach(var p in pt)
            {
                _pointList.Add(p);
            }
        }
    }
}
