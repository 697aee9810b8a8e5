/*
 * Keeps the attribute panels in step with the workspace's selected object. LoadTarget reads the
 * selected index and clears the keyframe attributes and panel view models, then rebuilds them for
 * that object. It then subscribes AttributeChanged to the new panels, pushes the player's current
 * position to them and raises change notifications. LoadTarget runs at construction, on each
 * document change and on each title change from the player. Panel edits come back through
 * AttributeChanged and are written as keyframes at the player's position. Player status and drag
 * events go out to every live panel, and the plugin commands add or remove plugins on the current
 * target.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Api;
using Api.AttributesData;
using Api.AttributesData.PluginAttributeData;
using Attributepanel.ViewModels.PluginViewModels;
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
        /// <summary>
        /// One keyframe attribute per attribute type, rebuilt in LoadTarget. AttributeChanged
        /// writes only types present here, so a type with no entry for the current target is
        /// dropped, such as Bevel on a non-title or Color when nothing is selected.
        /// </summary>
        private readonly Dictionary<TitleAttributeType, ITitle3DTitleKeyFrameAttribute> _attributes =
            new Dictionary<TitleAttributeType, ITitle3DTitleKeyFrameAttribute>();

        public AttributePanelViewModel(IDocument document, IPreviewPlayerViewModel player)
        {
            _document = document;
            _player = player;
            // The camera is read once here and kept across reloads, so the camera panel and the
            // Camera attribute built in each LoadTarget share the same camera.
            Title3DCamera = document.WorkSpace.GetCamera();
            LightViewModel = new TitleLightAttributeViewModel(document);
            // The light and camera panels live as long as this object, so they are subscribed once
            // here. LoadTarget leaves them out of its own subscriptions so each of their changes
            // is written once, not twice.
            LightViewModel.TitleAttributeChangedEvent += AttributeChanged;
            CameraViewModel = new TitleCameraAttributeViewModel(Title3DCamera);
            CameraViewModel.TitleAttributeChangedEvent += AttributeChanged;
            RemovePluginCommand = new ModelCommand(RemovePlugin);
            // The add command is enabled only while an object is selected, since AddPlugin builds
            // its data on Title3DRenderTarget. The command parameter is unboxed as a
            // TitlePluginType.
            AddPluginCommand = new ModelCommand(o => AddPlugin((TitlePluginType)o), o => Title3DRenderTarget != null);
            (player as IPreviewPlayerStatusChangedEvent).PreviewPlayerStatusChangedEvent += PlayerStatusChanged;
            (player as IPreviewPlayerDragEvent).PreviewPlayerDragEvent += PlayerDrag;
            (player as ITitle3DTitleChangedEvent).Title3DTitleChangedEvent += Title3DTitleChanged;
            document.DocumentChangedEvent += LoadTarget;
            // The first load fills the panels before any document or title event arrives.
            LoadTarget();
        }

        public Title3DRenderTarget Title3DRenderTarget { get; private set; }

        public Title3DCamera Title3DCamera { get; private set; }

        /// <summary>
        /// Each IsEmpty flag is true when nothing is selected or the selection is of another kind;
        /// LoadTarget raises their notifications after each reload.
        /// </summary>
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

        public TitleCameraAttributeViewModel CameraViewModel { get; private set; }

        public TitleBevelAttributeViewModel BevelViewModel { get; private set; }

        public Title3DTitleTextModel TitleTextModel { get; private set; }

        /// <summary>
        /// The view models of the selected object's plugins.
        /// </summary>
        public ObservableCollection<ITitlePluginInterface> PluginViewModels { get; } = new ObservableCollection<ITitlePluginInterface>();

        /// <summary>
        /// Attaches a new plugin of the given type to the selected object at the player's position.
        /// </summary>
        public ICommand AddPluginCommand { get; private set; }

        /// <summary>
        /// The selection changed: the panels follow the newly selected object.
        /// </summary>
        public void Title3DTitleChanged(object sender, Title3DTitleChangedEventArgs e)
        {
            LoadTarget();
        }

        private IEnumerable<object> ViewModels
        {
            get
            {
                // The fixed panels come first, then the plugin panels. Null entries, meaning
                // panels not built for the current target, are dropped, so the event fan-out can
                // call every entry.
                return new object[] { TransparencyViewModel, TextureViewModel, ColorViewModel, LightViewModel, CameraViewModel, BevelViewModel }
                    .Concat(PluginViewModels).Where(v => v != null);
            }
        }

        /// <summary>
        /// Builds the panels of the selected object and reloads every panel from the workspace, as
        /// after an undo or redo.
        /// </summary>
        private void LoadTarget()
        {
            int index = _document.WorkSpace.GetSelectIndex();
            // A negative index means no selection and gives a null target; the cast to uint
            // happens only for indexes of zero or more.
            Title3DRenderTarget target = index < 0 ? null : _document.WorkSpace.GetObject<Title3DRenderTarget>((uint)index);
            double duration = _document.DocumentLength;
            Title3DRenderTarget = target;
            // Everything tied to the previous target is cleared first, so a title's panels do not
            // linger when a graphic or nothing is selected. The light and camera panels are kept.
            _attributes.Clear();
            TransparencyViewModel = null;
            TextureViewModel = null;
            ColorViewModel = null;
            BevelViewModel = null;
            TitleTextModel = null;
            PluginViewModels.Clear();
            // The Lights and Camera attributes are built even with a null target, so light and
            // camera edits are still recorded when nothing is selected.
            _attributes[TitleAttributeType.Lights] = new LightsKeyFrameAttribute(_document.WorkSpace, target, duration);
            _attributes[TitleAttributeType.Camera] = new CameraAttributeKeyFrameAttribute(Title3DCamera, target, duration);
            // Only a title gets the bevel panel and the text model. The Bevel attribute takes the
            // panel's custom bevel plugin, which is null unless the title already holds one.
            if (target is Title3DTitle)
            {
                BevelViewModel = new TitleBevelAttributeViewModel((Title3DTitle)target);
                _attributes[TitleAttributeType.Bevel] = new Title3DTitleBevelKeyFrameAttribute(target, duration, BevelViewModel.Title3DPlugin);
                TitleTextModel = new Title3DTitleTextModel((Title3DTitle)target);
            }
            if (target != null)
            {
                _attributes[TitleAttributeType.Transparency] = new Title3DTitleTransparencyKeyFrameAttribute(target, duration);
                _attributes[TitleAttributeType.Color] = new Title3DTitleColorKeyFrameAttribute(target, duration);
                TransparencyViewModel = new TitleTransparencyAttributeViewModel(target, _document);
                TextureViewModel = new TitleTextureAttributeViewModel(target, _document);
                ColorViewModel = new TitleColorAttributeViewModel(target, _document);
                // Face choices in the colour panel go on to the texture panel, and the texture
                // panel's status requests are routed back to the player.
                ColorViewModel.TitleColorFaceTypeChangedEvent += TextureViewModel.TitleColorFaceTypeChanged;
                TextureViewModel.PreviewPlayerStatusChangedEvent += TexturePlayerStatusChanged;
                for (int i = 0; i < target.GetPluginCount(); i++)
                {
                    Title3DPlugin plugin = target.GetPlugin(i);
                    // Plugins whose names do not parse as a TitlePluginType are skipped; the rest
                    // get a panel keyed to the player's current position.
                    if (Enum.TryParse(plugin.GetName(), out TitlePluginType type))
                    {
                        AddPluginViewModel(type, new PluginData { title3DPlugin = plugin, keyframe = _player.Position });
                    }
                }
            }
            // Subscribes each newly built panel that raises attribute changes. The old panels went
            // with the clear above, and the light and camera panels were subscribed in the
            // constructor.
            foreach (ITitleAttributeChangedEvent viewModel in ViewModels.OfType<ITitleAttributeChangedEvent>().Where(v => v != LightViewModel && v != CameraViewModel))
            {
                viewModel.TitleAttributeChangedEvent += AttributeChanged;
            }
            // A stopped status at the player's position makes each panel read its values at that
            // time.
            PlayerStatusChanged(_player, new PreviewPlayerStatusChangedEventArgs(false, _player.Position));
            // These properties have private setters that raise nothing, so the reload announces
            // them by name for the bindings.
            foreach (string name in new[] { "Title3DRenderTarget", "IsEmptyTitle", "IsEmptyGraphics", "IsEmptyLatheObject", "IsEmptyGeometric",
                                            "TransparencyViewModel", "TextureViewModel", "ColorViewModel", "BevelViewModel", "TitleTextModel" })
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
            // A ColorFace change is not written as a keyframe. It only makes the colour panel
            // reload, and the colour panel ignores it when the colour panel itself sent it.
            if (e.AttributeType == TitleAttributeType.ColorFace)
            {
                ColorViewModel?.TitleAttributeChanged(sender, e);
            }
            else if (e.ChangedValue != null && _attributes.TryGetValue(e.AttributeType, out ITitle3DTitleKeyFrameAttribute attribute))
            {
                // Null values are ignored, and so are types with no attribute for the current
                // target. The rest become a keyframe at the player's position over the current
                // document length.
                attribute.AddKeyframe(_player.Position, e.ChangedValue, _document.DocumentLength);
            }
        }

        private void PlayerStatusChanged(object sender, PreviewPlayerStatusChangedEventArgs e)
        {
            // Passes the player's status to each panel that takes it, plugin panels included, in
            // the order ViewModels yields them.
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
            // Drag events reach only the panels that implement IPreviewPlayerDrag.
            foreach (IPreviewPlayerDrag viewModel in ViewModels.OfType<IPreviewPlayerDrag>())
            {
                viewModel.PreviewPlayerDrag(sender, e);
            }
        }

        private void AddPlugin(TitlePluginType type)
        {
            // PrepareDoAction is called before the target changes, as in RemovePlugin and in the
            // colour panel's colour pick.
            _document.PrepareDoAction();
            double duration = _document.DocumentLength;
            PluginBaseAttributeData attribute;
            switch (type)
            {
                case TitlePluginType.Distort:
                    attribute = new DistortPluginAttributeData(Title3DRenderTarget, duration);
                    break;
                case TitlePluginType.Explosion:
                    attribute = new ExplosionPluginAttributeData(Title3DRenderTarget, duration);
                    break;
                case TitlePluginType.Twist:
                    attribute = new TwistPluginAttributeData(Title3DRenderTarget, duration);
                    break;
                // Any type other than Distort, Explosion and Twist gets motion path data.
                default:
                    attribute = new MotionPathPluginAttributeData(Title3DRenderTarget, duration);
                    break;
            }
            // A new plugin named after the type is created here and handed to AddKeyframe at the
            // player's position.
            var data = new PluginData { title3DPlugin = new Title3DPlugin(type.ToString()) };
            attribute.AddKeyframe(_player.Position, data, duration);
            // A panel is added only if no existing panel holds this new plugin.
            if (!PluginViewModels.Any(v => v.Title3DPlugin == data.title3DPlugin))
            {
                AddPluginViewModel(type, data);
            }
        }

        /// <summary>
        /// Shows the panel of a plugin that the target holds.
        /// </summary>
        private void AddPluginViewModel(TitlePluginType type, PluginData data)
        {
            // Types not listed here add no panel.
            switch (type)
            {
                case TitlePluginType.Distort:
                    PluginViewModels.Add(new TitleDistortPluginViewModel(data));
                    break;
                case TitlePluginType.Explosion:
                    PluginViewModels.Add(new TitleExplosionPluginViewModel(data));
                    break;
                case TitlePluginType.Twist:
                    PluginViewModels.Add(new TitleTwistPluginViewModel(data));
                    break;
                case TitlePluginType.MotionPath:
                    PluginViewModels.Add(new TitleMotionPathPluginViewModel(data));
                    break;
            }
        }

        /// <summary>
        /// Removes the plugin of the given plugin view model from the target and its panel.
        /// </summary>
        private void RemovePlugin(object plugin)
        {
            // The parameter must be a plugin panel. Its plugin is removed from the target before
            // the panel leaves the list.
            var viewModel = (ITitlePluginInterface)plugin;
            _document.PrepareDoAction();
            Title3DRenderTarget.RemovePlugin(viewModel.Title3DPlugin);
            PluginViewModels.Remove(viewModel);
        }
    }
}
