/*
 * Lets the user draw 2D shapes on a canvas and saves them as closed Bezier paths on a 3D graphics
 * object or lathe object in the model workspace. Toolbar clicks set Tool and GraphicsSubTool,
 * which swap the sub-toolbar content and choose the drawing tool of drawCanvas. On Loaded the
 * canvas is fitted to a 4:3 area, and any object passed to the constructor is read back onto it as
 * closed path lines. On save, each canvas shape is moved so the canvas middle is the origin,
 * scaled to the 4 by 3 logical area and flipped in Y, then written as one path into the selected
 * object or a new one. Both directions of the conversion use the ratio between the logical size
 * and the actual pixel size of drawCanvas, so they depend on the canvas having been laid out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;
using Title3DAdapter;
using Api;

namespace GraphEditor
{
    /// <summary>
    /// Interaction logic for GraphEditorWindow.xaml
    /// </summary>
    public partial class GraphEditorWindow : SkinPackage.CustomWindowBase, System.ComponentModel.INotifyPropertyChanged
    {
        #region Member

        /// <summary>
        /// Picks graphics mode or lathe mode: it sets the window title, decides whether the
        /// vertical middle line is placed, and decides whether saving writes a Title3DGraphics or a
        /// Title3DLatheObject.
        /// </summary>
        bool isGraphics;
        /// <summary>
        /// Object to re-edit in graphics mode. When non-null, its paths are drawn onto the canvas
        /// at Loaded, and saving clears and refills the workspace's selected object instead of
        /// creating a new one.
        /// </summary>
        Title3DGraphics title3DGraphics;
        /// <summary>
        /// Lathe-mode counterpart of title3DGraphics, with the same effect on Loaded and on saving.
        /// </summary>
        Title3DLatheObject title3DLatheObject;

        /// <summary>
        /// Logical drawing area in path units, 4 wide by 3 high. It fixes the 4:3 shape of the
        /// canvas and sets the scale between pixels and path coordinates in both directions.
        /// </summary>
        private double _canvasWidth = 4.0;
        private double _canvasHeight = 3.0;

        /// <summary>
        /// Top-level tools. RefreshSubTool maps each one to a sub-toolbar resource and a canvas
        /// tool. Tool_Click parses button Tags into these by name, so a Tag must spell a member
        /// name exactly.
        /// </summary>
        public enum Tools
        {
            Graphics,
            Pointer,
            PathLine,
            FreeHand,
        }

        /// <summary>
        /// Shape choices under the Graphics tool. RefreshDrawingCanvasTool maps them onto canvas
        /// tool types, with Pentagram mapped to Pentacle.
        /// </summary>
        public enum GraphicsSubTools
        {
            Circle,
            Rectangle,
            Hexagon,
            Pentagram,
        }


        /// <summary>
        /// Starts on Graphics with Circle, which matches the Ellipse canvas tool set in the Loaded
        /// handler.
        /// </summary>
        private Tools _tool = Tools.Graphics;
        private GraphicsSubTools _GraphicsSubTools = GraphicsSubTools.Circle;

        //是否绘制曲线
        private bool _drawCurve = true;

        #endregion

        /// <summary>
        /// Opens an empty editor. With no object to re-edit, saving creates a new workspace object.
        /// </summary>
        public GraphEditorWindow(bool isGraphics)
        {
            this.isGraphics = isGraphics;
            this.InitializeComponent();
            InitGraphEditorWindow();
        }

        /// <summary>
        /// Opens the editor on an existing graphics object. Its paths are drawn onto the canvas
        /// later, in the Loaded handler.
        /// </summary>
        public GraphEditorWindow(bool isGraphics, Title3DGraphics title3DGraphics)
        {

            this.isGraphics = isGraphics;
            this.title3DGraphics = title3DGraphics;
            this.InitializeComponent();
            InitGraphEditorWindow();
        }

        /// <summary>
        /// Opens the editor on an existing lathe object. Its paths are drawn onto the canvas later,
        /// in the Loaded handler.
        /// </summary>
        public GraphEditorWindow(bool isGraphics, Title3DLatheObject title3DLatheObject)
        {

            this.isGraphics = isGraphics;
            this.title3DLatheObject = title3DLatheObject;
            this.InitializeComponent();
            InitGraphEditorWindow();
        }

        /// <summary>
        /// Runs after InitializeComponent because it uses drawCanvas and title, which are created
        /// by InitializeComponent. It hooks Loaded and SizeChanged, sets the title from application
        /// resources (null if the resource is missing or not a string), and binds Ctrl+Z and Ctrl+Y
        /// to the canvas undo and redo commands.
        /// </summary>
        private void InitGraphEditorWindow()
        {
            this.Loaded += new RoutedEventHandler(CustomWindowBase_Loaded);
            this.SizeChanged += new SizeChangedEventHandler(GraphEditorWindow_SizeChanged);
            if (isGraphics)
            {
                this.title.Content = Application.Current.Resources["Skin_GraphicEditor_String"] as string;
            }
            else
            {
                this.title.Content = Application.Current.Resources["Skin_LatheEditor_String"] as string;
            }
            this.InputBindings.Add(new KeyBinding(this.drawCanvas.UndoCommand, new KeyGesture(Key.Z, ModifierKeys.Control)));
            this.InputBindings.Add(new KeyBinding(this.drawCanvas.RedoCommand, new KeyGesture(Key.Y, ModifierKeys.Control)));
        }

        /// <summary>
        /// Refits the canvas to 4:3 every time the window is resized.
        /// </summary>
        void GraphEditorWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            RefreshDrawCanvas();
        }

        /// <summary>
        /// The order matters: tool, then sub-toolbar, then size, then re-edit. Re-editing converts
        /// stored coordinates through the canvas's actual pixel size, so it comes after sizing.
        /// </summary>
        void CustomWindowBase_Loaded(object sender, RoutedEventArgs e)
        {
            this.drawCanvas.Tool = GraphEditor.DrawCanvas.ShapeToolType.Ellipse;
            RefreshSubTool();
            RefreshDrawCanvas();
            if (this.title3DGraphics != null)
            {
                ReeditWindow(this.title3DGraphics);
            }
            if (this.title3DLatheObject != null)
            {
                ReeditWindow(this.title3DLatheObject);
            }

        }
        #region Properties

        /// <summary>
        /// Acts only when the value changes. It raises the change notification and then
        /// RefreshSubTool swaps the sub-toolbar and the canvas tool. Setting the current value does
        /// nothing.
        /// </summary>
        public Tools Tool { 
            get { return _tool; }
            set
            {
                if (_tool != value)
                {
                    _tool = value;
                    OnPropertyChanged("Tool");
                    RefreshSubTool();
                }
            }
        }

        /// <summary>
        /// Acts only when the value changes. It pushes the matching shape tool to drawCanvas at
        /// once, without looking at Tool.
        /// </summary>
        public GraphicsSubTools GraphicsSubTool
        {
            get { return _GraphicsSubTools; }
            set
            {
                if (_GraphicsSubTools != value)
                {
                    _GraphicsSubTools = value;
                    OnPropertyChanged("GraphicsSubTool");
                    RefreshDrawingCanvasTool();
                }
            }

        }

        /// <summary>
        /// Must hold a model with a Workspace for saving to write anything. If it is null, the save
        /// handlers return early and the dialog still closes with a true result.
        /// </summary>
        GraphEditorModel _model = null;
        public GraphEditorModel Model
        {
            get { return _model; }
            set
            {
                if (_model != value)
                {
                    _model = value;
                    OnPropertyChanged("Model");
                }
            }
        }

        /// <summary>
        /// DrawCurveState and DrawLineState form a 0/1 pair for the curve/line toggle, and exactly
        /// one of them is 1. Neither has a setter, so the click handlers raise change notifications
        /// for both.
        /// </summary>
        public int DrawCurveState
        {
            get
            {
                if (_drawCurve)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }

        public int DrawLineState
        {
            get
            {
                if (_drawCurve)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
        }

        #endregion
        #region Event
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The handler is copied to a local first, so a subscriber removed between the null check
        /// and the call cannot lead to invoking null.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// 拖动窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove requires the left mouse button to be down, which this MouseLeftButtonDown
            // handler guarantees.
            base.DragMove();
        }

        /// <summary>
        /// 清空已绘制内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ResetButton_Click(object sender, RoutedEventArgs e)
        {
                // UndoAll removes every drawn shape. The refit that follows keeps the canvas
                // matched to the current window size.
                this.drawCanvas.UndoAll();
                RefreshDrawCanvas();
        }

        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloceButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the dialog and returns false to the ShowDialog caller.
            this.DialogResult = false;
        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            // Writes the canvas into the target that matches the mode, then closes with a true
            // result.
            if (this.isGraphics)
            {
                ConvertToTitleGraphics();
            }
            else
            {
                ConvertToTitleLathe();
            }
            // The result is true even when the conversion returned early because there was no
            // model, no workspace or no shapes.
            this.DialogResult = true;
        }

        /// <summary>
        /// 将图形的主要信息保存到Title3DGraph中
        /// </summary>
        private void ConvertToTitleGraphics()
        {
          

            // With no model or no workspace there is nothing to write into.
            if (this.Model == null || this.Model.Workspace == null)
            {
                return;
            }
            // An empty canvas leaves any existing object untouched, keeping its old paths.
            if (this.drawCanvas.Count == 0)
            {
                return;
            }
            // Called once, before the workspace object is changed in any way.
            this.Model.Document.PrepareDoAction();
            Title3DGraphics titleGraph;
            if (title3DGraphics != null)
            {
                // When re-editing, this fetches the object at the workspace's current selection
                // index rather than using the field. It then removes paths from index 0 until none
                // are left.
                titleGraph = Model.Workspace.GetObject<Title3DGraphics>((uint)Model.Workspace.GetSelectIndex());
                while (titleGraph.GetPathCount() > 0)
                {
                    titleGraph.RemovePath(titleGraph.GetPath(0));
                }
            }
            else
            {
                // With no object to re-edit, a new graphics object is created in the workspace.
                titleGraph = Model.Workspace.CreateObject<Title3DGraphics>();
            }
            // Each canvas shape becomes one new path, in canvas index order. A shape that
            // GraphicsToPath does not recognise still leaves an empty path behind.
            int cnt = this.drawCanvas.Count;
            for (int i = 0; i < cnt; i++)
            {
                GraphEditor.DrawCanvas.GraphicsBase g = this.drawCanvas[i];
                Title3DBezierPath path = (Title3DBezierPath)titleGraph.CreatePath();
                GraphicsToPath(g, ref path);
            }
            // Called after all paths are filled, so the notified object is complete.
            Model.NotifyAddRenderTarget(titleGraph);
        }

        /// <summary>
        /// Follows the same steps as ConvertToTitleGraphics, but reads and writes a
        /// Title3DLatheObject.
        /// </summary>
        private void ConvertToTitleLathe()
        {
            if (this.Model == null || this.Model.Workspace == null)
            {
                return;
            }
            if (this.drawCanvas.Count == 0)
            {
                return;
            }
            this.Model.Document.PrepareDoAction();
            Title3DLatheObject titleLathe;
            if (title3DLatheObject != null)
            {
                titleLathe = Model.Workspace.GetObject<Title3DLatheObject>((uint)Model.Workspace.GetSelectIndex());
                while (titleLathe.GetPathCount() > 0)
                {
                    titleLathe.RemovePath(titleLathe.GetPath(0));
                }
            }
            else
            {
                titleLathe = Model.Workspace.CreateObject<Title3DLatheObject>();
            }
            int cnt = this.drawCanvas.Count;
            for (int i = 0; i < cnt; i++)
            {
                GraphEditor.DrawCanvas.GraphicsBase g = this.drawCanvas[i];
                Title3DBezierPath path = (Title3DBezierPath)titleLathe.CreatePath();
                GraphicsToPath(g, ref path);
            }
            Model.NotifyAddRenderTarget(titleLathe);
        }

        /// <summary>
        /// 子工具栏转换
        /// </summary>
        private void RefreshSubTool()
        {
            // Sets the sub-toolbar content from window resources and picks the canvas tool.
            // FindResource throws if a key is missing.
            switch (_tool)
            {
                case Tools.Graphics:
                    this.subTool.Content = this.FindResource("GraphToolSubTool");
                    List<GraphicsSubTools> graphicsSubToolsList = new List<GraphicsSubTools>()
                    {
                        GraphicsSubTools.Circle,
                        GraphicsSubTools.Rectangle,
                        GraphicsSubTools.Hexagon,
                        GraphicsSubTools.Pentagram
                    };
                    // Falls back to Circle for any value outside the four listed.
                    // RefreshDrawingCanvasTool is called right after, so the canvas tool is set
                    // even when the property setter saw no change.
                    if (!graphicsSubToolsList.Contains(this._GraphicsSubTools))
                    {
                        this.GraphicsSubTool = GraphicsSubTools.Circle;
                    }
                    RefreshDrawingCanvasTool();
                    break;
                // Pointer has no sub-toolbar.
                case Tools.Pointer:
                    this.subTool.Content = null;
                    this.drawCanvas.Tool = GraphEditor.DrawCanvas.ShapeToolType.Pointer;
                    break;
                case Tools.PathLine:
                    this.subTool.Content = this.FindResource("PathLineSubTool");
                    this.drawCanvas.Tool = GraphEditor.DrawCanvas.ShapeToolType.PathLine;
                    break;
                case Tools.FreeHand:
                    this.subTool.Content = this.FindResource("FreeHandSubTool");
                    this.drawCanvas.Tool = GraphEditor.DrawCanvas.ShapeToolType.FreeHand;
                    break;
                default:
                    this.subTool.Content = null;
                    break;
            }
         
        }

        private void RefreshDrawingCanvasTool()
        {
            // A value with no case leaves the canvas tool as it was.
            switch (this.GraphicsSubTool)
            {
                case GraphicsSubTools.Circle:
                    this.drawCanvas.Tool = GraphEditor.DrawCanvas.ShapeToolType.Ellipse;
                    break;
                case GraphicsSubTools.Rectangle:
                    this.drawCanvas.Tool = GraphEditor.DrawCanvas.ShapeToolType.Rectangle;
                    break;
                case GraphicsSubTools.Hexagon:
                    this.drawCanvas.Tool = GraphEditor.DrawCanvas.ShapeToolType.Hexagon;
                    break;
                case GraphicsSubTools.Pentagram:
                    this.drawCanvas.Tool = GraphEditor.DrawCanvas.ShapeToolType.Pentacle;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 重新计算图像大小
        /// </summary>
        private void RefreshDrawCanvas()
        {
            // Fits the largest 4:3 rectangle into the background. For example, a 1000×600
            // background gives scales of 250 and 200; the smaller one, 200, yields an 800×600
            // canvas.
            double scaleN1 = this.canvasBackground.ActualWidth / _canvasWidth;
            double scaleN2 = this.canvasBackground.ActualHeight / _canvasHeight;
            double scale = Math.Min(scaleN1, scaleN2);
            this.gridDrawCanvas.Width = _canvasWidth * scale;
            this.gridDrawCanvas.Height = _canvasHeight * scale;
            this.drawCanvas.Width = _canvasWidth * scale;
            this.drawCanvas.Height = _canvasHeight * scale;
            // In lathe mode, places a vertical line through the horizontal centre of the canvas.
            // It reads ActualWidth and ActualHeight, the sizes from the latest layout pass.
            if (!this.isGraphics)
            {
                this.middleLine.X1 = this.drawCanvas.ActualWidth / 2;
                this.middleLine.Y1 = 0;
                this.middleLine.X2 = this.drawCanvas.ActualWidth / 2;
                this.middleLine.Y2 = this.drawCanvas.ActualHeight;
            }
        }
        #endregion

        #region ReeditWindow
        /// <summary>
        /// Reads each stored path into canvas points and adds it to the canvas as a shape. The
        /// count is unsigned, and the loop compares an int index against it.
        /// </summary>
        private void ReeditWindow(Title3DGraphics title3DGraphics)
        {
            UInt32 cnt = title3DGraphics.GetPathCount();
            for (int i = 0; i < cnt; i++)
            {
                Title3DBezierPath path = title3DGraphics.GetPath(i);

                List<GraphEditor.DrawCanvas.PathPoint> pathList = new List<DrawCanvas.PathPoint>();

                CalPointOrPath(path, ref pathList);

                ReDrawPointOrPath(pathList);
            }
        }
        /// <summary>
        /// Lathe counterpart of the graphics ReeditWindow, with the same per-path steps.
        /// </summary>
        private void ReeditWindow(Title3DLatheObject title3DLatheObject)
        {
            UInt32 cnt = title3DLatheObject.GetPathCount();
            for (int i = 0; i < cnt; i++)
            {
                Title3DBezierPath path = title3DLatheObject.GetPath(i);
                List<GraphEditor.DrawCanvas.PathPoint> pathList = new List<DrawCanvas.PathPoint>();

                CalPointOrPath(path, ref pathList);

                ReDrawPointOrPath(pathList);
            }
        }
        /// <summary>
        /// Inverts the mapping used by GraphicsToPath_GraphicsPath. Each node's position and both
        /// controls are flipped in Y, divided by the ratio and shifted to the canvas centre.
        /// </summary>
        private void CalPointOrPath(Title3DBezierPath path, ref List<GraphEditor.DrawCanvas.PathPoint> pathList)
        {
            UInt32 nodeCnt = path.GetNodeCount();
            for (int j = 0; j < nodeCnt; j++)
            {
                Title3DBezierNode node = path.GetNode(j);

                Double2Value pos = node.GetPosition();
                Double2Value pre = node.GetPreControl();
                Double2Value next = node.GetNextControl();

                // Stored Y points up while canvas Y points down, so each Y is negated before
                // scaling.
                double _pos_X = 0.0;
                double _pos_Y = 0.0;
                double _pre_X = 0.0;
                double _pre_Y = 0.0;
                double _next_X = 0.0;
                double _next_Y = 0.0;
                pos.GetDouble2(ref _pos_X, ref _pos_Y);
                pre.GetDouble2(ref _pre_X, ref _pre_Y);
                next.GetDouble2(ref _next_X, ref _next_Y);

                //坐标转换
                _pos_Y = -_pos_Y;
                _pre_Y = -_pre_Y;
                _next_Y = -_next_Y;
                //处理无控制点的情况
                // A control left at 0,0 is none; one with a single zero coordinate is kept.
                if (_pre_X == 0.0 && _pre_Y == 0.0)
                {
                    _pre_X = _pos_X;
                    _pre_Y = _pos_Y;
                }
                if (_next_X == 0.0 && _next_Y == 0.0)
                {
                    _next_X = _pos_X;
                    _next_Y = _pos_Y;
                }
                //刻度转换
                double ratioX = _canvasWidth / this.drawCanvas.ActualWidth;
                double ratioY = _canvasHeight / this.drawCanvas.ActualHeight;

                // With an 800×600 canvas both ratios are 0.005. A stored node at (1.0, 0.75)
                // becomes (1.0, -0.75) after the flip, then (200, -150) after dividing, then (600,
                // 150) after the centre shift.
                Point curPos = new Point(_pos_X / ratioX + this.drawCanvas.ActualWidth / 2, _pos_Y / ratioY + this.drawCanvas.ActualHeight / 2);
                Point preCtrl = new Point(_pre_X / ratioX + this.drawCanvas.ActualWidth / 2, _pre_Y / ratioY + this.drawCanvas.ActualHeight / 2);
                Point nextCtrl = new Point(_next_X / ratioX + this.drawCanvas.ActualWidth / 2, _next_Y / ratioY + this.drawCanvas.ActualHeight / 2);

                GraphEditor.DrawCanvas.PathPoint pt = new GraphEditor.DrawCanvas.PathPoint()
                {
                    CurPoint = curPos,
                    PreControl = preCtrl,
                    NextControl = nextCtrl,
                    HasNextControl = true,
                    HasPreControl = true
                };
                // The node's own flags replace the true values from the initializer. The control
                // positions are kept even when a flag is false.
                pt.HasPreControl = node.GetHasPreControl();
                pt.HasNextControl = node.GetHasNextControl();

                pathList.Add(pt);
            }
        }
        private void ReDrawPointOrPath(List<GraphEditor.DrawCanvas.PathPoint> pathList)
        {
            // Paths with fewer than two nodes are skipped. Every other path becomes a closed
            // GraphicsPathLine, whatever shape produced it, so a saved ellipse comes back as a
            // four-node path line.
            if (pathList.Count > 1)
            {
                GraphEditor.DrawCanvas.GraphicsPathLine g = new GraphEditor.DrawCanvas.GraphicsPathLine(this.drawCanvas);
                for (int i = 0; i < pathList.Count; i++)
                {
                    g.PathList.Add(pathList[i]);
                }
                g.IsClosed = true;
                this.drawCanvas.AddGraphics(g);
            }
        }
        #endregion
        #region Converter

        private void Tool_Click(object sender, RoutedEventArgs e)
        {
            // The sender's Tag must be a string that names a Tools member exactly. Any other Tag
            // makes the cast or Enum.Parse throw.
            this.Tool = (Tools)Enum.Parse(typeof(Tools), (string)((FrameworkElement)sender).Tag);
        }

        private void GraphicsSubTool_Click(object sender, RoutedEventArgs e)
        {
            // Same parsing rule as Tool_Click, applied to GraphicsSubTools names.
            this.GraphicsSubTool = (GraphicsSubTools)Enum.Parse(typeof(GraphicsSubTools), (string)((FrameworkElement)sender).Tag);
        }

        private void Redo_Click(object sender, RoutedEventArgs e)
        {
            // Redoes one step on the canvas. The Ctrl+Y binding uses the canvas's RedoCommand
            // instead.
            this.drawCanvas.RedoOne();
        }
        private void Undo_Click(object sender, RoutedEventArgs e)
        {
            // Undoes one step on the canvas. The Ctrl+Z binding uses the canvas's UndoCommand
            // instead.
            this.drawCanvas.UndoOne();
        }

        /// <summary>
        /// 完成钢笔绘制操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClosePath_Click(object sender, RoutedEventArgs e)
        {
            // Asks the canvas to close the path being drawn.
            this.drawCanvas.ClosePath();
        }

        #endregion

        private void DrawCurve_Click(object sender, RoutedEventArgs e)
        {
            // The flag and both notifications update the toggle bindings. The current tool
            // switches to curves only if it is a ToolLinePath at the moment of the click.
            this._drawCurve = true;
            OnPropertyChanged("DrawCurveState");
            OnPropertyChanged("DrawLineState");
            if (this.drawCanvas.CurTool is GraphEditor.DrawCanvas.ToolLinePath)
            {
                (this.drawCanvas.CurTool as GraphEditor.DrawCanvas.ToolLinePath).IsDrawLine = false;
            }
        }

        private void DrawLine_Click(object sender, RoutedEventArgs e)
        {
            // Mirror of DrawCurve_Click: it selects straight segments and updates a ToolLinePath
            // only if one is the current tool.
            this._drawCurve = false;
            OnPropertyChanged("DrawCurveState");
            OnPropertyChanged("DrawLineState");
            if (this.drawCanvas.CurTool is GraphEditor.DrawCanvas.ToolLinePath)
            {
                (this.drawCanvas.CurTool as GraphEditor.DrawCanvas.ToolLinePath).IsDrawLine = true;
            }
        }

        #region 转换工具到Title

        private void GraphicsToPath(GraphEditor.DrawCanvas.GraphicsBase g, ref Title3DBezierPath path)
        {
            // Dispatches on the first matching shape type. Path lines and free-hand strokes share
            // one converter. Any other type returns with the path left without nodes.
            if (g is GraphEditor.DrawCanvas.GraphicsEllipse)
            {
                GraphicsToPath_Ellipse(g, ref path);
                return;
            }
            if (g is GraphEditor.DrawCanvas.GraphicsRectangle)
            {
                GraphicsToPath_Rectangle(g, ref path);
                return;
            }
            if (g is GraphEditor.DrawCanvas.GraphicsHexagon)
            {
                GraphicsToPath_Hexagon(g, ref path);
                return;
            }
            if (g is GraphEditor.DrawCanvas.GraphicsPentacle)
            {
                GraphicsToPath_Pentacle(g, ref path);
                return;
            }
            if (g is GraphEditor.DrawCanvas.GraphicsPathLine)
            {
                GraphicsToPath_GraphicsPath(g, ref path);
                return;
            }
            if (g is GraphEditor.DrawCanvas.GraphicsFreeHand)
            {
                GraphicsToPath_GraphicsPath(g, ref path);
                return;
            }
        }

        private void GraphicsToPath_GraphicsPath(GraphEditor.DrawCanvas.GraphicsBase g, ref Title3DBezierPath path)
        {
            // Maps canvas pixels to path units by shifting the canvas centre to the origin,
            // scaling, then negating Y. With an 800×600 canvas, a point at (600, 150) becomes
            // (200, -150), then (1.0, -0.75), and is stored as (1.0, 0.75).
            double ratioX = _canvasWidth / this.drawCanvas.ActualWidth;
            double ratioY = _canvasHeight / this.drawCanvas.ActualHeight;
            GraphEditor.DrawCanvas.GraphicsPathBase gp = g as GraphEditor.DrawCanvas.GraphicsPathBase;
            List<GraphEditor.DrawCanvas.PathPoint> pathList = gp.PathList;
            // Fewer than two points returns with the new path empty and not closed.
            if (pathList.Count < 2)
            {
                return;
            }
            for (int i = 0; i < pathList.Count; i++)
            {
                GraphEditor.DrawCanvas.PathPoint pt = pathList[i];
                Point posPoint = new Point(pt.CurPoint.X - this.drawCanvas.ActualWidth / 2, pt.CurPoint.Y - this.drawCanvas.ActualHeight / 2);
                posPoint = new Point(posPoint.X * ratioX, posPoint.Y * ratioY);
                Point prePoint = new Point( pt.PreControl.X - this.drawCanvas.ActualWidth / 2, pt.PreControl.Y - this.drawCanvas.ActualHeight / 2);
                prePoint = new Point(prePoint.X * ratioX, prePoint.Y * ratioY);
                Point nextPoint = new Point(pt.NextControl.X  - this.drawCanvas.ActualWidth / 2, pt.NextControl.Y  - this.drawCanvas.ActualHeight / 2);
                nextPoint = new Point(nextPoint.X * ratioX, nextPoint.Y * ratioY);
                // Each canvas point becomes one node. Both controls are converted and stored, and
                // the node's flags say whether they are used.
                Title3DBezierNode n = (Title3DBezierNode)path.CreateNode();
                n.GetPosition().SetDouble2(posPoint.X, -posPoint.Y);
                n.GetPreControl().SetDouble2(prePoint.X, -prePoint.Y);
                n.GetNextControl().SetDouble2(nextPoint.X, -nextPoint.Y);
                n.SetHasPreControl(pt.HasPreControl);
                n.SetHasNextControl(pt.HasNextControl);
            }
            // Saved paths are always closed, even for a stroke left open on the canvas.
            path.SetClosed(true);
        }

        private void GraphicsToPath_Unique(GraphEditor.DrawCanvas.GraphicsBase g, ref Title3DBezierPath path)
        {
            double ratioX = _canvasWidth / this.drawCanvas.ActualWidth;
            double ratioY = _canvasHeight / this.drawCanvas.ActualHeight;
            GraphEditor.DrawCanvas.GraphicsUnique gp = g as GraphEditor.DrawCanvas.GraphicsUnique;
            List<Point> ptList = gp.Points;
            foreach (Point pt in ptList)
            {
                Point posPoint = new Point(pt.X - this.drawCanvas.ActualWidth / 2, pt.Y - this.drawCanvas.ActualHeight / 2);
                posPoint = new Point(posPoint.X * ratioX, posPoint.Y * ratioY);
                Title3DBezierNode n = (Title3DBezierNode)path.CreateNode();
                n.GetPosition().SetDouble2(posPoint.X, -posPoint.Y);
                n.SetHasPreControl(false);
                n.SetHasNextControl(false);
            }
            path.SetClosed(true);
        }

        /// <summary>
        /// The star's centre is taken as the midpoint of TLPt and BRPt, converted to path units.
        /// Each vertex is taken relative to gp.Center, scaled, added to that centre and flipped in
        /// Y. Nodes have no controls, so the edges are straight.
        /// </summary>
        private void GraphicsToPath_Pentacle(GraphEditor.DrawCanvas.GraphicsBase g, ref Title3DBezierPath path)
        {
            double ratioX = _canvasWidth / this.drawCanvas.ActualWidth;
            double ratioY = _canvasHeight / this.drawCanvas.ActualHeight;
            GraphEditor.DrawCanvas.GraphicsPentacle gp = g as GraphEditor.DrawCanvas.GraphicsPentacle;
            Point posPoint = new Point((gp.TLPt.X + gp.BRPt.X) / 2, (gp.TLPt.Y + gp.BRPt.Y) / 2);
            posPoint = new Point(posPoint.X - this.drawCanvas.ActualWidth / 2, posPoint.Y - this.drawCanvas.ActualHeight / 2);
            posPoint = new Point(posPoint.X * ratioX, posPoint.Y * ratioY);
            List<Point> ptList = gp.Points;
            foreach (Point pt in ptList)
            {
                Point node = new Point(pt.X - gp.Center.X, pt.Y - gp.Center.Y);
                node = new Point(node.X * ratioX, node.Y * ratioY);
                Title3DBezierNode n = (Title3DBezierNode)path.CreateNode();
                n.GetPosition().SetDouble2(node.X + posPoint.X, -(node.Y + posPoint.Y));
                n.SetHasPreControl(false);
                n.SetHasNextControl(false);
            }
            path.SetClosed(true);
        }

        /// <summary>
        /// Uses the same scheme as the pentacle: the bounding-box midpoint is converted as the
        /// centre, and each vertex is offset from gp.Center and scaled. No controls are set.
        /// </summary>
        private void GraphicsToPath_Hexagon(GraphEditor.DrawCanvas.GraphicsBase g, ref Title3DBezierPath path)
        {
            double ratioX = _canvasWidth / this.drawCanvas.ActualWidth;
            double ratioY = _canvasHeight / this.drawCanvas.ActualHeight;
            GraphEditor.DrawCanvas.GraphicsHexagon gp = g as GraphEditor.DrawCanvas.GraphicsHexagon;
            Point posPoint = new Point((gp.TLPt.X + gp.BRPt.X) / 2, (gp.TLPt.Y + gp.BRPt.Y) / 2);
            posPoint = new Point(posPoint.X - this.drawCanvas.ActualWidth / 2, posPoint.Y - this.drawCanvas.ActualHeight / 2);
            posPoint = new Point(posPoint.X * ratioX, posPoint.Y * ratioY);

            List<Point> ptList = gp.Points;
            foreach (Point pt in ptList)
            {
                Point node = new Point(pt.X - gp.Center.X, pt.Y - gp.Center.Y);
                node = new Point(node.X * ratioX, node.Y * ratioY);
                Title3DBezierNode n = (Title3DBezierNode)path.CreateNode();
                n.GetPosition().SetDouble2(node.X + posPoint.X, -(node.Y + posPoint.Y));
                n.SetHasPreControl(false);
                n.SetHasNextControl(false);
            }
            path.SetClosed(true);
        }

        /// <summary>
        /// Writes the four corners in the order top-left, top-right, bottom-right, bottom-left,
        /// each relative to gp.Center, scaled and added to the converted midpoint. No controls are
        /// set, so the edges are straight.
        /// </summary>
        private void GraphicsToPath_Rectangle(GraphEditor.DrawCanvas.GraphicsBase g, ref Title3DBezierPath path)
        {
            double ratioX = _canvasWidth / this.drawCanvas.ActualWidth;
            double ratioY = _canvasHeight / this.drawCanvas.ActualHeight;
            GraphEditor.DrawCanvas.GraphicsRectangle gp = g as GraphEditor.DrawCanvas.GraphicsRectangle;
            Point posPoint = new Point((gp.TLPt.X + gp.BRPt.X) / 2, (gp.TLPt.Y + gp.BRPt.Y) / 2);
            posPoint = new Point(posPoint.X - this.drawCanvas.ActualWidth / 2, posPoint.Y - this.drawCanvas.ActualHeight / 2);
            posPoint = new Point(posPoint.X * ratioX, posPoint.Y * ratioY);

            Point TLnPt = new Point(gp.TLPt.X - gp.Center.X, gp.TLPt.Y - gp.Center.Y);
            TLnPt = new Point(TLnPt.X * ratioX, TLnPt.Y * ratioY);
            Point TRnPt = new Point(gp.TRPt.X - gp.Center.X, gp.TRPt.Y - gp.Center.Y);
            TRnPt = new Point(TRnPt.X * ratioX, TRnPt.Y * ratioY);
            Point BRnPt = new Point(gp.BRPt.X - gp.Center.X, gp.BRPt.Y - gp.Center.Y);
            BRnPt = new Point(BRnPt.X * ratioX, BRnPt.Y * ratioY);
            Point BLnPt = new Point(gp.BLPt.X - gp.Center.X, gp.BLPt.Y - gp.Center.Y);
            BLnPt = new Point(BLnPt.X * ratioX, BLnPt.Y * ratioY);

            Title3DBezierNode n1 = (Title3DBezierNode)path.CreateNode();
            n1.GetPosition().SetDouble2(TLnPt.X + posPoint.X, -(TLnPt.Y + posPoint.Y));
            n1.SetHasPreControl(false);
            n1.SetHasNextControl(false);
            Title3DBezierNode n2 = (Title3DBezierNode)path.CreateNode();
            n2.GetPosition().SetDouble2(TRnPt.X + posPoint.X, -(TRnPt.Y + posPoint.Y));
            n2.SetHasPreControl(false);
            n2.SetHasNextControl(false);
            Title3DBezierNode n3 = (Title3DBezierNode)path.CreateNode();
            n3.GetPosition().SetDouble2(BRnPt.X + posPoint.X, -(BRnPt.Y + posPoint.Y));
            n3.SetHasPreControl(false);
            n3.SetHasNextControl(false);
            Title3DBezierNode n4 = (Title3DBezierNode)path.CreateNode();
            n4.GetPosition().SetDouble2(BLnPt.X + posPoint.X, -(BLnPt.Y + posPoint.Y));
            n4.SetHasPreControl(false);
            n4.SetHasNextControl(false);
            path.SetClosed(true);


        }

        /// <summary>
        /// Approximates the ellipse with four cubic Bezier nodes at the ends of its axes. Handles
        /// run along the tangent at each node, and all points are rotated about the ellipse centre
        /// before the centre offset is added.
        /// </summary>
        private void GraphicsToPath_Ellipse(GraphEditor.DrawCanvas.GraphicsBase g, ref Title3DBezierPath path)
        {
            double ratioX = _canvasWidth / this.drawCanvas.ActualWidth;
            double ratioY = _canvasHeight / this.drawCanvas.ActualHeight;
            GraphEditor.DrawCanvas.GraphicsEllipse gp = g as GraphEditor.DrawCanvas.GraphicsEllipse;
            Point posPoint = new Point((gp.TLPt.X + gp.BRPt.X) / 2, (gp.TLPt.Y + gp.BRPt.Y) / 2);
            posPoint = new Point(posPoint.X - this.drawCanvas.ActualWidth / 2, posPoint.Y - this.drawCanvas.ActualHeight / 2);
            posPoint = new Point(posPoint.X * ratioX, posPoint.Y * ratioY);
            double radiusX = gp.RadiusX * ratioX;
            double radiusY = gp.RadiusY * ratioY;
            // ParR is in degrees and the canvas turns the ellipse by -ParR; 90 becomes -π/2.
            double radian = -gp.ParR / 180 * Math.PI;
            // The well-known handle-length factor for a quarter circle with cubic Beziers, about
            // 4/3·(√2−1). For a radius of 10, each handle reaches 5.52 along the tangent.
            float k = 0.552284800f;

            // In canvas axes with Y down, the nodes go left, top, right, bottom. At the left node
            // the pre control lies below and the next control above, which fixes the direction of
            // travel.
            Point p1 = new Point(-radiusX, 0);
            p1 = RotateVector(radian, p1);
            Point p1Pre = new Point(-radiusX, radiusY * k);
            p1Pre = RotateVector(radian, p1Pre);
            Point p1Next = new Point(-radiusX, -radiusY * k);
            p1Next = RotateVector(radian, p1Next);

            Point p2 = new Point(0, -radiusY);
            p2 = RotateVector(radian, p2);
            Point p2Pre = new Point(-radiusX * k, -radiusY);
            p2Pre = RotateVector(radian, p2Pre);
            Point p2Next = new Point(radiusX * k, -radiusY);
            p2Next = RotateVector(radian, p2Next);

            Point p3 = new Point(radiusX, 0);
            p3 = RotateVector(radian, p3);
            Point p3Pre = new Point(radiusX, -radiusY * k);
            p3Pre = RotateVector(radian, p3Pre);
            Point p3Next = new Point(radiusX, radiusY * k);
            p3Next = RotateVector(radian, p3Next);

            Point p4 = new Point(0, radiusY);
            p4 = RotateVector(radian, p4);
            Point p4Pre = new Point(radiusX * k, radiusY);
            p4Pre = RotateVector(radian, p4Pre);
            Point p4Next = new Point(-radiusX * k, radiusY);
            p4Next = RotateVector(radian, p4Next);

            //创建节点

            Title3DBezierNode n1 = (Title3DBezierNode)path.CreateNode();
            // Each point is shifted by the converted centre and then flipped in Y, just as in the
            // other converters.
            n1.GetPosition().SetDouble2(p1.X + posPoint.X, -(p1.Y + posPoint.Y));
            n1.GetPreControl().SetDouble2(p1Pre.X + posPoint.X, -(p1Pre.Y + posPoint.Y));
            n1.GetNextControl().SetDouble2(p1Next.X + posPoint.X, -(p1Next.Y + posPoint.Y));
            n1.SetHasPreControl(true);
            n1.SetHasNextControl(true);

            Title3DBezierNode n2 = (Title3DBezierNode)path.CreateNode();
            n2.GetPosition().SetDouble2(p2.X + posPoint.X, -(p2.Y + posPoint.Y));
            n2.GetPreControl().SetDouble2(p2Pre.X + posPoint.X, -(p2Pre.Y + posPoint.Y));
            n2.GetNextControl().SetDouble2(p2Next.X + posPoint.X, -(p2Next.Y + posPoint.Y));
            n2.SetHasPreControl(true);
            n2.SetHasNextControl(true);

            Title3DBezierNode n3 = (Title3DBezierNode)path.CreateNode();
            n3.GetPosition().SetDouble2(p3.X + posPoint.X, -(p3.Y + posPoint.Y));
            n3.GetPreControl().SetDouble2(p3Pre.X + posPoint.X, -(p3Pre.Y + posPoint.Y));
            n3.GetNextControl().SetDouble2(p3Next.X + posPoint.X, -(p3Next.Y + posPoint.Y));
            n3.SetHasPreControl(true);
            n3.SetHasNextControl(true);

            Title3DBezierNode n4 = (Title3DBezierNode)path.CreateNode();
            n4.GetPosition().SetDouble2(p4.X + posPoint.X, -(p4.Y + posPoint.Y));
            n4.GetPreControl().SetDouble2(p4Pre.X + posPoint.X, -(p4Pre.Y + posPoint.Y));
            n4.GetNextControl().SetDouble2(p4Next.X + posPoint.X, -(p4Next.Y + posPoint.Y));
            n4.SetHasPreControl(true);
            n4.SetHasNextControl(true);
            // Closing the path joins the bottom node back to the left node.
            path.SetClosed(true);

        }

        /// <summary>
        /// Standard 2D rotation about the origin. For angle -π/2, cos is 0 and sin is -1, so (1, 0)
        /// maps to (0, -1).
        /// </summary>
        private Point RotateVector(double angle, Point pt)
        {
            Point rt = new Point(pt.X * Math.Cos(angle) - pt.Y * Math.Sin(angle), pt.X * Math.Sin(angle) + pt.Y * Math.Cos(angle));
            return rt;
        }
        #endregion
    }
}
