/*
 * An extension that places a WPF window over the centre of a native owner window and keeps it
 * inside the owner's screen working area. It resolves the owner's root window, makes that the WPF
 * window's owner, and reads its rectangle in device pixels when called. Placement happens later,
 * in SourceInitialized, once the window has a handle and a pixel-to-unit transform. So it must be
 * called before the window is shown.
 */
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

using WF = System.Windows.Forms;

namespace Attributepanel.Misc
{
	internal static class SetWindowStartupCenterExtension
	{
		/// <summary>
		/// Flag for GetAncestor asking for the root window, reached by walking up the parent chain
		/// from the given handle.
		/// </summary>
		const uint GA_ROOT = 2;

		public static void SetWindowStartupCenter(this Window window, System.IntPtr owner)
		{
			NativeMethods.RECT windowRect;

			var windowHelper = new WindowInteropHelper(window);

			var ownerParentHandle = NativeMethods.GetAncestor(owner, GA_ROOT);

			windowHelper.Owner = ownerParentHandle;

			// The owner's rectangle is captured now, not when the window appears; if the owner
			// moves in between, the window centres on the old position.
			NativeMethods.GetWindowRect(ownerParentHandle, out windowRect);

			window.SourceInitialized += (d, e) =>
			{
				var x = windowRect.left;
				var width = windowRect.right - windowRect.left;
				var y = windowRect.top;
				var height = windowRect.bottom - windowRect.top;

				var windowSource = HwndSource.FromHwnd(windowHelper.Handle);

				if (windowSource == null)
				{
					return;
				}

				// Converts physical pixels to device-independent units; at 150% scaling, 1500
				// pixels become 1000 units.
				var deviceToUnits = windowSource.CompositionTarget.TransformFromDevice;

				// RECTからWPF単位に変換
				var windowSize = deviceToUnits.Transform(new Point(width, height));
				var windowPoint = deviceToUnits.Transform(new Point(x, y));

				window.WindowStartupLocation = WindowStartupLocation.Manual;

				// Example: owner left at 0 with width 1000 units and window ActualWidth 400 gives
				// Left = 0 + (1000 - 400) / 2 = 300.
				window.Left = windowPoint.X + (windowSize.X - window.ActualWidth) / 2;
				window.Top = windowPoint.Y + (windowSize.Y - window.ActualHeight) / 2;

				var screen = WF.Screen.FromHandle(owner);

				var screenRect = screen.WorkingArea;
				var screenPoint = deviceToUnits.Transform(new Point(screenRect.Left, screenRect.Top));
				// Right and Bottom are transformed as a point, so screenSize holds the far edges
				// of the working area, not its size.
				var screenSize = deviceToUnits.Transform(new Point(screenRect.Right, screenRect.Bottom));

				// The right and bottom clamps run before the left and top ones, so a window larger
				// than the working area ends up aligned to the left and top edges.
				if (window.Left + window.ActualWidth > screenSize.X)
				{
					window.Left = screenSize.X - window.ActualWidth;
				}

				if (window.Top + window.ActualHeight > screenSize.Y)
				{
					window.Top = screenSize.Y - window.ActualHeight;
				}

				if (window.Left < screenPoint.X)
				{
					window.Left = screenPoint.X;
				}

				if (window.Top < screenPoint.Y)
				{
					window.Top = screenPoint.Y;
				}
			};
		}
	}
}
