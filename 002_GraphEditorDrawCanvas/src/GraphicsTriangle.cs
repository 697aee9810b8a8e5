/*
 * Draws a triangle whose base is the rectangle's bottom edge and whose apex is the top-edge
 * midpoint. The vertices are rebuilt from the corners and rotation on every Draw and stroked as a
 * closed outline, and hit testing and storage come from GraphicsUnique.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace GraphEditor.DrawCanvas
{
    public class GraphicsTriangle: GraphicsUnique
    {
        public GraphicsTriangle(double left, double top, double right, double bottom, double width, double height,
                                double lineWidth, Color objectColor, double actualScale)
            : base(left, top, right, bottom, width, height, lineWidth, objectColor, actualScale)
        {
        }

        public GraphicsTriangle(List<Point> pl, Point center, double rotate,
                                double ExterWidth, double ExterHeight, double width, double height,
                                double lineWidth, Color objectColor, double actualScale,
                                Point tlpt, Point trpt, Point brpt, Point blpt)
            : base(pl, center, rotate, ExterWidth, ExterHeight, width, height, lineWidth, objectColor, actualScale, tlpt,
                   trpt, brpt, blpt)
        {
        }

        public override void Draw(DrawingContext drawingContext)
        {
            if (drawingContext == null)
            {
                throw new ArgumentNullException("drawingContext");
            }
            // Rescaling first means the vertices below are built from corners already fitted to
            // the canvas size.
            CalcResize();
            RefreshPointList();
            if (_pointList.Count <= 0)
                return;
            // When IsDraw rejects the corners, nothing is drawn, including base.Draw.
            if (IsDraw(TLPt, BRPt))
            {
                StreamGeometry geo = new StreamGeometry();

                using (StreamGeometryContext ctx = geo.Open())
                {
                    ctx.BeginFigure(_pointList[0], true, true);
                    var pts = new PointCollection();
                    for (int i = 1; i < _pointList.Count; i++)
                    {
                        pts.Add(_pointList[i]);
                    }
                    ctx.PolyLineTo(pts, true, true);
                }
                drawingContext.DrawGeometry(null, new Pen(handleBrush4, ActualLineWidth),
                                            geo);
                base.Draw(drawingContext);
            }
        }

        private void RefreshPointList()
        {
            var tlpt = TransPoint(TLPt);
            var trpt = TransPoint(TRPt);
            var brpt = TransPoint(BRPt);
            var blpt = TransPoint(BLPt);
            double width = trpt.X - tlpt.X;
            double height = blpt.Y - tlpt.Y;
            double X0 = tlpt.X;
            double Y0 = tlpt.Y;
            var pts = new Point[3];
            // A 100 × 80 box with top-left (10,20) gives (10,100), (110,100) and apex (60,20)
            // before each point is mapped back through TransPoint2.
            pts[0] = TransPoint2(new Point(X0, Y0 + height));
            pts[1] = TransPoint2(new Point(X0 + width, Y0 + height));
            pts[2] = TransPoint2(new Point(X0 + width / 2, Y0));

            if (_pointList == null)
                return;
            _pointList.Clear();
            foreach (var pt in pts)
            {
                _pointList.Add(pt);
            }
        }
    }
}
