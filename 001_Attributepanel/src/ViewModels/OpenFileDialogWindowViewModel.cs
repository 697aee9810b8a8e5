namespace Attributepanel.ViewModels
{
    /// <summary>
    /// The file dialog's filter and the file the user chose.
    /// </summary>
    public class OpenFileDialogWindowViewModel
    {
        public OpenFileDialogWindowViewModel(string filter)
        {
            Filter = filter;
        }

        public string Filter { get; private set; }

        public string SelectedFileName { get; set; }
    }
}
