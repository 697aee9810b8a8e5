/*
 * Declares the plugin panels' shared contract and one interface per plugin kind. Each plugin panel
 * takes player status changes and raises plugin changes. AttributePanelViewModel holds them as
 * ITitlePluginInterface and uses only the Title3DPlugin member to match and remove them.
 */
using Api;
using Title3DAdapter;

namespace Attributepanel.ViewModels.PluginViewModels
{
    /// <summary>
    /// What every plugin view model has: its plugin, the keyframe it edits, player status changes
    /// in and plugin changes out.
    /// </summary>
    public interface ITitlePluginInterface : IPreviewPlayerStatusChanged, ITitlePluginChangedEvent
    {
        /// <summary>
        /// AttributePanelViewModel compares this against a newly added plugin and removes this
        /// plugin from the target when the panel is removed.
        /// </summary>
        Title3DPlugin Title3DPlugin { get; set; }
        double Keyframe { get; set; }
    }

    /// <summary>
    /// The SelectIndex members are positions in the panel's choice lists; the Value members are the
    /// plain numbers edited.
    /// </summary>
    public interface ITitleDistortPluginViewModel : ITitlePluginInterface
    {
        int DistortActionSequenceSelectIndex { get; set; }
        int DistortionDepthValue { get; set; }
        int DistortPlaneSelectIndex { get; set; }
        int DistortXFirstValue { get; set; }
        int DistortXSecondValue { get; set; }
        int DistortZFirstValue { get; set; }
        int DistortZSecondValue { get; set; }
    }

    public interface ITitleExplosionPluginViewModel : ITitlePluginInterface
    {
        int ExplosionMovementTypeSelectIndex { get; set; }
        int ExplosionCollapseTypeSelectIndex { get; set; }
        int ExplosionActionSequenceSelectIndex { get; set; }
        int ExplosionLeveValue { get; set; }
        int ExplosionRotateValue { get; set; }
        int ExplosionVariationValue { get; set; }
    }

    public interface ITitleTwistPluginViewModel : ITitlePluginInterface
    {
        int TwistTypeSelectIndex { get; set; }
        int TwistAxisSelectIndex { get; set; }
        int TwistSkewAngleValue { get; set; }
        int TwistLeveValue { get; set; }
        bool IsLevelVisible { get; set; }
    }

    /// <summary>
    /// The motion path panel adds no members beyond the shared contract.
    /// </summary>
    public interface ITitleMotionPathPluginViewModel : ITitlePluginInterface
    {
    }
}
