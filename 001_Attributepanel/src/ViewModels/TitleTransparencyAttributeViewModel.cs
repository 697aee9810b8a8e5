/*
 * Shows a Title3DRenderTarget's animated transparency as a whole percent and reports changes as a
 * 0..1 fraction through TitleAttributeChangedEvent. LoadTransparencyValue interpolates the
 * transparency curve at Keyframe, and the preview and attribute-change handlers move Keyframe and
 * reload. A load run with a null sender announces the loaded value; a load caused by another
 * sender stays silent, so a value is not echoed back to where it came from. Edits to
 * TransparencyValue only raise the event, and this class does not write to the render target
 * itself.
 */
using System;
using Api;
using Title3DAdapter;

namespace Attributepanel.ViewModels
{
    /// <summary>
    /// 透過属性
    /// </summary>
    public class TitleTransparencyAttributeViewModel : ObservableObject, ITitleTransparencyAttributeViewModel, ITitleAttributeChangedEvent, ITitleAttributeChanged, IPreviewPlayerStatusChanged
    {

        #region Private Variable

        private Title3DRenderTarget _Title3DRenderTarget;

        #endregion // Private Variable

        public event EventHandler<TitleAttributeChangedEventArgs> TitleAttributeChangedEvent;

        #region Constructor

        /// <summary>
        /// The explicit load covers a null target: the setter then sees no change and skips
        /// loading, so this call sets the value to 100 and announces it. A non-null target is
        /// loaded twice, and each load raises the event.
        /// </summary>
        public TitleTransparencyAttributeViewModel(Title3DRenderTarget tTitle3DRenderTarget, IDocument document)
        {
            Document = document;
            Title3DRenderTarget = tTitle3DRenderTarget;

            LoadTransparencyValue();
        }

        #endregion Constructor

        #region Public Property

        public IDocument Document { get; private set; }

        /// <summary>
        /// Title3DRenderTarget
        /// </summary>
        public Title3DRenderTarget Title3DRenderTarget
        {
            get
            {
                return _Title3DRenderTarget;
            }
            set
            {
                if (_Title3DRenderTarget != value)
                {
                    _Title3DRenderTarget = value;
                    LoadTransparencyValue();
                }
            }
        }

        public double Keyframe { get; set; }

        #region "TransparencyValue" Property

        private int _transparencyValue;

        public int TransparencyValue
        {
            get { return _transparencyValue; }
            set
            {
                if (_transparencyValue != value)
                {
                    _transparencyValue = value;
                    Notify("TransparencyValue");

                    UpdateTransparencyValue();
                }
            }
        }

        #endregion

        #endregion // Public Property

        #region Public Method
        /// <summary>
        /// プレビューの再生状態変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void PreviewPlayerStatusChanged(object sender, PreviewPlayerStatusChangedEventArgs e)
        {
            if (sender != this)
            {
                if (e.IsPlay == false)
                {
                    if (!double.IsNaN(e.Position))
                    {
                        // A negative position becomes 0; any other is divided by DocumentLength to
                        // give a fraction, so 30 of 120 gives 0.25. Keyframe is updated and
                        // reloaded only when the player is not playing.
                        Keyframe = e.Position < 0 ? 0 : e.Position / Document.DocumentLength;
                    }

                    LoadTransparencyValue(sender);
                }
            }
        }

        public void TitleAttributeChanged(object sender, TitleAttributeChangedEventArgs e)
        {
            if (sender != this)
            {
                // ChangedValue must hold a boxed double, or the cast throws. Changes of any
                // attribute type from another sender lead to a reload.
                Keyframe = (double)e.ChangedValue < 0 ? 0 : (double)e.ChangedValue;
                LoadTransparencyValue(sender);
            }
        }
        #endregion // Public Method

        #region Private Method

        /// <summary>
        /// Title3DRenderTargetから属性値を取得する
        /// </summary>
        private void LoadTransparencyValue(object sender = null)
        {
            // Starts at 1.0, so with no target, no keyframes or a null interpolation result the
            // panel shows 100.
            double transparencyValue = 1.0f;
            if (Title3DRenderTarget != null)
            {
                DoubleValue value1 = null;
                AnimateDoubleValue animateValue = Title3DRenderTarget.GetTransparency();
                if (animateValue.GetKeyframeCount() > 0)
                {
                    value1 = animateValue.Interpolate(Keyframe);
                }

                if (value1 != null)
                {
                    transparencyValue = value1.GetDouble();
                }
            }

            // The 0..1 value is stored as a whole percent, rounded. For example, 0.456 becomes 46
            // and 0.29 stays 29.
            _transparencyValue = (int)Math.Round(transparencyValue * 100);
            // Math.Round rounds exact halves to even, so a stored 0.125 shows as 12, not 13.
            Notify("TransparencyValue");

            // Only loads with no sender announce the loaded value.
            if (sender == null)
                TitleAttributeChangedEvent?.Invoke(this, new TitleAttributeChangedEventArgs(TitleAttributeType.Transparency, transparencyValue));
        }

        private void UpdateTransparencyValue()
        {
            // Dividing by 100d keeps the fraction: 46 gives 0.46, where integer division would
            // give 0.
            TitleAttributeChangedEvent?.Invoke(this, new TitleAttributeChangedEventArgs(TitleAttributeType.Transparency, TransparencyValue / 100d));
        }
        #endregion // Private Method
    }
}
