/*
 * Draws an editable path of cubic Bezier segments between consecutive PathPoint nodes. When
 * IsClosed is set it adds one more segment from the last node back to the first. AddPoint and
 * MoveLastPtTo change the node list and then call RefreshDrawing. Draw rebuilds the whole geometry
 * from PathList each time.
 */
using System.Windows;
using System.Windows.Media;
using System;
using System.Xml;

namespace GraphEditor.DrawCanvas
{
    public class GraphicsPathLine : GraphicsPathBase
    {
        public GraphicsPathLine() : base()
        {

        }

        public GraphicsPathLine(DrawingCanvas canvas): base(canvas)
        {
            
        }

        public void AddPoint(PathPoint pt)
        {
            PathList.Add(pt);
            this.RefreshDrawing();
        }

        /// <summary>
        /// Swaps the last node for a new one. On an empty list RemoveAt(-1) throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void MoveLastPtTo(PathPoint pt)
        {
            PathList.RemoveAt(PathList.Count - 1);
            PathList.Add(pt);
            this.RefreshDrawing();
        }

        public override void Draw(DrawingContext drawingContext)
        {
            if (null == drawingContext)
            {
                throw new ArgumentNullException("drawingContext");
            }
            // Draws the dashed handle line through the last point's two control points while the
            // path is still being built and holds a point.
            if (!IsClosed && PathList.Count > 0)
            {
                // The guide pen is one unit thinner than the path outline.
                Pen abc = new Pen(new SolidColorBrush(Color.FromArgb(255, 0, 0, 0)), ActualLineWidth - 1);
                abc.DashStyle = DashStyles.Dash;
                abc.DashCap = PenLineCap.Round;
                drawingContext.DrawLine(abc,
                    PathList[PathList.Count - 1].PreControl,
                    PathList[PathList.Count - 1].NextControl);
            }
            // With fewer than two nodes there is no segment, so at most the guide line has been
            // drawn.
            if (PathList.Count < 2)
            {
                return;
            }
            CalcResize();
            StreamGeometry sg = new StreamGeometry();
            using (StreamGeometryContext sgc = sg.Open())
            {
                sgc.BeginFigure(PathList[0].CurPoint, true, false);
                for (int i = 0; i < PathList.Count-1; i++)
                {
                    // Each segment uses node i's outgoing control and node i+1's incoming control.
                    // A missing control falls back to that node's own point, and when both are
                    // missing the curve reduces to a straight line.
                    sgc.BezierTo(PathList[i].HasNextControl == true ?  PathList[i].NextControl:PathList[i].CurPoint,
                        PathList[i + 1].HasPreControl == true ? PathList[i + 1].PreControl : PathList[i + 1].CurPoint,
                        PathList[i + 1].CurPoint, true, true);
                }
                if (IsClosed)
                {
                    // The figure was opened with isClosed false, so this explicit segment is what
                    // joins the ends. It follows the same fallback rule, running from the last
                    // node to the first.
                    sgc.BezierTo(PathList[PathList.Count - 1].HasNextControl == true ? PathList[PathList.Count - 1].NextControl : PathList[PathList.Count - 1].CurPoint,
                        PathList[0].HasPreControl == true ? PathList[0].PreControl : PathList[0].CurPoint,
                        PathList[0].CurPoint, true, true);
                }
            }
            drawingContext.DrawGeometry(null, new Pen(GraphicsBase.handleBrush4, ActualLineWidth), sg);
        }

        protected override void Store(ref XmlElement element)
        {
            element.SetAttribute("type", "GraphicsPathLine");
            base.Store(ref element);
        }
    }
}
