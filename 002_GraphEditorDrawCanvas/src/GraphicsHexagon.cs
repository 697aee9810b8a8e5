/*
 * Hexagon shape: the four corner points of its box become six vertices, stroked as a closed
 * outline. RefreshPointList runs TransPoint on the corners, takes width and height from the
 * results, builds the vertices, runs TransPoint2 on each, and refills _pointList. Points and Draw
 * both call it first, so the list follows the current corners. Draw also runs CalcResize before
 * the refresh and calls base.Draw after stroking. Store writes its type name on the XML element
 * before the base stores the rest.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Xml;

namespace GraphEditor.DrawCanvas
{
    public class GraphicsHexagon : GraphicsUnique
    {
        public GraphicsHexagon()
        {

        }
        public GraphicsHexagon(double left, double top, double right, double bottom, double width, double height, double lineWidth, Color objectColor, double actualScale)
            : base(left, top, right, bottom, width, height, lineWidth, objectColor, actualScale)
        {

        }

        public GraphicsHexagon(List<Point> pl, Point center, double rotate, double ExterWidth, double ExterHeight, double width, double height, double lineWidth, Color objectColor, double actualScale, Point tlpt, Point trpt, Point brpt, Point blpt) :
            base(pl, center, rotate, ExterWidth, ExterHeight, width, height, lineWidth, objectColor, actualScale, tlpt, trpt, brpt, blpt)
        {

        }

        private void RefreshPointList()
        {
            Point TLPoint = TransPoint(TLPt);
            Point TRPoint = TransPoint(TRPt);
            Point BRPoint = TransPoint(BRPt);
            Point BLPoint = TransPoint(BLPt);


            double Width = TRPoint.X - TLPoint.X;
            double Height = BLPoint.Y - TLPoint.Y;



            double X0 = TLPoint.X;
            double Y0 = TLPoint.Y;

            // Vertices start at the middle of the left side and run along the bottom, up the right
            // and back along the top, cutting the flat sides at the quarter points. Example: a box
            // from (0,0) to (8,4) gives (0,2), (2,4), (6,4), (8,2), (6,0), (2,0).
            Point point0 = new Point(X0, Y0 + Height / 2);
            Point point1 = new Point(X0 + Width / 4, Y0 + Height);
            Point point2 = new Point(X0 + Width * 3 / 4, Y0 + Height);
            Point point3 = new Point(X0 + Width, Y0 + Height / 2);
            Point point4 = new Point(X0 + Width * 3 / 4, Y0);
            Point point5 = new Point(X0 + Width / 4, Y0);

            point0 = TransPoint2(point0);
            point1 = TransPoint2(point1);
            point2 = TransPoint2(point2);
            point3 = TransPoint2(point3);
            point4 = TransPoint2(point4);
            point5 = TransPoint2(point5);

            Point[] pointArray = { point0, point1, point2, point3, point4, point5 };

            // The vertices are computed even when _pointList is null; in that case nothing is
            // stored.
            if (_pointList == null)
            {
                return;
            }
            _pointList.Clear();

            foreach (Point i in pointArray)
            {
                _pointList.Add(i);
            }
        }

        public override List<Point> Points
        {
            get
            {
                // Each read rebuilds the vertices, clearing and refilling the list in place.
                this.RefreshPointList();
                return this._pointList;
            }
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

            if (IsDraw(TLPt, BRPt)) //判断是否要绘制该图形的标志
            {
                //绘制六边形
                StreamGeometry streamGeometry = new StreamGeometry();
                using (StreamGeometryContext streamGeometryContext = streamGeometry.Open())
                {
                    // The first vertex opens the figure and the rest follow in one PolyLineTo. The
                    // figure is marked filled and closed, so the last vertex joins back to the
                    // first.
                    streamGeometryContext.BeginFigure(this._pointList[0], true, true);
                    PointCollection pl = new PointCollection();
                    for (int i = 1; i < this._pointList.Count; i++)
                    {
                        pl.Add(this._pointList[i]);
                    }
                    streamGeometryContext.PolyLineTo(pl, true, true);
                }
                // With a null brush nothing is painted inside; only the outline is stroked, with
                // handleBrush4 at ActualLineWidth.
                drawingContext.DrawGeometry(null, new Pen(GraphicsBase.handleBrush4, ActualLineWidth), streamGeometry);

                base.Draw(drawingContext);
            }
        }

        protected override void Store(ref XmlElement element)
        {
            element.SetAttribute("type", "GraphicsHexagon");
            base.Store(ref element);
        }
    }
}
