/*
 * Code-behind for a numeric up-down control; the constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace Attributepanel.AttributeSettingItems
{
    public partial class NumericUpDownControl1 : UserControl
    {
        #region Construtor
        public NumericUpDownControl1()
        {
            InitializeComponent();
        }
        #endregion
    }
}
