/*
 * A user control that shows a file dialog on behalf of its data context. When the data context
 * implements IOpenFileDialogWindowService, the control listens to its
 * OpenFileDialogWindowServiceEvent. Each time that event is raised, the control shows a dialog
 * through an OpenFileDialogWindowService. It then writes the outcome into the event args' Result,
 * where the raiser reads it once the event call returns.
 */
using System.Windows;
using System.Windows.Controls;

using Attributepanel.WindowServices;

namespace Attributepanel.AttributeSettingItems
{
	/// <summary>
	/// TextureAttributeControl.xaml の相互作用ロジック
	/// </summary>
	public partial class TextureAttributeControl : UserControl
	{
		public TextureAttributeControl()
		{
			this.InitializeComponent();
			this.DataContextChanged += new DependencyPropertyChangedEventHandler(TextureAttributeControlDataContextChanged);
		}

		void TextureAttributeControlDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// Only data contexts offering a file dialog service get the handler; the old one loses it.
			if (e.OldValue is IOpenFileDialogWindowService)
			{
				((IOpenFileDialogWindowService)e.OldValue).OpenFileDialogWindowServiceEvent -= new System.EventHandler<WindowServiceEventArgs>(TextureAttributeControlOpenFileDialogWindowServiceEvent);
			}
			if (e.NewValue is IOpenFileDialogWindowService)
			{
				((IOpenFileDialogWindowService)e.NewValue).OpenFileDialogWindowServiceEvent += new System.EventHandler<WindowServiceEventArgs>(TextureAttributeControlOpenFileDialogWindowServiceEvent);
			}
		}

		void TextureAttributeControlOpenFileDialogWindowServiceEvent(object sender, WindowServiceEventArgs e)
		{
			var s = sender as IOpenFileDialogWindowService;
			if (s != null)
			{
				// The sender is only checked for its type; a fresh service object is created for
				// each request and it is the one that shows the dialog.
				var ss = new OpenFileDialogWindowService();
				e.Result = ss.ShowWindow(e);
			}
		}
	}
}
