/*
 * Colour picker dialog that closes itself on a request from its view model. A new data context
 * that implements IDialogResultRequest gets a close handler. That handler detaches itself and sets
 * DialogResult from the request. A left press on a stack panel drags the window.
 */
using System.Windows;
using System.Windows.Input;
using Attributepanel.WindowServices;

namespace SkinPackage.Controls.ColorPicker.Contorl
{
    /// <summary>
    /// Interaction logic for ColorPickerWindow.xaml
    /// </summary>
    public partial class ColorPickerWindow : Window
    {
        #region Construtor
        public ColorPickerWindow()
        {
            InitializeComponent();

            DataContextChanged += ColorPickerWindowDataContextChanged;
        }
        #endregion

        #region Metodi privati
        private void ColorPickerWindowDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            IDialogResultRequest dialogResultRequest = e.NewValue as IDialogResultRequest;

            if (dialogResultRequest != null)
            {
                dialogResultRequest.RequestCloseWindow +=
                    RequestCloseWindowEvent;
            }
        }

        /// <summary>
        /// The handler detaches from the sender before closing, so a later request from the same
        /// view model no longer reaches this window.
        /// </summary>
        private void RequestCloseWindowEvent(object sender, RequestCloseWindowEventArgs e)
        {
            var asd = sender as IDialogResultRequest;
            if( asd != null )
                asd.RequestCloseWindow -= RequestCloseWindowEvent;

            // Setting DialogResult on a window shown with ShowDialog closes it and returns the
            // value to the caller of ShowDialog.
            DialogResult = e.DialogResult;
        }
        #endregion

        //Used for MOVING the window
        private void StackPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left mouse button held down, which this event guarantees.
            this.DragMove();
        }
    }
}
