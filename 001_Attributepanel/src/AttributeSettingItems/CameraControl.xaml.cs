/*
 * Code-behind for the camera settings control; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Attributepanel.AttributeSettingItems
{
    public partial class CameraControl : UserControl
    {
        #region Construtor
        public CameraControl()
        {
            InitializeComponent();
        }
        #endregion
    }
}
