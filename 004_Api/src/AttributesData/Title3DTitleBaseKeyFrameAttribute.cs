using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using Title3DAdapter;
using System.Collections.ObjectModel;

namespace Api.AttributesData
{
    /// <summary>
    /// Base for the per-property keyframe attributes. It holds a UI list of keyframes whose Time is
    /// in seconds, while the engine animations take a normalized position of time divided by
    /// duration. Subclasses fill the list in LoadKeyFrames and mirror edits to the engine.
    /// </summary>
    public class Title3DTitleBaseKeyFrameAttribute : ObservableObject, ITitle3DTitleKeyFrameAttribute
    {
        /// <summary>
        /// Tolerance for matching normalized engine keyframe times against a UI keyframe. Exact
        /// equality can miss after the seconds-to-fraction division.
        /// </summary>
        protected static readonly double MinDoubleGab = 0.00001;
        private bool _displayEnable;
        private ObservableCollection<IKeyframeValue> _keyframeList;
        private bool _isEnableAllFrames;
        private int _keyframeSelectedIndex;
        private int _isOnKeyframe;
        private string _addDeleteKeyframeToolTip;

        public Title3DTitleBaseKeyFrameAttribute(Title3DRenderTarget title3DRenderTarget, double duration)
        {
            Title3DRenderTarget = title3DRenderTarget;
            DisplayEnable = true;
            IsEnableAllFrames = true;
            // LoadKeyFrames is virtual and runs inside the base constructor, before the derived
            // constructor body. Overrides must not depend on fields that the derived constructor
            // sets.
            LoadKeyFrames(title3DRenderTarget, duration);
            // Zero selects the delete tooltip. It is assigned here as well, because the
            // IsOnKeyframe setter only updates the tooltip on a change and the field already
            // starts at zero.
            IsOnKeyframe = 0;
            AddDeleteKeyframeToolTip = Application.Current.Resources["Skin_DeleteKeyframe_TextToolTip_Content_String"] as string;
        }

        /// <summary>
        /// True is displayed, false is hidden
        /// </summary>
        public bool DisplayEnable
        {
            get { return _displayEnable; }
            set
            {
                if (_displayEnable != value)
                {
                    _displayEnable = value;
                    Notify("DisplayEnable");
                }
            }
        }

        /// <summary>
        /// Get current atrribute name
        /// </summary>
        public virtual string AttributeName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Whether is enable all frames.
        /// </summary>
        public bool IsEnableAllFrames
        {
            get { return _isEnableAllFrames; }
            set
            {
                if (_isEnableAllFrames != value)
                {
                    _isEnableAllFrames = value;
                    Notify("IsEnableAllFrames");
                }
            }
        }

        public double KeyFrame { get; private set; }

        /// <summary>
        ///  The title's attribute model if has, elsewhere is null.
        /// </summary>
        public ITitle3DTitleBaseModel TitleAttributeModel { get; private set; }

        /// <summary>
        /// KeyframeList
        /// </summary>
        public ObservableCollection<IKeyframeValue> KeyframeList
        {
            // The default view sorts by Time only for WPF bindings. The underlying collection
            // stays in insertion order, so index-based access sees unsorted items.
            get
            {
                if (_keyframeList == null)
                {
                    _keyframeList = new ObservableCollection<IKeyframeValue>();
                    var view = CollectionViewSource.GetDefaultView(_keyframeList);
                    view.SortDescriptions.Add(new System.ComponentModel.SortDescription("Time", System.ComponentModel.ListSortDirection.Ascending));
                }
                return _keyframeList;
            }
            set
            {
                if (_keyframeList != value)
                {
                    _keyframeList = value;
                    Notify("KeyframeList");
                }
            }
        }

        /// <summary>
        /// KeyframeSelectedIndex
        /// </summary>
        public int KeyframeSelectedIndex
        {
            get { return _keyframeSelectedIndex; }
            set
            {
                if (_keyframeSelectedIndex != value)
                {
                    _keyframeSelectedIndex = value;
                    Notify("KeyframeSelectedIndex");
                }
            }
        }

        /// <summary>
        /// Takes an int rather than a bool. Only the value 1 switches the tooltip to "add"; every
        /// other value shows "delete".
        /// </summary>
        public int IsOnKeyframe
        {
            get { return _isOnKeyframe; }
            set
            {
                if (_isOnKeyframe != value)
                {
                    _isOnKeyframe = value;
                    Notify("IsOnKeyframe");
                    if (_isOnKeyframe == 1)
                    {
                        AddDeleteKeyframeToolTip = Application.Current.Resources["Skin_AddKeyframe_TextToolTip_Content_String"] as string;
                    }
                    else
                    {
                        AddDeleteKeyframeToolTip = Application.Current.Resources["Skin_DeleteKeyframe_TextToolTip_Content_String"] as string;
                    }
                }
            }
        }

        /// <summary>
        /// AddKeyframe
        /// </summary>
        /// <param name="time">The position of the keyframe on the timeline.</param>
        /// <param name="value">The object of attribute.</param>
        /// <param name="duration">The total duration of the timeline.</param>
        public virtual void AddKeyframe(double time, Object value, double duration)
        {
            // The keyframe is only added to the UI list here. Subclasses that must write to the
            // engine override this method.
            KeyframeList.Add(CreateKeyframe(time, value, duration));
        }

        /// <summary>
        /// Interpolate the value according to the time.
        /// </summary>
        /// <param name="time">The position of the key frame on the timeline.</param>
        /// <returns>Get the object of attribute.</returns>
        public virtual Object Interpolate(double time)
        {
            return null;
        }

        #region Protected members

        protected Title3DRenderTarget Title3DRenderTarget { get; private set; }

        /// <summary>
        /// Whether support key frame is or not
        /// </summary>
        public virtual bool IsSupportKeyframe
        {
            get { return true; }
        }

        /// <summary>
        /// Add del keyframe ToolTip
        /// </summary>
        public string AddDeleteKeyframeToolTip
        {
            get { return _addDeleteKeyframeToolTip; }
            set
            {
                if (_addDeleteKeyframeToolTip != value)
                {
                    _addDeleteKeyframeToolTip = value;
                    Notify("AddDeleteKeyframeToolTip");
                }
            }
        }

        /// <summary>
        /// Load Keyframes from render target
        /// </summary>
        /// <param name="title3DRenderTarget">The title's object.</param>
        protected virtual void LoadKeyFrames(Title3DRenderTarget title3DRenderTarget, double duration)
        {

        }

        /// <summary>
        /// Create and initialize a new keyframe value.
        /// Add time is double, per second.
        /// </summary>
        /// <param name="time">The position of the keyframe on the timeline.</param>
        /// <param name="value">The object of attribute.</param>
        /// <param name="duration">The total duration of the timeline.</param>
        /// <returns></returns>
        protected KeyFrameValue CreateKeyframe(double time, Object value, double duration)
        {
            KeyFrameValue kfarmes = new KeyFrameValue
            {
                IsVisible = true,
                Time = time,
                Value = value,
                Duration = duration
            };
            // Every keyframe this class creates is subscribed here, so changing Time or IsVisible
            // on it drives MoveKeyframe or EnableDisableKeyframe.
            kfarmes.PropertyChanged += KeyframeValuePropertyChanged;
            return kfarmes;
        }

        /// <summary>
        /// KeyframeValuePropertyChanged event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void KeyframeValuePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender is KeyFrameValue)
            {
                if (e.PropertyName == "IsVisible") //When is property IsVisible changed
                {
                    EnableDisableKeyframe(sender as KeyFrameValue);
                }
                else if (e.PropertyName == "Time") //When is property Time changed
                {
                    MoveKeyframe(sender as KeyFrameValue);
                }
            }
        }

        /// <summary>
        /// Move the key frame.
        /// Operation time.
        /// </summary>
        /// <param name="keyframeValue"></param>
        protected virtual void MoveKeyframe(KeyFrameValue keyframeValue)
        {
        }

        /// <summary>
        /// EnableDisableKeyframe
        /// </summary>
        /// <param name="keyframeValue"></param>
        protected virtual void EnableDisableKeyframe(KeyFrameValue keyframeValue)
        {
        }

        /// <summary>
        /// Load key frame list
        /// </summary>
        /// <param name="value">The object</param>
        /// <param name="duration">The duration</param>
        protected virtual void LoadKeyframeList(Object value, double duration)
        {
        }

        /// <summary>
        /// Update key frames after the duration changed.
        /// </summary>
        /// <param name="duration">Update KeyFrame when Duration has been changed.</param>
        public void UpdateKeyframe(double duration)
        {
            // Save pre selected index
            List<KeyFrameValue> sortList = new List<KeyFrameValue>();
            foreach (IKeyframeValue m in KeyframeList)
            {
                var temp = m as KeyFrameValue;
                if (temp != null)
                {
                    sortList.Add(temp);
                }
            }
            // Ties compare as zero. List.Sort is unstable, so keyframes with equal times may swap
            // ranks.
            sortList.Sort((KeyFrameValue x, KeyFrameValue y) =>
            {
                if (x.Time != y.Time)
                {
                    return x.Time < y.Time ? -1 : 1;
                }
                else
                {
                    return 0;
                }
            });
            var selectedIndex = new List<int>();
            foreach (KeyFrameValue kfv in sortList)
            {
                if (kfv.IsSelected)
                {
                    // IndexOf uses reference equality here, so every selected item maps to its own
                    // position.
                    selectedIndex.Add(sortList.IndexOf(kfv));
                }
            }
            // Update the keyframe
            KeyframeList.Clear();
            // The keyframes are rebuilt from the engine state, so only engine-side data survives.
            // The old KeyFrameValue objects keep their event handlers but are dropped from the
            // list.
            LoadKeyFrames(Title3DRenderTarget, duration);
            // Recover selected index
            foreach (int i in selectedIndex)
            {
                // Ranks that lie beyond the reloaded count are ignored.
                if (i >= 0 && i < KeyframeList.Count)
                {
                    // Selection is restored by index on the unsorted collection, not on the
                    // time-sorted view.
                    if (KeyframeList[i] is KeyFrameValue)
                    {
                        (KeyframeList[i] as KeyFrameValue).IsSelected = true;
                    }
                }
            }
        }
        #endregion
    }
    /// <summary>
    /// 关键帧
    /// </summary>
    public class KeyFrameValue : ObservableObject, IKeyframeValue
    {

        private bool _isVisible;
        private double _time;
        private double _preTime;
        private bool _IsSelected;
        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                if (_isVisible != value)
                {
                    _isVisible = value;
                    Notify("IsVisible");
                }
            }
        }

        public double Time
        {
            get { return _time; }
            set
            {
                if (_time != value)
                {
                    // PreTime keeps the previous Time so that MoveKeyframe can find the engine
                    // keyframe at its old position before the Time notification fires.
                    PreTime = _time;
                    _time = value;
                    Notify("Time");
                }
            }
        }

        public double PreTime
        {
            get { return _preTime; }
            set { _preTime = value; }
        }

        public object Value { get; set; }
        public double Duration { get; set; }
        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                // Raises a notification on every assignment, even when the value does not change.
                _IsSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }
    }
}
