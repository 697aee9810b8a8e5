/*
 * Draws and hit-tests an ellipse held as the four corner points of a possibly rotated rectangle
 * from GraphicsRectangleBase, with ParR as its rotation. Each Draw rescales, takes the centre as
 * the midpoint of TLPt and BRPt, and sets the radii to half the extents of those corners after
 * TransPoint. The ellipse is drawn axis-aligned under a rotation of −ParR about the centre, and
 * Contains applies the matching ellipse inequality. The radii are saved and loaded with the base
 * data, but Draw recomputes them from the corners.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Xml;
using GraphEditor.DrawCanvas;

namespace GraphEditor.DrawCanvas
{
	/// <summary>
	/// Summary description for GraphicsEllipse
	/// </summary>
    public class GraphicsEllipse : GraphicsRectangleBase
    {
        private double radiusX;
        private double radiusY;

        /// <summary>
        /// The radius setters only assign; Draw overwrites both radii from the corners on its next
        /// call.
        /// </summary>
        public double RadiusX
        {
            get { return radiusX; }
            set
            {
                if (radiusX != value)
                {
                    radiusX = value;
                }
            }
        }
        public double RadiusY
        {
            get { return radiusY; }
            set
            {
                if (radiusY != value)
                {
                    radiusY = value;
                }
            }
        }

        public GraphicsEllipse()
        {
        }

        public GraphicsEllipse(double left, double top,
            double right, double bottom,
            double width, double height, double lineWidth,
            Color objectColor, double actualScale)
            : base(left, top, right, bottom,
            width, height, lineWidth, objectColor, actualScale)
        {
        }

        /// <summary>
        /// Builds the shape from saved geometry: rotation, centre, extents and the four corners go
        /// to the base state, and the radii are left to the first Draw.
        /// </summary>
        public GraphicsEllipse(Point center, double rotate, double ExterWidth, double ExterHeight,
            double width, double height, double lineWidth,
            Color objectColor, double actualScale, Point tlpt, Point trpt, Point brpt,
            Point blpt)
            : base(width, height, lineWidth, objectColor, actualScale)
        {
            this.ParR = rotate;
            this.center = center;
            this.externWidth = ExterWidth;
            this.externHeight = ExterHeight;
            SetPoint(tlpt, trpt, brpt, blpt);
        }

        public override void Draw(DrawingContext drawingContext)
        {
            if (drawingContext == null)
            {
                throw new ArgumentNullException("drawingContext");
            }

            CalcResize();

            center = new Point((TLPt.X + BRPt.X)/2, (TLPt.Y + BRPt.Y) / 2);
           Point temptl = TransPoint(TLPt);
           Point tempbr = TransPoint(BRPt);
           externWidth = Math.Abs(temptl.X - tempbr.X);
           externHeight = Math.Abs(temptl.Y - tempbr.Y);
            
                // Half-extents: transformed corners 100 apart in X and 60 apart in Y give radii 50
                // and 30.
                radiusX = externWidth / 2;
                radiusY = externHeight / 2;
         

            if (IsDraw(TLPt, BRPt))
            {
                // Rotating by −ParR about center turns the axis-aligned ellipse into the rotated
                // shape; the matching Pop keeps later drawing unrotated.
                RotateTransform rotatetransform = new RotateTransform(-ParR, this.center.X, this.center.Y);
                drawingContext.PushTransform(rotatetransform);
                drawingContext.DrawEllipse(null, new Pen(GraphicsBase.handleBrush4, this.ActualLineWidth), center, radiusX, radiusY);
                drawingContext.Pop();

                // base.Draw runs after Pop, outside the rotation.
                base.Draw(drawingContext);
            }
        }

        public override bool Contains(Point point)
        {
            // Ellipse test in centre-relative coordinates: with half-extents 50 and 25, an offset
            // of (30,10) after TransPoint gives 0.36 + 0.16 = 0.52 ≤ 1, so the point is inside. A
            // zero extent makes the terms non-finite, and the test returns false.
            double a = externWidth / 2;
            double b = externHeight / 2;
            point.X = point.X-center.X;
            point.Y = point.Y-center.Y; 
                point = TransPoint(point);
            return Math.Pow(point.X, 2) / Math.Pow(a, 2) + Math.Pow(point.Y, 2) / Math.Pow(b, 2) <= 1;

        }

        #region 读写和复制
        protected override void Store(ref System.Xml.XmlElement element)
        {
            element.SetAttribute("type", "GraphicsEllipse");
            element.SetAttribute("radiusX", radiusX.ToString());
            element.SetAttribute("radiusY", radiusY.ToString());
            base.Store(ref element);
        }

        public override void Load(XmlElement element)
        {
            // A missing or unparsable attribute leaves the radius at 0, since TryParse writes 0 on
            // failure.
            double.TryParse(element.GetAttribute("radiusX"), out radiusX);
            double.TryParse(element.GetAttribute("radiusY"), out radiusY);

            base.Load(element);
        }
        #endregion

        public void SetParam(Point center, double rotate, double ExterWidth, double ExterHeight,
            double width, double height, double lineWidth,
            Color objectColor, double actualScale, Point tlpt, Point trpt, Point brpt,
            Point blpt)
        {
            // Reassigns the same state as the corner-based constructor on an existing object, plus
            // the pen, the scale and canvasW/canvasH.
            this.graphicsLineWidth = lineWidth;
            this.graphicsObjectColor = objectColor;
            this.graphicsActualScale = actualScale;
            this.ParR = rotate;
            this.center = center;
            this.canvasW = width;
            this.canvasH = height;

            this.externWidth = ExterWidth;
            this.externHeight = ExterHeight;

            SetPoint(tlpt, trpt, brpt, blpt);
        }
	}
}
