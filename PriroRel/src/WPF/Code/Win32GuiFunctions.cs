using System;
using System.Windows;
using System.Windows.Interop;

namespace PriroRel.WPF.Code
{
    static class Win32GuiFunctions
    {
        /// <summary>
        /// Moves a window to bounds in dip: through Win32 in pixels once it has a handle, else
        /// through its own bounds.
        /// </summary>
        public static void MoveWindowDip(Window w, double left, double top, double width, double height)
        {
            IntPtr hwnd = new WindowInteropHelper(w).Handle;
            if (hwnd == IntPtr.Zero)
            {
                w.Left = left;
                w.Top = top;
                w.Width = width;
                w.Height = height;
                return;
            }
            NativeMethods.MoveWindow(hwnd, CPC.UI.DisplayState.DipToPixels(left), CPC.UI.DisplayState.DipToPixels(top),
                CPC.UI.DisplayState.DipToPixels(width), CPC.UI.DisplayState.DipToPixels(height), true);
        }
    }
}
