/*
 * Draws a right-pointing block arrow on a WPF DrawingContext. Each Draw call rebuilds a
 * seven-point outline from the four corner points in RefreshPointList, strokes it as one closed
 * polyline and then hands over to the base class draw. The arrow keeps no state beyond what
 * GraphicsUnique holds.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace GraphEditor.DrawCanvas
{
    ///////////////////////////////////////////////////////////////////////////////////
    #region 箭头构件
    public class GraphicsArrow : GraphicsUnique
    {
        #region 构造方法

        /// <summary>
        /// Both constructors pass every argument unchanged to GraphicsUnique.
        /// </summary>
        public GraphicsArrow(double left, double top, double right, double bottom,
            double width, double height, double lineWidth, Color objectColor, double actualScale)
            : base(left, top, right, bottom, width, height, lineWidth, objectColor, actualScale)
        {
        }

        public GraphicsArrow(List<Point> pl, Point center, double rotate, double ExterWidth, double ExterHeight,
            double width, double height, double lineWidth, Color objectColor, double actualScale,
            Point tlpt, Point trpt, Point brpt, Point blpt)
            : base(pl, center, rotate, ExterWidth, ExterHeight, width, height, lineWidth, objectColor,
            actualScale, tlpt, trpt, brpt, blpt)
        {
        }

        #endregion

        #region IGraphics 成员
        public override void Draw(DrawingContext drawingContext)
        {
            if (drawingContext == null)
                throw new ArgumentNullException("drawingContext");
            CalcResize();

            RefreshPointList();
            // An empty list leaves nothing to outline, so neither the shape nor the base drawing
            // runs.
            if (_pointList.Count <= 0)
                return;

            // The outline is drawn when IsDraw accepts its corners; the handles only while selected.
            if (IsDraw(TLPt, BRPt))
            {
                StreamGeometry streamGeometry = new StreamGeometry();
                using (StreamGeometryContext context = streamGeometry.Open())
                {
                    // The figure is closed, so the segment from the last point back to pt[0]
                    // completes the tail edge without repeating the first point.
                    context.BeginFigure(_pointList[0], true, true);
                    PointCollection _pointss = new PointCollection();
                    for (int i = 1; i < _pointList.Count; i++)
                    {
                        _pointss.Add(_pointList[i]);
                    }
                    context.PolyLineTo(_pointss, true, true);
                }

                // 绘制对象
                drawingContext.DrawGeometry(null, new Pen(GraphicsBase.handleBrush4, ActualLineWidth), streamGeometry);

                base.Draw(drawingContext);
            }
        }
        #endregion

        /// <summary>
        /// Corners mapped by TransPoint to (0,0), (100,0), (100,80) and (0,80) give, before
        /// TransPoint2, (0,20), (0,60), (50,60), (50,80), the tip (100,40), then (50,0) and
        /// (50,20). That is a shaft over the middle half of the height, with a head filling the
        /// right half.
        /// </summary>
        private void RefreshPointList()
        {
            Point[] pt = new Point[7];
            Point t1 = TransPoint(TLPt);
            Point t2 = TransPoint(TRPt);
            Point t3 = TransPoint(BRPt);
            Point t4 = TransPoint(BLPt);
            pt[0] = TransPoint2(new Point(t1.X, t1.Y + (t4.Y - t1.Y) / 4));
            pt[1] = TransPoint2(new Point(t1.X, t1.Y + (t4.Y - t1.Y) * 3 / 4));
            pt[2] = TransPoint2(new Point(t1.X + (t2.X - t1.X) / 2, t1.Y + (t4.Y - t1.Y) * 3 / 4));
            pt[3] = TransPoint2(new Point(t1.X + (t2.X - t1.X) / 2, t3.Y));
            pt[4] = TransPoint2(new Point(t2.X, t2.Y + (t3.Y - t2.Y) / 2));
            pt[5] = TransPoint2(new Point(t1.X + (t2.X - t1.X) / 2, t1.Y));
            pt[6] = TransPoint2(new Point(t1.X + (t2.X - t1.X) / 2, t1.Y + (t4.Y - t1.Y) / 4));
            // When there is no list, the computed points are dropped.
            if (_pointList == null)
                return;
            _pointList.Clear();
            foreach (Point p in pt)
            {
                _pointList.Add(p);
            }
        }
    }
    #endregion

}
