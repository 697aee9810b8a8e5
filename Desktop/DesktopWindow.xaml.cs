/*
 * Builds the main window's single Document over a workspace that holds one title, and shares it
 * with the preview player view model, the attribute panel view model and the graph editor model.
 * It also wires the play/pause routed command and tells the attribute panel when the graph editor
 * changes a title. The graphics and lathe buttons open a modal graph editor, passing the selected
 * object when it has the matching type. Ctrl+Z and Ctrl+Y go to the document's undo and redo.
 */
using System.Windows;
using System.Windows.Input;
using Attributepanel.ViewModels;
using GraphEditor;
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
            // SelectedObject reads this selection back when an editor button is clicked.
            workSpace.SetSelectIndex(0);
            Document = new Document(workSpace);
            var previewPlayerViewModel = new PreviewPlayerViewModel(Document);
            previewPlayer.DataContext = previewPlayerViewModel;
            // Binding on the window lets the routed play/pause command reach the preview view
            // model's handlers from any element in the window.
            CommandBindings.Add(new CommandBinding(previewPlayerViewModel.PlayPauseRoutedCommand,
                                                   previewPlayerViewModel.PlayPauseExecuteRoutedEventHandler,
                                                   previewPlayerViewModel.PlayPauseCanExecuteRoutedEventHandler));
            var attributePanelViewModel = new AttributePanelViewModel(Document, previewPlayerViewModel);
            DataContext = attributePanelViewModel;
            GraphEditorModel = new GraphEditorModel(Document);
            // The same GraphEditorModel goes to every editor window that ShowGraphEditor opens, so
            // this one subscription covers all of them.
            GraphEditorModel.Title3DTitleChangedEvent += attributePanelViewModel.Title3DTitleChanged;
        }

        public GraphEditorModel GraphEditorModel { get; private set; }

        private void GraphicEditor_Click(object sender, RoutedEventArgs e)
        {
            Title3DGraphics graphics = SelectedObject as Title3DGraphics;
            // When there is no selection or the selection has another type, a blank editor opens.
            // The first argument is true here and false in LatheEditor_Click.
            ShowGraphEditor(graphics == null ? new GraphEditorWindow(true) : new GraphEditorWindow(true, graphics));
        }

        private void LatheEditor_Click(object sender, RoutedEventArgs e)
        {
            Title3DLatheObject latheObject = SelectedObject as Title3DLatheObject;
            ShowGraphEditor(latheObject == null ? new GraphEditorWindow(false) : new GraphEditorWindow(false, latheObject));
        }

        private Title3DRenderTarget SelectedObject
        {
            get
            {
                int index = Document.WorkSpace.GetSelectIndex();
                // A negative index means nothing is selected.
                return index < 0 ? null : Document.WorkSpace.GetObject<Title3DRenderTarget>((uint)index);
            }
        }

        /// <summary>
        /// Opens the graph editor modally; its Save writes the drawn paths into the workspace.
        /// </summary>
        private void ShowGraphEditor(GraphEditorWindow window)
        {
            window.Owner = this;
            window.Model = GraphEditorModel;
            // ShowDialog blocks until the editor closes.
            window.ShowDialog();
        }

        public Document Document { get; private set; }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The modifiers must be exactly Control, so Ctrl+Shift+Z does not match. The key is
            // marked handled only when an undo or redo took place, so otherwise it passes on to
            // the focused control.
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
