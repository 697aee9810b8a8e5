using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Api;
using Api.AttributesData;
using Title3DAdapter;

namespace Attributepanel.ViewModels
{
    /// <summary>
    /// The attribute panel over the workspace's selected object. It builds the panels' view models
    /// and the keyframe attributes of the object, and carries each panel's change to its attribute
    /// as a keyframe at the player's position; it hands the player's events to the panels.
    /// </summary>
    public class AttributePanelViewModel : ObservableObject, IAttributePanelViewModel, ITitle3DTitleChanged
    {
        private readonly IDocument _document;
        private readonly IPreviewPlayerViewModel _player;
        private readonly Dictionary<TitleAttributeType, ITitle3DTitleKeyFrameAttribute> _attributes =
            new Dictionary<TitleAttributeType, ITitle3DTitleKeyFrameAttribute>();

        public AttributePanelViewModel(IDocument document, IPreviewPlayerViewModel player)
        {
            _document = document;
            _player = player;
            Title3DCamera = document.WorkSpace.GetCamera();
            RemovePluginCommand = new ModelCommand(RemovePlugin);
            (player as IPreviewPlayerStatusChangedEvent).PreviewPlayerStatusChangedEvent += PlayerStatusChanged;
            (player as IPreviewPlayerDragEvent).PreviewPlayerDragEvent += PlayerDrag;
            (player as ITitle3DTitleChangedEvent).Title3DTitleChangedEvent += Title3DTitleChanged;
            LoadTarget();
        }

        public Title3DRenderTarget Title3DRenderTarget { get; private set; }

        public Title3DCamera Title3DCamera { get; private set; }

        public bool IsEmptyTitle
        {
            get { return !(Title3DRenderTarget is Title3DTitle); }
        }

        public bool IsEmptyGraphics
        {
            get { return !(Title3DRenderTarget is Title3DGraphics); }
        }

        public bool IsEmptyLatheObject
        {
            get { return !(Title3DRenderTarget is Title3DLatheObject); }
        }

        public bool IsEmptyGeometric
        {
            get { return !(Title3DRenderTarget is Title3DGeometric); }
        }

        public ICommand RemovePluginCommand { get; private set; }

        public TitleTransparencyAttributeViewModel TransparencyViewModel { get; private set; }

        public TitleTextureAttributeViewModel TextureViewModel { get; private set; }

        public TitleColorAttributeViewModel ColorViewModel { get; private set; }

        public TitleLightAttributeViewModel LightViewModel { get; private set; }

        /// <summary>
        /// The selection changed: the panels follow the newly selected object.
        /// </summary>
        public void Title3DTitleChanged(object sender, Title3DTitleChangedEventArgs e)
        {
            LoadTarget();
        }

        private IEnumerable<object> ViewModels
        {
            get { return new object[] { TransparencyViewModel, TextureViewModel, ColorViewModel, LightViewModel }.Where(v => v != null); }
        }

        private void LoadTarget()
        {
            int index = _document.WorkSpace.GetSelectIndex();
            Title3DRenderTarget target = index < 0 ? null : _document.WorkSpace.GetObject<Title3DRenderTarget>((uint)index);
            double duration = _document.DocumentLength;
            Title3DRenderTarget = target;
            _attributes.Clear();
            TransparencyViewModel = null;
            TextureViewModel = null;
            ColorViewModel = null;
            LightViewModel = new TitleLightAttributeViewModel(_document);
            _attributes[TitleAttributeType.Lights] = new LightsKeyFrameAttribute(_document.WorkSpace, target, duration);
            if (target != null)
            {
                _attributes[TitleAttributeType.Transparency] = new Title3DTitleTransparencyKeyFrameAttribute(target, duration);
                _attributes[TitleAttributeType.Color] = new Title3DTitleColorKeyFrameAttribute(target, duration);
                TransparencyViewModel = new TitleTransparencyAttributeViewModel(target, _document);
                TextureViewModel = new TitleTextureAttributeViewModel(target, _document);
                ColorViewModel = new TitleColorAttributeViewModel(target, _document);
                ColorViewModel.TitleColorFaceTypeChangedEvent += TextureViewModel.TitleColorFaceTypeChanged;
                TextureViewModel.PreviewPlayerStatusChangedEvent += TexturePlayerStatusChanged;
            }
            foreach (ITitleAttributeChangedEvent viewModel in ViewModels.OfType<ITitleAttributeChangedEvent>())
            {
                viewModel.TitleAttributeChangedEvent += AttributeChanged;
            }
            PlayerStatusChanged(_player, new PreviewPlayerStatusChangedEventArgs(false, _player.Position));
            foreach (string name in new[] { "Title3DRenderTarget", "IsEmptyTitle", "IsEmptyGraphics", "IsEmptyLatheObject", "IsEmptyGeometric",
                                            "TransparencyViewModel", "TextureViewModel", "ColorViewModel", "LightViewModel" })
            {
                Notify(name);
            }
        }

        /// <summary>
        /// A panel's change goes to its attribute as a keyframe at the player's position; a change
        /// of the texture's faces makes the colour panel reload.
        /// </summary>
        private void AttributeChanged(object sender, TitleAttributeChangedEventArgs e)
        {
            if (e.AttributeType == TitleAttributeType.ColorFace)
            {
                ColorViewModel?.TitleAttributeChanged(sender, e);
            }
            else if (e.ChangedValue != null && _attributes.TryGetValue(e.AttributeType, out ITitle3DTitleKeyFrameAttribute attribute))
            {
                attribute.AddKeyframe(_player.Position, e.ChangedValue, _document.DocumentLength);
            }
        }

        private void PlayerStatusChanged(object sender, PreviewPlayerStatusChangedEventArgs e)
        {
            foreach (IPreviewPlayerStatusChanged viewModel in ViewModels.OfType<IPreviewPlayerStatusChanged>())
            {
                viewModel.PreviewPlayerStatusChanged(sender, e);
            }
        }

        /// <summary>
        /// The texture panel asks the player to stop before its file dialog opens.
        /// </summary>
        private void TexturePlayerStatusChanged(object sender, PreviewPlayerStatusChangedEventArgs e)
        {
            (_player as IPreviewPlayerStatusChanged)?.PreviewPlayerStatusChanged(sender, e);
        }

        private void PlayerDrag(object sender, PreviewPlayerDragEventArgs e)
        {
            foreach (IPreviewPlayerDrag viewModel in ViewModels.OfType<IPreviewPlayerDrag>())
            {
                viewModel.PreviewPlayerDrag(sender, e);
            }
        }

        private void RemovePlugin(object plugin)
        {
        }
    }
}
