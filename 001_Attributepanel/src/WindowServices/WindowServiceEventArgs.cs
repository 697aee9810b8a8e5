using System;

namespace Attributepanel.WindowServices
{
    /// <summary>
    /// A view model's request for a dialog: the dialog's view model, its owner, and whether the
    /// user accepted it.
    /// </summary>
    public class WindowServiceEventArgs : EventArgs
    {
        public WindowServiceEventArgs(object viewModel, object owner)
        {
            ViewModel = viewModel;
            Owner = owner;
        }

        public object ViewModel { get; private set; }

        public object Owner { get; private set; }

        public bool Result { get; set; }
    }

    /// <summary>
    /// A dialog's view model that asks its window to close with a result.
    /// </summary>
    public interface IDialogResultRequest
    {
        event EventHandler<RequestCloseWindowEventArgs> RequestCloseWindow;
    }

    public class RequestCloseWindowEventArgs : EventArgs
    {
        public RequestCloseWindowEventArgs(bool? dialogResult)
        {
            DialogResult = dialogResult;
        }

        public bool? DialogResult { get; private set; }
    }

    public interface IColorPickerWindowService
    {
        event EventHandler<WindowServiceEventArgs> ColorPickerWindowServiceEvent;
    }

    public interface ISelectTargetTitleWindowService
    {
        event EventHandler<WindowServiceEventArgs> SelectTargetTitleWindowServiceEvent;
    }

    public interface IOpenFileDialogWindowService
    {
        event EventHandler<WindowServiceEventArgs> OpenFileDialogWindowServiceEvent;
    }
}
