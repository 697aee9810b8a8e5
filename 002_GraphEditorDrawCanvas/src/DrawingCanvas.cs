/*
 * A WPF canvas that holds drawable graphics objects as its own visual children and passes
 * left-button mouse input to one tool object per shape kind. It also keeps an undo/redo history
 * made of XML snapshots. The Tool dependency property is an index into the tools array, so every
 * mouse handler looks up the active tool through it, and changing the tool first closes any open
 * path. Graphics live in a VisualCollection, which VisualChildrenCount and GetVisualChild expose
 * for rendering; GraphicsObject treats the first element as the primary object. When
 * EnableUndoRedo is on, a mouse-down that starts a new action calls PrepareDoAction, which
 * serializes every graphic under a version number. UndoOne, RedoOne and UndoAll swap those
 * snapshots back in through Load and then raise change notifications for CanUndo and CanRedo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.ComponentModel;
using System.Xml;
using Api;
using System.Windows.Threading;

namespace GraphEditor.DrawCanvas
{
    /// <summary>
    /// The shown code calls OnPropertyChanged only for CanUndo and CanRedo; every other public
    /// setting is a dependency property.
    /// </summary>
    public class DrawingCanvas : Canvas, INotifyPropertyChanged
    {
        /// <summary>
        /// Created with this canvas as its parent, so each item added becomes a visual child of the
        /// canvas. List order is the order Draw paints in, the order the indexer uses and the order
        /// Store serializes, and CancelCurrentOperation treats the last item as the object being
        /// drawn.
        /// </summary>
        private VisualCollection graphicsList;
        /// <summary>
        /// Manage the tool you use in gul implement
        /// </summary>
        public ShapeToolType Tool
        {
            get { return (ShapeToolType)GetValue(ToolProperty); }
            set
            {
                if (value >= 0 && value < ShapeToolType.Max)
                {
                    // ClosePath reads the tool that is still stored, so it must run before
                    // SetValue; afterwards it would act on the new tool. Values outside 0 to
                    // Max - 1 are ignored without any change.
                    ClosePath();
                    this.SetValue(ToolProperty, value);

                    // SetParameter has an empty body in this class, so this call only has an
                    // effect in a derived canvas that overrides it.
                    SetParameter("ToolSelector", this.Tool);

                    // This.Tool is read after SetValue, so it already returns the new value and
                    // the cursor comes from the newly selected tool.
                    tools[(int)this.Tool].SetCursor(this);

                    //when select tools back to pointer, close shapebutton's enable
                    //because pointer can't draw shapes
                    if (value == ShapeToolType.Pointer)
                    {
                        // Only a switch to Pointer changes this flag here; choosing any shape tool
                        // leaves it as it was.
                        ShapeButtonEnable = false;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the raw stored value instead of calling Tool's setter logic, then indexes the
        /// array without a range check, so it relies on the stored value lying within 0 to Max - 1.
        /// It returns null for a slot the constructor left empty.
        /// </summary>
        public Tool CurTool
        {
            get
            {
                int toolIndex = (int)GetValue(ToolProperty);
                return tools[toolIndex];
            }
        }

        /// <summary>
        /// The default is 1.0 (see the registration). ActualScaleChanged forwards each change only
        /// to the first graphics object; RefreshClip copies the value to every object.
        /// </summary>
        public double ActualScale
        {
            get { return (double)GetValue(ActualScaleProperty); }
            set { SetValue(ActualScaleProperty, value); }
        }

        /// <summary>
        /// Handle the ActualScale change, connect DrawingCanvas with GraphicsObject
        /// </summary>
        /// <param name="property"></param>
        /// <param name="args"></param>
        private static void ActualScaleChanged(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            DrawingCanvas canvas = property as DrawingCanvas;
            double value = canvas.ActualScale;
            if (canvas.GraphicsObject != null)
            {
                // Only GraphicsObject, the item at index 0, gets the new scale here. The other
                // objects keep their previous value until RefreshClip runs.
                canvas.GraphicsObject.ActualScale = value;
            }
        }

        /// <summary>
        /// Set the canvas status whether edit or not
        /// </summary>
        public bool IsDirty
        {
            get { return (bool)GetValue(IsDirtyProperty); }
            internal set
            {
                // The routed event is raised on every assignment, even when the value does not
                // change, and it runs after SetValue, so handlers already read the new value.
                SetValue(IsDirtyProperty, value);
                RoutedEventArgs newEventArgs = new RoutedEventArgs(IsDirtyChangedEvent);
                RaiseEvent(newEventArgs);
            }
        }

        /// <summary>
        /// Control the linewidth of freehand tool and geometry line tool
        /// </summary>
        public double LineWidth
        {
            get { return (double)GetValue(LineWidthProperty); }
            set { SetValue(LineWidthProperty, value); }
        }

        private static void LineWidthChanged(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            DrawingCanvas canvas = property as DrawingCanvas;
        }

        /// <summary>
        /// Control the fill color
        /// </summary>
        public Color ObjectColor
        {
            get { return (Color)GetValue(ObjectColorProperty); }
            set { SetValue(ObjectColorProperty, value); }
        }

        private static void ObjectColorChanged(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            DrawingCanvas canvas = property as DrawingCanvas;
        }

        /// <summary>
        /// choose the shape tool until press the button, can not continuous to use this tool;
        /// </summary>
        public ShapeToolType SpecifyTool
        {
            get { return (ShapeToolType)GetValue(SpecifyToolProperty); }
            set { SetValue(SpecifyToolProperty, value); }
        }

        /// <summary>
        /// Set the bool variable to show shapebutton is enable or not
        /// </summary>
        private bool _shapeButtonEnable;
        /// <summary>
        /// A plain CLR property: changing it raises neither a dependency property change nor
        /// PropertyChanged.
        /// </summary>
        public bool ShapeButtonEnable
        {
            get
            {
                return _shapeButtonEnable;
            }
            set
            {
                if (_shapeButtonEnable != value)
                {
                    _shapeButtonEnable = value;
                }
            }
        }

        /// <summary>
        /// switch the tool to specify tool when mouseup
        /// </summary>
        public bool SwitchToSpecifyToolWhenMouseUp
        {
            // Registered without metadata, so its default value is false.
            get { return (bool)GetValue(SwitchToSpecifyToolWhenMouseUpProperty); }
            set { SetValue(SwitchToSpecifyToolWhenMouseUpProperty, value); }
        }


        /// <summary>
        /// The default is false. While it is false, mouse-down takes no snapshot and CanUndo and
        /// CanRedo return false, so both commands do nothing. UndoOne, RedoOne and UndoAll do not
        /// check this flag themselves.
        /// </summary>
        public bool EnableUndoRedo
        {
            get { return (bool)GetValue(EnableUndoRedoProperty); }
            set { SetValue(EnableUndoRedoProperty, value); }
        }

        public static readonly DependencyProperty SpecifyToolProperty =
            DependencyProperty.Register("SpecifyTool",
                                        typeof(ShapeToolType), typeof(DrawingCanvas),
                                        new PropertyMetadata(ShapeToolType.Pointer));

        /// <summary>
        /// The stored value is a ShapeToolType, and the Tool and CurTool getters cast it. The
        /// default, Pointer, decides which tool handles input before Tool is ever set.
        /// </summary>
        public static readonly DependencyProperty ToolProperty =
            DependencyProperty.Register("Tool", typeof(ShapeToolType),
                                        typeof(DrawingCanvas), new PropertyMetadata(ShapeToolType.Pointer));

        public static readonly DependencyProperty SwitchToSpecifyToolWhenMouseUpProperty =
           DependencyProperty.Register("SwitchToSpecifyToolWhenMouseUp", typeof(System.Boolean), typeof(DrawingCanvas));

        public static readonly DependencyProperty ActualScaleProperty =
            DependencyProperty.Register("ActualScale", typeof(double),
                                        typeof(DrawingCanvas), new PropertyMetadata((double)1.0, new PropertyChangedCallback(ActualScaleChanged)));

        public static readonly DependencyProperty IsDirtyProperty =
            DependencyProperty.Register("IsDirty", typeof(bool), typeof(DrawingCanvas), new PropertyMetadata(false));

        /// <summary>
        /// LineWidth defaults to 2.0 and ObjectColor defaults to white (255, 255, 255).
        /// </summary>
        public static readonly DependencyProperty LineWidthProperty =
          DependencyProperty.Register("LineWidth", typeof(double), typeof(DrawingCanvas), new PropertyMetadata((double)2.0, new PropertyChangedCallback(LineWidthChanged)));

        public static readonly DependencyProperty ObjectColorProperty =
            DependencyProperty.Register("ObjectColor", typeof(System.Windows.Media.Color), typeof(DrawingCanvas), new PropertyMetadata(System.Windows.Media.Color.FromRgb(255, 255, 255), new PropertyChangedCallback(ObjectColorChanged)));

        /// <summary>
        /// Bubbling strategy: the event is raised on the canvas and then travels up through its
        /// ancestors, so a containing element can handle it.
        /// </summary>
        public static readonly RoutedEvent IsDirtyChangedEvent =
            EventManager.RegisterRoutedEvent("IsDirtyChangedChanged", RoutingStrategy.Bubble,
                                             typeof(DependencyPropertyChangedEventHandler), typeof(DrawingCanvas));

        public static readonly DependencyProperty EnableUndoRedoProperty =
          DependencyProperty.Register("EnableUndoRedo", typeof(bool), typeof(DrawingCanvas), new PropertyMetadata(false));

        public event RoutedEventHandler IsDirtyChanged
        {
            add { AddHandler(IsDirtyChangedEvent, value); }
            remove { RemoveHandler(IsDirtyChangedEvent, value); }
        }



        /// <summary>
        /// implementation the draw function;
        /// </summary>
        /// <param name="drawingContext"></param>
        public void Draw(DrawingContext drawingContext)
        {
            // Draws with every object shown as unselected.
            Draw(drawingContext, false);
        }

        /// <summary>
        /// For each object in list order, when withSelection is false the selection flag is cleared
        /// just for the Draw call and then restored. Each object therefore draws as if unselected,
        /// yet its selection state is the same afterwards. The saved value is reassigned for every
        /// object before use, so one object's state never carries over to the next.
        /// </summary>
        public void Draw(DrawingContext drawingContext, bool withSelection)
        {
            bool saveSelection = false;
            foreach (GraphicsBase g in graphicsList)
            {
                if (!withSelection)
                {
                    saveSelection = g.IsSelected;
                    g.IsSelected = false;
                }

                g.Draw(drawingContext);

                if (!withSelection)
                {
                    g.IsSelected = saveSelection;
                }
            }
        }

        /// <summary>
        /// Clear the current DrawingCanvas
        /// </summary>
        public void Clear()
        {
            // Setting Tool goes through the property setter, so the current tool's ClosePath runs
            // and the Pointer cursor is applied. The undo and redo lists and the stored snapshots
            // are left unchanged.
            graphicsList.Clear();
            Tool = ShapeToolType.Pointer;
        }

        /// <summary>
        /// Add clip to the canvas
        /// </summary>
        public void RefreshClip()
        {
            // Each object gets a new clip rectangle at the origin, sized to the canvas's current
            // size. For example, an 800 x 600 canvas gives Rect(0, 0, 800, 600), so anything drawn
            // beyond those bounds is cut off. The loop also pushes ActualScale to every object,
            // not just the first.
            foreach (GraphicsBase g in graphicsList)
            {
                g.Clip = new RectangleGeometry(new Rect(0, 0, ActualWidth, ActualHeight));
                g.ActualScale = ActualScale;
            }
        }

        /// <summary>
        /// Remove the clip 
        /// </summary>
        public void RemoveClip()
        {
            foreach (GraphicsBase g in graphicsList)
            {
                // A null clip lets the object draw outside the canvas bounds again.
                g.Clip = null;
            }
        }

        /// <summary>
        /// Add GraphicsObject to the list
        /// </summary>
        /// <param name="o"></param>
        public virtual void AddGraphics(GraphicsBase o)
        {
            // Deselects everything first, so after the call the new object is the only selected
            // one. It is appended last, which puts it at the end of drawing order.
            HelperFunctions.UnselectAll(this);
            //set current graphicsobject selected;
            o.IsSelected = true;
            graphicsList.Add(o);
        }

        /// <summary>
        /// close path for closing path tool
        /// </summary>
        public void ClosePath()
        {
            // Reads the stored value directly. Only a ToolPath tool has a path to close; any other
            // tool, or a null slot, fails the type test and nothing happens.
            int toolIndex = (int)GetValue(ToolProperty);
            if (tools[toolIndex] is ToolPath)
            {
                (tools[toolIndex] as ToolPath).ClosePath();
            }
        }

        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler PropertyChanged;

        public DrawingCanvas()
            : base()
        {
            // Must be created before anything reads VisualChildrenCount, which returns this
            // collection's count.
            graphicsList = new VisualCollection(this);

            // The array has one slot per enum value below Max. Slots not assigned below
            // stay null, which is why the mouse handlers check for null.
            tools = new Tool[(int)ShapeToolType.Max];
            // The pointer tool is also kept in its own field, so derived classes can reach it
            // without indexing the array.
            toolPointer = new ToolPointer();
            tools[(int)ShapeToolType.Pointer] = toolPointer;
            tools[(int)ShapeToolType.Rectangle] = new ToolRectangle();
            tools[(int)ShapeToolType.Ellipse] = new ToolEllipse();
            tools[(int)ShapeToolType.Line] = new ToolLine();
            tools[(int)ShapeToolType.Hexagon] = new ToolHexagon();
            tools[(int)ShapeToolType.Triangle] = new ToolTriangle();
            tools[(int)ShapeToolType.Pentagon] = new ToolPentagon();
            tools[(int)ShapeToolType.Pentacle] = new ToolPentacle();
            tools[(int)ShapeToolType.Hexagram] = new ToolHexagram();
            tools[(int)ShapeToolType.Star] = new ToolStar();
            tools[(int)ShapeToolType.Arrow] = new ToolArrow(); 
            tools[(int)ShapeToolType.Curve] = new ToolCurve();
            tools[(int)ShapeToolType.Heart] = new ToolHeart();
            tools[(int)ShapeToolType.Moon] = new ToolMoon();
            tools[(int)ShapeToolType.PathLine] = new ToolLinePath();
            tools[(int)ShapeToolType.FreeHand] = new ToolFreeHand();
            //hidden the focus rectangle, otherwise the line tool will show rectangle mouse pointer
            //hit in the canvas range
            this.FocusVisualStyle = null;

            // Every input handler is wired here, so each canvas instance dispatches its own events
            // to its own tools array.
            this.Loaded += new RoutedEventHandler(DrawingCanvas_Loaded);
            this.MouseDown += new MouseButtonEventHandler(DrawingCanvas_MouseDown);
            this.MouseMove += new MouseEventHandler(DrawingCanvas_MouseMove);
            this.MouseUp += new MouseButtonEventHandler(DrawingCanvas_MouseUp);
            this.KeyDown += new KeyEventHandler(DrawingCanvas_KeyDown);
            this.LostMouseCapture += new MouseEventHandler(DrawingCanvas_LostMouseCapture);
            this.KeyUp += new KeyEventHandler(DrawingCanvas_KeyEventHandle);
            this.SizeChanged += new SizeChangedEventHandler(DrawingCanvas_SizeChanged);
            // Both commands call methods that check CanUndo or CanRedo again before acting.
            _undoCommand = new ModelCommand(ExecuteUndoCommand);
            _redoCommand = new ModelCommand(ExecuteRedoCommand);
            
        }
        protected Tool[] tools;
        protected ToolPointer toolPointer;

        private bool wasMove;
        #region Public Properties

        public bool Wasmove
        {
            get { return wasMove; }
            set
            {
                if (wasMove != value)
                {
                    wasMove = value;
                }
            }
        }

        /// <summary>
        /// Starts at -1 and is only stored here; the setter has no side effects.
        /// </summary>
        private int _handleNumber = -1;
        public int HandleNumber
        {
            get { return _handleNumber; }
            set
            {
                if (_handleNumber != value)
                {
                    _handleNumber = value;
                }
            }
        }
        #endregion

        #region Internal Properties
        /// <summary>
        /// Returns null instead of throwing for an index outside 0 to Count - 1, and also returns
        /// null for an element that is not a GraphicsBase. Store loops from 0 to Count - 1, so it
        /// never gets the out-of-range null.
        /// </summary>
        internal GraphicsBase this[int index]
        {
            get
            {
                if (index >= 0 && index < Count)
                {
                    return graphicsList[index] as GraphicsBase;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// The getter returns the first element, or null when the list is empty. The setter
        /// replaces the entire list: after it runs, the list holds only the new value, or is empty
        /// when the value is null. It changes no selection or scale.
        /// </summary>
        public GraphicsBase GraphicsObject
        {
            get
            {
                if (graphicsList.Count >= 1)
                {
                    return graphicsList[0] as GraphicsBase;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                graphicsList.Clear();
                if (value != null)
                {
                    graphicsList.Add(value);
                }

            }
        }

        internal int Count
        {
            get { return graphicsList.Count; }
        }

        /// <summary>
        /// A linear scan over the whole list on every call; an empty list gives 0.
        /// </summary>
        internal int SelectionCount
        {
            get
            {
                int theCount = 0;

                foreach (GraphicsBase g in graphicsList)
                {
                    if (g.IsSelected)
                    {
                        theCount++;
                    }
                }

                return theCount;
            }
        }

        /// <summary>
        /// An iterator evaluated lazily each time it is enumerated, so it reflects the list at the
        /// moment of enumeration, not when the property was read.
        /// </summary>
        internal IEnumerable<GraphicsBase> Selection
        {
            get
            {
                foreach (GraphicsBase g in graphicsList)
                {
                    if (g.IsSelected)
                        yield return g;
                }
            }
        }

        #endregion

        #region Protected Members

        /// <summary>
        /// Overriding these two members makes WPF render only the graphics list as this element's
        /// children. Elements in the Panel's Children collection are not reported as visual
        /// children.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get
            {
                int count = graphicsList.Count;
                return count;
            }
        }

        protected override Visual GetVisualChild(int index)
        {
            // Throws for an index outside 0 to Count - 1, as the WPF visual child contract
            // expects.
            if (index < 0 || index >= graphicsList.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            return graphicsList[index];
        }

        protected virtual void DrawingCanvas_MouseDown(object sender,
                                                 MouseButtonEventArgs e)
        {
            // A tool slot the constructor left empty makes the canvas ignore all mouse input.
            if (tools[(int)Tool] == null)
                return;

            // Make sure we are focusable
            Focus();

            // Only the left button drives tools. The snapshot is taken before the tool's
            // OnMouseDown, so the stored version holds the state from before the action. The
            // tool's IsNewAction decides whether this press starts a new undo step.
            if (e.ChangedButton == MouseButton.Left)
            {
                // Pass the event off to the SelectedTool
                if (EnableUndoRedo && tools[(int)Tool].IsNewAction())
                    PrepareDoAction();
                tools[(int)Tool].OnMouseDown(this, e);
            }
        }


        protected virtual void DrawingCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (tools[(int)Tool] == null)
                return;
            // Moves with the middle or right button held are not forwarded and only reset the
            // cursor. Moves with no button or only the left button go to the tool, which lets
            // tools react to hover as well as drags.
            if (e.MiddleButton != MouseButtonState.Pressed && e.RightButton != MouseButtonState.Pressed)
            {
                tools[(int)Tool].OnMouseMove(this, e);
            }
            else
            {
                this.Cursor = HelperFunctions.DefaultCursor;
            }
        }

        protected virtual void DrawingCanvas_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (tools[(int)Tool] == null)
                return;
            // Pass the event off to the SelectedTool
            if (e.ChangedButton == MouseButton.Left)
            {
                // Mouse-up with other buttons is ignored, matching mouse-down, so a tool only ever
                // sees left-button press and release pairs.
                tools[(int)Tool].OnMouseUp(this, e);
            }
        }

        protected virtual void DrawingCanvas_Loaded(object sender, RoutedEventArgs e)
        {
            // Makes the canvas focusable once it is loaded, so the Focus call in mouse-down can
            // succeed and Escape reaches DrawingCanvas_KeyDown.
            Focusable = true;
            AllowDrop = true;
        }

        /// <summary>
        /// When the mouse is captured, every mouse event should be catched 
        /// and passed on to the according tool behaviour
        /// But when the WrapPlane is placed in a 3D enviroment it is possible that the 
        /// mouse is captured by this element but the mouse moves outside of the 
        /// drawing canvas. When this happens the canvas should leave the MouseCaptureMode
        /// automatically.
        /// This case doesn't occur when the canvas is put as a 2D surface in to 
        /// a WPF environment.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DrawingCanvas_LostMouseCapture(object sender, MouseEventArgs e)
        {
            // Cancels only if the canvas still reports that it holds capture when this event
            // arrives.
            if (this.IsMouseCaptured)
                this.CancelCurrentOperation();
        }

        /// <summary>
        /// Press the ESC key to cancel any further draw operation and return to the
        /// selection tool
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DrawingCanvas_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape only matters while capture is held, which is during a press-and-drag; at
            // other times the key is ignored.
            if (e.Key == Key.Escape && this.IsMouseCaptured)
                this.CancelCurrentOperation();
        }

        /// <summary>
        /// Has an empty body, hooked to KeyUp so derived canvases can override it.
        /// </summary>
        protected virtual void DrawingCanvas_KeyEventHandle(object sender, KeyEventArgs e)
        {
        }

        private void DrawingCanvas_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            //canvas size changed, the fittozero action can't record current currries value,so refreshdrawing
            //in the function to set the currries to current value

            if (GraphicsObject != null && GraphicsObject.IsSelected)
            {
                // The new canvas size is copied to the primary object only when it is selected,
                // followed by RefreshDrawing. An unselected object keeps the size it had before.
                GraphicsObject.canvasW = ActualWidth;
                GraphicsObject.canvasH = ActualHeight;
                GraphicsObject.RefreshDrawing();
            }
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Cancels the current draw operation and returns to the selection tool
        /// This is important when the free hand tool is used on a wall-mounted 
        /// drawing canvas (when not cancelling the current operation while moving
        /// the mouse outside of the canvas an unintentional draw operation is left
        /// inside the drawing canvas)
        /// </summary>
        private void CancelCurrentOperation()
        {
            // Remove drawing object
            if (Tool != ShapeToolType.Pointer &&
               Tool > ShapeToolType.Pointer &&
               Tool < ShapeToolType.Max &&
               GraphicsObject != null)
            {
                // Only the object being drawn, the last one added, is removed.
                graphicsList.RemoveAt(graphicsList.Count - 1);
            }

            // The GraphicsObject check above means the list is not empty, so removing at Count - 1
            // never uses index -1. Setting Tool through its setter also closes any open path and
            // sets the Pointer cursor, which the line below then replaces with the default cursor.
            Tool = ShapeToolType.Pointer;
            this.ReleaseMouseCapture();
            this.Cursor = HelperFunctions.DefaultCursor;
        }


        #endregion

        #region Methods


        /// <summary>
        /// Mimics a IPropertyChangedHandler
        /// </summary>
        /// <param name="parameterName"></param>
        /// <param name="value"></param>
        public virtual void SetParameter(string parameterName, object value)
        {
            // Add logic in derived classes
        }

        #endregion
        #region Undo and Redo
        /// <summary>
        /// Both lists are returned as the live backing lists, and RedoOne and PrepareDoAction
        /// change them through these properties, so callers can see and alter the same history.
        /// </summary>
        public IList<uint> UndoList { get { return _undoList; } }
        public IList<uint> RedoList { get { return _redoList; } }

        /// <summary>
        /// The number of the state currently shown; it starts at 0. PrepareDoAction files the
        /// current state under this number and then increments it, so each new action gets a fresh
        /// number.
        /// </summary>
        private uint _version;

        /// <summary>
        /// Snapshots keyed by version number. Logging the same version again overwrites its earlier
        /// entry.
        /// </summary>
        private Dictionary<uint, XmlDocument> _versions = new Dictionary<uint, XmlDocument>();
        private List<uint> _undoList = new List<uint>();
        private List<uint> _redoList = new List<uint>();

        /// <summary>
        /// Restores the oldest undo version. It logs the current state first, then clears both
        /// lists, so after this call neither undo nor redo is possible. It returns false, changing
        /// nothing, if the list is empty or the snapshot is missing.
        /// </summary>
        public bool UndoAll()
        {
            if (_undoList.Count == 0)
            {
                return false;
            }
            uint firstNode = _undoList[0];
            if (!_versions.ContainsKey(firstNode))
            {
                return false;
            }
            XmlDocument doc = _versions[firstNode];
            LogCurVersionDocument();
            _redoList.Clear();
            Load(doc);
            _undoList.Clear();
            _version = firstNode;
            NotifyUndoRedoChanged();
            return true;
        }

        /// <summary>
        /// Example: from version 0, PrepareDoAction stores 0, undo becomes [0] and the version is
        /// 1; after drawing, a second call gives undo [0,1] and version 2. UndoOne then stores the
        /// current state as 2, sets redo to [2], loads 1, sets undo to [0] and sets the version to
        /// 1.
        /// </summary>
        public bool UndoOne()
        {
            if (_undoList.Count == 0)
            {
                return false;
            }
            uint topVersion = _undoList[_undoList.Count - 1];
            if (!_versions.ContainsKey(topVersion))
            {
                return false;
            }
            XmlDocument doc = _versions[topVersion];

            LogCurVersionDocument();

            _redoList.Add(_version);
            Load(doc);
            _undoList.RemoveAt(_undoList.Count - 1);
            _version = topVersion;
            NotifyUndoRedoChanged();
            return true;
        }

        /// <summary>
        /// Mirrors UndoOne. Continuing the example, it stores the current state as 1, sets undo to
        /// [0,1], loads 2, empties redo and sets the version to 2.
        /// </summary>
        public bool RedoOne()
        {
            if (RedoList.Count == 0)
            {
                return false;
            }
            uint topVersion = RedoList[RedoList.Count - 1];
            if (!_versions.ContainsKey(topVersion))
            {
                return false;
            }
            XmlDocument doc = _versions[topVersion];

            LogCurVersionDocument();

            UndoList.Add(_version);
            Load(doc);
            RedoList.RemoveAt(RedoList.Count - 1);
            _version = topVersion;
            NotifyUndoRedoChanged();
            return true;
        }

        /// <summary>
        /// Logging before the increment files the pre-action state under the old number. Clearing
        /// redo means a new action discards any states that were undone.
        /// </summary>
        public void PrepareDoAction()
        {
            LogCurVersionDocument();
            RedoList.Clear();
            UndoList.Add(_version++);
            NotifyUndoRedoChanged();
        }

        private void LogCurVersionDocument()
        {
            // The path tool's ClosePath runs before serializing, so the snapshot is taken after
            // that tool has handled any open path.
            ClosePath();
            XmlDocument curDoc = Store();
            _versions[_version] = curDoc;
        }

        private XmlDocument Store()
        {
            XmlDocument doc = new XmlDocument();
            // Each graphic adds its own content to this root through Store. The root is attached
            // only after the loop, so it ends up as the document's first child, which Load
            // expects.
            var rootElmt = doc.CreateElement("root");

            for (int i = 0; i < Count; ++i)
            {
                this[i].Store(doc, ref rootElmt);
            }

            doc.AppendChild(rootElmt);
            return doc;
        }

        private void Load(XmlDocument doc)
        {
            // Load replaces every object with a newly created one, so references held elsewhere to
            // the old objects no longer point at anything on the canvas. Elements that Create
            // returns null for are skipped, and each added object is redrawn through
            // RefreshDrawing.
            graphicsList.Clear();
            {
                var rootElmt = doc.FirstChild as XmlElement;
                if (rootElmt.HasChildNodes)
                {
                    foreach (var childNode in rootElmt.ChildNodes)
                    {
                        var childElmt = childNode as XmlElement;
                        GraphicsBase graphics = GraphicsBase.Create(childElmt);
                        if (graphics != null)
                        {
                            graphicsList.Add(graphics);
                            graphics.RefreshDrawing();
                        }
                    }
                }
            }
        }

        private void NotifyUndoRedoChanged()
        {
            // Both names are raised together, because every history change can change either
            // result.
            OnPropertyChanged("CanUndo");
            OnPropertyChanged("CanRedo");
        }

        public bool CanUndo
        {
            // Both conditions must hold; with EnableUndoRedo off, this returns false even when the
            // list has entries.
            get { return EnableUndoRedo && UndoList.Count > 0; }
        }

        public bool CanRedo
        {
            get { return EnableUndoRedo && RedoList.Count > 0; }
        }

        public ICommand UndoCommand { get { return _undoCommand; } }
        private ModelCommand _undoCommand;

        public ICommand RedoCommand { get { return _redoCommand; } }
        private ModelCommand _redoCommand;

        private void ExecuteUndoCommand(object obj)
        {
            // Checked again here because a command can be executed directly without its state
            // being checked first.
            if (CanUndo)
            {
                UndoOne();
            }
        }

        private void ExecuteRedoCommand(object obj)
        {
            if (CanRedo)
            {
                RedoOne();
            }
        }
        #endregion
    }
}
