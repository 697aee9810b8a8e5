/*
 * A dialog window that closes itself when its data context asks it to. When the data context is an
 * IDialogResultRequest, the window subscribes to that object's close request. When the request
 * comes, the window unsubscribes and copies the event's DialogResult onto itself, which ends a
 * dialog opened with ShowDialog. Pressing the left mouse button on the stack panel lets the user
 * drag the window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Attributepanel.WindowServices;

namespace Attributepanel.AttributeSettingItems
{
	/// <summary>
	/// SelectTargetTitleWindow.xaml の相互作用ロジック
	/// </summary>
	public partial class SelectTargetTitleWindow : Window
	{
		public SelectTargetTitleWindow()
		{
			this.InitializeComponent();
			this.DataContextChanged += new DependencyPropertyChangedEventHandler(SelectTargetTitleWindowDataContextChanged);
		}

		void SelectTargetTitleWindowDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			var r = e.NewValue as IDialogResultRequest;
			if (r != null)
			{
				r.RequestCloseWindow += RequestCloseWindowEvent;
			}
		}

		void RequestCloseWindowEvent(object sender, RequestCloseWindowEventArgs e)
		{
			var r = sender as IDialogResultRequest;
			if (r != null)
			{
				// The handler is removed before the window closes, so the request object no longer
				// calls back into this window after it is gone.
				r.RequestCloseWindow -= RequestCloseWindowEvent;
			}
			this.DialogResult = e.DialogResult;
		}

		private void StackPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// DragMove is only valid while the left button is down, which holds because this runs
			// from the MouseLeftButtonDown handler.
			this.DragMove();
		}
	}
}
