using Title3DAdapter;

namespace Attributepanel.ViewModels
{
    /// <summary>
    /// Interface of TitleCameraAttributeViewModel class
    /// </summary>
    public interface ITitleCameraAttributeViewModel
    {
        #region Property

        /// <summary>
        /// Sole member; the camera adapter object is read and replaced whole.
        /// </summary>
        Title3DCamera Title3DCamera { get; set; }

        #endregion
    }
}
