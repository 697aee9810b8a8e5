using Api;
using Title3DAdapter;

namespace Attributepanel.ViewModels
{
    /// <summary>
    /// Interface of TitleTransparencyAttributeViewModel class
    /// </summary>
    public interface ITitleTransparencyAttributeViewModel
    {
        IDocument Document { get; }
        Title3DRenderTarget Title3DRenderTarget { get; set; }
        double Keyframe { get; set; }
        /// <summary>
        /// Transparency in percent, 0 to 100.
        /// </summary>
        int TransparencyValue { get; set; }
    }
}
