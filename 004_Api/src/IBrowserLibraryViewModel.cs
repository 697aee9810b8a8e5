using System.Collections.Generic;
using Title3DAdapter;
using System.Windows.Input;

namespace Api
{
    /// <summary>
    /// Browser library view model. It provides bind property for library view management.
    /// </summary>
    public interface IBrowserLibraryViewModel
    {
        /// <summary>
        /// Gets IDocument object. 
        /// </summary>
        IDocument Document { get; }

        /// <summary>
        /// Gets Title3DTitle list.
        /// </summary>
        IList<Title3DTitle> Title3DTitle { get; }

        /// <summary>
        /// Gets AddPluginCommand command.
        /// </summary>
        ICommand AddPluginCommand { get; }

        /// <summary>
        /// Gets SaveTitleCommand command.
        /// </summary>
        ICommand SaveTitleCommand { get; }

        /// <summary>
        /// Gets DoubleClickCommand command.
        /// </summary>
        ICommand DoubleClickCommand { get; }
    }
}
