/*
 * Hosts a rendered preview surface (InteropImage) and turns mouse input on it into drag, pick and
 * wheel calls on the view model taken from DataContext. Loaded gives the surface its window handle
 * and render callback, sizes it, and subscribes to CompositionTarget.Rendering. Each frame then
 * requests at most one render per rendering time and refreshes the cursor for the current drag
 * type. A drag only starts on mouse down while something is selected, sends deltas or an angle on
 * each move, and ends with a pick on mouse up.
 */
using PreviewPlayer.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using Api;
using System.IO;
using SkinPackage.Controls.ToolTipControl.Util;

namespace PreviewPlayer
{
    public partial class PreviewPlayerControl : UserControl
    {
        /// <summary>
        /// Created once in the constructor from embedded cursor resources and reused by
        /// UpdateViewBoxCursor on every swap.
        /// </summary>
        private Cursor _RotateCursor;
        private Cursor _ResizeCursor;
        private Cursor _MoveCursor;
        private DragType _curDragType;
        /// <summary>
        /// Stays false until the first cursor update, so that update assigns a cursor even when
        /// DragType equals the enum's default value.
        /// </summary>
        private bool _curDragTypeInited = false;
        /// <summary>
        /// Rendering can fire several times with the same RenderingTime, so this stops duplicate
        /// render requests within one frame.
        /// </summary>
        private TimeSpan _lastRender;
        /// <summary>
        /// Last mouse position in viewBox coordinates; each move is measured from it and then
        /// overwrites it, so deltas are per event, not per gesture.
        /// </summary>
        private Point _previewPoint;
        private bool _isDrag = false;
        private IntPtr _currentSurFace=IntPtr.Zero;

        public PreviewPlayerControl()
        {
            _isDrag = false;
            InitializeComponent();

            Uri uri = new Uri("pack://application:,,,/3D_PreviewPlayer;component/Resources/RotateCursor.cur", UriKind.Absolute);
            System.Windows.Resources.StreamResourceInfo sri = Application.GetResourceStream(uri);
            _RotateCursor = new Cursor(sri.Stream);

            uri = new Uri("pack://application:,,,/3D_PreviewPlayer;component/Resources/ResizeCursor.cur", UriKind.Absolute);
            sri = Application.GetResourceStream(uri);
            _ResizeCursor = new Cursor(sri.Stream);

            uri = new Uri("pack://application:,,,/3D_PreviewPlayer;component/Resources/MoveCursor.cur", UriKind.Absolute);
            sri = Application.GetResourceStream(uri);
            _MoveCursor = new Cursor(sri.Stream);

            _ctrlZHintBorder.Visibility = Visibility.Hidden;
        }
        private void UpdateViewBoxCursor()
        {
            // Runs every frame, so the cursor is only reassigned when the view model's drag type
            // has changed.
            if (_curDragTypeInited && ViewModel.DragType == _curDragType) return;
            _curDragType = ViewModel.DragType;
            _curDragTypeInited = true;
            switch (ViewModel.DragType)
            {
                case DragType.Move: viewBox.Cursor = _MoveCursor; break;
                case DragType.Resize: viewBox.Cursor = _ResizeCursor; break;
                case DragType.Rotate: viewBox.Cursor = _RotateCursor; break;
            }
        }
        /// <summary>
        /// Null whenever DataContext does not implement the interface, which is why the handlers
        /// check it or use ?. before each call.
        /// </summary>
        public IPreviewPlayerViewModel ViewModel => DataContext as IPreviewPlayerViewModel;

        public void CompositionTargetRendering(object sender, EventArgs e)
        {
            RenderingEventArgs renderingArgs = (RenderingEventArgs)e;

            if (_lastRender != renderingArgs.RenderingTime)
            {
                InteropImage.RequestRender();
                _lastRender = renderingArgs.RenderingTime;
            }
            UpdateViewBoxCursor();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Needs the control to already sit in a window to get an HWND, which is why this runs
            // on Loaded rather than in the constructor.
            Window win = VisualTree.FindAssignableParent<Window>(this);
            InteropImage.WindowOwner = new WindowInteropHelper(win).Handle;
            InteropImage.OnRender = DoRender;
            InteropImage.RequestRender();

            // Sizes the surface right away; the handler never reads its arguments, so nulls are
            // fine.
            UserControl_SizeChanged(null, null);

            CompositionTarget.Rendering += CompositionTargetRendering;
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Rendering is a static event, so without this the unloaded control would keep
            // receiving frames.
            CompositionTarget.Rendering -= CompositionTargetRendering;
        }

        private void DoRender(IntPtr surface, bool isNewSurface)
        {
            // A different surface pointer is treated as new even if the caller said otherwise, so
            // the view model sets itself up for it again.
            if(_currentSurFace != surface)
            {
                _currentSurFace = surface;
                isNewSurface=true;
            }
            ViewModel?.DoRender(surface, isNewSurface);
            ViewModel?.DoRenderBg(backgroundImage);
        }

        private void Viewbox_MouseMove(object sender, MouseEventArgs e)
        {
            if (!_isDrag)
                return;
            Point pt = e.GetPosition(viewBox);
            if (ViewModel != null)
            {
                // With Ctrl held the drag becomes a Detailed one carrying only an angle; otherwise
                // it is a Normal one carrying the x and y pixel deltas.
                if (System.Windows.Input.Keyboard.IsKeyDown(Key.LeftCtrl) || System.Windows.Input.Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    // For drag types other than Rotate, the angle is just the horizontal pixel
                    // movement.
                    double angle = pt.X - _previewPoint.X;
                    if(_curDragType == DragType.Rotate)
                    {
                        Api.AttributesData.DoubleThreeValue Centervalue = new Api.AttributesData.DoubleThreeValue();
                        Centervalue.value1 = 0;
                        Centervalue.value2 = 0;
                        Centervalue.value3 = 0;
                        ViewModel.GetCurrentPosValue(ref Centervalue);
                        // Each point becomes a vector from the current position: its offset from
                        // the image centre with y flipped upward, divided by 100. For an 800x450
                        // image, pt (500,125) gives (1,1) before subtracting the position;
                        // AngleBetween returns the signed degrees from v1 to v2.
                        Vector v1 = new Vector(((pt.X) - image.ActualWidth/2)/ 100 - Centervalue.value1, (image.ActualHeight/2 - (pt.Y)) / 100 - Centervalue.value2);
                        Vector v2 = new Vector(((_previewPoint.X) - image.ActualWidth/2) / 100 - Centervalue.value1, (image.ActualHeight/2 - (_previewPoint.Y)) / 100 - Centervalue.value2);
                        angle = Vector.AngleBetween(v1, v2);
                    }
                    ViewModel.DealDrag(new PreviewPlayerDragEventArgs(0, 0, angle, DragMouseType.Detailed));
                }
                else
                    ViewModel.DealDrag(new PreviewPlayerDragEventArgs(pt.X - _previewPoint.X, pt.Y - _previewPoint.Y, 0, DragMouseType.Normal));
                _previewPoint = pt;
            }
            RefreshCtrlZHintBorder(pt);
        }

        private void Viewbox_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel == null)
                return;
            // A selection index of -1 means nothing to drag, so no drag state is set up.
            if(ViewModel.Document.WorkSpace.GetSelectIndex() == -1)
            {
                return;
            }
            _isDrag = true;
            _previewPoint = e.GetPosition(viewBox);
            // Called once per gesture, before any DealDrag from the following moves.
            ViewModel.Document.PrepareDoAction();
            // Capture keeps moves and the final mouse up coming here even when the pointer leaves
            // the viewBox.
            viewBox.CaptureMouse();
            viewBox.Focus();
            RefreshCtrlZHintBorder(_previewPoint);
        }

        private void ViewBox_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The pick is sent in device pixels to match the DPI-scaled surface size; at scale
            // 1.5, (100,40) becomes (150,60).
            double dpiScale = GetDpiScale();
            Point pt = e.GetPosition(viewBox);
            _isDrag = false;
            if (ViewModel != null)
            {
                // Sent on every mouse up, including at the end of a drag, and whether or not a
                // drag started.
                ViewModel.DealPick(new PreviewPlayerPickerEventArgs(pt.X*dpiScale, pt.Y* dpiScale));
            }
            viewBox.ReleaseMouseCapture();
            RefreshCtrlZHintBorder(pt);
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double dpiScale = GetDpiScale();
            // Rounds up to whole device pixels and clamps a negative size to 0.
            int width = (int)(previewArea.ActualWidth < 0 ? 0 : Math.Ceiling(previewArea.ActualWidth * dpiScale));
            int height = (int)(previewArea.ActualHeight < 0 ? 0 : Math.Ceiling(previewArea.ActualHeight * dpiScale));
            
            // 16:9 unless the document picks Standard (4:3) or WidScreen2TO1 (2:1).
            int aspectRatioWidth = 16;
            int aspectRatioHeight = 9;

            if (ViewModel!=null)
            {
                switch (ViewModel.Document.AspectRatio)
                {
                    case AspectRatioEnum.Standard:
                        aspectRatioWidth = 4;
                        aspectRatioHeight = 3;
                        break;
                    
                    case AspectRatioEnum.WidScreen2TO1:
                        aspectRatioWidth = 2;
                        aspectRatioHeight = 1;
                        break;
                }
            }
            
            // Fits the largest box of that ratio inside the area: for 1000x500 at 16:9, min(62.5,
            // 55.55) gives 888x500.
            double ratioWidth = width / (double)aspectRatioWidth;
            double ratioHeight = height / (double)aspectRatioHeight;
            double ratio = Math.Min(ratioWidth, ratioHeight);
            width = (int)(aspectRatioWidth * ratio);
            height = (int)(aspectRatioHeight * ratio);

            InteropImage.SetPixelSize(width, height);
            
            if (ViewModel != null)
                (ViewModel as PreviewPlayerViewModel).SetWidthHeight(width, height);
            // Canvas and background are set to the same fitted size as the render surface so they
            // line up with it.
            _canvas.Width = backgroundImage.Width = width;
            _canvas.Height = backgroundImage.Height = height;
        }
        private double GetDpiScale()
        {
            double dpiScale = 1.0;
            HwndTarget hwndTarget = PresentationSource.FromVisual(this).CompositionTarget as HwndTarget;
            if (hwndTarget != null)
            {
                // M11 is the horizontal device scale: 1.0 at 96 DPI, 1.5 at 144 DPI.
                dpiScale = hwndTarget.TransformToDevice.M11;
            }
            return dpiScale;
        }

        private void RefreshCtrlZHintBorder(Point mousePoint)
        {
            // Places the hint 50 units below the pointer; it only shows while a drag is in
            // progress.
            Canvas.SetTop(_ctrlZHintBorder, mousePoint.Y + 50);
            Canvas.SetLeft(_ctrlZHintBorder, mousePoint.X);
            _ctrlZHintBorder.Visibility = _isDrag ? Visibility.Visible : Visibility.Hidden;
        }

        private void Viewbox_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // A negative delta runs the down command, any other value runs the up command; nothing
            // happens if either is null.
            ICommand command = e.Delta < 0 ? ViewModel?.MouseWheelDownCommand : ViewModel?.MouseWheelUpCommand;
            command?.Execute(null);
        }

        private void HostGrid_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // PreviewMouseDown fires before the children handle the press, so the grid gets focus
            // on any click inside it.
            hostGrid.Focus();
        }
    }
}
