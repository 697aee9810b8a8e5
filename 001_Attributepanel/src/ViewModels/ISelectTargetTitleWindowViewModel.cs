/*
 * Contract for the dialog that picks a target title. It exposes a workspace, the title names as an
 * observable collection, a get-only selected index, and apply and cancel commands.
 */
using Title3DAdapter;
using System.Windows.Input;
using System.Collections.ObjectModel;

namespace Attributepanel.ViewModels
{
    /// <summary>
    /// Interfaccia della classe SelectTargetTitleWindowViewModel
    /// </summary>
    public interface ISelectTargetTitleWindowViewModel
    {
        #region Proprietà

        Title3DWorkspace Workspace { get; }

        ObservableCollection<string> TitleList { get; }

        int TitleSelectedIndex { get; }

        #endregion

        #region Comandi

        ICommand ApplyCommand { get; }
        ICommand CancelCommand { get; }

        #endregion
    }
}
