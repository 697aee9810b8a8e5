/*
 * Keeps the Distort plugin's seven integer settings in step between the attribute panel and a
 * Title3DPlugin at the current keyframe. Each property setter writes its value back to the plugin
 * under a fixed UI description key and raises TitlePluginChangedEvent. LoadPluginData does the
 * reverse: it pulls all seven keys from the plugin into the backing fields without going through
 * the setters. Keyframe is shared by every write and every reload, so it must be current before
 * either happens. Reloads run when a different plugin object is assigned and when the preview
 * player reports that it is not playing.
 */
using System;
using Api;
using Title3DAdapter;

namespace Attributepanel.ViewModels.PluginViewModels
{
    public class TitleDistortPluginViewModel : ObservableObject, ITitleDistortPluginViewModel, ITitlePluginInterface, ITitlePluginChangedEvent, IPreviewPlayerStatusChanged
    {
        #region Constructor

        /// <summary>
        /// Keyframe is set before Title3DPlugin because the plugin setter reloads every value at
        /// Keyframe right away; in the other order the first load would read at keyframe 0 instead
        /// of the one passed in.
        /// </summary>
        public TitleDistortPluginViewModel(Api.AttributesData.PluginData pluginData)
        {
            Keyframe = pluginData.keyframe;
            Title3DPlugin = pluginData.title3DPlugin;
        }

        #endregion Constructor

        #region Public Property

        private Title3DPlugin _title3DPlugin;

        public Title3DPlugin Title3DPlugin
        {
            get { return _title3DPlugin; }
            set
            {
                // Assigning the same plugin instance again does nothing. A different instance,
                // including null, is stored and LoadPluginData runs; for null that reload does
                // nothing, so the values already shown stay.
                if (_title3DPlugin != value)
                {
                    _title3DPlugin = value;
                    LoadPluginData();
                }
            }
        }

        /// <summary>
        /// Position used for every read from and write to the plugin; PreviewPlayerStatusChanged
        /// only ever sets it to zero or above.
        /// </summary>
        public double Keyframe { get; set; }

        #region "Distort" Property

        private int _distortActionSequenceSelectIndex;

        /// <summary>
        /// Action Sequenece Propertyプロパティ
        /// </summary>
        public int DistortActionSequenceSelectIndex
        {
            get
            {
                return _distortActionSequenceSelectIndex;
            }
            set
            {
                // Only a real change is written: the value goes to the plugin as a decimal string
                // under the "Action Sequence" key at the current Keyframe, so index 2 is sent as
                // "2".
                if (_distortActionSequenceSelectIndex != value)
                {
                    _distortActionSequenceSelectIndex = value;
                    Notify("DistortActionSequenceSelectIndex");

                    Title3DPlugin.SetPluginDataByUIDescription("Action Sequence", Convert.ToString(_distortActionSequenceSelectIndex), Keyframe);
                    // Raises a Changed with type Distort and no payload, which only tells listeners
                    // that plugin data changed.
                    TitlePluginChangedEvent?.Invoke(this, new TitlePluginChangedEventArgs(TitlePluginTypeChangedAction.Changed, TitlePluginType.Distort, null));
                }
            }
        }

        #endregion

        #region "DistortionDepth" Property

        private int _distortionDepthValue;

        /// <summary>
        /// Distortion Depthプロパティ
        /// </summary>
        public int DistortionDepthValue
        {
            get
            {
                return _distortionDepthValue;
            }
            set
            {
                if (_distortionDepthValue != value)
                {
                    _distortionDepthValue = value;
                    Notify("DistortionDepthValue");

                    // Same write-then-notify pattern under the "Depth" key; there is no range
                    // check here, so -5 is sent as "-5".
                    Title3DPlugin.SetPluginDataByUIDescription("Depth", Convert.ToString(_distortionDepthValue), Keyframe);
                    TitlePluginChangedEvent?.Invoke(this, new TitlePluginChangedEventArgs(TitlePluginTypeChangedAction.Changed, TitlePluginType.Distort, null));
                }
            }
        }

        #endregion

        #region "DistortPlane" Property

        private int _distortPlaneSelectIndex;

        /// <summary>
        /// Distort Planeプロパティ
        /// </summary>
        public int DistortPlaneSelectIndex
        {
            get
            {
                return _distortPlaneSelectIndex;
            }
            set
            {
                if (_distortPlaneSelectIndex != value)
                {
                    _distortPlaneSelectIndex = value;
                    Notify("DistortPlaneSelectIndex");

                    // The plane index is stored under the "Plane" key, which LoadPluginData reads
                    // back into the same field.
                    Title3DPlugin.SetPluginDataByUIDescription("Plane", Convert.ToString(_distortPlaneSelectIndex), Keyframe);
                    TitlePluginChangedEvent?.Invoke(this, new TitlePluginChangedEventArgs(TitlePluginTypeChangedAction.Changed, TitlePluginType.Distort, null));
                }
            }
        }

        #endregion

        #region "DistortXFirst" Property

        private int _distortXFirstValue;

        /// <summary>
        /// Distort X First Valueプロパティ
        /// </summary>
        public int DistortXFirstValue
        {
            get
            {
                return _distortXFirstValue;
            }
            set
            {
                if (_distortXFirstValue != value)
                {
                    _distortXFirstValue = value;
                    Notify("DistortXFirstValue");

                    Title3DPlugin.SetPluginDataByUIDescription("X1", Convert.ToString(_distortXFirstValue), Keyframe);
                    TitlePluginChangedEvent?.Invoke(this, new TitlePluginChangedEventArgs(TitlePluginTypeChangedAction.Changed, TitlePluginType.Distort, null));
                }
            }
        }

        #endregion

        #region "DistortXSecond" Property

        private int _distortXSecondValue;

        /// <summary>
        /// Distort X Second Valueプロパティ
        /// </summary>
        public int DistortXSecondValue
        {
            get
            {
                return _distortXSecondValue;
            }
            set
            {
                if (_distortXSecondValue != value)
                {
                    _distortXSecondValue = value;
                    Notify("DistortXSecondValue");

                    Title3DPlugin.SetPluginDataByUIDescription("X2", Convert.ToString(_distortXSecondValue), Keyframe);
                    TitlePluginChangedEvent?.Invoke(this, new TitlePluginChangedEventArgs(TitlePluginTypeChangedAction.Changed, TitlePluginType.Distort, null));
                }
            }
        }

        #endregion

        #region "DistortZFirst" Property

        private int _distortZFirstValue;

        /// <summary>
        /// Distort Y First Valueプロパティ
        /// </summary>
        public int DistortZFirstValue
        {
            get
            {
                return _distortZFirstValue;
            }
            set
            {
                if (_distortZFirstValue != value)
                {
                    _distortZFirstValue = value;
                    Notify("DistortZFirstValue");

                    // This property writes the "Y1" key and DistortZSecondValue writes "Y2";
                    // LoadPluginData reads the same keys back into the same fields, so each key
                    // stays paired with one property in both directions.
                    Title3DPlugin.SetPluginDataByUIDescription("Y1", Convert.ToString(_distortZFirstValue), Keyframe);
                    TitlePluginChangedEvent?.Invoke(this, new TitlePluginChangedEventArgs(TitlePluginTypeChangedAction.Changed, TitlePluginType.Distort, null));
                }
            }
        }

        #endregion

        #region "DistortZSecond" Property

        private int _distortZSecondValue;

        /// <summary>
        /// Distort Y Second Valueプロパティ
        /// </summary>
        public int DistortZSecondValue
        {
            get
            {
                return _distortZSecondValue;
            }
            set
            {
                if (_distortZSecondValue != value)
                {
                    _distortZSecondValue = value;
                    Notify("DistortZSecondValue");

                    Title3DPlugin.SetPluginDataByUIDescription("Y2", Convert.ToString(_distortZSecondValue), Keyframe);
                    TitlePluginChangedEvent?.Invoke(this, new TitlePluginChangedEventArgs(TitlePluginTypeChangedAction.Changed, TitlePluginType.Distort, null));
                }
            }
        }

        #endregion

        #endregion Public Property

        #region Public Method

        /// <summary>
        /// Raised after each setter's write to the plugin, every time with the Changed action, the
        /// Distort type and a null payload; LoadPluginData never raises it.
        /// </summary>
        public event EventHandler<TitlePluginChangedEventArgs> TitlePluginChangedEvent;
        public void PreviewPlayerStatusChanged(object sender, PreviewPlayerStatusChangedEventArgs e)
        {
            // Notifications that this instance raised itself are ignored.
            if (sender != this)
            {
                // A NaN position leaves Keyframe unchanged. A negative one is clamped, so -3
                // becomes 0, while 12.5 stays 12.5.
                if (!double.IsNaN(e.Position))
                {
                    Keyframe = e.Position < 0 ? 0 : e.Position;
                }
                // Keyframe is updated even during playback, but values are reloaded only once the
                // player reports it is not playing.
                if (e.IsPlay == false)
                {
                    LoadPluginData();
                }
            }
        }
        #endregion // Public Method

        #region Private Method
        /// <summary>
        /// データの再読み込み
        /// </summary>
        private void LoadPluginData()
        {
            // Fills the backing fields and calls Notify directly instead of using the setters, so
            // a reload never writes values back to the plugin or raises TitlePluginChangedEvent.
            // With no plugin, nothing changes.
            if (Title3DPlugin != null)
            {
                // One snapshot of the plugin's UI data at Keyframe feeds all seven reads below.
                Title3DPluginUIDataDescription keyValuePairs = Title3DPlugin.GetUIDataDescription(Keyframe);

                string actionSequenceValue = keyValuePairs.GetUIDataDescription("Action Sequence");
                // Convert.ToInt32 turns a null string into 0 and throws FormatException for text
                // that is not a whole number, so every key must come back as an integer string.
                _distortActionSequenceSelectIndex = Convert.ToInt32(actionSequenceValue);
                Notify("DistortActionSequenceSelectIndex");

                string planeValue = keyValuePairs.GetUIDataDescription("Plane");
                _distortPlaneSelectIndex = Convert.ToInt32(planeValue);
                Notify("DistortPlaneSelectIndex");

                string distortXFirstValue = keyValuePairs.GetUIDataDescription("X1");
                _distortXFirstValue = Convert.ToInt32(distortXFirstValue);
                Notify("DistortXFirstValue");

                string distortXSecondValue = keyValuePairs.GetUIDataDescription("X2");
                _distortXSecondValue = Convert.ToInt32(distortXSecondValue);
                Notify("DistortXSecondValue");

                string distortZFirstValue = keyValuePairs.GetUIDataDescription("Y1");
                _distortZFirstValue = Convert.ToInt32(distortZFirstValue);
                Notify("DistortZFirstValue");

                string distortZSecondValue = keyValuePairs.GetUIDataDescription("Y2");
                _distortZSecondValue = Convert.ToInt32(distortZSecondValue);
                Notify("DistortZSecondValue");

                string distortionDepthValue = keyValuePairs.GetUIDataDescription("Depth");
                _distortionDepthValue = Convert.ToInt32(distortionDepthValue);
                Notify("DistortionDepthValue");
            }
        }
        #endregion // Private Method
    }
}
