/*
 * Code-behind for the distort plugin settings control; the constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace Attributepanel.AttributeSettingItems.PluginSettingItems
{
    public partial class DistortPluginControl : UserControl
    {
        #region Construtor
        public DistortPluginControl()
        {
            InitializeComponent();
        }
        #endregion
    }
}
