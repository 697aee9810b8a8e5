/*
 * Code-behind for a user control whose constructor only loads its XAML markup; the class adds no
 * behaviour of its own beyond that.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Attributepanel.AttributeSettingItems
{
	/// <summary>
	/// BevelAttributeControl.xaml の相互作用ロジック
	/// </summary>
	public partial class BevelAttributeControl : UserControl
	{
		public BevelAttributeControl()
		{
			this.InitializeComponent();
		}
	}
}
