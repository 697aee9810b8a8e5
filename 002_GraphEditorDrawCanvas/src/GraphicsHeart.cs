/*
 * Draws a heart inside the rectangle given by the four corner points of GraphicsUnique. Each Draw
 * rescales, then RefreshPointList rebuilds six points from the corners: a notch and a tip shared
 * by two cubic Bezier figures, and two control points for each lobe. The points are computed from
 * the corners after TransPoint and placed back with TransPoint2. Contains turns the curve into
 * segments in pointsegList with transBeziertoSeg and tests the point with
 * GraphicsHelper.Containsfunc.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GraphEditor.DrawCanvas
{
 public   class GraphicsHeart : GraphicsUnique
    {
     /// <summary>
     /// Passed by ref to transBeziertoSeg on each Contains call, then tested.
     /// </summary>
     private List<Point> pointsegList;
        public GraphicsHeart(double left, double top, double right, double bottom,
            double width, double height, double lineWidth,
            Color objectColor, double actualScale)
            : base(left, top, right, bottom, width, height, lineWidth, objectColor, actualScale)
        {
            pointsegList = new List<Point>();
        }
        public GraphicsHeart(List<Point> pl, Point center, double rotate, double ExterWidth, double ExterHeight,
            double width, double height, double lineWidth,
            Color objectColor, double actualScale, Point tlpt, Point trpt, Point brpt,
            Point blpt)
            : base(pl, center, rotate, ExterWidth, ExterHeight, width, height, lineWidth, objectColor, actualScale, tlpt, trpt, brpt, blpt)
        {
            pointsegList = new List<Point>();
        }
     public override void Draw(DrawingContext drawingContext)
        {
            if (drawingContext == null)
            {
                throw new ArgumentNullException("drawingContext");
            }

            CalcResize();
            RefreshPointList();
            // Draw reads indexes 0 to 5, and RefreshPointList fills exactly six entries.
            if (_pointList.Count <= 0)
            {
                return;
            }
            if (IsDraw(TLPt, BRPt))
            {
                PathGeometry myPathGeometry = new PathGeometry();
                PathFigure myPathFigure = new PathFigure();
                myPathFigure.StartPoint = _pointList[0];
                // Left lobe: from the notch (0) to the tip (1) with controls 2 and 3; the right
                // lobe below mirrors it with controls 4 and 5.
                BezierSegment myBezierSegment = new BezierSegment(_pointList[2], _pointList[3], _pointList[1], true);
                myPathFigure.Segments.Add(myBezierSegment);
                myPathGeometry.Figures.Add(myPathFigure);
                PathFigure myPathFigureR = new PathFigure();
                myPathFigureR.StartPoint = _pointList[0];
                BezierSegment myBezierSegmentR = new BezierSegment(_pointList[4], _pointList[5], _pointList[1], true);
                myPathFigureR.Segments.Add(myBezierSegmentR);
                myPathGeometry.Figures.Add(myPathFigureR);
                drawingContext.DrawGeometry(null, new Pen(GraphicsBase.handleBrush4, this.ActualLineWidth), myPathGeometry);
                base.Draw(drawingContext);
            }
        }

  

        public override bool Contains(Point point)
        {
            transBeziertoSeg(ref pointsegList);
            return GraphicsHelper.Containsfunc(pointsegList, point);
        }
       

        private void RefreshPointList()
        {
            Point[] _newPointsArray = new Point[6];
            Point temppoint1 = TransPoint(TLPt);//lt
            Point temppoint2 = TransPoint(TRPt);//rt
            Point temppoint3 = TransPoint(BRPt);//rb
            Point temppoint4 = TransPoint(BLPt);//lb
            // dX is the width along the top edge and dY the height along the left edge in the
            // transformed frame.
            double dX = temppoint2.X - temppoint1.X;
            double dY = temppoint4.Y - temppoint1.Y;
            double X1 = temppoint1.X;
            double Y1 = temppoint1.Y;

            // Example with the top-left corner at (0,0), dX 130 and dY 90: notch (65, 22.5), tip
            // (65, 90), left controls (18.6, −10) and (−10, 36), right controls (111.4, −10) and
            // (140, 36), so the lobe controls reach above and outside the box.
            _newPointsArray[0].X = X1 + dX / 2;
            _newPointsArray[0].Y = Y1 + dY / 4;

            _newPointsArray[1].X = X1 + dX/2;
            _newPointsArray[1].Y = Y1 + dY;

            _newPointsArray[2].X = X1 + dX/7;
            _newPointsArray[2].Y = Y1 - dY/9;

            _newPointsArray[3].X =X1 - dX/13;
            _newPointsArray[3].Y = Y1 + dY*2/5;

            _newPointsArray[4].X = X1 + dX*6/7;
            _newPointsArray[4].Y = Y1 - dY/9;

            _newPointsArray[5].X =X1 + dX*14/13;
            _newPointsArray[5].Y = Y1 + dY*2/5;

            // Without a list nothing is replaced; otherwise the six points overwrite its contents.
            if (_pointList == null)
            {
                return;
            }
            _pointList.Clear();
            foreach (var item in _newPointsArray)
            {
                Point temp = TransPoint2(item); 
                _pointList.Add(temp);
            }
        }
    }
}
