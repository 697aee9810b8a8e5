using System.Windows;
using System.Windows.Input;
using Attributepanel.ViewModels;
using PreviewPlayer.ViewModel;
using Title3DAdapter;

namespace Desktop
{
    /// <summary>
    /// The main window: creates the workspace with one selected title and the document over it,
    /// and hosts the parts.
    /// </summary>
    public partial class DesktopWindow : Window
    {
        public DesktopWindow()
        {
            InitializeComponent();
            var workSpace = new Title3DWorkspace();
            workSpace.CreateObject<Title3DTitle>().SetText("3D Title");
            workSpace.SetSelectIndex(0);
            Document = new Document(workSpace);
            var previewPlayerViewModel = new PreviewPlayerViewModel(Document);
            previewPlayer.DataContext = previewPlayerViewModel;
            CommandBindings.Add(new CommandBinding(previewPlayerViewModel.PlayPauseRoutedCommand,
                                                   previewPlayerViewModel.PlayPauseExecuteRoutedEventHandler,
                                                   previewPlayerViewModel.PlayPauseCanExecuteRoutedEventHandler));
            DataContext = new AttributePanelViewModel(Document, previewPlayerViewModel);
        }

        public Document Document { get; private set; }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.Z)
            {
                e.Handled = Document.UndoOne();
            }
            else if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.Y)
            {
                e.Handled = Document.RedoOne();
            }
        }
    }
}
