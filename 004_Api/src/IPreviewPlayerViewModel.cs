using System.ComponentModel;
using Title3DAdapter;
namespace Api
{
    /// <summary>
    /// Preview player model.
    /// </summary>
    public interface IPreviewPlayerModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the position value changed event handler.
        /// </summary>
        event DealDragEventHander DealDragEvent;

        /// <summary>
        /// Gets or sets the position value.
        /// </summary>
        double Position { get; set; }
    }
    /// <summary>
    /// Drag offsets dx and dy from the preview, with the mouse button that made the drag.
    /// </summary>
    public delegate void DealDragEventHander(double dx, double dy,DragMouseType mouse);
}
