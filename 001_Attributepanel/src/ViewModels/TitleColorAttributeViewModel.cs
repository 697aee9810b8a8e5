/*
 * Shows the colours and luster of the selected faces at the current keyframe and sends edits as
 * Color attribute changes. LoadData reads the values of SelectedFaceIndex from the target into the
 * fields without raising events, then notifies the bindings. Edits build a ColorAttributeData
 * covering every selected face and send it through Send. The colour buttons round-trip through the
 * colour picker via the window service event and convert between 0..1 doubles and bytes. Face
 * changes reload the panel and raise TitleColorFaceTypeChangedEvent, which AttributePanelViewModel
 * forwards to the texture panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Api;
using Api.AttributesData;
using Attributepanel.WindowServices;
using Title3DAdapter;

namespace Attributepanel.ViewModels
{
    /// <summary>
    /// Surface colour, specular colour and luster of the selected faces. Each change leaves as a
    /// ColorAttributeData in TitleAttributeChangedEvent; the colour buttons open the colour picker
    /// through the window service.
    /// </summary>
    public class TitleColorAttributeViewModel : ObservableObject, IColorPickerWindowService, ITitleAttributeChangedEvent,
                                                ITitleAttributeChanged, IPreviewPlayerStatusChanged, ITitleColorFaceTypeChangedEvent
    {
        private int _selectedFaceIndex;
        /// <summary>
        /// All faces are edited by default, so an edit reaches every face until the user narrows
        /// it.
        /// </summary>
        private bool _isAllFaces = true;
        private int _lusterValue;
        /// <summary>
        /// Hold 0..1 channel values filled by LoadData; the colour properties only format them.
        /// </summary>
        private DoubleThreeValue _surfaceColor, _specularColor;

        public TitleColorAttributeViewModel(Title3DRenderTarget tTitle3DRenderTarget, IDocument document)
        {
            Title3DRenderTarget = tTitle3DRenderTarget;
            Document = document;
            SurfaceColorCommand = new ModelCommand(o => PickColor(o, false));
            SpecularColorCommand = new ModelCommand(o => PickColor(o, true));
            LoadData();
        }

        public event EventHandler<WindowServiceEventArgs> ColorPickerWindowServiceEvent;

        public event EventHandler<TitleAttributeChangedEventArgs> TitleAttributeChangedEvent;

        public event EventHandler<TitleColorFaceTypeChangedEventArgs> TitleColorFaceTypeChangedEvent;

        public IDocument Document { get; private set; }

        public Title3DRenderTarget Title3DRenderTarget { get; private set; }

        /// <summary>
        /// Normalised time on the document at which values are read.
        /// </summary>
        public double Keyframe { get; set; }

        /// <summary>
        /// The face whose values are shown, and the only one edited unless all faces are.
        /// </summary>
        public int SelectedFaceIndex
        {
            get { return _selectedFaceIndex; }
            set
            {
                if (_selectedFaceIndex != value)
                {
                    _selectedFaceIndex = value;
                    Notify("SelectedFaceIndex");
                    // Changing the face reloads the shown values and tells listeners which faces
                    // are now selected.
                    FacesChanged();
                }
            }
        }

        public bool IsAllFaces
        {
            get { return _isAllFaces; }
            set
            {
                if (_isAllFaces != value)
                {
                    _isAllFaces = value;
                    Notify("IsAllFaces");
                    FacesChanged();
                }
            }
        }

        public List<ColorFaceType> SelectedColorFaces
        {
            get
            {
                // With all faces, this lists every index below the target's face count, for
                // example 0, 1, 2 for a count of three; otherwise it lists only the selected face.
                return IsAllFaces ? Enumerable.Range(0, Title3DRenderTarget.GetFaceCount()).Select(i => (ColorFaceType)i).ToList()
                                  : new List<ColorFaceType> { (ColorFaceType)SelectedFaceIndex };
            }
        }

        /// <summary>
        /// Luster in percent, 0 to 100.
        /// </summary>
        public int LusterValue
        {
            get { return _lusterValue; }
            set
            {
                if (_lusterValue != value)
                {
                    _lusterValue = value;
                    Notify("LusterValue");
                    var data = new ColorAttributeData { SelectedColorFaces = SelectedColorFaces };
                    // The percent becomes a 0..1 luster on each selected face; 40 is stored as
                    // 0.4.
                    data.SelectedColorFaces.ForEach(face => data.SpecularLusters[(int)face] = value / 100d);
                    Send(data);
                }
            }
        }

        public string SurfaceColor
        {
            get { return ToHex(_surfaceColor); }
        }

        public string SpecularColor
        {
            get { return ToHex(_specularColor); }
        }

        public ICommand SurfaceColorCommand { get; private set; }

        public ICommand SpecularColorCommand { get; private set; }

        /// <summary>
        /// Sets the surface or specular colour of the selected faces.
        /// </summary>
        private void SetColor(bool specular, DoubleThreeValue color)
        {
            // Only the chosen colour list is filled, for each selected face, so the other colour
            // is left out of the data.
            var data = new ColorAttributeData { SelectedColorFaces = SelectedColorFaces };
            foreach (ColorFaceType face in data.SelectedColorFaces)
            {
                (specular ? data.SpecularColors : data.SurfaceColors)[(int)face] = color;
            }
            Send(data);
            // Reloads so the swatches show what the target now holds at the keyframe.
            LoadData();
        }

        public void TitleAttributeChanged(object sender, TitleAttributeChangedEventArgs e)
        {
            // Changes this panel sent itself are ignored, since its fields already hold the new
            // values.
            if (sender != this)
            {
                LoadData();
            }
        }

        public void PreviewPlayerStatusChanged(object sender, PreviewPlayerStatusChangedEventArgs e)
        {
            // Only stops reload, since values are not read while the player runs.
            if (sender != this && !e.IsPlay)
            {
                if (!double.IsNaN(e.Position))
                {
                    // A NaN position keeps the old keyframe and a negative one maps to 0. Position
                    // 5 in a document 20 long gives a keyframe of 0.25.
                    Keyframe = e.Position < 0 ? 0 : e.Position / Document.DocumentLength;
                }
                LoadData();
            }
        }

        private void Send(ColorAttributeData data)
        {
            TitleAttributeChangedEvent?.Invoke(this, new TitleAttributeChangedEventArgs(TitleAttributeType.Color, data));
        }

        private void FacesChanged()
        {
            LoadData();
            // LoadData runs before the event, so this panel already shows the new face when
            // listeners react.
            TitleColorFaceTypeChangedEvent?.Invoke(this, new TitleColorFaceTypeChangedEventArgs((ColorFaceType)SelectedFaceIndex)
            {
                TitleAttribute = TitleAttributeType.Texture,
                SelectedColorFaces = SelectedColorFaces
            });
        }

        private void PickColor(object owner, bool specular)
        {
            // The picker starts from the current colour of the face shown. Null means cancel and
            // leaves everything as it was.
            DoubleThreeValue? color = PickColor(this, ColorPickerWindowServiceEvent, specular ? _specularColor : _surfaceColor, owner);
            if (color.HasValue)
            {
                // PrepareDoAction runs before the colour is sent.
                Document.PrepareDoAction();
                SetColor(specular, color.Value);
            }
        }

        /// <summary>
        /// Asks the colour picker, through the window service, for a colour that starts at the
        /// given one; null when the user cancels.
        /// </summary>
        internal static DoubleThreeValue? PickColor(object sender, EventHandler<WindowServiceEventArgs> service, DoubleThreeValue color, object owner)
        {
            var viewModel = new ColorPickerWindowViewModel(ToByte(color.value1), ToByte(color.value2), ToByte(color.value3));
            var args = new WindowServiceEventArgs(viewModel, owner);
            // Result is read after the call, so the listener must fill it synchronously; with no
            // listener the result is read unchanged.
            service?.Invoke(sender, args);
            if (!args.Result)
            {
                return null;
            }
            // Byte channels go back to 0..1; 255 becomes 1.0 and 128 about 0.502.
            return new DoubleThreeValue { value1 = viewModel.R / 255d, value2 = viewModel.G / 255d, value3 = viewModel.B / 255d };
        }

        private void LoadData()
        {
            int face = SelectedFaceIndex;
            // Reads the luster at the keyframe as a 0..1 value and writes the percent into the
            // field, bypassing the setter so nothing is sent. A luster of 0.456 shows as 46.
            _lusterValue = (int)Math.Round(Title3DRenderTarget.GetLuster(face).Interpolate(Keyframe).GetDouble() * 100);
            Title3DRenderTarget.GetColor(face).Interpolate(Keyframe).GetDouble3(ref _surfaceColor.value1, ref _surfaceColor.value2, ref _surfaceColor.value3);
            Title3DRenderTarget.GetSpecularColor(face).Interpolate(Keyframe).GetDouble3(ref _specularColor.value1, ref _specularColor.value2, ref _specularColor.value3);
            Notify("LusterValue");
            Notify("SurfaceColor");
            Notify("SpecularColor");
        }

        internal static byte ToByte(double value)
        {
            // Clamps to 0..1 before scaling, so 1.2 gives 255 and -0.1 gives 0. Math.Round rounds
            // halves to even, so 0.5 gives 127.5 and then 128.
            return (byte)Math.Round(Math.Clamp(value, 0, 1) * 255);
        }

        /// <summary>
        /// A 0..1 colour as #RRGGBB, which a brush binding takes.
        /// </summary>
        internal static string ToHex(DoubleThreeValue color)
        {
            // Two upper-case hex digits per channel: (1, 0.5, 0) gives #FF8000.
            return string.Format("#{0:X2}{1:X2}{2:X2}", ToByte(color.value1), ToByte(color.value2), ToByte(color.value3));
        }
    }
}
