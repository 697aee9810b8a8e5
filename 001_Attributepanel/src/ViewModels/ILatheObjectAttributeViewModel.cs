/*
 * Contract for the lathe object view model: the Title3DLatheObject, a re-edit command, and integer
 * sides and angle.
 */
using System.Windows.Input;
using Title3DAdapter;

namespace Attributepanel.ViewModels
{
    /// <summary>
    /// Interface of LatheObjectAttributeViewModel class
    /// </summary>
    public interface ILatheObjectAttributeViewModel
    {
        #region Commands

        ICommand ReeditCommand { get; }

        #endregion

        #region Properties

        Title3DLatheObject Title3DLatheObject { get; set; }

        int Sides { get; set; }
        int Angle { get; set; }
        /// <summary>
        /// AxisX and AxisY are separate flags, so the interface does not stop both being true.
        /// </summary>
        bool AxisX { get; set; }
        bool AxisY { get; set; }

        #endregion
    }
}
