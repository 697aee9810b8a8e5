/*
 * Keeps an editable copy of the workspace's lights and publishes every edit as the full list. Load
 * reads each light into _lights and copies the single ambient colour into every entry. The
 * properties read and write the entry at SelectedLightIndex, and every write goes through Change,
 * which stores the edited entry back, raises property notifications and sends a new copy of the
 * whole list with TitleAttributeChangedEvent. Colours and targets come from dialogs raised through
 * the window-service events, whose handlers fill in the result. Status events from the player make
 * it read the lights again and, while paused, move Keyframe.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Api;
using Api.AttributesData;
using Attributepanel.WindowServices;
using Title3DAdapter;

namespace Attributepanel.ViewModels
{
    /// <summary>
    /// The workspace's lights: the selected light's settings and the ambient colour. Each change
    /// leaves as the list of every light's data in TitleAttributeChangedEvent.
    /// </summary>
    public class TitleLightAttributeViewModel : ObservableObject, IColorPickerWindowService, ISelectTargetTitleWindowService,
                                                ITitleAttributeChangedEvent, IPreviewPlayerStatusChanged
    {
        /// <summary>
        /// Lets a setter edit a light in place: Change hands its local copy of the selected entry
        /// to the delegate by ref and stores it back afterwards.
        /// </summary>
        private delegate void LightChange(ref LightAttributeData light);

        /// <summary>
        /// One entry per workspace light, in the workspace's order, so a list index is also the
        /// index passed to GetLight; Load refills it.
        /// </summary>
        private readonly List<LightAttributeData> _lights = new List<LightAttributeData>();
        private int _selectedLightIndex;

        public TitleLightAttributeViewModel(IDocument document)
        {
            Document = document;
            Load();
            // The names are built once from the count Load found here: three lights give Light 1,
            // Light 2 and Light 3. A later Load does not rebuild them.
            LightNames = new ObservableCollection<string>(_lights.Select((l, i) => "Light " + (i + 1)));
            // Both colour commands use PickColor; the flag chooses whether the ambient colour or
            // the light's own colour is edited.
            LightColorCommand = new ModelCommand(o => PickColor(o, false));
            AmbientColorCommand = new ModelCommand(o => PickColor(o, true));
            SelectTargetCommand = new ModelCommand(SelectTarget);
        }

        public event EventHandler<WindowServiceEventArgs> ColorPickerWindowServiceEvent;

        public event EventHandler<WindowServiceEventArgs> SelectTargetTitleWindowServiceEvent;

        public event EventHandler<TitleAttributeChangedEventArgs> TitleAttributeChangedEvent;

        public IDocument Document { get; private set; }

        /// <summary>
        /// Normalised time on the document at which a target title's position is read.
        /// </summary>
        public double Keyframe { get; set; }

        public ObservableCollection<string> LightNames { get; private set; }

        public int SelectedLightIndex
        {
            get { return _selectedLightIndex; }
            set
            {
                _selectedLightIndex = value;
                // Every light property reads through Selected, so all of them are announced again
                // when the index changes; AmbientColor is included because each entry carries its
                // own copy.
                foreach (string name in new[] { "SelectedLightIndex", "IsOn", "LightSourceTypeIndex", "LightColor", "DirectionX", "DirectionY",
                                                "DirectionZ", "PositionX", "PositionY", "PositionZ", "LightRange", "SpotLightAngle", "AmbientColor" })
                {
                    Notify(name);
                }
            }
        }

        public bool IsOn
        {
            get { return Selected.IsOn; }
            set { Change((ref LightAttributeData l) => l.IsOn = value, "IsOn"); }
        }

        /// <summary>
        /// 0 direction, 1 dot, 2 spot.
        /// </summary>
        public int LightSourceTypeIndex
        {
            // The index is the enum value minus one: an enum value of 1 shows as index 0, and
            // setting index 2 stores the enum value 3.
            get { return (int)Selected.LightSourceType - 1; }
            set { Change((ref LightAttributeData l) => l.LightSourceType = (LightSourceType)(value + 1), "LightSourceTypeIndex"); }
        }

        public double DirectionX
        {
            get { return Selected.LightDirection.value1; }
            set { Change((ref LightAttributeData l) => l.LightDirection.value1 = value, "DirectionX"); }
        }

        public double DirectionY
        {
            get { return Selected.LightDirection.value2; }
            set { Change((ref LightAttributeData l) => l.LightDirection.value2 = value, "DirectionY"); }
        }

        public double DirectionZ
        {
            get { return Selected.LightDirection.value3; }
            set { Change((ref LightAttributeData l) => l.LightDirection.value3 = value, "DirectionZ"); }
        }

        public double PositionX
        {
            get { return Selected.LightPosition.value1; }
            set { Change((ref LightAttributeData l) => l.LightPosition.value1 = value, "PositionX"); }
        }

        public double PositionY
        {
            get { return Selected.LightPosition.value2; }
            set { Change((ref LightAttributeData l) => l.LightPosition.value2 = value, "PositionY"); }
        }

        public double PositionZ
        {
            get { return Selected.LightPosition.value3; }
            set { Change((ref LightAttributeData l) => l.LightPosition.value3 = value, "PositionZ"); }
        }

        public float LightRange
        {
            get { return Selected.LightRange; }
            set { Change((ref LightAttributeData l) => l.LightRange = value, "LightRange"); }
        }

        public float SpotLightAngle
        {
            get { return Selected.SpotLightAngle; }
            set { Change((ref LightAttributeData l) => l.SpotLightAngle = value, "SpotLightAngle"); }
        }

        public string LightColor
        {
            get { return TitleColorAttributeViewModel.ToHex(Selected.LightColor); }
        }

        public string AmbientColor
        {
            get { return TitleColorAttributeViewModel.ToHex(Selected.AmbientLightColor); }
        }

        public ICommand LightColorCommand { get; private set; }

        public ICommand AmbientColorCommand { get; private set; }

        /// <summary>
        /// Points the selected light at a title chosen in the select-target dialog.
        /// </summary>
        public ICommand SelectTargetCommand { get; private set; }

        /// <summary>
        /// The lights have no keyframes: any change of the player's status reads them again, as
        /// after an undo or a change of the ambient light from the player.
        /// </summary>
        public void PreviewPlayerStatusChanged(object sender, PreviewPlayerStatusChangedEventArgs e)
        {
            // Only a paused, known position from another sender moves Keyframe, as a fraction of
            // the document: 5 s of a 10 s document gives 0.5, and a negative position gives 0.
            if (sender != this && !e.IsPlay && !double.IsNaN(e.Position))
            {
                Keyframe = e.Position < 0 ? 0 : e.Position / Document.DocumentLength;
            }
            if (sender != this)
            {
                // The reload runs for every status from another sender, playing or not, so an
                // ambient change sent by the player during playback is also picked up.
                Load();
                // Shows the selected light as read.
                SelectedLightIndex = _selectedLightIndex;
            }
        }

        /// <summary>
        /// Points the selected light from its position at the title's position at the keyframe.
        /// </summary>
        private void PointAt(Title3DTitle title)
        {
            // The target is read at Keyframe, so the light points at where the title is at that
            // time.
            DoubleThreeValue target = Read(title.GetPosition().Interpolate(Keyframe));
            DoubleThreeValue from = Selected.LightPosition;
            double x = target.value1 - from.value1, y = target.value2 - from.value2, z = target.value3 - from.value3;
            // Example: light at (0,0,0), target at (3,0,4); the difference has length 5 and the
            // direction becomes (0.6, 0, 0.8).
            double length = Math.Sqrt(x * x + y * y + z * z);
            // A target at the light's own position gives no direction; the light is then left
            // unchanged and no event goes out.
            if (length > 0)
            {
                Change((ref LightAttributeData l) => l.LightDirection = new DoubleThreeValue { value1 = x / length, value2 = y / length, value3 = z / length },
                       "DirectionX", "DirectionY", "DirectionZ");
            }
        }

        /// <summary>
        /// Reads every light of the workspace, each with the ambient colour.
        /// </summary>
        private void Load()
        {
            Title3DWorkspace workspace = Document.WorkSpace;
            // The ambient colour is read once and copied into every entry.
            DoubleThreeValue ambient = Read(workspace.GetAmbientLight().GetColor());
            // Clearing first makes a reload replace the entries instead of adding to them.
            _lights.Clear();
            for (uint i = 0; i < workspace.GetLightCount(); i++)
            {
                Title3DLight light = workspace.GetLight(i);
                _lights.Add(new LightAttributeData
                {
                    IsOn = light.GetState(),
                    LightSourceType = light.GetSourceType(),
                    LightColor = Read(light.GetColor()),
                    LightDirection = Read(light.GetDirection()),
                    LightPosition = Read(light.GetPosition()),
                    LightRange = light.GetRange(),
                    SpotLightAngle = light.GetSpotAngle(),
                    AmbientLightColor = ambient
                });
            }
        }

        private LightAttributeData Selected
        {
            // SelectedLightIndex must lie within the entries Load read.
            get { return _lights[SelectedLightIndex]; }
        }

        private void Change(LightChange change, params string[] names)
        {
            // The edited copy is written back at the same index before any notification, so the
            // getters and the event both see the new value.
            LightAttributeData light = _lights[SelectedLightIndex];
            change(ref light);
            _lights[SelectedLightIndex] = light;
            foreach (string name in names)
            {
                Notify(name);
            }
            // A new list goes out on each change, holding every light and not just the edited one,
            // so listeners always receive the whole light set.
            TitleAttributeChangedEvent?.Invoke(this, new TitleAttributeChangedEventArgs(TitleAttributeType.Lights, _lights.ToList()));
        }

        private void PickColor(object owner, bool ambient)
        {
            // The picker opens on the current value of the colour being edited; a null result
            // leaves everything unchanged.
            DoubleThreeValue? picked = TitleColorAttributeViewModel.PickColor(this, ColorPickerWindowServiceEvent,
                ambient ? Selected.AmbientLightColor : Selected.LightColor, owner);
            if (picked.HasValue)
            {
                Document.PrepareDoAction();
                DoubleThreeValue color = picked.Value;
                if (ambient)
                {
                    // An ambient pick is written into every entry, so no entry in the list sent
                    // next still holds the old ambient colour.
                    for (int i = 0; i < _lights.Count; i++)
                    {
                        LightAttributeData light = _lights[i];
                        light.AmbientLightColor = color;
                        _lights[i] = light;
                    }
                }
                // For an ambient pick the delegate changes nothing, but Change still raises both
                // notifications and sends the list carrying the new ambient colour.
                Change((ref LightAttributeData l) => { if (!ambient) { l.LightColor = color; } }, "LightColor", "AmbientColor");
            }
        }

        private void SelectTarget(object owner)
        {
            var viewModel = new SelectTargetTitleWindowViewModel(Document.WorkSpace);
            var args = new WindowServiceEventArgs(viewModel, owner);
            // The dialog is shown by whoever handles the event, which sets Result; with no handler
            // Result stays false and nothing changes.
            SelectTargetTitleWindowServiceEvent?.Invoke(this, args);
            if (args.Result && viewModel.SelectedTitle != null)
            {
                Document.PrepareDoAction();
                PointAt(viewModel.SelectedTitle);
            }
        }

        private static DoubleThreeValue Read(Double3Value value)
        {
            var result = new DoubleThreeValue();
            // GetDouble3 writes the three components straight into the fields of the new value.
            value.GetDouble3(ref result.value1, ref result.value2, ref result.value3);
            return result;
        }
    }
}
