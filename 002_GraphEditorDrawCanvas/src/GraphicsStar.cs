/*
 * Draws a four-pointed star as a closed outline inside the rectangle's corners. Each Draw rescales
 * to the canvas, rebuilds eight vertices from the current corners and rotation, and strokes them
 * as one closed polyline. Hit testing and storage use the same point list through GraphicsUnique.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace GraphEditor.DrawCanvas
{
    public class GraphicsStar : GraphicsUnique
    {
        public GraphicsStar(double left, double top, double right, double bottom, double width, double height,
                            double lineWidth, Color objectColor, double actualScale)
            : base(left, top, right, bottom, width, height, lineWidth, objectColor, actualScale)
        {
        }

        public GraphicsStar(List<Point> pl, Point center, double rotate,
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
            // CalcResize runs before the vertices are rebuilt, because RefreshPointList reads the
            // corners it may rescale.
            CalcResize();
            RefreshPointList();
            if (_pointList.Count <= 0)
                return;
            // The outline is drawn only when IsDraw accepts the corners.
            if (IsDraw(TLPt, BRPt))
            {
                StreamGeometry geo = new StreamGeometry();

                using (StreamGeometryContext ctx = geo.Open())
                {
                    // BeginFigure with isClosed true joins the last vertex back to the first, and
                    // the remaining vertices go into one PolyLineTo.
                    ctx.BeginFigure(_pointList[0], true, true);
                    var pts = new PointCollection();
                    for (int i = 1; i < _pointList.Count; i++)
                    {
                        pts.Add(_pointList[i]);
                    }
                    ctx.PolyLineTo(pts, true, true);
                }
                // A null brush means only the outline is drawn, using handleBrush4 at the actual
                // line width.
                drawingContext.DrawGeometry(null, new Pen(handleBrush4, ActualLineWidth),
                                            geo);
                base.Draw(drawingContext);
            }
        }

        private void RefreshPointList()
        {
            // The vertices are laid out on the corners mapped by TransPoint, and each is mapped
            // back with TransPoint2, so the star follows ParR.
            var tlpt = TransPoint(TLPt);
            var trpt = TransPoint(TRPt);
            var brpt = TransPoint(BRPt);
            var blpt = TransPoint(BLPt);
            double width = trpt.X - tlpt.X;
            double height = blpt.Y - tlpt.Y;
            double X0 = tlpt.X;
            double Y0 = tlpt.Y;
            // The vertices alternate between edge midpoints and inner points offset by about 0.146
            // of the width and height from the centre. For a 100 × 100 box at (0,0) they are
            // (0,50), (35.4,64.6), (50,100), (64.6,64.6), (100,50), (64.6,35.4), (50,0) and
            // (35.4,35.4).
            double q = Math.Sin(Math.PI / 4);
            var pts = new Point[8];
            pts[0] = TransPoint2(new Point(X0, Y0 + height / 2));
            pts[1] = TransPoint2(new Point(X0 + width * q / 2, Y0 + height * (2-q) / 2));
            pts[2] = TransPoint2(new Point(X0 + width / 2, Y0 + height));

            pts[3] = TransPoint2(new Point(X0 + width * (2 - q) / 2, Y0 + height * (2 - q) / 2));
            pts[4] = TransPoint2(new Point(X0 + width, Y0 + height / 2));
            pts[5] = TransPoint2(new Point(X0 + width * (2 - q) / 2, Y0 + height * q / 2));
            pts[6] = TransPoint2(new Point(X0 + width / 2, Y0));
            pts[7] = TransPoint2(new Point(X0 + width * q / 2, Y0 + height * (q) / 2));

            if (_pointList == null)
                return;
            // The list is cleared and refilled in place, so a reference held through Points sees
            // the new vertices.
            _pointList.Clear();
            foreach (var pt in pts)
            {
                _pointList.Add(pt);
            }
        }
    }
}
