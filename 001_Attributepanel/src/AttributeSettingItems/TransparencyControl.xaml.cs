/*
 * Transparency editor that calls PrepareDoAction on the document of a
 * TitleTransparencyAttributeViewModel context. It does so when a slider drag starts and when the
 * left button is pressed inside the panel.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Attributepanel.ViewModels;
using System.Windows.Controls.Primitives;

namespace Attributepanel.AttributeSettingItems
{
    public partial class TransparencyControl : UserControl
    {
        #region Construtor
        public TransparencyControl()
        {
            InitializeComponent();
        }
        #endregion

        private void Slider_DragStarted(object sender, DragStartedEventArgs e)
        {
            var viewModel = DataContext as TitleTransparencyAttributeViewModel;
            if (viewModel != null)
            {
                viewModel.Document.PrepareDoAction();
            }
        }

        /// <summary>
        /// The Preview event tunnels, so it runs for a press on any child of the panel before that
        /// child handles the click.
        /// </summary>
        void StackPanel_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var viewModel = DataContext as TitleTransparencyAttributeViewModel;
            if (viewModel != null)
            {
                viewModel.Document.PrepareDoAction();
            }
        }
    }
}
