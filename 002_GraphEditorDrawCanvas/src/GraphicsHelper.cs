/*
 * Static geometry helpers for the drawing canvas. GetLineInfo classifies a segment by slope,
 * intercept and screen direction, and CalcHandPoint uses that result to place a handle beside a
 * point on the segment. Other helpers cover Bezier control points and sampling, the angle at a
 * vertex, a point-in-polygon test, and turning points about a centre or the origin. The
 * rotate-handle search turns a box into a rotated frame with TransPoint and tests candidate points
 * against the canvas with Rect.Contains; when none fits, it clips the box edges with
 * GetLineWithCanvasIntersection and Get_line_intersection. The class holds no fields, so results
 * come back only through return values, ref parameters and the PathPoint given to
 * CalBezierControl.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Ink;


namespace GraphEditor.DrawCanvas
{
    public static class GraphicsHelper
    {
        #region 几何图形处理公式
        /// <summary>
        /// 获取线条的信息
        /// </summary>
        /// <param name="lstart">起始点</param>
        /// <param name="lend">结束点</param>
        /// <returns>线条信息</returns>
        public static LineInfo GetLineInfo(Point lstart, Point lend)
        {
            LineInfo lineInfo = new LineInfo();

            double k = 0.0;
            double b = 0.0;
            // MAX remains only when both points coincide: none of the branches below match, and
            // the slope and intercept both become 0/0, which is NaN.
            LineDirection direction = LineDirection.MAX;

            // Directions follow screen coordinates, where Y grows downward, so a larger end Y
            // means DOWN. Vertical lines get a NaN slope and keep b at 0, since y = kx + b cannot
            // describe them.
            if (lend.X == lstart.X && lstart.Y < lend.Y)
            {
                k = double.NaN;
                direction = LineDirection.DOWN;
            }
            else if (lend.X == lstart.X && lstart.Y > lend.Y)
            {
                k = double.NaN;
                direction = LineDirection.UP;
            }
            else if (lend.Y == lstart.Y && lend.X > lstart.X)
            {
                // For a horizontal line the slope is 0 and the intercept is simply the shared Y.
                k = 0.0;
                b = lstart.Y;
                direction = LineDirection.RIGHT;
            }
            else if (lend.Y == lstart.Y && lend.X < lstart.X)
            {
                k = 0.0;
                b = lstart.Y;
                direction = LineDirection.LEFT;
            }
            else
            {

                // Example: (1,3) to (3,7) is RIGHTDOWN, with k = 4/2 = 2 and b = (3*3 - 1*7)/2 =
                // 1, which gives y = 2x + 1.
                if (lend.Y > lstart.Y && lend.X > lstart.X)
                {
                    direction = LineDirection.RIGHTDOWN;
                }
                else if (lend.Y > lstart.Y && lend.X < lstart.X)
                {
                    direction = LineDirection.LEFTDOWN;
                }
                else if (lend.Y < lstart.Y && lend.X < lstart.X)
                {
                    direction = LineDirection.LEFTUP;
                }
                else if (lend.Y < lstart.Y && lend.X > lstart.X)
                {
                    direction = LineDirection.RIGHTUP;
                }
                //计算直线的斜率k
                k = (lend.Y - lstart.Y) / (lend.X - lstart.X);
                //计算直线的截距b
                b = (lend.X * lstart.Y - lstart.X * lend.Y) / (lend.X - lstart.X);
            }
            lineInfo.k = k;
            lineInfo.b = b;
            lineInfo.linedirection = direction;

            return lineInfo;
        }


        /// <summary>
        /// 计算CurPoint两端控制点
        /// </summary>
        /// <param name="p1">P1</param>
        /// <param name="p2">P2</param>
        /// <param name="p3">P3</param>
        /// <returns>结果坐标</returns>
        public static PathPoint CalBezierControl(PathPoint p1, PathPoint p2, PathPoint p3)
        {
            //线段P1P2中点
            Point mp1p2 = new Point((p1.CurPoint.X + p2.CurPoint.X) / 2, (p1.CurPoint.Y + p2.CurPoint.Y) / 2);
            //线段P2P3中点
            Point mp2p3 = new Point((p2.CurPoint.X + p3.CurPoint.X) / 2, (p2.CurPoint.Y + p3.CurPoint.Y) / 2);
            //计算线段P1P2长度
            double lp1p2 = Math.Sqrt((p1.CurPoint.X - p2.CurPoint.X) * (p1.CurPoint.X - p2.CurPoint.X) + (p1.CurPoint.Y - p2.CurPoint.Y) * (p1.CurPoint.Y - p2.CurPoint.Y));
            //计算线段P2P3长度
            double lp2p3 = Math.Sqrt((p3.CurPoint.X - p2.CurPoint.X) * (p3.CurPoint.X - p2.CurPoint.X) + (p3.CurPoint.Y - p2.CurPoint.Y) * (p3.CurPoint.Y - p2.CurPoint.Y));
            // pcnt is P1P2's share of the total length of the two segments; if all three points
            // coincide, both lengths are 0 and pcnt is NaN.
            double pcnt = lp1p2 / (lp1p2 + lp2p3);

            // mtemp lies on the segment joining the two midpoints, split in the same ratio.
            // Shifting both midpoints by P2 - mtemp keeps the segment between them parallel to
            // P1P3 and puts mtemp exactly on P2, so both controls sit on one line through P2.
            Point mtemp = new Point(mp1p2.X + (mp2p3.X - mp1p2.X) * pcnt, mp1p2.Y + (mp2p3.Y - mp1p2.Y) * pcnt);

            // Example: P1 (0,0), P2 (4,0), P3 (4,4) give equal lengths and pcnt 0.5, midpoints
            // (2,0) and (4,2), and mtemp (3,1), so PreControl is (3,-1) and NextControl is (5,1).
            p2.PreControl.X = mp1p2.X + p2.CurPoint.X - mtemp.X;
            p2.PreControl.Y = mp1p2.Y + p2.CurPoint.Y - mtemp.Y;

            p2.NextControl.X = mp2p3.X + p2.CurPoint.X - mtemp.X;
            p2.NextControl.Y = mp2p3.Y + p2.CurPoint.Y - mtemp.Y;

            // Only p2's two control points are set; its CurPoint is left as passed, and p1 and p3
            // are only read.
            return p2;
        }



        /// <summary>
        /// 得到圆弧的度数， 以点B为圆心
        /// </summary>
        /// <param name="A">点A</param>
        /// <param name="B">点B</param>
        /// <param name="C">点C</param>
        /// <returns>度数</returns>
        public static double Angle(Point A, Point B, Point C)
        {
            //得到三角形ABC的三边。
            double a = Math.Sqrt((A.X - B.X) * (A.X - B.X) + (A.Y - B.Y) * (A.Y - B.Y));
            // a is |AB|, b is |AC|, the side opposite B, and c is |BC|, so the law of cosines
            // below gives the angle at B. Example: A (1,0), B (0,0), C (0,1) give a = c = 1 and b
            // = root 2, so the cosine is 0 and the result is 90 degrees.
            double b = Math.Sqrt((A.X - C.X) * (A.X - C.X) + (A.Y - C.Y) * (A.Y - C.Y));
            double c = Math.Sqrt((B.X - C.X) * (B.X - C.X) + (B.Y - C.Y) * (B.Y - C.Y));

            // 计算余弦; rounding can push it just past ±1, so it is kept within them.
            double dcos = Math.Max(-1, Math.Min(1, (a * a + c * c - b * b) / (2 * a * c)));

            // 得到弧度;
            double d = Math.Acos(dcos);

            // 转换为角度(180为PI)
            double dAngle = d * 180 / Math.PI;

            // The result is in degrees, from 0 to 180. It is NaN if A or C coincides with B,
            // because a*c is zero.
            return dAngle;
        }
        /// <summary>
        /// 计算线段顶点的控制点坐标
        /// </summary>
        /// <param name="lineInfo">线段信息</param>
        /// <param name="point">顶点坐标</param>
        /// <returns>结果点</returns>
        public static Point CalcHandPoint(LineInfo lineInfo, Point point)
        {
            double k = lineInfo.k;
            double b = lineInfo.b;
            LineDirection lineDirection = lineInfo.linedirection;

            // k1 is the slope perpendicular to the line. (lacos, lasin) is the unit vector along
            // that perpendicular with a positive X part: lacos = 1/sqrt(1 + k1*k1) and lasin =
            // lacos * k1.
            double k1 = 0.0;
            double lacos = 0.0;
            double lasin = 0.0;
            // INTERVAL is the distance from point to the returned handle.
            const double INTERVAL = 30;
            Point pointhand = new Point();
            // For a horizontal line (k = 0) the perpendicular is vertical, so lacos and lasin stay
            // 0 and the RIGHT and LEFT branches use fixed offsets instead.
            if (k != 0)
            {
                if (k != double.NaN)
                {
                    k1 = -1 / k;
                }
                else
                {
                    k1 = 0;
                }
                lacos = Math.Sqrt(1 / (1 + k1 * k1));
                lasin = lacos * k1;
            }


            // Each branch puts the handle on the left of the direction of travel as seen on a
            // Y-down screen. UP goes to -X, RIGHT to -Y, DOWN to +X and LEFT to +Y.
            if (lineDirection == LineDirection.UP)
            {
                pointhand.X = point.X - INTERVAL;
                pointhand.Y = point.Y;
            }
            else if (lineDirection == LineDirection.RIGHTUP)
            {
                // For lines heading up-right or up-left, the positive-X perpendicular points to
                // the right of travel, so it is reversed to reach the left side.
                lacos = -lacos;
                lasin = lacos * k1;
                //同方向的点
                pointhand.X = point.X + INTERVAL * lacos;
                pointhand.Y = point.Y + INTERVAL * lasin;
            }
            else if (lineDirection == LineDirection.RIGHT)
            {
                pointhand.X = point.X; ;
                pointhand.Y = point.Y - INTERVAL;
            }
            else if (lineDirection == LineDirection.RIGHTDOWN)
            {
                // Example: centre (5,5) on a line from (0,0) to (10,10) gives k = 1, k1 = -1,
                // lacos about 0.707 and lasin about -0.707, so the handle lands near (26.2,
                // -16.2).
                pointhand.X = point.X + INTERVAL * lacos;
                pointhand.Y = point.Y + INTERVAL * lasin;
            }
            else if (lineDirection == LineDirection.DOWN)
            {
                pointhand.X = point.X + INTERVAL;
                pointhand.Y = point.Y;
            }
            else if (lineDirection == LineDirection.LEFTDOWN)
            {
                pointhand.X = point.X + INTERVAL * lacos;
                pointhand.Y = point.Y + INTERVAL * lasin;
            }
            else if (lineDirection == LineDirection.LEFT)
            {
                pointhand.X = point.X;
                pointhand.Y = point.Y + INTERVAL;
            }
            else if (lineDirection == LineDirection.LEFTUP)
            {
                lacos = -lacos;
                lasin = lacos * k1;
                pointhand.X = point.X + INTERVAL * lacos;
                pointhand.Y = point.Y + INTERVAL * lasin;
            }

            // A MAX direction, meaning coincident endpoints, matches no branch and returns the
            // default point (0,0).
            return pointhand;
        }


        /// <summary> 
        ///  
        /// 判断点是否在多边形内. 
        /// 
        ///  ----------原理---------- 
        ///  过目标点A，水平向左（也可向其他方向）射出一条射线。
        ///  利用射线与多边形交点的个数来解决。
        ///  若个数为偶数（包括零个）, 则在外部.
        ///  若个数为奇数, 则在内部.
        /// 
        ///  ----------分析---------- 
        ///  一般分为如下三种情况,A为目标点,实线为多边形,虚线为射线.
        /// 
        ///  1.●---------------●
        ///       |                      |
        ///  ●○--|----●------|--●  1个交点
        ///       |                      |  
        ///  ●---------------●
        /// 
        ///  2.●---------------●
        ///       |                      |
        ///  ○●--|-●--●-----|--●  0个交点 
        ///       |                      |  
        ///  ●---------------●
        /// 
        ///  3.●---------------●
        ///       |                      |
        ///  ●---|--○-●-----|--●  2个交点
        ///       |                      |  
        ///  ●--------------●
        ///
        /// 
        ///  ----------情况2和3区别---------- 
        ///  射线与多边形的顶点相交,这种情况要如果不作特殊处理,则为2个交点. 
        ///  这就需要作特殊判断.特殊情况特殊处理. 
        /// 
        ///  如果射线与顶点的交点不是唯一交点,则必定有2个交点,交点数加2 
        ///  如果射线与顶点的交点是唯一交点,则必定有3个交点,交点数加1
        /// 
        ///  ----------原理---------- 
        ///  过目标点A，水平向左（也可向其他方向）射出一条射线。
        ///  利用射线与多边形交点的个数来解决。
        ///  若个数为偶数, 则在外部.
        ///  若个数为奇数, 则在内部.
        /// 
        ///  ----------分析---------- 
        ///  一般分为如下三种情况,A为目标点,实线为多边形,虚线为射线.
        /// 
        ///  1.●---------------●
        ///       |                      |
        ///  ●○--|----●------|--●  1个交点
        ///       |                      |  
        ///  ●---------------●
        /// 
        ///  2.●---------------●
        ///       |                      |
        ///  ○●--|-●--●-----|--●  0个交点 
        ///       |                      |  
        ///  ●---------------●
        /// 
        ///  3.●---------------●
        ///       |                      |
        ///  ●---|--○-●-----|--●  2个交点
        ///       |                      |  
        ///  ●--------------●
        ///
        /// 
        ///  ----------情况2和3区别---------- 
        ///  射线与多边形的顶点相交,这种情况要如果不作特殊处理,则为2个交点. 
        ///  这就需要作特殊判断.特殊情况特殊处理. 
        /// 
        ///  如果射线与顶点的交点不是唯一交点,则必定有2个交点,交点数加2 
        ///  如果射线与顶点的交点是唯一交点,则必定有3个交点,交点数加1
        /// 
        /// </summary> 
        /// 
        /// <param name="pointList">多边形坐标点列表</param> 
        /// <param name="point">测试点</param> 
        /// <returns></returns> 
        public static bool Containsfunc(List<Point> pointList, Point point)
        {
            int nCross = 0;
            double x = point.X;
            double y = point.Y;


            // j trails i by one and starts at the last vertex, so every edge is visited once,
            // including the closing edge from the last vertex to the first. An empty list skips
            // the loop and returns false.
            for (int i = 0, j = pointList.Count - 1; i < pointList.Count; j = i++)
            {
                // The straddle test below is half-open: one end is strictly below y and the other
                // at or above it. A vertex lying exactly at y therefore counts for only one of its
                // two edges, and horizontal edges never pass, which also keeps ty - sy from being
                // 0 in xext.
                double sx = pointList[i].X;
                double sy = pointList[i].Y;
                double tx = pointList[j].X;
                double ty = pointList[j].Y;


                // 点与多边形顶点重合
                if ((sx == x && sy == y) || (tx == x && ty == y))
                {
                    // A point on a vertex counts as inside before any crossing is counted.
                    return true;
                }


                // 判断线段两端点是否在射线两侧
                if ((sy < y && ty >= y) || (sy >= y && ty < y))
                {
                    // 线段上与射线 Y 坐标相同的点的 X 坐标
                    double xext = sx + (y - sy) * (tx - sx) / (ty - sy);


                    // 点在多边形的边上
                    if (xext == x)
                    {
                        // xext is where the edge meets the horizontal line through the point, so
                        // equality means the point lies on the edge.
                        return true;
                    }


                    // Only crossings with X greater than the point's are counted, so the ray runs
                    // toward +X. Example: for the square (0,0),(2,0),(2,2),(0,2) and the point
                    // (1,1), only the edge at x = 2 counts, nCross is 1, and the point is inside.
                    if (xext > x)
                    {
                        nCross++;
                    }
                }
            }


            // 射线穿过多边形的边界次数为奇数时点在多边形内
            return (nCross % 2 == 1);
        }

        #endregion

        # region(the region for PolylineGraphics)


        /// <summary>
        /// 将贝赛尔分为小线段
        /// </summary>
        /// <param name="_pointList"></param> Bezier类
        /// <param name="pointsegList"></param> 分成的小直线存储在pointsegList中
        public static void transBeziertoSeg(List<Point> _pointList, ref List<Point> pointsegList)
        {
            // _pointList needs at least six points: 0 and 1 are shared end points, 2 and 3 are the
            // controls of one cubic curve, and 4 and 5 are those of a second. A null output list
            // leaves everything untouched.
            if (pointsegList == null)
            {
                return;
            }

            // The list passed in is cleared and refilled in place, not replaced.
            pointsegList.Clear();

            double t;
            // The first curve is sampled from t = 0 toward t = 1 in steps of 0.01, giving about a
            // hundred points.
            for (t = 0; t <= 1; t = t + 0.01)
            {
                double xresult = _pointList[0].X * Math.Pow(1 - t, 3) + _pointList[2].X * 3 * t * Math.Pow(1 - t, 2) + _pointList[3].X * 3 * Math.Pow(t, 2) * (1 - t) + _pointList[1].X * Math.Pow(t, 3);
                double yresult = _pointList[0].Y * Math.Pow(1 - t, 3) + _pointList[2].Y * 3 * t * Math.Pow(1 - t, 2) + _pointList[3].Y * 3 * Math.Pow(t, 2) * (1 - t) + _pointList[1].Y * Math.Pow(t, 3);
                pointsegList.Add(new Point(xresult, yresult));
            }
            // The second curve is walked backward from t = 1. The output therefore runs out along
            // one curve and returns along the other, tracing a closed outline from point 0 to
            // point 1 and back.
            for (t = 1; t >= 0; t = t - 0.01)
            {
                double xresult = _pointList[0].X * Math.Pow(1 - t, 3) + _pointList[4].X * 3 * t * Math.Pow(1 - t, 2) + _pointList[5].X * 3 * Math.Pow(t, 2) * (1 - t) + _pointList[1].X * Math.Pow(t, 3);
                double yresult = _pointList[0].Y * Math.Pow(1 - t, 3) + _pointList[4].Y * 3 * t * Math.Pow(1 - t, 2) + _pointList[5].Y * 3 * Math.Pow(t, 2) * (1 - t) + _pointList[1].Y * Math.Pow(t, 3);
                pointsegList.Add(new Point(xresult, yresult));
            }
        }
        #endregion


        #region(贝塞尔曲线特殊处理)

        public static double CalcPointLength(Point p1, Point p2)
        {
            return Math.Sqrt(Math.Pow((p1.X - p2.X), 2) + Math.Pow((p1.Y - p2.Y), 2));
        }
        /// <summary>
        /// 计算三次贝塞尔曲线的控制点
        /// </summary>
        /// <param name="p1">起始点</param>
        /// <param name="p2">中间点</param>
        /// <param name="p3">目标点</param>
        /// <returns>两个控制点的坐标队列</returns>
        public static List<Point> CalcCubicBezierCtlPts(Point p1, Point p2, Point p3)
        {
            List<Point> ctlPts = new List<Point>();
            double factor = 0.5;
            double l1 = CalcPointLength(p1, p2);
            double l2 = CalcPointLength(p2, p3);
            // f1 and f2 split the factor 0.5 in proportion to the two segment lengths, so the
            // control on the longer side lies farther from p2. If both lengths are 0, both factors
            // are NaN.
            double f1 = factor * l1 / (l1 + l2);
            double f2 = factor * l2 / (l1 + l2);

            // Both controls lie on the line through p2 parallel to p1p3, the first behind p2 and
            // the second ahead of it. Example: p1 (0,0), p2 (1,1), p3 (2,0) give f1 = f2 = 0.25
            // and controls (0.5,1) and (1.5,1).
            ctlPts.Add(new Point(p2.X - f1 * (p3.X - p1.X), p2.Y - f1 * (p3.Y - p1.Y)));
            ctlPts.Add(new Point(p2.X + f2 * (p3.X - p1.X), p2.Y + f2 * (p3.Y - p1.Y)));

            return ctlPts;
        }

        public static double GetCubicBezierValue(double start, double control0, double control1, double end, double t)
        {
            // This is the Bernstein form of a cubic: t = 0 returns start, t = 1 returns end, and t
            // = 0.5 weights the four values 1/8, 3/8, 3/8 and 1/8.
            return Math.Pow((1 - t), 3) * start
                    + 3 * t * Math.Pow((1 - t), 2) * control0
                    + 3 * Math.Pow(t, 2) * (1 - t) * control1
                    + Math.Pow(t, 3) * end;
        }

        //计算三次贝塞尔曲线
        public static Point GetCubicBezierPoint(Point startPoint, Point controlPoint0,
                                                Point controlPoint1, Point endPoint, double t)
        {
            // X and Y are evaluated independently with the same t.
            return new Point
            {
                X = GetCubicBezierValue(startPoint.X, controlPoint0.X,
                                        controlPoint1.X, endPoint.X, t),
                Y = GetCubicBezierValue(startPoint.Y, controlPoint0.Y,
                                        controlPoint1.Y, endPoint.Y, t)
            };
        }
        #endregion(贝塞尔曲线特殊处理)

        #region("五角星部分")

        /// <summary>
        /// 以ctpt为圆心，逆时针旋转点
        /// </summary>
        /// <param name="point">需要旋转的点</param>
        /// <param name="dro">转换弧度</param>
        /// <param name="ctpt">圆心</param>
        /// <returns></returns>
        public static Point RotatePoint(Point point, double dro, Point ctpt)
        {
            //将坐标原点转换到圆心
            Point tempPoint = new Point(point.X - ctpt.X, point.Y - ctpt.Y);

            // This is the standard rotation by dro radians. It turns counterclockwise in a Y-up
            // frame, which looks clockwise on the Y-down screen. Example: (1,0) turned about (0,0)
            // by pi/2 becomes (0,1).
            Point rotatepoint = new Point(tempPoint.X * Math.Cos(dro) - tempPoint.Y * Math.Sin(dro),
                                           tempPoint.X * Math.Sin(dro) + tempPoint.Y * Math.Cos(dro));

            //将坐标系转回原来坐标系
            Point temp2Point = new Point(rotatepoint.X + ctpt.X, rotatepoint.Y + ctpt.Y);
            return temp2Point;
        }

        /// <summary>
        /// 逆时针旋转angle度
        /// </summary>
        /// <param name="point"></param>
        /// <param name="angle"></param>
        /// <returns></returns>
        public static Point TransPoint(Point point, double angle)
        {
            // This turns about the origin by -angle, the inverse of RotatePoint's turn. The angle
            // is in radians, since it goes straight to Math.Cos and Math.Sin. TransPoint(p, a) and
            // TransPoint(p, -a) undo each other. Example: (1,0) with angle pi/2 gives (0,-1).
            Point rotatepoint = new Point(point.X * Math.Cos(angle) + point.Y * Math.Sin(angle), -point.X * Math.Sin(angle) + point.Y * Math.Cos(angle));

            return rotatepoint;
        }

        #endregion

        #region("旋转矩形框到图形内部")

        /// <summary> 
        /// 重新计算旋转线的长度
        /// </summary> 
        /// <returns>重新计算后的旋转点</returns>
        public static void CalcRotatePoint(Point TLPt, Point TRPt, Point BRPt, Point BLPt, double rotateAngle, double canvasW, double canvasH, ref Point RotatePt, ref Point RotateBasePt, ref double deviationAngle, ref int dx, ref int dy)
        {
            // Candidates are tried in a fixed order, and the first one inside the canvas wins: the
            // four edge midpoints, then the four corners, then the midpoints of edge parts clipped
            // to the canvas. Every attempt overwrites RotateBasePt, deviationAngle, dx and dy.
            // When nothing fits, those four hold the last attempt's values and RotatePt keeps its
            // incoming value.
            Point point;
            //  顶部边
            point = CalcRotatePoint(TLPt, TRPt, TLPt, BRPt, rotateAngle, ref RotateBasePt, ref deviationAngle, ref dx, ref dy);
            // Rect.Contains counts points on the border as inside.
            Rect rect = new Rect(0, 0, canvasW, canvasH);
            if (rect.Contains(point))
            {
                RotatePt = point;
                return;
            }


            // 底部边
            point = CalcRotatePoint(BLPt, BRPt, TLPt, BRPt, rotateAngle, ref RotateBasePt, ref deviationAngle, ref dx, ref dy);
            if (rect.Contains(point))
            {
                RotatePt = point;
                return;
            }

            //  右部边
            point = CalcRotatePoint(TRPt, BRPt, TLPt, BRPt, rotateAngle, ref RotateBasePt, ref deviationAngle, ref dx, ref dy);
            if (rect.Contains(point))
            {
                RotatePt = point;
                return;
            }

            //  左部边
            point = CalcRotatePoint(TLPt, BLPt, TLPt, BRPt, rotateAngle, ref RotateBasePt, ref deviationAngle, ref dx, ref dy);
            if (rect.Contains(point))
            {
                RotatePt = point;
                return;
            }

            // 右上点
            point = CalcRotatePoint(TRPt, TRPt, TLPt, BRPt, rotateAngle, ref RotateBasePt, ref deviationAngle, ref dx, ref dy);
            if (rect.Contains(point))
            {
                RotatePt = point;
                return;
            }

            // 右下点
            point = CalcRotatePoint(BRPt, BRPt, TLPt, BRPt, rotateAngle, ref RotateBasePt, ref deviationAngle, ref dx, ref dy);
            if (rect.Contains(point))
            {
                RotatePt = point;
                return;
            }

            // 左下点
            point = CalcRotatePoint(BLPt, BLPt, TLPt, BRPt, rotateAngle, ref RotateBasePt, ref deviationAngle, ref dx, ref dy);
            if (rect.Contains(point))
            {
                RotatePt = point;
                return;
            }

            // 左上点
            point = CalcRotatePoint(TLPt, TLPt, TLPt, BRPt, rotateAngle, ref RotateBasePt, ref deviationAngle, ref dx, ref dy);
            if (rect.Contains(point))
            {
                RotatePt = point;
                return;
            }

            // 矩形各边与画布的交点
            Point[] points = { TLPt, TRPt, BRPt, BLPt };
            for (int i = 0, length = points.Length; i < length; i++)
            {
                // Edge i runs from points[i] to the next corner and wraps from BLPt back to TLPt.
                // An edge is used only when it crosses the canvas border exactly twice; the
                // segment between those two hits supplies the midpoint that is tried.
                List<Point> points2 = GetLineWithCanvasIntersection(points[i], points[(i + 1) % length], canvasW, canvasH);
                if (points2.Count == 2)
                {
                    point = CalcRotatePoint(points2[0], points2[1], TLPt, BRPt, rotateAngle, ref RotateBasePt, ref deviationAngle, ref dx, ref dy);
                    if (rect.Contains(point))
                    {
                        RotatePt = point;
                        return;
                    }
                }
            }

            // 顶部边
            point = CalcRotatePoint(TLPt, TRPt, TLPt, BRPt, rotateAngle, ref RotateBasePt, ref deviationAngle, ref dx, ref dy);
            if (rect.Contains(point))
            {
                RotatePt = point;
                return;
            }
        }


        public static Point CalcRotatePoint(Point p1, Point p2, Point TLPt, Point BRPt, double rotateAngle, ref Point RotateBasePt, ref double deviationAngle, ref int dx, ref int dy)
        {
            // 转换坐标
            Point p0_1 = TransPoint(TLPt, -rotateAngle);
            // TransPoint with -rotateAngle turns by +rotateAngle. The box corners and the edge
            // ends are all moved into that turned frame, and the side checks below compare
            // coordinates there.
            Point p1_1 = TransPoint(BRPt, -rotateAngle);
            Point p2_1 = TransPoint(p1, -rotateAngle);
            Point p3_1 = TransPoint(p2, -rotateAngle);

            // 边的中点
            Point rectPt = new Point((p2_1.X + p3_1.X) / 2, (p2_1.Y + p3_1.Y) / 2);
            // 逆时针旋转
            RotateBasePt = TransPoint(rectPt, rotateAngle);

            // 处理偏移量(0或者±20)
            dx = 0;
            // RotateBasePt, set just above, keeps the midpoint before any push, turned back out of
            // the working frame.
            dy = 0;
            // The midpoint is matched to a side of the TLPt-BRPt box within 1e-8, in the order
            // top, right, bottom, left, and pushed 20 units away from the box; dx and dy record
            // that push as -1, 0 or 1. A corner matches the first side it lies on, so the
            // top-right corner moves up only. A point on no side gets no push.
            if (IsSameValue(rectPt.Y, p0_1.Y))
            {
                rectPt.Y = rectPt.Y - 20;
                dy = -1;
            }
            else if (IsSameValue(rectPt.X, p1_1.X))
            {
                rectPt.X = rectPt.X + 20;
                dx = 1;
            }
            else if (IsSameValue(rectPt.Y, p1_1.Y))
            {
                rectPt.Y = rectPt.Y + 20;
                dy = 1;
            }
            else if (IsSameValue(rectPt.X, p0_1.X))
            {
                rectPt.X = rectPt.X - 20;
                dx = -1;
            }

            // 矩形中心点P
            Point pt = new Point();
            // pt is the box centre, halfway between the turned TLPt and BRPt.
            pt.X = (p0_1.X + p1_1.X) / 2;
            pt.Y = (p0_1.Y + p1_1.Y) / 2;

            // P - rectPt
            Point pt1 = new Point(pt.Y - rectPt.Y, pt.X - rectPt.X);

            // 旋转角度
            deviationAngle = ((pt1.Y > 0) ? 1 : (-1)) * Math.Acos(pt1.X / Math.Sqrt(pt1.X * pt1.X + pt1.Y * pt1.Y)) / Math.PI * 180;

            // deviationAngle above uses the difference centre minus handle with its components
            // swapped to (Y, X), takes its sign from the X difference, and is in degrees. A handle
            // pushed off the top gives 0, off the right -90, off the bottom -180 and off the left
            // 90; a handle at the centre gives NaN. The handle is then turned back with the
            // inverse turn.
            rectPt = TransPoint(rectPt, rotateAngle);

            return rectPt;
        }
        public static bool IsSamePoint(Point p1, Point p2)
        {
            // Both coordinates must agree within IsSameValue's tolerance.
            return IsSameValue(p1.X, p2.X) && IsSameValue(p1.Y, p2.Y);
        }
        public static bool IsSameValue(double d1, double d2)
        {
            // The tolerance is an absolute 1e-8, whatever the size of the values.
            return Math.Abs(d1 - d2) < Math.Pow(10.0, -8.0);
        }
        /// <summary>
        /// 获取线段和画布的交点
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <param name="canvasW"></param>
        /// <param name="canvasH"></param> 
        /// <returns></returns>
        public static List<Point> GetLineWithCanvasIntersection(Point p1, Point p2, double canvasW, double canvasH)//直线与画布的交点 
        {
            List<Point> points = new List<Point>();

            Rect rect = new Rect(0, 0, canvasW, canvasH);
            // Canvas edges are taken clockwise on screen from the top-left, and the modulo closes
            // the last edge from BottomLeft back to TopLeft.
            Point[] p3 = { rect.TopLeft, rect.TopRight, rect.BottomRight, rect.BottomLeft };

            double i_x = 0.0;
            double i_y = 0.0;

            for (int i = 0, length = p3.Length; i < length; i++)
            {
                // Every hit is appended. A segment passing exactly through a canvas corner can
                // report that point twice, and one lying wholly inside or outside without crossing
                // reports none.
                if (Get_line_intersection(p1.X, p1.Y, p2.X, p2.Y, p3[i % length].X, p3[i % length].Y, p3[(i + 1) % length].X, p3[(i + 1) % length].Y, ref i_x, ref i_y))
                {
                    points.Add(new Point(i_x, i_y));
                }
            }

            return points;
        }

        public static bool Get_line_intersection(double p0_x, double p0_y, double p1_x, double p1_y, double p2_x, double p2_y, double p3_x, double p3_y, ref double i_x, ref double i_y)
        {
            double s1_x, s1_y, s2_x, s2_y;
            // The first segment is p0 + t*s1 and the second is p2 + s*s2, with t and s running
            // from 0 to 1.
            s1_x = p1_x - p0_x;
            s1_y = p1_y - p0_y;
            s2_x = p3_x - p2_x;
            s2_y = p3_y - p2_y;

            double s, t;
            // s and t share the cross-product denominator. For parallel or collinear segments it
            // is 0, so s and t become infinite or NaN and the range test below fails.
            s = (-s1_y * (p0_x - p2_x) + s1_x * (p0_y - p2_y)) / (-s2_x * s1_y + s1_x * s2_y);
            t = (s2_x * (p0_y - p2_y) - s2_y * (p0_x - p2_x)) / (-s2_x * s1_y + s1_x * s2_y);

            // Example: (0,0)-(2,2) against (0,2)-(2,0) gives s = t = 0.5 and the hit (1,1).
            if (s >= 0 && s <= 1 && t >= 0 && t <= 1)
            {
                // Collision detected 
                i_x = p0_x + (t * s1_x);
                i_y = p0_y + (t * s1_y);

                return true;
            }

            // On a miss, i_x and i_y keep their incoming values.
            return false; // No collision 
        }
        #endregion

    }


}
