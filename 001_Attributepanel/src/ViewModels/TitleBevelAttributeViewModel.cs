/*
 * Shows the selected title's bevel and sends each edit to AttributePanelViewModel as a Bevel
 * attribute change. The constructor reads the current values from the title straight into the
 * fields, so loading raises no event. A title that holds the custom bevel plugin opens in custom
 * mode. Every property setter goes through Change, which sends either a full BevelAttributeData
 * or, in custom mode, a PluginData with the plugin and the chosen preset name. After each send the
 * panel keeps the plugin only while in custom mode.
 */
using System;
using System.Collections.ObjectModel;
using Api;
using Api.AttributesData;
using Title3DAdapter;

namespace Attributepanel.ViewModels
{
    /// <summary>
    /// The selected title's bevel: a mode with its extrusion, weight, border, depth and precision,
    /// sent as BevelAttributeData; the custom mode sends a bevel plugin with the chosen preset as
    /// PluginData.
    /// </summary>
    public class TitleBevelAttributeViewModel : ObservableObject, ITitleBevelAttributeViewModel, ITitleAttributeChangedEvent
    {
        /// <summary>
        /// The plugin name matched in the title's plugins and given to a newly created custom bevel
        /// plugin.
        /// </summary>
        public const string BevelPluginName = "CustomBevel";
        private int _bevelModelSelectIndex, _bevelExtrusionValue, _bevelWeightValue, _bevelBorderValue, _bevelDepthValue;
        private int _bevelPrecisionItem, _bevelCustomSelectedIndex;

        public TitleBevelAttributeViewModel(Title3DTitle title3DTitle)
        {
            Title3DRenderTarget = title3DTitle;
            BevelModesList = new ObservableCollection<string>(Enum.GetNames(typeof(BevelMode)));
            BevelPrecisionList = new ObservableCollection<int> { 1, 2, 3, 4, 5 };
            BevelCustomList = new ObservableCollection<string> { "Preset 1", "Preset 2", "Preset 3" };
            _bevelModelSelectIndex = (int)title3DTitle.GetBevelMode();
            _bevelExtrusionValue = title3DTitle.GetExtrudeSize();
            _bevelWeightValue = title3DTitle.GetBevelExpand();
            _bevelBorderValue = title3DTitle.GetBevelSize();
            _bevelDepthValue = title3DTitle.GetBevelDepth();
            // Precision is held at one or more, the lowest item of BevelPrecisionList; a title
            // reporting 0 shows 1.
            _bevelPrecisionItem = Math.Max(1, title3DTitle.GetPrecision());
            // When several plugins carry the custom name, the last one found is kept.
            for (int i = 0; i < title3DTitle.GetPluginCount(); i++)
            {
                if (title3DTitle.GetPlugin(i).GetName() == BevelPluginName)
                {
                    Title3DPlugin = title3DTitle.GetPlugin(i);
                    // A custom plugin on the title overrides the stored bevel mode shown in the
                    // panel.
                    _bevelModelSelectIndex = (int)BevelMode.CustomBevel;
                }
            }
        }

        public event EventHandler<TitleAttributeChangedEventArgs> TitleAttributeChangedEvent;

        public Title3DRenderTarget Title3DRenderTarget { get; set; }

        public Title3DPlugin Title3DPlugin { get; set; }

        public double Keyframe { get; set; }

        public int BevelModelSelectIndex
        {
            get { return _bevelModelSelectIndex; }
            set { Change(ref _bevelModelSelectIndex, value, "BevelModelSelectIndex"); }
        }

        public int BevelExtrusionValue
        {
            get { return _bevelExtrusionValue; }
            set { Change(ref _bevelExtrusionValue, value, "BevelExtrusionValue"); }
        }

        public int BevelWeightValue
        {
            get { return _bevelWeightValue; }
            set { Change(ref _bevelWeightValue, value, "BevelWeightValue"); }
        }

        public int BevelBorderValue
        {
            get { return _bevelBorderValue; }
            set { Change(ref _bevelBorderValue, value, "BevelBorderValue"); }
        }

        public int BevelDepthValue
        {
            get { return _bevelDepthValue; }
            set { Change(ref _bevelDepthValue, value, "BevelDepthValue"); }
        }

        public int BevelPrecisionItem
        {
            get { return _bevelPrecisionItem; }
            set { Change(ref _bevelPrecisionItem, value, "BevelPrecisionItem"); }
        }

        /// <summary>
        /// The preset of the custom bevel.
        /// </summary>
        public int BevelCustomSelectedIndex
        {
            get { return _bevelCustomSelectedIndex; }
            set { Change(ref _bevelCustomSelectedIndex, value, "BevelCustomSelectedIndex"); }
        }

        public ObservableCollection<int> BevelPrecisionList { get; private set; }

        public ObservableCollection<string> BevelModesList { get; private set; }

        public ObservableCollection<string> BevelCustomList { get; private set; }

        public int BevelFrontSelectedIndex { get; set; }

        public int BevelBackSelectedIndex { get; set; }

        /// <summary>
        /// An unchanged value returns early, raising neither notification nor event. Every other
        /// change sends the whole bevel state, not just the edited field.
        /// </summary>
        private void Change(ref int field, int value, string name)
        {
            if (field == value)
            {
                return;
            }
            field = value;
            Notify(name);
            object data;
            // The mode decides the payload. In custom mode only the plugin and the preset reach
            // the listener, and the other bevel values are not sent.
            if (BevelModelSelectIndex == (int)BevelMode.CustomBevel)
            {
                data = new PluginData
                {
                    title3DPlugin = Title3DPlugin ?? new Title3DPlugin(BevelPluginName),
                    dataPath = BevelCustomList[BevelCustomSelectedIndex]
                };
            }
            else
            {
                data = new BevelAttributeData
                {
                    BevelModelSelectIndex = BevelModelSelectIndex,
                    BevelExtrusionValue = BevelExtrusionValue,
                    BevelWeightValue = BevelWeightValue,
                    BevelBorderValue = BevelBorderValue,
                    BevelDepthValue = BevelDepthValue,
                    BevelPrecisionValue = BevelPrecisionItem
                };
            }
            TitleAttributeChangedEvent?.Invoke(this, new TitleAttributeChangedEventArgs(TitleAttributeType.Bevel, data));
            // After a custom send the plugin is kept, so later edits reuse it. Any other mode sets
            // it to null, so returning to custom mode creates a fresh plugin.
            Title3DPlugin = (data as PluginData)?.title3DPlugin;
        }
    }
}
