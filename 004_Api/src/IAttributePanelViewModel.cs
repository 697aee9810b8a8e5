using System.Windows.Input;
using Title3DAdapter;
namespace Api
{
    /// <summary>
    /// Attribute panel view model. It provides bind property for attribute panel view management.
    /// </summary>
    public interface IAttributePanelViewModel
    {
        /// <summary>
        /// Render target the attribute panel is currently editing.
        /// </summary>
        Title3DRenderTarget Title3DRenderTarget { get; }

        Title3DCamera Title3DCamera { get; }

        /// <summary>
        /// These flags report whether the matching object kind is empty, for the panel bindings.
        /// </summary>
        bool IsEmptyTitle { get; }

        bool IsEmptyGraphics { get; }

        bool IsEmptyLatheObject { get; }

        bool IsEmptyGeometric { get; }

        ICommand RemovePluginCommand { get; }
    }
}
