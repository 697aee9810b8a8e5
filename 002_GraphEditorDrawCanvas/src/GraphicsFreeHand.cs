/*
 * Holds a hand-drawn stroke as a list of PathPoint entries inherited from GraphicsPathBase. While
 * drawing, AddPoint appends raw pointer points and Draw joins them with straight black lines.
 * RefreshPointList thins the points by angle and gives each kept point cubic Bezier controls
 * computed from its neighbours, wrapping around the ends, and a closed path is then drawn as a
 * smooth loop. Fewer than two points draw nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GraphEditor.DrawCanvas
{
    public class GraphicsFreeHand : GraphicsPathBase
    {

        public GraphicsFreeHand()
        {

        }
        public GraphicsFreeHand(DrawingCanvas canvas)
            : base(canvas)
        {

        }

        public override void Draw(DrawingContext drawingContext)
        {
            if (drawingContext == null)
            {
                throw new ArgumentNullException("drawingContext");
            }
            if (PathList.Count < 2)
            {
                return;
            }
            CalcResize();
            if (IsClosed)
            {
                StreamGeometry myStreamGeometry = new StreamGeometry();
                using (StreamGeometryContext ctx = myStreamGeometry.Open())
                {
                    // Segment j runs from point j with its NextControl to point j+1 with its
                    // PreControl; the last BezierTo returns to PathList[0], closing the loop
                    // geometrically even though the figure's isClosed flag is false.
                    ctx.BeginFigure(PathList[0].CurPoint, true, false);
                    for (int j = 0; j < PathList.Count - 1; j++)
                    {
                        ctx.BezierTo(PathList[j].NextControl, PathList[j + 1].PreControl, PathList[j + 1].CurPoint, true, true);
                    }
                    ctx.BezierTo(PathList[PathList.Count - 1].NextControl, PathList[0].PreControl, PathList[0].CurPoint, true, true);
                }
                drawingContext.DrawGeometry(null, new Pen(GraphicsBase.handleBrush4, this.ActualLineWidth), myStreamGeometry);
            }
            else
            {
                for (int i = 0; i < PathList.Count - 1; i++)
                {
                    // Open strokes use an opaque black pen one unit thinner than ActualLineWidth.
                    drawingContext.DrawLine(new Pen(new SolidColorBrush(Color.FromArgb((byte)255, (byte)0, (byte)0, (byte)0)), this.ActualLineWidth - 1), PathList[i].CurPoint, PathList[i + 1].CurPoint);
                }
            }
        }

        #region 读写和复制
        protected override void Store(ref System.Xml.XmlElement element)
        {
            element.SetAttribute("type", "GraphicsFreeHand");
            base.Store(ref element);
        }

        #endregion

        public void AddPoint(PathPoint pt)
        {
            PathList.Add(pt);
            // Each appended point triggers a redraw.
            RefreshDrawing();
        }

        /// <summary>
        /// Replaces PathList with the thinned spline points; the tool calls it once, as the path
        /// closes.
        /// </summary>
        internal void RefreshPointList()
        {
            // At least two points are needed for the spline, as in Draw.
            if (PathList.Count < 2)
            {
                return;
            }
            List<Point> bezierList = new List<Point>();
            bezierList.Clear();
            bezierList = GetBezierPoints(this.PathList);
            PathList.Clear();
            for (int i = 0; i < bezierList.Count; i++)
            {
                // Each kept point starts with both controls on itself, and the passes below
                // replace them.
                PathList.Add(new PathPoint { CurPoint = bezierList[i], PreControl = bezierList[i], NextControl = bezierList[i], HasPreControl = true, HasNextControl = true });
            }
            // Neighbours wrap around: the first point uses the last as its predecessor and the
            // last uses the first as its successor, matching the closing segment in Draw. Each
            // call in the loop receives the already-updated previous entry.
            PathList[0] = GraphicsHelper.CalBezierControl(PathList[PathList.Count - 1], PathList[0], PathList[1]);
            for (int i = 0; i < PathList.Count - 2; i++)
            {
                PathList[i + 1] = GraphicsHelper.CalBezierControl(PathList[i], PathList[i + 1], PathList[i + 2]);
            }
            PathList[PathList.Count - 1] = GraphicsHelper.CalBezierControl(PathList[PathList.Count - 2], PathList[PathList.Count - 1], PathList[0]);
        }

        private List<Point> GetBezierPoints(List<PathPoint> pointList)
        {
            //返回的Bezier的数据点,经过筛选
            List<Point> Points = new List<Point>();
            // The first raw point is always kept; each middle point is judged against the last
            // kept point and the next raw point.
            Points.Add(pointList[0].CurPoint);
            //增加样条曲线的点
            for (int i = 1; i < pointList.Count - 1; i++)
            {
                //角度值
                double angle = GraphicsHelper.Angle(Points[Points.Count - 1], pointList[i].CurPoint, pointList[i + 1].CurPoint);
                //如果角度值小于120度，那么就存储样条曲线的点进去
                if (angle < 120)
                {
                    Points.Add(pointList[i].CurPoint);
                }
            }
            //最后添加结束点
            Points.Add(pointList[pointList.Count - 1].CurPoint);

            //中间点有效性检测
            for (int i = 0; i < Points.Count - 2; )
            {
                // Any middle point whose angle reaches 120 is removed and the scan restarts from
                // the beginning, so the loop ends only when every remaining middle triple is below
                // 120. Only indexes between the ends are removed, so the first and last points
                // survive.
                double angle = GraphicsHelper.Angle(Points[i], Points[i + 1], Points[i + 2]);
                if (angle >= 120)
                {
                    Points.RemoveAt(i + 1);
                    i = 0;
                }
                else
                {
                    i += 1;
                }
            }
            return Points;
        }
    }
}
