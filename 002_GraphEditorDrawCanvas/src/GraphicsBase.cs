using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml;

namespace GraphEditor.DrawCanvas
{
    /// <summary>
    /// 图形基类: a shape on the drawing canvas. It keeps the canvas sizes, line width, colour,
    /// scale and rotation that every shape shares, draws the selection handles, and stores itself
    /// to XML for the canvas's undo and redo.
    /// </summary>
    public abstract class GraphicsBase : DrawingVisual
    {
        /// <summary>
        /// With Shift held, rotation snaps to multiples of this many degrees.
        /// </summary>
        public const int ROTATE_DEGREE_STEP = 15;

        /// <summary>
        /// The brush of the outlines and handles.
        /// </summary>
        public static readonly Brush handleBrush4 = Brushes.Black;

        private const double HandleSize = 8;

        /// <summary>
        /// The canvas size the points were laid out for, and the current one.
        /// </summary>
        public double canvasWidth, canvasHeight, canvasW, canvasH;
        protected Point center;
        protected Point handlePoint;
        protected double graphicsLineWidth;
        protected double graphicsActualScale = 1;
        protected double effectLineWidth;
        protected Color graphicsObjectColor;
        protected bool selected;

        public bool IsSelected
        {
            get { return selected; }
            set
            {
                selected = value;
                RefreshDrawing();
            }
        }

        /// <summary>
        /// The canvas's zoom; lines and handles keep their size on screen.
        /// </summary>
        public double ActualScale
        {
            get { return graphicsActualScale; }
            set
            {
                graphicsActualScale = value;
                RefreshDrawing();
            }
        }

        /// <summary>
        /// Rotation in degrees.
        /// </summary>
        public double ParR { get; set; }

        /// <summary>
        /// Angle of a line or curve in degrees.
        /// </summary>
        public double RotateAngle { get; set; }

        public Point Center
        {
            get { return center; }
        }

        protected double ActualLineWidth
        {
            get { return graphicsLineWidth / graphicsActualScale; }
        }

        /// <summary>
        /// A line is hit within a few pixels of its stroke.
        /// </summary>
        protected double LineHitTestWidth
        {
            get { return ActualLineWidth + 6 / graphicsActualScale; }
        }

        public abstract bool Contains(Point point);

        public abstract int HandleCount { get; }

        public abstract Point GetHandle(int handleNumber);

        /// <summary>
        /// The handle at the point, 0 inside the shape, -1 outside.
        /// </summary>
        public abstract int MakeHitTest(Point point);

        public abstract Cursor GetHandleCursor(int handleNumber);

        public abstract void MoveHandleTo(Point point, int handleNumber);

        public abstract void Move(double deltaX, double deltaY);

        /// <summary>
        /// Draws the selection handles when selected; shapes draw themselves first.
        /// </summary>
        public virtual void Draw(DrawingContext drawingContext)
        {
            if (IsSelected)
            {
                for (int i = 1; i <= HandleCount; i++)
                {
                    drawingContext.DrawRectangle(Brushes.White, new Pen(handleBrush4, 1 / graphicsActualScale), GetHandleRectangle(i));
                }
            }
        }

        public void RefreshDrawing()
        {
            using (DrawingContext drawingContext = RenderOpen())
            {
                Draw(drawingContext);
            }
        }

        public Rect GetHandleRectangle(int handleNumber)
        {
            Point point = GetHandle(handleNumber);
            double size = HandleSize / graphicsActualScale;
            return new Rect(point.X - size / 2, point.Y - size / 2, size, size);
        }

        /// <summary>
        /// A shape is drawn only when its two corners are apart.
        /// </summary>
        protected bool IsDraw(Point point1, Point point2)
        {
            return !GraphicsHelper.IsSamePoint(point1, point2);
        }

        protected bool IsShiftKeyDown()
        {
            return Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift);
        }

        /// <summary>
        /// Clips a line to the canvas: its ends move to where it crosses the canvas border.
        /// </summary>
        protected void CalcLine(LineInfo lineInfo, ref Point lineStart, ref Point lineEnd)
        {
            List<Point> points = GraphicsHelper.GetLineWithCanvasIntersection(lineStart, lineEnd, canvasW, canvasH);
            if (points.Count == 2)
            {
                lineStart = points[0];
                lineEnd = points[1];
            }
        }

        /// <summary>
        /// Appends the shape as an element of the root.
        /// </summary>
        public void Store(XmlDocument doc, ref XmlElement root)
        {
            XmlElement element = doc.CreateElement("Graphics");
            Store(ref element);
            root.AppendChild(element);
        }

        protected virtual void Store(ref XmlElement element)
        {
            CultureInfo culture = CultureInfo.InvariantCulture;
            foreach (KeyValuePair<string, double> value in new Dictionary<string, double>
            {
                { "canvasWidth", canvasWidth }, { "canvasHeight", canvasHeight }, { "canvasW", canvasW }, { "canvasH", canvasH },
                { "graphicsLineWidth", graphicsLineWidth }, { "graphicsActualScale", graphicsActualScale },
                { "effectLineWidth", effectLineWidth }, { "ParR", ParR }, { "RotateAngle", RotateAngle }
            })
            {
                element.SetAttribute(value.Key, value.Value.ToString("R", culture));
            }
            element.SetAttribute("graphicsObjectColor", graphicsObjectColor.ToString(culture));
            element.SetAttribute("center", center.ToString(culture));
            element.SetAttribute("handlePoint", handlePoint.ToString(culture));
        }

        public virtual void Load(XmlElement element)
        {
            CultureInfo culture = CultureInfo.InvariantCulture;
            Func<string, double> read = name => double.Parse(element.GetAttribute(name), culture);
            canvasWidth = read("canvasWidth");
            canvasHeight = read("canvasHeight");
            canvasW = read("canvasW");
            canvasH = read("canvasH");
            graphicsLineWidth = read("graphicsLineWidth");
            graphicsActualScale = read("graphicsActualScale");
            effectLineWidth = read("effectLineWidth");
            ParR = read("ParR");
            RotateAngle = read("RotateAngle");
            graphicsObjectColor = (Color)ColorConverter.ConvertFromString(element.GetAttribute("graphicsObjectColor"));
            center = Point.Parse(element.GetAttribute("center"));
            handlePoint = Point.Parse(element.GetAttribute("handlePoint"));
        }

        /// <summary>
        /// Creates a shape from its stored element, keyed on its type; null for another type.
        /// </summary>
        public static GraphicsBase Create(XmlElement element)
        {
            GraphicsBase graphics;
            switch (element.GetAttribute("type"))
            {
                case "GraphicsEllipse":
                    graphics = new GraphicsEllipse();
                    break;
                case "GraphicsRectangle":
                    graphics = new GraphicsRectangle();
                    break;
                case "GraphicsHexagon":
                    graphics = new GraphicsHexagon();
                    break;
                case "GraphicsPentacle":
                    graphics = new GraphicsPentacle();
                    break;
                case "GraphicsPathLine":
                    graphics = new GraphicsPathLine();
                    break;
                case "GraphicsFreeHand":
                    graphics = new GraphicsFreeHand();
                    break;
                default:
                    return null;
            }
            graphics.Load(element);
            return graphics;
        }
    }
}
