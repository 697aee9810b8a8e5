/*
 * Declares what the texture panel binds to: its document, target and keyframe, the switches for
 * texture source, emboss, fit, aspect and video looping, the wrap and normal indexes, the mapping
 * values, and the commands for choosing and loading texture files.
 */
using System.Windows.Input;
using Api;
using Title3DAdapter;

namespace Attributepanel.ViewModels
{
    /// <summary>
    /// Interface of TitleTextureAttributeViewModel class
    /// </summary>
    public interface ITitleTextureAttributeViewModel
    {
        #region Properties
        IDocument Document { get; }
        Title3DRenderTarget Title3DRenderTarget { get; set; }
        double Keyframe { get; set; }
        int EmbossHeightValue { get; set; }
        int EmbossWidthValue { get; set; }
        bool IsEmbossTexture { get; set; }
        bool IsFilterTexture { get; set; }
        bool IsFitHeight { get; set; }
        bool IsFitWidth { get; set; }
        bool IsKeepAspectRatio { get; set; }
        bool IsShowTextureColorOnly { get; set; }
        bool IsLoopVideoMode { get; set; }
        bool IsUseImage { get; set; }
        bool IsUseTexture { get; set; }
        bool IsUseVideo { get; set; }
        int NormalSelectedIndex { get; set; }
        int WrapSelectedIndex { get; set; }
        /// <summary>
        /// Selects which mapping value the X, Y and Z values edit: position, rotation or size.
        /// </summary>
        TextureMappingType TextureMappingType { get; set; }
        int XValue { get; set; }
        int YValue { get; set; }
        int ZValue { get; set; }
        #endregion
        #region Commands
        /// <summary>
        /// Commands are get-only, so views bind to them but cannot replace them.
        /// </summary>
        ICommand PasterTextureCommand { get; }
        ICommand SelectImageCommand { get; }
        ICommand SelectVideoCommand { get; }
        ICommand SetVideoDurationCommand { get; }
        ICommand GetFileInfoCommand { get; }
        ICommand LoadTextureFileCommand { get; }
        ICommand ShowTextureColorOnlyCommand { get; }
        ICommand TextureMappingTypeCommand { get; }
        #endregion
    }
}
