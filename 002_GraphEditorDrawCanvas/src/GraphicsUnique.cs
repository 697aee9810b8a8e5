/*
 * Serves as the base for shapes drawn from their own vertex list rather than as a plain rectangle.
 * The list in _pointList drives hit testing, can be rotated in place, and is written to and read
 * from XML alongside the rectangle's corners. Subclasses fill the list. The second constructor and
 * SetParam instead accept a prepared list together with the rotation, centre, extents and corners.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using System.Xml;

namespace GraphEditor.DrawCanvas
{
    /// <summary>
    /// 特殊图形绘制方式图形基类
    /// </summary>
    public abstract class GraphicsUnique : GraphicsRectangleBase
    {
        /// <summary>
        /// 点集
        /// </summary>
        public virtual List<Point> Points
        {
            // Returns the live list, not a copy, so changes made through it affect hit testing and
            // drawing.
            get { return this._pointList; }
        }

        #region Fields

        public List<Point> _pointList = new List<Point>();

        #endregion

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
        public GraphicsUnique(double left, double top, double right, double bottom,
                              double width, double height, double lineWidth, Color objectColor, double actualScale)
            : base(left, top, right, bottom, width, height, lineWidth, objectColor, actualScale)
        {
        }

        /// <summary>
        /// The passed list is kept by reference. RotateBasePt and RotatePt are not set here and
        /// stay at (0,0) until something such as a resize through MoveHandleTo recomputes them.
        /// </summary>
        public GraphicsUnique(List<Point> pl, Point center, double rotate, double ExterWidth, double ExterHeight, double width, double height, double lineWidth, Color objectColor, double actualScale, Point tlpt, Point trpt, Point brpt, Point blpt)
            : base(width, height, lineWidth, objectColor, actualScale)
        {
            this.ParR = rotate;
            this.center = center;
            this._pointList = pl;
            this.externWidth = ExterWidth;
            this.externHeight = ExterHeight;
            SetPoint(tlpt, trpt, brpt, blpt);
        }

        /// <summary>
        /// GraphicsUnique类的参数为空的构造方法
        /// </summary>
        public GraphicsUnique()
        {

        }

       
        #region Output

        /// <summary>
        /// 选中状态判定
        /// </summary>
        /// <returns>是否被选中</returns>
        public override bool Contains(Point point)
        {
            // A point counts as inside when GraphicsHelper.Containsfunc accepts it for the current
            // vertex list.
            return GraphicsHelper.Containsfunc(_pointList, point);
        }
        #endregion


        /// <summary>
        /// 将贝塞尔曲线转换为折线类型
        /// </summary>
        /// <param name="pointsegList"></param>
        protected void transBeziertoSeg(ref List<Point> pointsegList)
        {
            // The shape's own vertices are the source, and the converted points go into the
            // caller's list.
            GraphicsHelper.transBeziertoSeg(this._pointList, ref pointsegList);
        }

        /// <summary>
        /// 设置参数
        /// </summary>
        /// <param name="pl">点</param>
        /// <param name="center">中心点</param>
        /// <param name="rotate">旋转参数</param>
        /// <param name="ExterWidth">外接矩形宽度</param>
        /// <param name="ExterHeight">外接矩形高度</param>
        /// <param name="width">画布宽度</param>
        /// <param name="height">画布高度</param>
        /// <param name="lineWidth">线宽</param>
        /// <param name="objectColor">颜色</param>
        /// <param name="actualScale">缩放比例</param>
        /// <param name="tlpt">左上角点</param>
        /// <param name="trpt">右上角点</param>
        /// <param name="brpt">右下角点</param>
        /// <param name="blpt">左下角点</param>
        public void SetParam(List<Point> pl, Point center, double rotate, double ExterWidth, double ExterHeight, double width, double height, double lineWidth, Color objectColor, double actualScale, Point tlpt, Point trpt, Point brpt, Point blpt)
        {
            // canvasW and canvasH take the new size while canvasWidth and canvasHeight keep the
            // old one, so the next CalcResize scales the corners by their ratio. The list is kept
            // by reference.
            this.graphicsLineWidth = lineWidth;
            this.graphicsObjectColor = objectColor;
            this.graphicsActualScale = actualScale;
            this.ParR = rotate;
            this.center = center;
            this.canvasW = width;
            this.canvasH = height;
            this._pointList = pl;
            this.externWidth = ExterWidth;
            this.externHeight = ExterHeight;
            SetPoint(tlpt, trpt, brpt, blpt);
        }

        /// <summary>
        /// 根据原始旋转点与围绕点，计算新的旋转点
        /// </summary>
        /// <param name="dro">原始指向点</param>
        /// <param name="ctpt">围绕点</param>
        public void RotatePoint(double dro, Point ctpt)
        {
            // Only the vertex list turns, by −dro converted to radians, about ctpt. The corners
            // and rotate points are left to CalcRectPoint.
            double angle = -dro / 180 * Math.PI;
            for (int i = 0; i < _pointList.Count; i++)
            {
                _pointList[i] = GraphicsHelper.RotatePoint(_pointList[i], angle, ctpt);
            }
        }
         
        protected override void Store(ref XmlElement element)
        {
            // Each vertex becomes a child element, also named PointList, with a Point attribute in
            // en-US form. All of them sit inside one PointList element that is appended before the
            // base attributes are written.
            XmlElement pointEle = element.OwnerDocument.CreateElement("PointList");
            for (int i = 0; i < this._pointList.Count; i++)
            {
                XmlElement pEle = element.OwnerDocument.CreateElement("PointList");
                pEle.SetAttribute("Point", this._pointList[i].ToString(CultureInfo.GetCultureInfo("en-us")));
                pointEle.AppendChild(pEle);
            }
            element.AppendChild(pointEle);
            base.Store(ref element);
        }

        public override void Load(XmlElement element)
        {
            // Only the first PointList child is read. Its points are appended to whatever
            // _pointList already holds, in stored order, and child nodes that are not elements are
            // skipped.
            XmlElement pointEle = element.SelectSingleNode("PointList") as XmlElement;
            if (pointEle != null && pointEle.HasChildNodes)
            {
                foreach (var obj in pointEle.ChildNodes)
                {
                    var pEle = obj as XmlElement;
                    if (pEle != null)
                    {
                        var point = Point.Parse(pEle.GetAttribute("Point"));
                        this._pointList.Add(point);
                    }
                }
            }
            base.Load(element);
        }
    }
}
