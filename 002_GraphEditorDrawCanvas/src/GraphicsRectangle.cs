/*
 * Draws a rectangle as four lines between its stored corners TLPt, TRPt, BRPt and BLPt. Draw first
 * calls CalcResize, then updates center and _pointList from the corners. It strokes the edges and
 * finishes with the base drawing when IsDraw allows it. Store tags the element with its type
 * before the base class writes the rest.
 */
using System;
using System.Windows.Media;
using System.Windows;
using System.Xml;

namespace GraphEditor.DrawCanvas
{
    /// <summary>
    /// 矩形图形类
    /// </summary>
    public class GraphicsRectangle : GraphicsUnique
    {

        public GraphicsRectangle()
        { }
        
        public GraphicsRectangle(double left, double top, double right, double bottom, double width, double height, double lineWidth, System.Windows.Media.Color objectColor, double actualScale)
            : base(left, top, right, bottom, width, height, lineWidth, objectColor, actualScale)
        {
        }

        /// <summary>
        /// Sets the fields directly rather than passing them to a base constructor. It then stores
        /// the rotation in ParR and calls CalcRotatePoint, so the four corners must be assigned
        /// before that call.
        /// </summary>
        public GraphicsRectangle(Point topleft, Point topright, Point bottomright, Point bottomleft, double width, double height, double lineWidth, System.Windows.Media.Color objectColor, double actualScale,
            double rotate)
        {
            this.graphicsLineWidth = lineWidth;
            this.graphicsObjectColor = objectColor;
            this.graphicsActualScale = actualScale;
            this.canvasWidth = width;
            this.canvasHeight = height;
            canvasW = width;
            canvasH = height;
            //以下items在加载时需索引
            this.TLPt = topleft;
            this.TRPt = topright;
            this.BRPt = bottomright;
            this.BLPt = bottomleft;
            this.ParR = rotate;
            this.CalcRotatePoint();

        }

        public override void Draw(DrawingContext drawingContext)
        {
            if (null == drawingContext)
            {
                throw new ArgumentNullException("drawingContext");
            }

            CalcResize();
            // The centre is the midpoint of the TL to BR diagonal. This holds for rotated corners
            // too, because a rectangle's diagonals share a midpoint. It is updated even when
            // IsDraw later skips drawing.
            center.X = (TLPt.X + BRPt.X) / 2;
            center.Y = (TLPt.Y + BRPt.Y) / 2;
            // _pointList is rebuilt on every draw, in TL, TR, BR, BL order.
            _pointList.Clear();
            _pointList.Add(this.TLPt);
            _pointList.Add(this.TRPt);
            _pointList.Add(this.BRPt);
            _pointList.Add(this.BLPt);
            
            Pen pen = new Pen(GraphicsBase.handleBrush4, ActualLineWidth);
            if (IsDraw(TLPt, BRPt) == true)
            {
                // Edges follow the same corner order as _pointList and close from BLPt back to
                // TLPt.
                drawingContext.DrawLine(pen, TLPt, TRPt);
                drawingContext.DrawLine(pen, TRPt, BRPt);
                drawingContext.DrawLine(pen, BRPt, BLPt);
                drawingContext.DrawLine(pen, BLPt, TLPt);

                base.Draw(drawingContext);
            }
           
        }
        protected override void Store(ref XmlElement element)
        {
            element.SetAttribute("type", "GraphicsRectangle");
            base.Store(ref element);
        }
    }
}
