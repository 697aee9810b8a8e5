/*
 * Binds the texture settings of a Title3DRenderTarget's color faces to the attribute panel. Two
 * pieces of face state drive it: _displayColorFaceType picks the one face that LoadData reads into
 * the backing fields, and _selectedColorFaces lists the faces that image loading and X/Y/Z edits
 * write to. The wrap mode, use-texture and color-only setters work differently: they call
 * Document.PrepareDoAction, change every face the target reports, and then raise
 * TitleAttributeChangedEvent with the ColorFace type. Incoming events for a new keyframe, a
 * different face or a preview drag lead back into LoadData or into the X/Y/Z setters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Input;
using Api;
using Attributepanel.WindowServices;
using Title3DAdapter;

namespace Attributepanel.ViewModels
{
    /// <summary>
    ///     Texture属性類
    /// </summary>
    public class TitleTextureAttributeViewModel : ObservableObject, ITitleTextureAttributeViewModel, ITitleAttributeChangedEvent, ITitleAttributeChanged, IPreviewPlayerStatusChangedEvent, IOpenFileDialogWindowService, IPreviewPlayerDrag, ITitleColorFaceTypeChanged
    {
        /// <summary>
        /// Faces that LoadImageFile and UpdateXYZValues write to, in list order. It starts as the
        /// six faces set in the constructor and is replaced by the list from
        /// TitleColorFaceTypeChanged.
        /// </summary>
        private List<ColorFaceType> _selectedColorFaces;
        /// <summary>
        /// The single face whose values LoadData and LoadXYZValues show; its enum value is used
        /// directly as the face index.
        /// </summary>
        private ColorFaceType _displayColorFaceType;

        /// <summary>
        /// Title3DRenderTarget is assigned before the face fields are set, so the LoadData it
        /// triggers reads the default face, which has the value 0: FirstFace, the one chosen here.
        /// </summary>
        public TitleTextureAttributeViewModel(Title3DRenderTarget tTitle3DRenderTarget, IDocument document)
        {
            Title3DRenderTarget = tTitle3DRenderTarget;
            Document = document;

            _selectedColorFaces = new List<ColorFaceType> {
                ColorFaceType.FirstFace, ColorFaceType.SecondFace, ColorFaceType.ThirdFace, ColorFaceType.FourFace, ColorFaceType.FiveFace, ColorFaceType.SixFace};
            _displayColorFaceType = ColorFaceType.FirstFace;

            // Each CanExecute handler below returns true, so these commands are always enabled.
            _textureMappingTypeCommand = new ModelCommand(ExecuteTextureMappingTypeCommand, CanExecuteTextureMappingTypeCommand);
            _loadTextureFileCommand = new ModelCommand(ExecuteLoadTextureFileCommand, CanExecuteLoadTextureFileCommand);
            _selectImageCommand = new ModelCommand(ExecuteSelectImageCommand, CanExecuteSelectImageCommand);
        }

        #region Public Property

        public IDocument Document { get; private set; }

        #region "EmbossTexture" Property

        private int _embossHeightValue;

        public int EmbossHeightValue
        {
            get { return _embossHeightValue; }
            set
            {
                if (_embossHeightValue != value)
                {
                    _embossHeightValue = value;
                    Notify("EmbossHeightValue");
                }
            }
        }

        #endregion

        #region "EmbossTexture" Property

        private int _embossWidthValue;

        public int EmbossWidthValue
        {
            get { return _embossWidthValue; }
            set
            {
                if (_embossWidthValue != value)
                {
                    _embossWidthValue = value;
                    Notify("EmbossWidthValue");
                }
            }
        }

        #endregion




        #region "IsEmbossTexture" Property

        private bool _isEmbossTexture;

        public bool IsEmbossTexture
        {
            get { return _isEmbossTexture; }
            set
            {
                if (_isEmbossTexture != value)
                {
                    _isEmbossTexture = value;
                    Notify("IsEmbossTexture");
                }
            }
        }

        #endregion

        #region "IsFilterTexture" Property

        private bool _isFilterTexture;

        public bool IsFilterTexture
        {
            get { return _isFilterTexture; }
            set
            {
                if (_isFilterTexture != value)
                {
                    _isFilterTexture = value;
                    Notify("IsFilterTexture");
                }
            }
        }

        #endregion

        #region "IsFitHeight" Property

        private bool _isFitHeight;

        public bool IsFitHeight
        {
            get { return _isFitHeight; }
            set
            {
                if (_isFitHeight != value)
                {
                    _isFitHeight = value;
                    Notify("IsFitHeight");
                }
            }
        }

        #endregion

        #region "IsFitWidth" Property

        private bool _isFitWidth;

        public bool IsFitWidth
        {
            get { return _isFitWidth; }
            set
            {
                if (_isFitWidth != value)
                {
                    _isFitWidth = value;
                    Notify("IsFitWidth");
                }
            }
        }

        #endregion

        #region "IsKeepAspectRatio" Property

        private bool _isKeepAspectRatio;

        public bool IsKeepAspectRatio
        {
            get { return _isKeepAspectRatio; }
            set
            {
                if (_isKeepAspectRatio != value)
                {
                    _isKeepAspectRatio = value;
                    Notify("IsKeepAspectRatio");
                }
            }
        }

        #endregion

        #region "IsShowTextureColorOnly" Property

        private bool _isShowTextureColorOnly;

        public bool IsShowTextureColorOnly
        {
            get { return _isShowTextureColorOnly; }
            set
            {
                if (_isShowTextureColorOnly != value)
                {
                    _isShowTextureColorOnly = value;
                    Notify("IsShowTextureColorOnly");

                    // Color-only is inverted into SetUseColor: true here means each texture stops
                    // using the face color, and LoadData reads it back with the same inversion. It
                    // applies to every face from 0 to GetFaceCount() - 1, not only the selected
                    // ones.
                    Document.PrepareDoAction();
                    for (int i = 0; i < Title3DRenderTarget.GetFaceCount(); i++)
                    {
                        Title3DTexture texture = Title3DRenderTarget.GetTexture(i);
                        texture.SetUseColor(!_isShowTextureColorOnly);
                    }
                    TitleAttributeChangedEvent?.Invoke(this, new TitleAttributeChangedEventArgs(TitleAttributeType.ColorFace));
                }
            }
        }

        #endregion

        #region "IsLoopVideoMode" Property

        private bool _isLoopVideoMode;

        public bool IsLoopVideoMode
        {
            get { return _isLoopVideoMode; }
            set
            {
                if (_isLoopVideoMode != value)
                {
                    _isLoopVideoMode = value;
                    Notify("IsLoopVideoMode");
                }
            }
        }

        #endregion

        #region "IsUseImage" Property

        private bool _isUseImage;

        public bool IsUseImage
        {
            get { return _isUseImage; }
            set
            {
                if (_isUseImage != value)
                {
                    _isUseImage = value;
                    Notify("IsUseImage");
                }
            }
        }

        #endregion

        #region "IsUseTexture" Property

        private bool _isUseTexture;

        public bool IsUseTexture
        {
            get { return _isUseTexture; }
            set
            {
                if (_isUseTexture != value)
                {
                    _isUseTexture = value;
                    Notify("IsUseTexture");

                    // Turns the texture on or off for every face the target reports, whatever the
                    // selection. On reload, LoadData derives IsUseTexture from whether the display
                    // face's mode is None.
                    Document.PrepareDoAction();
                    for (int i = 0; i < Title3DRenderTarget.GetFaceCount(); i++)
                    {
                        var texture = Title3DRenderTarget.GetTexture(i);
                        texture.SetUsed(_isUseTexture);
                    }
                    TitleAttributeChangedEvent?.Invoke(this, new TitleAttributeChangedEventArgs(TitleAttributeType.ColorFace));
                }
            }
        }

        #endregion

        #region "IsUseVideo" Property

        private bool _isUseVideo;

        public bool IsUseVideo
        {
            get { return _isUseVideo; }
            set
            {
                if (_isUseVideo != value)
                {
                    _isUseVideo = value;
                    Notify("IsUseVideo");
                }
            }
        }

        #endregion


        #region "PasterTextureCommand" Property

        private ICommand _pasterTextureCommand;

        public ICommand PasterTextureCommand
        {
            get { return _pasterTextureCommand; }
        }
        #endregion

        #region "SelectedImageCommand" Property

        private ICommand _selectImageCommand;

        public ICommand SelectImageCommand
        {
            get { return _selectImageCommand; }
        }

        #endregion

        #region "SelectVideoCommand" Property

        private ICommand _selectVideoCommand;

        public ICommand SelectVideoCommand
        {
            get { return _selectVideoCommand; }
        }
        #endregion

        #region "SetVideoDurationCommand" Property

        private ICommand _setVideoDurationCommand;

        public ICommand SetVideoDurationCommand
        {
            get { return _setVideoDurationCommand; }
        }

        #endregion


        #region "GetFileInfoCommand" Property

        private ICommand _getFileInfoCommand;

        public ICommand GetFileInfoCommand
        {
            get { return _getFileInfoCommand; }
        }

        #endregion

        #region "LoadTextureFileCommand" Property

        private ICommand _loadTextureFileCommand;

        public ICommand LoadTextureFileCommand
        {
            get { return _loadTextureFileCommand; }
        }
        #endregion

        #region "NormalSelectedIndex" Property

        private int _normalSelectedIndex;
        // NormalMap
        public int NormalSelectedIndex
        {
            get { return _normalSelectedIndex; }
            set
            {
                if (_normalSelectedIndex != value)
                {
                    _normalSelectedIndex = value;
                    Notify("NormalSelectedIndex");
                }
            }
        }
        #endregion

        #region "ShowTextureColorOnlyCommand" Property

        private ICommand _showTextureColorOnlyCommand;

        public ICommand ShowTextureColorOnlyCommand
        {
            get { return _showTextureColorOnlyCommand; }
        }

        #endregion


        #region "WrapSelectedIndex" Property

        private int _wrapSelectedIndex;
        // Texture
        public int WrapSelectedIndex
        {
            get { return _wrapSelectedIndex; }
            set
            {
                if (_wrapSelectedIndex != value)
                {
                    _wrapSelectedIndex = value;
                    Notify("WrapSelectedIndex");

                    // Covers every face the target reports, after the document records its state.
                    Document.PrepareDoAction();
                    for (int i = 0; i < Title3DRenderTarget.GetFaceCount(); i++)
                    {
                        var texture = Title3DRenderTarget.GetTexture(i);
                        // The combo index is one below the TextureType value: index 0 sets
                        // TextureType 1 and index 2 sets 3. LoadData reverses this with GetMode()
                        // - 1.
                        texture.SetMode((TextureType)(_wrapSelectedIndex + 1));
                    }

                    TitleAttributeChangedEvent?.Invoke(this, new TitleAttributeChangedEventArgs(TitleAttributeType.ColorFace));
                }
            }
        }

        #endregion

        #region "TextureMappingType" Property

        /// <summary>
        /// Chooses which vector of the texture X/Y/Z show and edit: position, rotation or scaling.
        /// </summary>
        private TextureMappingType _textureMappingType;
        public TextureMappingType TextureMappingType
        {
            get
            {
                return _textureMappingType;
            }
            set
            {
                if (_textureMappingType != value)
                {
                    _textureMappingType = value;
                    Notify("TextureMappingType");

                    // Changing the mapping only reloads X/Y/Z from the display face; nothing is
                    // written until one of X, Y or Z changes.
                    LoadXYZValues();
                }
            }
        }
        #endregion

        #region "TextureMappingTypeCommand" Property

        private ICommand _textureMappingTypeCommand;

        public ICommand TextureMappingTypeCommand
        {
            get { return _textureMappingTypeCommand; }
        }

        #endregion

        #region "Title3DRenderTarget" Property

        private Title3DRenderTarget _Title3DRenderTarget;
        public Title3DRenderTarget Title3DRenderTarget
        {
            get
            {
                return _Title3DRenderTarget;
            }
            set
            {
                // A new target, including null, triggers LoadData. LoadData does nothing for null,
                // or when the display face index is not below the target's face count.
                if (_Title3DRenderTarget != value)
                {
                    _Title3DRenderTarget = value;
                    LoadData();
                }
            }
        }
        #endregion

        #region "XValue" Property

        private int _xValue;

        public int XValue
        {
            get { return _xValue; }
            set
            {
                if (_xValue != value)
                {
                    _xValue = value;
                    Notify("XValue");

                    // Each change writes all three of X, Y and Z to the selected faces through
                    // whichever vector TextureMappingType selects, and then raises
                    // TitleAttributeChangedEvent.
                    UpdateXYZValues();
                }
            }
        }

        #endregion
        #region "YValue" Property

        private int _yValue;

        public int YValue
        {
            get { return _yValue; }
            set
            {
                if (_yValue != value)
                {
                    _yValue = value;
                    Notify("YValue");

                    UpdateXYZValues();
                }
            }
        }

        #endregion
        #region "ZValue" Property

        private int _zValue;

        public int ZValue
        {
            get { return _zValue; }
            set
            {
                if (_zValue != value)
                {
                    _zValue = value;
                    Notify("ZValue");

                    UpdateXYZValues();
                }
            }
        }
        #endregion

        public double Keyframe { get; set; }
        #endregion

        #region Public Method

        public event EventHandler<TitleAttributeChangedEventArgs> TitleAttributeChangedEvent;
        /// <summary>
        /// Raised by LoadImageFile before the file dialog opens.
        /// </summary>
        public event EventHandler<PreviewPlayerStatusChangedEventArgs> PreviewPlayerStatusChangedEvent;
        /// <summary>
        /// LoadImageFile reads args.Result and the dialog view model's SelectedFileName right after
        /// raising this, so a listener must finish with the dialog before it returns.
        /// </summary>
        public event EventHandler<WindowServiceEventArgs> OpenFileDialogWindowServiceEvent;

        public void TitleAttributeChanged(object sender, TitleAttributeChangedEventArgs e)
        {
            // ChangedValue must hold a boxed double, because the cast throws for null or for
            // another boxed type. Negative keyframes are clamped to 0, so -1.5 becomes 0.
            if (sender != this)
            {
                Keyframe = (double)e.ChangedValue < 0 ? 0 : (double)e.ChangedValue;
                LoadData();
            }
        }

        public void PreviewPlayerDrag(object sender, PreviewPlayerDragEventArgs e)
        {
            // Only ColorFace drags from other senders move the texture. The casts drop any
            // fraction, so a drag of 3.7 by 2.2 adds 3 to X and subtracts 2 from Y. Each
            // assignment that changes a value runs its setter, so the selected faces are written
            // once for X and again for Y, and each write raises TitleAttributeChangedEvent.
            if (e.DragAttributeType == TitleAttributeType.ColorFace && sender != this)
            {
                XValue += (int)e.XValue;
                YValue -= (int)e.YValue;
            }
        }

        public void TitleColorFaceTypeChanged(object sender, TitleColorFaceTypeChangedEventArgs e)
        {
            // Only face changes for the Texture attribute are taken. The event's list object
            // itself is stored, so later changes to that list also change which faces this class
            // writes.
            if (sender != this && e.TitleAttribute == TitleAttributeType.Texture)
            {
                _selectedColorFaces = e.SelectedColorFaces;
                _displayColorFaceType = e.ChangedValue;
                LoadData();
            }
        }
        #endregion

        #region Private Method

        private void LoadData()
        {
            // Nothing is reloaded without a target, or when the display face index is not below
            // GetFaceCount(); in that case the fields keep their previous values.
            if (Title3DRenderTarget != null)
            {
                if (Title3DRenderTarget.GetFaceCount() > (int)_displayColorFaceType)
                {
                    // Backing fields are written directly so that no setter's per-face writes,
                    // PrepareDoAction call or change event runs during a reload; the Notify calls
                    // below update the view instead. IsUseTexture is true whenever the display
                    // face's mode is not None, and IsUseImage is true after every load.
                    _isUseTexture = Title3DRenderTarget.GetTexture((int)_displayColorFaceType).GetMode() != TextureType.None ? true : false;
                    _isUseImage = true;
                    _isShowTextureColorOnly = !Title3DRenderTarget.GetTexture((int)_displayColorFaceType).GetUseColor();
                    _wrapSelectedIndex = (int)Title3DRenderTarget.GetTexture((int)_displayColorFaceType).GetMode() - 1;
                    // Every load resets the mapping type to Position, so after a face or keyframe
                    // change X/Y/Z show the position again.
                    _textureMappingType = TextureMappingType.Position;

                    Notify("IsUseTexture");
                    Notify("IsUseImage");
                    Notify("IsShowTextureColorOnly");
                    Notify("WrapSelectedIndex");
                    Notify("TextureMappingType");

                    // Runs after _textureMappingType is set, because it reads TextureMappingType
                    // to pick the vector.
                    LoadXYZValues();
                }
            }
        }


        #region TextureMappingTypeCommand Event

        private void ExecuteTextureMappingTypeCommand(object obj)
        {
            // Parameters that are not a boxed TextureMappingType are ignored.
            if (obj is TextureMappingType)
                TextureMappingType = (TextureMappingType)obj;
        }

        private bool CanExecuteTextureMappingTypeCommand(Object arg)
        {
            return true;
        }

        #endregion

        #region LoadTextureFileCommand Event

        private void ExecuteLoadTextureFileCommand(object obj)
        {
            LoadImageFile(obj);
        }

        private bool CanExecuteLoadTextureFileCommand(Object arg)
        {
            return true;
        }

        #endregion

        #region SelectImageCommand Event

        // 選択イメージ変更時のコマンド
        private void ExecuteSelectImageCommand(object obj)
        {
            if (obj is object[])
            {
                object[] _obj = obj as object[];
                // The parameter must be a two-element array. Element 0 must be a bool, or the cast
                // below throws; element 1 is passed on to LoadImageFile as the dialog argument.
                if (_obj.Length == 2)
                {
                    // テクスチャ選択されていてモードがNoneであれば
                    if (((bool)_obj[0]) && Title3DRenderTarget.GetTexture((int) _displayColorFaceType).GetMode() == TextureType.None)
                    {
                        // A file is asked for here only when the display face has no texture mode;
                        // a face that already has a mode keeps its image.
                        bool bResult = LoadImageFile(_obj[1]);
                        if (!bResult)
                        {
                            // When no file is loaded, IsUseTexture goes back to false through the
                            // field, so the setter's SetUsed loop over every face does not run.
                            _isUseTexture = false;
                            Notify("IsUseTexture");
                        }
                    }
                }
            }
        }

        private bool CanExecuteSelectImageCommand(Object arg)
        {
            return true;
        }

        private bool LoadImageFile(object obj)
        {
            // Player status listeners are told of a change before the file dialog opens.
            PreviewPlayerStatusChangedEvent?.Invoke(this, new PreviewPlayerStatusChangedEventArgs(false, double.NaN));

            // Only .jpg and .bmp files are offered.
            OpenFileDialogWindowViewModel vm = new OpenFileDialogWindowViewModel("Image file (jpg,bmp)|*.jpg;*.bmp");
            WindowServiceEventArgs args = new WindowServiceEventArgs(vm, obj);
            OpenFileDialogWindowServiceEvent?.Invoke(this, args);
            // When args.Result is false, nothing below runs and false is returned;
            // ExecuteSelectImageCommand uses that to reset IsUseTexture.
            if (args.Result)
            {
                _isUseTexture = true;
                Notify("IsUseTexture");

                // The Bitmap constructor throws if the file cannot be read as an image, and
                // nothing here catches it.
                using (Bitmap bmp = new Bitmap(vm.SelectedFileName))
                {
                    Rectangle rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
                    // Locking as Format32bppRgb gives 4 bytes per pixel whatever the file's own
                    // format, so the stride is the width times 4: a 300-pixel-wide JPEG gives a
                    // stride of 1200.
                    BitmapData bmpData = bmp.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppRgb);

                    Document.PrepareDoAction();

                    // Every selected face gets the same locked buffer. Faces past GetFaceCount()
                    // are skipped, and a face without a texture is switched to Flat mode first.
                    foreach (var colorFace in _selectedColorFaces)
                    {
                        if ((int)colorFace < Title3DRenderTarget.GetFaceCount())
                        {
                            AnimateDouble3Value color = Title3DRenderTarget.GetSpecularColor((int)colorFace);
                            var texture = Title3DRenderTarget.GetTexture((int)colorFace);
                            if (texture.GetMode() == TextureType.None)
                                texture.SetMode(TextureType.Flat);
                            texture.SetImage(bmpData.Scan0, bmpData.Width, bmpData.Height, bmpData.Stride);
                        }
                    }

                    // Scan0 is valid only while the bits are locked, so the unlock comes after
                    // every SetImage call.
                    bmp.UnlockBits(bmpData);

                    // Reloads the display face so the view shows its new mode and X/Y/Z; this also
                    // resets the mapping type to Position.
                    LoadData();
                }

                // Raised only when a file was chosen and loaded.
                TitleAttributeChangedEvent?.Invoke(this, new TitleAttributeChangedEventArgs(TitleAttributeType.ColorFace));
            }

            return args.Result;
        }
        #endregion

        private void LoadXYZValues()
        {
            // These locals shadow the int fields. If TextureMappingType matches no case, all three
            // stay 0.
            double _xValue = 0;
            double _yValue = 0;
            double _zValue = 0;

            switch (TextureMappingType)
            {
                case Attributepanel.ViewModels.TextureMappingType.Position:
                    {
                        Double3Value value = Title3DRenderTarget.GetTexture((int)_displayColorFaceType).GetPosition();
                        value.GetDouble3(ref _xValue, ref _yValue, ref _zValue);
                    } break;
                case Attributepanel.ViewModels.TextureMappingType.Rotate:
                    {
                        Double3Value value = Title3DRenderTarget.GetTexture((int)_displayColorFaceType).GetRotation();
                        value.GetDouble3(ref _xValue, ref _yValue, ref _zValue);
                    } break;
                case Attributepanel.ViewModels.TextureMappingType.Resize:
                    {
                        Double3Value value = Title3DRenderTarget.GetTexture((int)_displayColorFaceType).GetScaling();
                        value.GetDouble3(ref _xValue, ref _yValue, ref _zValue);
                    } break;
            }

            // The cast truncates toward zero, so 12.9 becomes 12 and -0.7 becomes 0. The fields
            // are written directly so that the setters do not send the truncated values back
            // through UpdateXYZValues.
            this._xValue = (int)_xValue;
            this._yValue = (int)_yValue;
            this._zValue = (int)_zValue;

            Notify("XValue");
            Notify("YValue");
            Notify("ZValue");
        }

        private void UpdateXYZValues()
        {
            foreach (var colorFace in _selectedColorFaces)
            {
                // The loop stops at the first face index that is not below GetFaceCount(), so
                // later entries are skipped even when they are in range: with four faces and a
                // list of indices 0, 5, 1, only face 0 is written. LoadImageFile instead skips
                // such a face and goes on.
                if (Title3DRenderTarget.GetFaceCount() <= (int)colorFace)
                    break;

                switch (TextureMappingType)
                {
                    case Attributepanel.ViewModels.TextureMappingType.Position:
                        {
                            Double3Value value = Title3DRenderTarget.GetTexture((int)colorFace).GetPosition();
                            // All three values go through SetDouble3 together, so changing only X
                            // also resends the current Y and Z.
                            value.SetDouble3(XValue, YValue, ZValue);
                        } break;
                    case Attributepanel.ViewModels.TextureMappingType.Rotate:
                        {
                            Double3Value value = Title3DRenderTarget.GetTexture((int)colorFace).GetRotation();
                            value.SetDouble3(XValue, YValue, ZValue);
                        } break;
                    case Attributepanel.ViewModels.TextureMappingType.Resize:
                        {
                            Double3Value value = Title3DRenderTarget.GetTexture((int)colorFace).GetScaling();
                            value.SetDouble3(XValue, YValue, ZValue);
                        } break;
                }
            }

            // Raised once after the loop, even when no face was written.
            TitleAttributeChangedEvent?.Invoke(this, new TitleAttributeChangedEventArgs(TitleAttributeType.ColorFace));
        }
        #endregion
    }
}
