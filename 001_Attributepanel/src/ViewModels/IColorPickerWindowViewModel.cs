/*
 * Contract for the colour picker dialog's view model: the colour as separate byte channels and as
 * a nullable Color, plus apply and cancel commands.
 */
using System.Windows.Input;
using System.Windows.Media;

namespace Attributepanel.ViewModels
{
    /// <summary>
    /// Interface of ColorPickerWindowViewModel class
    /// </summary>
    public interface IColorPickerWindowViewModel
    {
        #region Proprietà

        byte R { get; set; }
        byte G { get; set; }
        byte B { get; set; }
        Color? SelectedColor { get; set; }

        #endregion

        #region Comandi

        ICommand ApplyCommand { get; }
        ICommand CancelCommand { get; }

        #endregion
    }
}
