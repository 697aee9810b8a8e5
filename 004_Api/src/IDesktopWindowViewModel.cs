using System.Windows.Input;
namespace Api
{
    /// <summary>
    /// Desktop window view model.
    /// It contain a IDocument object and other view model object.
    /// </summary>
    public interface IDesktopWindowViewModel
    {
        /// <summary>
        /// Commands to maximise the window and delete the current 3D title.
        /// </summary>
        ICommand MaximumWindowCommand { get; }
        ICommand Delete3DTitleCommand { get; }

        /// <summary>
        /// Gets or sets IDocument object
        /// </summary>
        IDocument Document { get; set; }

        /// <summary>
        /// Child view models exposed for the window's regions; these are get-only, while Document
        /// can be replaced.
        /// </summary>
        IBrowserLibraryViewModel BrowserLibraryViewModel { get; }

        IAttributePanelViewModel AttributePanelViewModel { get; }

        IPreviewPlayerViewModel PreviewPlayerViewModel { get; }

        ITimelineViewModel TimelineViewModel { get; }
    }
}
