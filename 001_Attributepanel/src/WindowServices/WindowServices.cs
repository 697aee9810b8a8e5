using System;
using System.Windows;
using System.Windows.Interop;
using Attributepanel.AttributeSettingItems;
using Attributepanel.Misc;
using Attributepanel.ViewModels;
using SkinPackage.Controls.ColorPicker.Contorl;

namespace Attributepanel.WindowServices
{
    /// <summary>
    /// Shows a dialog modally over the window of the request's owner, with the request's view
    /// model as its DataContext; true when the user accepted it.
    /// </summary>
    public abstract class DialogWindowService
    {
        public bool ShowWindow(WindowServiceEventArgs e)
        {
            Window window = CreateWindow();
            window.DataContext = e.ViewModel;
            window.SetWindowStartupCenter(new WindowInteropHelper(OwnerWindow(e)).Handle);
            return window.ShowDialog() == true;
        }

        protected abstract Window CreateWindow();

        internal static Window OwnerWindow(WindowServiceEventArgs e)
        {
            return (e.Owner as DependencyObject == null ? null : Window.GetWindow((DependencyObject)e.Owner))
                ?? Application.Current.MainWindow;
        }
    }

    public class ColorPickerWindowService : DialogWindowService
    {
        protected override Window CreateWindow()
        {
            return new ColorPickerWindow();
        }
    }

    public class SelectTargetTitleWindowService : DialogWindowService
    {
        protected override Window CreateWindow()
        {
            return new SelectTargetTitleWindow();
        }
    }

    /// <summary>
    /// Asks for a file with the view model's filter and fills its SelectedFileName.
    /// </summary>
    public class OpenFileDialogWindowService
    {
        public bool ShowWindow(WindowServiceEventArgs e)
        {
            var viewModel = (OpenFileDialogWindowViewModel)e.ViewModel;
            var dialog = new Microsoft.Win32.OpenFileDialog { Filter = viewModel.Filter };
            if (dialog.ShowDialog(DialogWindowService.OwnerWindow(e)) != true)
            {
                return false;
            }
            viewModel.SelectedFileName = dialog.FileName;
            return true;
        }
    }
}
