/*
 * Code-behind for a user control whose constructor only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;


namespace PreviewPlayer
{
    public partial class Transport : UserControl
    {
        public Transport()
        {
            InitializeComponent();
        }

    }
}
