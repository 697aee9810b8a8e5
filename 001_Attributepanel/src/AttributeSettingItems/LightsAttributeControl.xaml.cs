/*
 * Hosts the light attribute editor and serves two kinds of dialog requests from its view model:
 * colour picking and choosing a target title. On each data context change, each service interface
 * is checked on its own, so the handlers move from the old context to the new one. Each handler
 * opens a new service window and writes the result into the event args. A slider drag start calls
 * PrepareDoAction on the document of a TitleLightAttributeViewModel context.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Attributepanel.ViewModels;
using Attributepanel.WindowServices;

namespace Attributepanel.AttributeSettingItems
{
    public partial class LightsAttributeControl : UserControl
    {
        #region Construtor
        public LightsAttributeControl()
        {
            InitializeComponent();

            // Subscribed in the constructor so that the first context assignment also attaches the
            // dialog handlers.
            DataContextChanged += LightsAttributeControlDataContextChanged;
        }
        #endregion

        /// <summary>
        /// A context may implement both services, so each is checked on its own and both dialogs
        /// can get handlers. The old context loses its handlers.
        /// </summary>
        private void LightsAttributeControlDataContextChanged(object sender,
                                                              DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue is IColorPickerWindowService)
            {
                (e.OldValue as IColorPickerWindowService).ColorPickerWindowServiceEvent -=
                    ColorAttributeControlColorPickerWindowServiceEvent;
            }

            if (e.OldValue is ISelectTargetTitleWindowService)
            {
                (e.OldValue as ISelectTargetTitleWindowService).SelectTargetTitleWindowServiceEvent -=
                    LightsAttributeControlSelectTargetTitleWindowServiceEvent;
            }

            if (e.NewValue is IColorPickerWindowService)
            {
                (e.NewValue as IColorPickerWindowService).ColorPickerWindowServiceEvent +=
                    ColorAttributeControlColorPickerWindowServiceEvent;
            }

            if (e.NewValue is ISelectTargetTitleWindowService)
            {
                (e.NewValue as ISelectTargetTitleWindowService).SelectTargetTitleWindowServiceEvent +=
                    LightsAttributeControlSelectTargetTitleWindowServiceEvent;
            }
        }

        /// <summary>
        /// Opens a SelectTargetTitleWindowService only for a sender that implements the matching
        /// interface. ShowWindow's return value is stored in e.Result for the raising code to read;
        /// other senders leave e.Result untouched.
        /// </summary>
        private void LightsAttributeControlSelectTargetTitleWindowServiceEvent(object sender,
                                                                               WindowServiceEventArgs e)
        {
            if (sender is ISelectTargetTitleWindowService)
            {
                var Service = new SelectTargetTitleWindowService();
                e.Result = Service.ShowWindow(e);
            }
        }

        /// <summary>
        /// Same colour dialog path as the colour attribute control: a fresh service per request,
        /// result passed back through e.Result.
        /// </summary>
        private void ColorAttributeControlColorPickerWindowServiceEvent(object sender,
                                                                        WindowServiceEventArgs e)
        {
            if (sender is IColorPickerWindowService)
            {
                var Service = new ColorPickerWindowService();
                e.Result = Service.ShowWindow(e);
            }

        }

        /// <summary>
        /// Drag start fires once per drag, before the value moves; it does nothing unless the
        /// context is a TitleLightAttributeViewModel.
        /// </summary>
        private void Slider_DragStarted(object sender, DragStartedEventArgs e)
        {
            var viewModel = DataContext as TitleLightAttributeViewModel;
            if (viewModel != null)
            {
                viewModel.Document.PrepareDoAction();
            }
        }
    }
}
