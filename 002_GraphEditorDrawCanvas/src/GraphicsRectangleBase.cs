/*
 * Holds a shape's outline as four corner points plus a rotate handle 20 units above the top-edge
 * midpoint, with the rotation angle kept in ParR in degrees. To resize, MoveHandleTo maps the
 * affected corners through TransPoint, edits their X and Y, and maps them back with TransPoint2.
 * To rotate, it turns every point about the centre with CalcRectPoint. Move, MoveHandleTo and
 * CalcResize keep the six points and center in step, and Store and Load write and read the same
 * XML attributes.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml;
using System.Windows.Input;
using System.Windows.Threading;

namespace GraphEditor.DrawCanvas
{
    /// <summary>
    /// 矩形图形基类
    /// </summary>
    public abstract class GraphicsRectangleBase : GraphicsBase
    {
        /// <summary>
        /// 旋转后绘制偏差角度
        /// </summary>
        public double deviationAngle;
        /// <summary>
        /// 旋转基点
        /// </summary>
        public Point RotateBasePt;
        /// <summary>
        /// 旋转控制点
        /// </summary>
        public Point RotatePt;
        /// <summary>
        /// 矩形控制点,左上角点
        /// </summary>
        public Point TLPt;
        /// <summary>
        /// 矩形控制点,右上角点
        /// </summary>
        public Point TRPt;
        /// <summary>
        /// 矩形控制点,左下角点
        /// </summary>
        public Point BLPt;
        /// <summary>
        /// 矩形控制点,右下角点
        /// </summary>
        public Point BRPt;
        /// <summary>
        /// 外接矩形宽
        /// </summary>
        protected double externWidth;
        /// <summary>
        /// 外接矩形高
        /// </summary>
        protected double externHeight;
        /// <summary>
        /// 初始矩形长宽比
        /// </summary>
        protected double m_AspectRatio;

        /// <summary>
        /// 基于矩形控制点的构造函数
        /// </summary>
        /// <param name="left">矩形左边界</param>
        /// <param name="top">矩形上边界</param>
        /// <param name="right">矩形右边界</param>
        /// <param name="bottom">矩形下边界</param>
        /// <param name="width">画布宽度</param>
        /// <param name="height">画布高度</param>
        /// <param name="lineWidth">线宽</param>
        /// <param name="objectColor">颜色</param>
        /// <param name="actualScale">缩放比例</param>
        public GraphicsRectangleBase(double left, double top, double right, double bottom, double width, double height, double lineWidth, Color objectColor, double actualScale)
            : this(width, height, lineWidth, objectColor, actualScale)
        {
            // Corners are assigned clockwise from top-left, so GetHandle(2) is the midpoint of the
            // top edge. For example, left 10, top 20 and right 50 put the rotate base at (30,20)
            // and the rotate handle at (30,0), 20 units toward smaller Y.
            TLPt = new Point(left, top);
            TRPt = new Point(right, top);
            BRPt = new Point(right, bottom);
            BLPt = new Point(left, bottom);
            Point p = GetHandle(2);
            RotateBasePt = p;
            RotatePt = new Point(p.X, p.Y - 20);
        }

        /// <summary>
        /// GraphicsRectangleBase类的构造函数
        /// </summary>
        /// <param name="width">画布的宽度</param>
        /// <param name="height">画布的高度</param>
        /// <param name="lineWidth">线宽</param>
        /// <param name="objectColor">颜色</param>
        /// <param name="actualScale">缩放比例</param>
        public GraphicsRectangleBase(double width, double height, double lineWidth, Color objectColor, double actualScale)
        {
            this.graphicsLineWidth = lineWidth;
            this.graphicsObjectColor = objectColor;
            this.graphicsActualScale = actualScale;

            // Both pairs of canvas fields start at the same size, so CalcResize sees ratios of 1
            // and changes nothing until canvasW or canvasH is updated. The aspect ratio set below
            // comes from the canvas size, not the rectangle, until RefreshAspectRatio recomputes
            // it from the corners. An 800 × 600 canvas gives 1.333, and a zero height makes it
            // infinite or NaN.
            effectLineWidth = lineWidth;
            canvasWidth = width;
            canvasHeight = height;
            canvasW = width;
            canvasH = height;
            //保存长宽比
            m_AspectRatio = width / height;
        }

        /// <summary>
        /// GraphicsRectangleBase类参数为空的构造方法
        /// </summary>
        public GraphicsRectangleBase()
        {
        }

        /// <summary>
        /// 旋转角度（弧度）
        /// </summary>
        public double ParRo
        {
            // Converts ParR from degrees to radians, so 90 gives π/2. TransPoint, TransPoint2 and
            // CalcRotatePoint all use this value.
            get { return this.ParR / 180 * Math.PI; }
        }
        /// <summary>
        /// 外接矩形宽度
        /// </summary>
        public double ExternRectW
        {
            // Set by CalcExternRectWH on each Draw, or by Load, so it reflects whichever of the
            // two ran last.
            get { return externWidth; }
        }
        /// <summary>
        /// 外接矩形高度
        /// </summary>
        public double ExternRectH
        {
            get { return externHeight; }
        }

        #region Union
        /// <summary>
        /// 存储图形信息到XML
        /// </summary>
        /// <param name="element">XmlElement元素</param>
        protected override void Store(ref XmlElement element)
        {
            // Doubles use the current culture's format and are read back by double.TryParse, which
            // also uses the current culture. Points are written in the en-US form.
            element.SetAttribute("deviationAngle", deviationAngle.ToString());

            element.SetAttribute("RotateBasePt", RotateBasePt.ToString(CultureInfo.GetCultureInfo("en-us")));
            element.SetAttribute("RotatePt", RotatePt.ToString(CultureInfo.GetCultureInfo("en-us")));
            element.SetAttribute("TLPt", TLPt.ToString(CultureInfo.GetCultureInfo("en-us")));
            element.SetAttribute("TRPt", TRPt.ToString(CultureInfo.GetCultureInfo("en-us")));
            element.SetAttribute("BLPt", BLPt.ToString(CultureInfo.GetCultureInfo("en-us")));
            element.SetAttribute("BRPt", BRPt.ToString(CultureInfo.GetCultureInfo("en-us")));

            element.SetAttribute("externWidth", externWidth.ToString());
            element.SetAttribute("externHeight", externHeight.ToString());

            // Stored so that Shift-constrained resizing keeps the same proportions after a reload.
            element.SetAttribute("m_AspectRatio", m_AspectRatio.ToString());

            // Base attributes are written after this class's, on the same element.
            base.Store(ref element);
        }

        /// <summary>
        /// 加载图形数据
        /// </summary>
        /// <param name="element">XmlElement元素</param>
        public override void Load(XmlElement element)
        {
            // A missing or unparsable attribute leaves the field at 0, because TryParse sets its
            // out value to 0 on failure.
            double.TryParse(element.GetAttribute("deviationAngle"), out deviationAngle);

            // Point.Parse reads the comma-separated en-US text written by Store.
            RotateBasePt = Point.Parse(element.GetAttribute("RotateBasePt"));
            RotatePt = Point.Parse(element.GetAttribute("RotatePt"));
            TLPt = Point.Parse(element.GetAttribute("TLPt"));
            TRPt = Point.Parse(element.GetAttribute("TRPt"));
            BLPt = Point.Parse(element.GetAttribute("BLPt"));
            BRPt = Point.Parse(element.GetAttribute("BRPt"));

            // The extents are restored as saved, and the next Draw recomputes them from the
            // corners.
            double.TryParse(element.GetAttribute("externWidth"),out externWidth);
            double.TryParse(element.GetAttribute("externHeight"),out externHeight);

            double.TryParse(element.GetAttribute("m_AspectRatio"), out m_AspectRatio);
            // Base data is read last, matching the order in Store.
            base.Load(element);
        }
        #endregion

        //HandleCount返回控制点的数目
        public override int HandleCount
        {
            // Handles 1 to 8 run clockwise from the top-left corner through the corners and edge
            // midpoints. Handle 9 is the rotate point.
            get { return 9; }
        }

        public override Point GetHandle(int handleNumber)
        {
            // Midpoints average both coordinates, so they stay on the edge at any rotation. For
            // example, TL (0,0) and TR (40,30) give (20,15).
            switch (handleNumber)
            {
                case 1:
                    return TLPt;
                case 2:
                    return new Point((TLPt.X + TRPt.X) / 2, (TLPt.Y + TRPt.Y) / 2);
                case 3:
                    return TRPt;
                case 4:
                    return new Point((TRPt.X + BRPt.X) / 2, (TRPt.Y + BRPt.Y) / 2);
                case 5:
                    return BRPt;
                case 6:
                    return new Point((BLPt.X + BRPt.X) / 2, (BLPt.Y + BRPt.Y) / 2);
                case 7:
                    return BLPt;
                case 8:
                    return new Point((TLPt.X + BLPt.X) / 2, (TLPt.Y + BLPt.Y) / 2);
                case 9:
                    return RotatePt;
                default:
                    // Any number outside 1 to 9 gets the point (-5,-5), which lies outside
                    // positive canvas coordinates.
                    return new Point(-5, -5);
            }
        }

        public override int MakeHitTest(Point point)
        {
            // Handles are tested only while the shape is selected, lowest number first, so where
            // two handle rectangles overlap the lower number wins.
            if (IsSelected)
            {
                for (int i = 1; i <= HandleCount; i++)
                {
                    if (GetHandleRectangle(i).Contains(point))
                        return i;
                }
            }

            // A result of 0 means the body was hit, as decided by the subclass's Contains, and -1
            // means nothing was hit.
            if (Contains(point))
                return 0;

            return -1;
        }

        public override Cursor GetHandleCursor(int handleNumber)
        {
            return GetCursor(handleNumber);
        }

        /// <summary>
        /// 旋转点
        /// </summary>
        /// <param name="point">原始点</param>
        /// <returns>旋转后的点</returns>
        public Point TransPoint(Point point)
        {
            // TransPoint passes the negated radian angle to GraphicsHelper.TransPoint, and
            // TransPoint2 passes the positive one. MoveHandleTo maps every corner it edits back
            // through TransPoint2.
            return GraphicsHelper.TransPoint(point, -ParRo);
        }
        protected Point TransPoint2(Point point)
        {
            return GraphicsHelper.TransPoint(point, ParRo);
        }

        public override void MoveHandleTo(Point point, int handleNumber)
        {
            // The pointer goes into the same frame as the mapped corners, so its X and Y can be
            // copied straight onto them.
            var pt = TransPoint(point);
            switch (handleNumber)
            {
                #region 左上角点
                // BR is never touched, so the opposite corner stays fixed. Only TL, TR and BL are
                // mapped, edited and mapped back.
                case 1:     // Left Top
                    TLPt = TransPoint(TLPt);
                    TRPt = TransPoint(TRPt);
                    BLPt = TransPoint(BLPt);
                    //改变坐标
                    TLPt.X = BLPt.X = pt.X;
                    // With Shift held, the new height follows from the new width and
                    // m_AspectRatio. A width of 120 at ratio 1.5 gives 80, and with the pointer
                    // above BL at Y 200 the top edge goes to 120.
                    if (this.IsShiftKeyDown())
                    {
                        double yb = Math.Abs(TLPt.X - TRPt.X) / m_AspectRatio;
                        // The sign keeps the top edge on the pointer's side of the bottom edge, so
                        // dragging past it flips the rectangle.
                        if (pt.Y < BLPt.Y)
                        {
                            yb = -yb;
                        }
                        TLPt.Y = TRPt.Y = BLPt.Y + yb;
                    }
                    else
                    {
                        // Without Shift, the top edge simply follows the pointer's Y.
                        TLPt.Y = pt.Y;
                        TRPt.Y = pt.Y;
                    }
                    //进行坐标转换
                    TLPt = TransPoint2(TLPt);
                    TRPt = TransPoint2(TRPt);
                    BLPt = TransPoint2(BLPt);
                    break;
                #endregion
                #region 上边线点
                case 2: //Top
                    {
                        TLPt = TransPoint(TLPt);
                        TRPt = TransPoint(TRPt);
                        // dt is how far the top edge moved, measured before the edge is
                        // overwritten.
                        var dt = pt.Y - TLPt.Y;
                        TLPt.Y = TRPt.Y = pt.Y;
                        // With Shift, the bottom edge moves the opposite way by the same amount,
                        // and the width is set from the new height, spread equally on both sides.
                        // Example: top 100, bottom 200, width 150, ratio 1.5 and pointer at Y 90.
                        // That gives dt −10, edges at 90 and 210, width 120 × 1.5 = 180, so p =
                        // −15 widens each side by 15.
                        if (this.IsShiftKeyDown())
                        {
                            BLPt = TransPoint(BLPt);
                            BRPt = TransPoint(BRPt);
                            BLPt.Y -= dt;
                            BRPt.Y -= dt;
                            double m = Math.Abs(BLPt.Y - TLPt.Y) * m_AspectRatio;
                            double m2 = Math.Abs(BLPt.X - BRPt.X);
                            double p = (m2 - m) / 2;
                            // The left X is taken from TLPt alone, which relies on TL and BL
                            // sharing X in this frame.
                            BLPt.X = TLPt.X += p;
                            BRPt.X = TRPt.X -= p;
                            BLPt = TransPoint2(BLPt);
                            BRPt = TransPoint2(BRPt);

                        }
                        // TL and TR are mapped back in both branches, while BL and BR are mapped
                        // only when Shift moved them.
                        TLPt = TransPoint2(TLPt);
                        TRPt = TransPoint2(TRPt);
                    }
                    break;
                #endregion

                #region 右上角点
                case 3: //Right Top
                    TLPt = TransPoint(TLPt);
                    TRPt = TransPoint(TRPt);
                    BRPt = TransPoint(BRPt);
                    // This mirrors handle 1: BL stays fixed, and the right edge follows the
                    // pointer's X.
                    TRPt.X = BRPt.X = pt.X;
                    if (this.IsShiftKeyDown())
                    {
                        // yr is width divided by the ratio, negated when the pointer is above BR
                        // so that the top edge lands above the bottom edge.
                        double yr = Math.Abs(TRPt.X - TLPt.X) / m_AspectRatio;
                        if (pt.Y < BRPt.Y)
                        {
                            yr = -yr;
                        }
                        TLPt.Y = TRPt.Y = BRPt.Y + yr;
                    }
                    else
                    {
                        TLPt.Y = pt.Y;
                        TRPt.Y = pt.Y;
                    }
                    TLPt = TransPoint2(TLPt);
                    TRPt = TransPoint2(TRPt);
                    BRPt = TransPoint2(BRPt);
                    break;
                #endregion

                #region 右边线点
                case 4: //Right
                    {
                        TRPt = TransPoint(TRPt);
                        BRPt = TransPoint(BRPt);
                        // dw is the right edge's movement. With Shift, the left edge moves by −dw
                        // so the width changes on both sides, and the height is recentred to width
                        // divided by the ratio.
                        var dw = pt.X - TRPt.X;
                        BRPt.X = TRPt.X = pt.X;
                        if (this.IsShiftKeyDown())
                        {
                            TLPt = TransPoint(TLPt);
                            BLPt = TransPoint(BLPt);
                            BLPt.X = TLPt.X -= dw;
                            double m = Math.Abs(TLPt.X - TRPt.X) / m_AspectRatio;
                            double m2 = Math.Abs(TLPt.Y - BLPt.Y);
                            // p is half the excess height, so adding it to the top and subtracting
                            // it from the bottom keeps the vertical centre. Height 100 and a new
                            // width of 180 at ratio 1.5 give m = 120 and p = −10, moving the top
                            // up 10 and the bottom down 10.
                            double p = (m2 - m) / 2;
                            TLPt.Y = TRPt.Y += p;
                            BLPt.Y = BRPt.Y -= p;
                            TLPt = TransPoint2(TLPt);
                            BLPt = TransPoint2(BLPt);
                        }
                        TRPt = TransPoint2(TRPt);
                        BRPt = TransPoint2(BRPt);
                    }
                    break;
                #endregion

                #region 右下角点
                // TL stays fixed. The right edge takes the pointer's X, and the bottom edge takes
                // its Y, or with Shift a Y derived from width divided by the ratio.
                case 5: //Right Bottom
                    BLPt = TransPoint(BLPt);
                    TRPt = TransPoint(TRPt);
                    BRPt = TransPoint(BRPt);
                    TRPt.X = BRPt.X = pt.X;
                    if (this.IsShiftKeyDown())
                    {
                        double yr = Math.Abs(BLPt.X - BRPt.X) / m_AspectRatio;

                        // Negating when the pointer is above TR places the bottom edge above the
                        // top edge, following the drag.
                        if (pt.Y < TRPt.Y)
                        {
                            yr = -yr;
                        }
                        BLPt.Y = BRPt.Y = TRPt.Y + yr;
                    }
                    else
                    {
                        BRPt.Y = pt.Y;
                        BLPt.Y = pt.Y;
                    }
                    BLPt = TransPoint2(BLPt);
                    TRPt = TransPoint2(TRPt);
                    BRPt = TransPoint2(BRPt);
                    break;
                #endregion

                #region 下边线点
                case 6: //Bottom
                    {
                        BLPt = TransPoint(BLPt);
                        BRPt = TransPoint(BRPt);
                        // db is the bottom edge's movement. With Shift, the top edge moves by −db
                        // and the width is recentred to height × ratio, as for handle 2.
                        var db = pt.Y - BLPt.Y;
                        BLPt.Y = BRPt.Y = pt.Y;
                        if (this.IsShiftKeyDown())
                        {
                            TLPt = TransPoint(TLPt);
                            TRPt = TransPoint(TRPt);
                            TLPt.Y = TRPt.Y -= db;

                            double m = Math.Abs(TLPt.Y - BLPt.Y) * m_AspectRatio;
                            double m2 = Math.Abs(TLPt.X - TRPt.X);
                            double p = (m2 - m) / 2;
                            BLPt.X = TLPt.X += p;
                            BRPt.X = TRPt.X -= p;
                            TLPt = TransPoint2(TLPt);
                            TRPt = TransPoint2(TRPt);
                        }
                        BLPt = TransPoint2(BLPt);
                        BRPt = TransPoint2(BRPt);
                    }
                    break;
                #endregion

                #region 左下角点
                // TR stays fixed. The left edge takes the pointer's X, and the bottom edge takes
                // its Y or, with Shift, TL.Y plus width divided by the ratio, negated when the
                // pointer is above TL.
                case 7: // Left Bottom
                    TLPt = TransPoint(TLPt);
                    BLPt = TransPoint(BLPt);
                    BRPt = TransPoint(BRPt);
                    TLPt.X = BLPt.X = pt.X;
                    if (this.IsShiftKeyDown())
                    {
                        double yb = Math.Abs(BLPt.X - BRPt.X) / m_AspectRatio;
                        if (pt.Y < TLPt.Y)
                        {
                            yb = -yb;
                        }
                        BLPt.Y = BRPt.Y = TLPt.Y + yb;
                    }
                    else
                    {
                        BLPt.Y = pt.Y;
                        BRPt.Y = pt.Y;
                    }
                    TLPt = TransPoint2(TLPt);
                    BLPt = TransPoint2(BLPt);
                    BRPt = TransPoint2(BRPt);
                    break;
                #endregion

                #region 左边线点
                case 8: //Left
                    {
                        TLPt = TransPoint(TLPt);
                        BLPt = TransPoint(BLPt);
                        // dl is the left edge's movement. With Shift, the right edge moves by −dl
                        // and the height is recentred to width divided by the ratio, as for handle
                        // 4.
                        var dl = pt.X - TLPt.X;
                        TLPt.X = BLPt.X = pt.X;
                        if (this.IsShiftKeyDown())
                        {
                            TRPt = TransPoint(TRPt);
                            BRPt = TransPoint(BRPt);
                            BRPt.X = TRPt.X -= dl;
                            double m = Math.Abs(TLPt.X - TRPt.X) / m_AspectRatio;
                            double m2 = Math.Abs(TLPt.Y - BLPt.Y);
                            double p = (m2 - m) / 2;
                            TLPt.Y = TRPt.Y += p;
                            BLPt.Y = BRPt.Y -= p;
                            TRPt = TransPoint2(TRPt);
                            BRPt = TransPoint2(BRPt);
                        }
                        TLPt = TransPoint2(TLPt);
                        BLPt = TransPoint2(BLPt);
                    }
                    break;
                #endregion

                #region 旋转控制点
                // Rotating the rectangle
                case 9:
                    // The midpoint of the TL–BR diagonal is the centre at any rotation.
                    Point center = new Point((TLPt.X + BRPt.X) / 2, (TLPt.Y + BRPt.Y) / 2);
                    // X and Y are swapped and measured from the centre so Acos yields the angle
                    // from the upward direction. The sign comes from the horizontal offset. A
                    // pointer exactly on the centre has no direction and leaves the rotation.
                    Point pt2 = new Point(center.Y - point.Y, center.X - point.X);
                    if (pt2.X == 0 && pt2.Y == 0)
                        break;
                    // Trace: centre (100,100) and pointer (100,50) give pt2 (50,0) and an angle of
                    // 0°. Pointer (150,100) gives pt2 (0,−50), and acos 0 = 90°, negated to −90°
                    // because pt2.Y is not positive. A pointer left of the centre gives positive
                    // angles.
                    double ParR1 = (pt2.Y > 0 ? 1.0 : -1.0) * Math.Acos(pt2.X / Math.Sqrt(pt2.X * pt2.X + pt2.Y * pt2.Y)) * 180 / Math.PI;
                    // dro is the turn still needed from the current ParR, after deviationAngle is
                    // taken off the pointer's angle.
                    double dro = (ParR1 - deviationAngle) - ParR;
                    if (this.IsShiftKeyDown())
                    {
                        // The int cast truncates toward zero, so with a step of 15, 37 becomes 30
                        // and −37 becomes −30.
                        dro = (int)(dro / ROTATE_DEGREE_STEP) * ROTATE_DEGREE_STEP;
                    }

                    // Bringing dro into −180 to 180 makes the shape turn the short way, so 350
                    // becomes −10.
                    while (dro > 180)
                    { dro -= 360; }
                    while (dro < -180) { dro += 360; }
                    ParR1 = ParR + dro;

                    // ParR is kept within −360 to 360 by whole 720° steps, so 370 becomes −350,
                    // which points the same way.
                    while (ParR1 < -360)
                    { ParR1 += 720; }
                    while (ParR1 > 360) { ParR1 -= 720; }
                    ParR = ParR1;
                    // Corners and both rotate points turn by dro about the centre. ParR was
                    // already updated, so the stored angle matches the geometry.
                    this.CalcRectPoint(dro, center);
                    break;
                    #endregion
            }

            // After a resize, the rotate handle is rebuilt from the new top edge. For handle 9,
            // CalcRectPoint has already turned it.
            if (handleNumber != 9)
                CalcRotatePoint();
            this.center = new Point((TLPt.X + BRPt.X) / 2, (TLPt.Y + BRPt.Y) / 2);
            // Every handle move ends here, including a rotate with the pointer on the centre,
            // which leaves the points unchanged but still redraws.
            RefreshDrawing();
        }

        /// <summary>
        /// 根据原始旋转点与围绕点，计算新的旋转点
        /// </summary>
        /// <param name="dro">原始指向点</param>
        /// <param name="ctpt">围绕点</param>
        public void CalcRectPoint(double dro, Point ctpt)
        {
            // The angle is negated and converted to radians, so dro 90 passes −π/2 to
            // GraphicsHelper.RotatePoint. All six points turn about the same ctpt, so their layout
            // relative to each other is kept.
            double angle = -dro / 180 * Math.PI;
            //三角矩阵转换
            TLPt = GraphicsHelper.RotatePoint(TLPt, angle, ctpt);
            TRPt = GraphicsHelper.RotatePoint(TRPt, angle, ctpt);
            BRPt = GraphicsHelper.RotatePoint(BRPt, angle, ctpt);
            BLPt = GraphicsHelper.RotatePoint(BLPt, angle, ctpt);

            RotateBasePt = GraphicsHelper.RotatePoint(RotateBasePt, angle, ctpt);
            RotatePt = GraphicsHelper.RotatePoint(RotatePt, angle, ctpt);
        }

        protected void CalcRotatePoint()
        {
            // The top-edge midpoint is found in the TransPoint frame and moved 20 units toward
            // smaller Y there. After mapping back with ParRo, the handle sits off the top edge
            // along the shape's own axis.
            var tl = GraphicsHelper.TransPoint(TLPt, -ParRo);
            var tr = GraphicsHelper.TransPoint(TRPt, -ParRo);
            var pt = new Point((tl.X + tr.X) / 2, (tl.Y + tr.Y) / 2);
            RotateBasePt = GraphicsHelper.TransPoint(pt, ParRo);
            pt.Y = pt.Y - 20;
            RotatePt = GraphicsHelper.TransPoint(pt, ParRo);
        }

        public void CalcRotatePointII()
        {
            //外接矩形长宽
            int extw = 0;
            int exth = 0;
            // RotateAngle is converted from degrees to radians first.
            // GraphicsHelper.CalcRotatePoint writes RotatePt, RotateBasePt and deviationAngle
            // through ref, and the extents it returns in extw and exth stay in these locals.
            GraphicsHelper.CalcRotatePoint(TLPt, TRPt, BRPt, BLPt, RotateAngle / 180 * Math.PI, canvasW, canvasH, ref RotatePt, ref RotateBasePt, ref deviationAngle, ref extw, ref exth);
        }

        public override void Move(double deltaX, double deltaY)
        {
            // All six points shift by the same delta, so neither size nor rotation changes, and
            // center is recomputed afterwards.
            TLPt.X += deltaX;
            TLPt.Y += deltaY;
            TRPt.X += deltaX;
            TRPt.Y += deltaY;
            BRPt.X += deltaX;
            BRPt.Y += deltaY;
            BLPt.X += deltaX;
            BLPt.Y += deltaY;

            RotateBasePt.X += deltaX;
            RotateBasePt.Y += deltaY;
            RotatePt.X += deltaX;
            RotatePt.Y += deltaY;
            this.center = new Point((TLPt.X + BRPt.X) / 2, (TLPt.Y + BRPt.Y) / 2);

            RefreshDrawing();
        }

        /// <summary>
        /// 矩形尺寸变化的处理方法
        /// </summary>
        protected void CalcResize()
        {
            // A zero canvas width or height means nothing has been laid out yet, so the shape is
            // not rescaled.
            if (canvasH == 0 || canvasW == 0)
            {
                return;
            }
            // The ratios compare the current canvas size with the size last applied. A width going
            // from 800 to 1000 gives ratioW 1.25 and moves a corner at (100,50) to (125,50) when
            // the height is unchanged.
            var ratioW = canvasW / canvasWidth;
            var ratioH = canvasH / canvasHeight;
            // An unchanged size returns early. Because the new size is stored at the end, a
            // repeated call with the same size does nothing.
            if (ratioW == 1 && ratioH == 1)
                return;
            TLPt = new Point(TLPt.X * ratioW, TLPt.Y * ratioH);
            TRPt = new Point(TRPt.X * ratioW, TRPt.Y * ratioH);
            BRPt = new Point(BRPt.X * ratioW, BRPt.Y * ratioH);
            BLPt = new Point(BLPt.X * ratioW, BLPt.Y * ratioH);

            RotatePt = new Point(RotatePt.X * ratioW, RotatePt.Y * ratioH);
            RotateBasePt.X = RotateBasePt.X * ratioW;
            RotateBasePt.Y = RotateBasePt.Y * ratioH;
            canvasWidth = canvasW;
            canvasHeight = canvasH;
        }

        private void CalcExternRectWH()
        {
            // The width and height are the X and Y distances between TL and BR after both pass
            // through TransPoint, the same frame MoveHandleTo edits in.
            var tl = TransPoint(TLPt);
            var br = TransPoint(BRPt);
            externWidth = Math.Abs(tl.X - br.X);
            externHeight = Math.Abs(tl.Y - br.Y);
        }

        public override void Draw(DrawingContext drawingContext)
        {
            //计算外接矩形
            CalcExternRectWH();
            // The connector from the rotate base to handle 9 is drawn only while the shape is
            // selected. It is drawn before base.Draw, so anything base.Draw paints lies on top of
            // it.
            if (IsSelected)
            {
                drawingContext.DrawLine(new Pen(handleBrush4, this.ActualLineWidth), RotateBasePt, GetHandle(9));
            }
            base.Draw(drawingContext);
        }

        public Cursor GetCursor(int HandleNumber)
        {
            double angle = 0.0;
            // Every handle number, including 9 and unknown numbers, returns Cursors.SizeAll.
            switch (HandleNumber)
            {
                //Left Top
                case 1:
                    angle = 45.0;
                    break;
                //Top
                case 2:
                    angle = 90.0;
                    break;
                //Right Top
                case 3:
                    angle = 135.0;
                    break;
                //Right
                case 4:
                    angle = 0.0;
                    break;
                //Right Bottom
                case 5:
                    angle = 45.0;
                    break;
                //Bottom
                case 6:
                    angle = 90.0;
                    break;
                //Left Bottom
                case 7:
                    angle = 135.0;
                    break;
                //Left
                case 8:
                    angle = 0.0;
                    break;
                case 9:
                    return Cursors.SizeAll;
            }
            return Cursors.SizeAll;
        }


        /// <summary>
        /// 设置新的控制点
        /// </summary>
        /// <param name="tlpt">左上角点</param>
        /// <param name="trpt">右上角点</param>
        /// <param name="brpt">右下角点</param>
        /// <param name="blpt">左下角点</param>
        public void SetPoint(Point tlpt, Point trpt, Point brpt, Point blpt)
        {
            // Only the corners change. RotateBasePt, RotatePt, center and the aspect ratio keep
            // their old values.
            TLPt = tlpt;
            TRPt = trpt;
            BRPt = brpt;
            BLPt = blpt;
        }

        /// <summary>
        /// 刷新长宽比
        /// </summary>
        public void RefreshAspectRatio()
        {
            // Width over height is taken from the corner distances, so it does not depend on
            // rotation. TL–TR 150 and TR–BR 100 give 1.5, and a zero height gives infinity, or NaN
            // when both distances are zero.
            m_AspectRatio = (TLPt - TRPt).Length / (TRPt - BRPt).Length;
        }
    }
}
