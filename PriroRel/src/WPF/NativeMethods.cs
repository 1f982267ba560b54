/*
 * Declares user32 functions through P/Invoke. MoveWindow takes bounds in pixels;
 * EnumDisplayMonitors calls its delegate once per monitor, and GetMonitorInfo fills a MONITORINFO
 * for a monitor handle from that callback.
 */
using System;
using System.Runtime.InteropServices;

namespace PriroRel.WPF
{
    /// <summary>
    /// The Win32 functions the program calls.
    /// </summary>
    static class NativeMethods
    {
        /// <summary>
        /// The result is false on failure. With repaint true the window is redrawn after the move.
        /// </summary>
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool MoveWindow(IntPtr hWnd, int x, int y, int width, int height, [MarshalAs(UnmanagedType.Bool)] bool repaint);

        /// <summary>The monitors attached to the desktop.</summary>
        public static class DisplayDevicesMethods
        {
            /// <summary>A class, so that a callback receives the rectangle through its pointer.</summary>
            [StructLayout(LayoutKind.Sequential)]
            public class RECT
            {
                public int Left;
                public int Top;
                public int Right;
                public int Bottom;
            }

            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
            public class MONITORINFO
            {
                /// <summary>
                /// GetMonitorInfo reads cbSize to tell which structure it was given, so the
                /// initializer sets it from the marshalled size before any call.
                /// </summary>
                public int cbSize = Marshal.SizeOf(typeof(MONITORINFO));
                /// <summary>
                /// rcMonitor is the whole monitor and rcWork its work area, both in virtual-screen
                /// pixels.
                /// </summary>
                public RECT rcMonitor = new RECT();
                public RECT rcWork = new RECT();
                /// <summary>
                /// The primary monitor has the MONITORINFOF_PRIMARY bit (1) set here.
                /// </summary>
                public int dwFlags;
            }

            /// <summary>
            /// Returning true goes on to the next monitor; returning false stops the enumeration.
            /// </summary>
            public delegate bool EnumMonitorsDelegate(IntPtr hMonitor, IntPtr hdcMonitor, RECT rect, IntPtr dwData);

            /// <summary>
            /// IntPtr.Zero for both hdc and lprcClip enumerates every desktop monitor; dwData
            /// reaches each callback unchanged.
            /// </summary>
            [DllImport("user32.dll")]
            [return: MarshalAs(UnmanagedType.Bool)]
            public static extern bool EnumDisplayMonitors(IntPtr hdc, IntPtr lprcClip, EnumMonitorsDelegate lpfnEnum, IntPtr dwData);

            [DllImport("user32.dll", CharSet = CharSet.Auto)]
            [return: MarshalAs(UnmanagedType.Bool)]
            public static extern bool GetMonitorInfo(IntPtr hMonitor, [In, Out] MONITORINFO lpmi);
        }
    }
}
