/*
 * Contract for the graphics attribute view model: a settable Title3DGraphics and a re-edit
 * command.
 */
using Title3DAdapter;
using System.Windows.Input;

namespace Attributepanel.ViewModels
{
    /// <summary>
    /// Interface of GraphicsAttributeViewModel class
    /// </summary>
    public interface IGraphicsAttributeViewModel
    {
        #region Commands

        ICommand ReeditCommand { get; }

        #endregion

        #region Properties

        Title3DGraphics Title3DGraphics { get; set; }

        #endregion
    }
}
