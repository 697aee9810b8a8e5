/*
 * Code-behind for a user control whose constructor only loads its XAML content and adds no logic
 * of its own.
 */
using System.Windows.Controls;

namespace Attributepanel.AttributeSettingItems
{
	/// <summary>
	/// AttributeExpanderControl.xaml の相互作用ロジック
	/// </summary>
	public partial class AttributeExpanderControl : UserControl
	{
		public AttributeExpanderControl()
		{
			this.InitializeComponent();
		}
	}
}
