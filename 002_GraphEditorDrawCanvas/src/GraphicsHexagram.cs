/*
 * Six-pointed star shape, built from the four corner points of its box and stroked as a closed
 * 12-point outline. RefreshPointList places six tips on the box sides, treats them as two
 * triangles, and finds the six inner corners where neighbouring triangle edges cross. It then
 * stores all twelve points in outline order after TransPoint2. Draw follows the same sequence as
 * the hexagon: CalcResize, refresh, stop on an empty list, check IsDraw, stroke without fill, then
 * base.Draw.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace GraphEditor.DrawCanvas
{
    public class GraphicsHexagram : GraphicsUnique
    {
        public GraphicsHexagram(double left, double top, double right, double bottom, double width, double height, double lineWidth, Color objectColor, double actualScale)
            : base(left, top, right, bottom, width, height, lineWidth, objectColor, actualScale)
        {

        }

        public GraphicsHexagram(List<Point> pl, Point center, double rotate, double ExterWidth, double ExterHeight, double width, double height, double lineWidth, Color objectColor, double actualScale, Point tlpt, Point trpt, Point brpt, Point blpt) :
            base(pl, center, rotate, ExterWidth, ExterHeight, width, height, lineWidth, objectColor, actualScale, tlpt, trpt, brpt, blpt)
        {

        }
        public override void Draw(DrawingContext drawingContext)
        {
            if (drawingContext == null)
            {
                throw new ArgumentNullException("drawingContext");
            }

            CalcResize();
            this.RefreshPointList();

            //没有节点时不绘制
            if (this._pointList.Count <= 0)
            {
                return;
            }

            if (IsDraw(TLPt, BRPt))//判断是否要绘制该图形的标志
            {
                //绘制六角星
                StreamGeometry streamGeometry = new StreamGeometry();
                using (StreamGeometryContext streamGeometryContext = streamGeometry.Open())
                {
                    streamGeometryContext.BeginFigure(this._pointList[0], true, true);
                    PointCollection pl = new PointCollection();
                    for (int i = 1; i < this._pointList.Count; i++)
                    {
                        pl.Add(this._pointList[i]);
                    }
                    streamGeometryContext.PolyLineTo(pl, true, true);
                }
                drawingContext.DrawGeometry(null, new Pen(GraphicsBase.handleBrush4, ActualLineWidth), streamGeometry);

                base.Draw(drawingContext);
            }
        }

        private void RefreshPointList()
        {
            Point TLPoint = TransPoint(TLPt);
            Point TRPoint = TransPoint(TRPt);
            Point BRPoint = TransPoint(BRPt);
            Point BLPoint = TransPoint(BLPt);

            double[] kk = new double[6];
            double[] bb = new double[6];

            // RS is sin(30 degrees)/2 = 0.25, so the side tips sit a quarter and three quarters of
            // the way down the box.
            double RS = Math.Sin(Math.PI / 6) / 2;
            Point[] qPoint = new Point[12];


            // The points are found in the unrotated frame, where no star edge is vertical, and
            // rotated back as they are stored.
            qPoint[0] = new Point(TLPoint.X, TLPoint.Y + (BLPoint.Y - TLPoint.Y) * RS);
            qPoint[2] = new Point(TLPoint.X, TLPoint.Y + (BLPoint.Y - TLPoint.Y) * (1 - RS));
            qPoint[4] = new Point(TLPoint.X + (TRPoint.X - TLPoint.X) / 2, BRPoint.Y);
            qPoint[6] = new Point(TRPoint.X, TLPoint.Y + (BLPoint.Y - TLPoint.Y) * (1 - RS));
            qPoint[8] = new Point(TRPoint.X, TLPoint.Y + (BLPoint.Y - TLPoint.Y) * RS);
            qPoint[10] = new Point(TLPoint.X + (TRPoint.X - TLPoint.X) / 2, TLPoint.Y);

            for (int i = 0; i < 6; i++)
            {
                int indexa = (2 * i + 4) % 12;
                int indexb = 2 * i;

                // kk and bb store each line as y = kx + b, using the same intercept formula as
                // GraphicsHelper.GetLineInfo.
                kk[i] = (qPoint[indexa].Y - qPoint[indexb].Y) / (qPoint[indexa].X - qPoint[indexb].X);
                bb[i] = (qPoint[indexa].X * qPoint[indexb].Y - qPoint[indexb].X * qPoint[indexa].Y) / (qPoint[indexa].X - qPoint[indexb].X);
            }


            for (int i = 0; i < 6; i++)
            {
                Point p = new Point();

                int lineNum = (i + 1) % 6;

                // Neighbouring lines i and i+1 intersect at an inner corner, stored between the
                // tips.
                p.X = (bb[lineNum] - bb[i]) / (kk[i] - kk[lineNum]);
                p.Y = (kk[i] * bb[lineNum] - kk[lineNum] * bb[i]) / (kk[i] - kk[lineNum]);

                qPoint[(2 * i + 3) % 12] = p;

            }

            // All twelve points are computed before this check, which only skips storing them.
            if (_pointList == null)
            {
                return;
            }
            _pointList.Clear();

            foreach (Point i in qPoint)
            {
                _pointList.Add(TransPoint2(i));
            }

        }
    }
}
