/*
 * Win32 user32 declarations used to find the top-level window of a handle and read its rectangle
 * in screen coordinates.
 */
using System;
using System.Runtime.InteropServices;

namespace Attributepanel.Misc
{
    internal static class NativeMethods
    {
        // Microsoft documentation:
        // https://msdn.microsoft.com/en-us/library/windows/desktop/ms633519%28v=vs.85%29.aspx

        public const uint GA_ROOT = 2;

        /// <summary>
        /// With GA_ROOT, GetAncestor walks up the parent chain to the root window.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr GetAncestor(IntPtr hwnd, uint gaFlags);

        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hwnd, out RECT rect);

        /// <summary>
        /// Sequential layout keeps the four ints in Win32 RECT order for marshalling; width is
        /// right minus left, e.g. 400 - 100 = 300.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }
    }
}
