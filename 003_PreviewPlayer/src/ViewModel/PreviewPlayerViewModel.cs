/*
 * Drives the preview: a timer advances Position in seconds while playing, and every call into the
 * workspace turns it into a fraction of DocumentLength. Position changes made while paused, play
 * and pause toggles, and ambient steps go out as PreviewPlayerStatusChangedEvent so the attribute
 * panels read again; a stop request from another sender pauses playback here. Drags on the preview
 * add keyframes to the selected object's position, rotation or scale at the current time, and
 * clicks pick the selected object through the workspace. The selected object is read from the
 * workspace's select index each time it is needed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Api;
using Api.AttributesData;
using Title3DAdapter;

namespace PreviewPlayer.ViewModel
{
    /// <summary>
    /// The preview player's view model: plays the document, renders the workspace at the current
    /// position, and turns drags and clicks on the preview into changes of the selected object.
    /// </summary>
    public class PreviewPlayerViewModel : ObservableObject, IPreviewPlayerViewModel, IPreviewPlayerStatusChangedEvent,
                                          IPreviewPlayerDragEvent, ITitle3DTitleChangedEvent, IPreviewPlayerStatusChanged
    {
        /// <summary>
        /// Drag distances are divided by this: a 250 pixel drag moves or scales by 2.5 units.
        /// </summary>
        private const double PixelsPerUnit = 100;
        private const int OutputQualityCount = 3;
        /// <summary>
        /// The interval only sets how often a tick runs; the position advances by the real time
        /// measured between ticks.
        /// </summary>
        private readonly DispatcherTimer _timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(40) };
        /// <summary>
        /// Wall-clock time of the last tick, or of the start of playback.
        /// </summary>
        private DateTime _lastTick;
        private double _position;
        private bool _isPlay, _isLoopMode, _isWireframeRendering, _isShow = true;
        private double _zoomLevel = 1;
        private int _width, _height;

        public PreviewPlayerViewModel(IDocument document)
        {
            Document = document;
            _timer.Tick += TimerTick;
            LightenAmbienceCommand = new ModelCommand(o => StepAmbience(0.1));
            DarkenAmbienceCommand = new ModelCommand(o => StepAmbience(-0.1));
            // Steps back through the three quality levels and wraps: from 0 the sum (0 + 3 - 1) %
            // 3 gives 2, from 2 it gives 1.
            PreviousOutputQualityCommand = new ModelCommand(o => Document.WorkSpace.SetOutputQuality(
                (Document.WorkSpace.GetOutputQuality() + OutputQualityCount - 1) % OutputQualityCount));
            RewindCommand = new ModelCommand(o => Position = 0);
            EndCommand = new ModelCommand(o => Position = Document.DocumentLength);
            PreviousCommand = new ModelCommand(o => JumpToKeyframe(false));
            NextCommand = new ModelCommand(o => JumpToKeyframe(true));
            PlayPauseCommand = new ModelCommand(o => PlayPause());
            PlayPauseRoutedCommand = new RoutedCommand("PlayPause", typeof(PreviewPlayerViewModel),
                                                       new InputGestureCollection { new KeyGesture(Key.Space) });
            // Cycles the drag type through the values 0, 1 and 2; from 2 the remainder wraps back
            // to 0.
            MouseDoubleClickCommand = new ModelCommand(o => DragType = (DragType)(((int)DragType + 1) % 3));
            // Each wheel step changes the zoom by a factor of 1.1: two steps down from 1 give
            // 1.21, and one step down then one up returns to 1.
            MouseWheelDownCommand = new ModelCommand(o => ZoomLevel *= 1.1);
            MouseWheelUpCommand = new ModelCommand(o => ZoomLevel /= 1.1);
        }

        public event EventHandler<PreviewPlayerStatusChangedEventArgs> PreviewPlayerStatusChangedEvent;

        public event EventHandler<PreviewPlayerDragEventArgs> PreviewPlayerDragEvent;

        public event EventHandler<Title3DTitleChangedEventArgs> Title3DTitleChangedEvent;

        public IDocument Document { get; private set; }

        /// <summary>
        /// The current time on the document, in seconds. Set while paused, it tells the panels to
        /// reload.
        /// </summary>
        public double Position
        {
            get { return _position; }
            set
            {
                // Setting the same value does nothing. While playing, no status event goes out, so
                // the timer's ticks do not make the panels read again.
                if (_position != value)
                {
                    _position = value;
                    Notify("Position");
                    if (!_isPlay)
                    {
                        PreviewPlayerStatusChangedEvent?.Invoke(this, new PreviewPlayerStatusChangedEventArgs(false, _position));
                    }
                }
            }
        }

        public bool IsWireframeRendering
        {
            get { return _isWireframeRendering; }
            set
            {
                _isWireframeRendering = value;
                Document.WorkSpace.SetWireframe(value);
                Notify("IsWireframeRendering");
            }
        }

        public bool IsShow
        {
            get { return _isShow; }
            set
            {
                _isShow = value;
                Document.WorkSpace.SetShow(value);
                Notify("IsShow");
            }
        }

        public double ZoomLevel
        {
            get { return _zoomLevel; }
            private set
            {
                _zoomLevel = value;
                Document.WorkSpace.SetZoom(value);
                Notify("ZoomLevel");
            }
        }

        public bool IsLoopMode
        {
            get { return _isLoopMode; }
            set
            {
                _isLoopMode = value;
                Notify("IsLoopMode");
            }
        }

        public ICommand LightenAmbienceCommand { get; private set; }

        public ICommand DarkenAmbienceCommand { get; private set; }

        public ICommand PreviousOutputQualityCommand { get; private set; }

        public ICommand RewindCommand { get; private set; }

        public ICommand PreviousCommand { get; private set; }

        public ICommand PlayPauseCommand { get; private set; }

        public ICommand NextCommand { get; private set; }

        public ICommand EndCommand { get; private set; }

        /// <summary>
        /// Steps the drag type: move, rotate, resize.
        /// </summary>
        public ICommand MouseDoubleClickCommand { get; private set; }

        public ICommand MouseWheelDownCommand { get; private set; }

        public ICommand MouseWheelUpCommand { get; private set; }

        public RoutedCommand PlayPauseRoutedCommand { get; private set; }

        public DragType DragType { get; set; }

        public void SetWidthHeight(int width, int height)
        {
            _width = width;
            _height = height;
        }

        public void DoRender(IntPtr surface, bool isNewSurface)
        {
            // The workspace is rendered at the normalised position, not at seconds.
            Document.WorkSpace.Render(surface, _width, _height, NormalisedPosition);
        }

        /// <summary>
        /// The background behind the scene: a blank black image, stretched over the surface.
        /// </summary>
        public void DoRenderBg(Image image)
        {
            if (image.Source == null)
            {
                // A single black pixel, made only once while the image has no source; the stride
                // of 4 bytes is one Bgr32 pixel.
                image.Source = BitmapSource.Create(1, 1, 96, 96, PixelFormats.Bgr32, null, new byte[4], 4);
            }
        }

        /// <summary>
        /// Moves, turns or resizes the selected object by one drag step and writes the result as
        /// a keyframe at the current position. 100 pixels make one unit, y points up.
        /// </summary>
        public void DealDrag(PreviewPlayerDragEventArgs e)
        {
            // With nothing selected a drag changes nothing and raises no event.
            Title3DRenderTarget target = SelectedTarget;
            if (target == null)
            {
                return;
            }
            bool detailed = e.MouseType == DragMouseType.Detailed;
            Title3DTitleBaseKeyFrameAttribute attribute;
            AnimateDouble3Value track;
            double dx = 0, dy = 0, dz = 0;
            switch (DragType)
            {
                case DragType.Move:
                    attribute = new Title3DTitlePositionKeyFrameAttribute(target, Document.DocumentLength);
                    track = target.GetPosition();
                    e.DragAttributeType = TitleAttributeType.Position;
                    // Screen y grows downward, so the vertical drag is negated: 50 pixels up adds
                    // 0.5 to y.
                    dx = e.XValue / PixelsPerUnit;
                    dy = -e.YValue / PixelsPerUnit;
                    dz = detailed ? e.Angle / PixelsPerUnit : 0;
                    break;
                case DragType.Rotate:
                    attribute = new Title3DTitleOrientationKeyFrameAttribute(target, Document.DocumentLength);
                    track = target.GetRotate();
                    e.DragAttributeType = TitleAttributeType.Orientation;
                    // A vertical drag turns about x and a horizontal one about y; rotation deltas
                    // use the pixel values directly, without the pixels-per-unit division.
                    dx = e.YValue;
                    dy = e.XValue;
                    dz = detailed ? e.Angle : 0;
                    break;
                default:
                    attribute = new Title3DTitleScaleKeyFrameAttribute(target, Document.DocumentLength);
                    track = target.GetScale();
                    e.DragAttributeType = TitleAttributeType.Scale;
                    // A detailed scale drag uses Angle for all three axes at once, so the object
                    // scales evenly; otherwise width and height follow the horizontal and vertical
                    // drag.
                    dx = (detailed ? e.Angle : e.XValue) / PixelsPerUnit;
                    dy = detailed ? dx : -e.YValue / PixelsPerUnit;
                    dz = detailed ? dx : 0;
                    break;
            }
            double x = 0, y = 0, z = 0;
            // The delta is added to the track's value at the current time: an object at x = 1
            // dragged 50 pixels right gets a keyframe at x = 1.5.
            track.Interpolate(NormalisedPosition).GetDouble3(ref x, ref y, ref z);
            attribute.AddKeyframe(Position, new DoubleThreeValue { value1 = x + dx, value2 = y + dy, value3 = z + dz },
                                  Document.DocumentLength);
            // DragAttributeType has been set above, so listeners learn which attribute the drag
            // changed.
            PreviewPlayerDragEvent?.Invoke(this, e);
        }

        /// <summary>
        /// Selects the object at the point, or nothing; true when the selection changed.
        /// </summary>
        public bool DealPick(PreviewPlayerPickerEventArgs e)
        {
            // The pick can return -1, which selects nothing.
            int index = Document.WorkSpace.Pick(e.X, e.Y, NormalisedPosition);
            // Picking the object already selected changes nothing and raises no event.
            if (index == Document.WorkSpace.GetSelectIndex())
            {
                return false;
            }
            Document.WorkSpace.SetSelectIndex(index);
            Title3DTitleChangedEvent?.Invoke(this, new Title3DTitleChangedEventArgs(Title3DTitleChangedAction.Select));
            return true;
        }

        public void PlayPauseCanExecuteRoutedEventHandler(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        public void PlayPauseExecuteRoutedEventHandler(object sender, ExecutedRoutedEventArgs e)
        {
            PlayPause();
        }

        /// <summary>
        /// Another part asks to stop playback, as before a dialog opens.
        /// </summary>
        public void PreviewPlayerStatusChanged(object sender, PreviewPlayerStatusChangedEventArgs e)
        {
            // PlayPause toggles, so it is called only while playing, which makes this a stop; a
            // request to play is ignored.
            if (sender != this && !e.IsPlay && _isPlay)
            {
                PlayPause();
            }
        }

        /// <summary>
        /// Fills the ref value with the selected object's position at the current time; with
        /// nothing selected it returns false and leaves the value unchanged.
        /// </summary>
        public bool GetCurrentPosValue(ref DoubleThreeValue currentPosValue)
        {
            Title3DRenderTarget target = SelectedTarget;
            if (target == null)
            {
                return false;
            }
            target.GetPosition().Interpolate(NormalisedPosition).GetDouble3(ref currentPosValue.value1,
                ref currentPosValue.value2, ref currentPosValue.value3);
            return true;
        }

        private Title3DRenderTarget SelectedTarget
        {
            get
            {
                int index = Document.WorkSpace.GetSelectIndex();
                // A negative select index means no object is selected.
                return index < 0 ? null : Document.WorkSpace.GetObject<Title3DRenderTarget>((uint)index);
            }
        }

        private double NormalisedPosition
        {
            // Example: 3 s into a 12 s document gives 0.25.
            get { return Position / Document.DocumentLength; }
        }

        private void PlayPause()
        {
            _isPlay = !_isPlay;
            if (_isPlay)
            {
                // Resetting the tick time on start keeps the paused time out of the first step.
                _lastTick = DateTime.Now;
                _timer.Start();
            }
            else
            {
                _timer.Stop();
            }
            // The event carries the new state, so listeners see IsPlay true on start and false on
            // stop.
            PreviewPlayerStatusChangedEvent?.Invoke(this, new PreviewPlayerStatusChangedEventArgs(_isPlay, Position));
        }

        private void TimerTick(object sender, EventArgs e)
        {
            DateTime now = DateTime.Now;
            // Example: a tick 42 ms after the last one adds 0.042 s.
            double position = Position + (now - _lastTick).TotalSeconds;
            _lastTick = now;
            // At the end, loop mode jumps back to 0 and keeps playing; otherwise the position is
            // clamped to the end and playback stops, and the stop's event carries the final
            // position.
            if (position < Document.DocumentLength)
            {
                Position = position;
            }
            else if (IsLoopMode)
            {
                Position = 0;
            }
            else
            {
                Position = Document.DocumentLength;
                PlayPause();
            }
        }

        /// <summary>
        /// Lightens or darkens the ambient light, and tells the panels to read it again.
        /// </summary>
        private void StepAmbience(double step)
        {
            Double3Value color = Document.WorkSpace.GetAmbientLight().GetColor();
            double r = 0, g = 0, b = 0;
            color.GetDouble3(ref r, ref g, ref b);
            // Each channel is kept within 0 to 1: a red of 0.95 lightened by 0.1 becomes 1.
            color.SetDouble3(Math.Clamp(r + step, 0, 1), Math.Clamp(g + step, 0, 1), Math.Clamp(b + step, 0, 1));
            // Sent even while playing, since the light panel reads the lights again on any status
            // from another sender.
            PreviewPlayerStatusChangedEvent?.Invoke(this, new PreviewPlayerStatusChangedEventArgs(_isPlay, Position));
        }

        /// <summary>
        /// Jumps to the nearest keyframe before or after the position on the selected object's
        /// tracks.
        /// </summary>
        private void JumpToKeyframe(bool next)
        {
            Title3DRenderTarget target = SelectedTarget;
            if (target == null)
            {
                return;
            }
            var times = new List<double>();
            times.AddRange(KeyframeTimes(target.GetPosition()));
            times.AddRange(KeyframeTimes(target.GetRotate()));
            times.AddRange(KeyframeTimes(target.GetScale()));
            times.AddRange(KeyframeTimes(target.GetTransparency()));
            // Colour, specular colour and luster have one track per face, and all of them count as
            // keyframes.
            for (int face = 0; face < target.GetFaceCount(); face++)
            {
                times.AddRange(KeyframeTimes(target.GetColor(face)));
                times.AddRange(KeyframeTimes(target.GetSpecularColor(face)));
                times.AddRange(KeyframeTimes(target.GetLuster(face)));
            }
            // The small tolerance skips a keyframe at the current position, so Next and Previous
            // always move off it; the nearest later or earlier time is taken, and with none the
            // position stays.
            var candidates = next ? times.Where(t => t > Position + 1e-9) : times.Where(t => t < Position - 1e-9);
            if (candidates.Any())
            {
                Position = next ? candidates.Min() : candidates.Max();
            }
        }

        private IEnumerable<double> KeyframeTimes<TKeyframe>(AnimateValue<TKeyframe> track) where TKeyframe : IKeyframeValue
        {
            for (int i = 0; i < track.GetKeyframeCount(); i++)
            {
                // Keyframe times are fractions of the document: a time of 0.5 in a 10 s document
                // gives 5 s.
                yield return track.GetKeyframe((uint)i).Time * Document.DocumentLength;
            }
        }
    }
}
