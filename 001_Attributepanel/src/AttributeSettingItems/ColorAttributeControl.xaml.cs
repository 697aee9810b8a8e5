/*
 * Hosts the colour attribute editor and opens the colour dialog when the view model asks for it.
 * On each data context change the handler moves from the old context to the new one. A slider drag
 * start calls PrepareDoAction on the context's document.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Attributepanel.ViewModels;
using Attributepanel.WindowServices;

namespace Attributepanel.AttributeSettingItems
{
    public partial class ColorAttributeControl : UserControl
    {
        #region Construtor
        public ColorAttributeControl()
        {
            InitializeComponent();

            // Hooked in the constructor, so the first context given to the control is subscribed
            // as well as later ones.
            DataContextChanged += ColorAttributeControlDataContextChanged;
        }
        #endregion

        /// <summary>
        /// Any new context that implements the colour service gets this handler, and the old one
        /// loses it; a context that does not is ignored.
        /// </summary>
        private void ColorAttributeControlDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue is IColorPickerWindowService)
            {
                (e.OldValue as IColorPickerWindowService).ColorPickerWindowServiceEvent -=
                    ColorAttributeControlColorPickerWindowServiceEvent;
            }

            if (e.NewValue is IColorPickerWindowService)
            {
                (e.NewValue as IColorPickerWindowService).ColorPickerWindowServiceEvent +=
                    ColorAttributeControlColorPickerWindowServiceEvent;
            }
        }

        private void ColorAttributeControlColorPickerWindowServiceEvent(object sender,
                                                                        WindowServiceEventArgs e)
        {
            // Only a sender that implements the service interface gets a dialog; for any other
            // sender e.Result stays as it was. ShowWindow's return value goes into e.Result, where
            // the code that raised the event can read it.
            if (sender is IColorPickerWindowService)
            {
                var colorPickerWindowService = new ColorPickerWindowService();
                e.Result = colorPickerWindowService.ShowWindow(e);
            }
        }

        /// <summary>
        /// Fires once when the thumb starts moving, before any drag step changes the value; with
        /// any other context type nothing happens.
        /// </summary>
        private void Slider_DragStarted(object sender, DragStartedEventArgs e)
        {
            var viewModel = DataContext as TitleColorAttributeViewModel;
            if (viewModel != null)
            {
                viewModel.Document.PrepareDoAction();
            }
        }
    }
}
