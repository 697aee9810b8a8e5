/*
 * Code-behind for the explosion plugin settings control; the constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace Attributepanel.AttributeSettingItems.PluginSettingItems
{
    public partial class ExplosionPluginControl : UserControl
    {
        #region Construtor
        public ExplosionPluginControl()
        {
            InitializeComponent();
        }
        #endregion
    }
}
