/*
 * Saves and restores the main window's bounds and full-screen flag in the "MainAppWnd" section of
 * the options store, checking restored bounds against the monitors attached now. Save writes
 * "x:y:width:height" plus a full-screen boolean. Load parses these, lets the startup-position
 * option override them, and then either enters full screen over those bounds or moves the main and
 * TV windows to them. Monitors enumerates displays through the Win32 monitor APIs into a static
 * list that each GetScreens call rebuilds. It answers which screen holds a window and whether a
 * rectangle is visible on any screen.
 */
using System;
using System.Collections.Generic;

namespace PriroRel.WPF.Code
{
    class AppWindowConfig
    {
        UiWindow _AppWindow;

        public AppWindowConfig(UiWindow w)
        {
            _AppWindow = w;
        }

        public void Save()
        {
            bool fullScreen = UIC.UIManager.MainUIManager.AppMainWindow.IAppMainWindow_IsFullscreenMode();
            // When the window is maximized, minimized or full screen, its current Left/Top do not
            // describe the normal window, so the last normal bounds are saved instead. In the
            // normal state, the current position is combined with the last normal size.
            System.Windows.Rect pos = _AppWindow.WindowState == System.Windows.WindowState.Normal
                                        && !fullScreen ?
                                        new System.Windows.Rect(_AppWindow.Left, _AppWindow.Top, 
                                            _AppWindow._MyLastNormalBounds.Width, _AppWindow._MyLastNormalBounds.Height) :
                                        _AppWindow._MyLastNormalBounds;

            CPC.UIOptions.Ini.WriteString("MainAppWnd", "pos", string.Format("{0}:{1}:{2}:{3}", 
                pos.X, pos.Y, pos.Width, pos.Height));
            CPC.UIOptions.Ini.WriteBool("MainAppWnd", "fs", fullScreen);
        }

        /// <summary>
        /// The Default option discards the saved state and uses def in windowed mode. Fullscreen
        /// forces full screen but keeps the restored rectangle as the bounds to return to. Any
        /// other value keeps the saved values. The result tells whether the saved position was
        /// valid, even when Default then replaces it.
        /// </summary>
        public bool Load(System.Windows.Rect def)
        {
            bool fs_def = CPC.UIOptions.Ini.ReadBool("MainAppWnd", "fs", false);

            bool success = false;
            System.Windows.Rect pos = internalLoadWindowPosition(def, ref success);
            switch (CPC.UIOptions.StartupWindowPosition)
            {
                case CPC.UIOptions.EStartupWindowPosition.Default:
                    fs_def = false;
                    pos = def;
                    break;
                case CPC.UIOptions.EStartupWindowPosition.Fullscreen:
                    fs_def = true;
                    break;
            }

            if (fs_def)
            {
                // Stored so that leaving full screen returns the window to these bounds.
                _AppWindow._MyLastNormalBounds = pos;
                _AppWindow.SetFullScreenOnStart(pos);
            }
            else
            {
                Win32GuiFunctions.MoveWindowDip(_AppWindow, pos.Left, pos.Top, pos.Width, pos.Height);
                // The TV window, when present, is moved to the same rectangle.
                if (global::App.g_TvWindow != null)
                {
                    Win32GuiFunctions.MoveWindowDip(global::App.g_TvWindow, pos.Left, pos.Top, pos.Width, pos.Height);
                }
                UIC.UIManager.MainUIManager.AppMainWindow.IAppMainWindow_SetFullscreenMode(false);
            }

            return success;
        }


        /// <summary>
        /// Needs exactly four colon-separated fields whose bounds pass Monitors.Check. Otherwise
        /// def is returned and result stays false.
        /// </summary>
        internal System.Windows.Rect internalLoadWindowPosition(System.Windows.Rect def, ref bool result)
        {
            result = false;
            string wp = CPC.UIOptions.Ini.ReadString("MainAppWnd", "pos", "");
            if (!string.IsNullOrEmpty(wp))
            {
                string[] fields = wp.Split(':');
                if (fields.Length == 4)
                {
                    double x = def.X;
                    double y =def.Y;
                    double width = def.Width;
                    double height = def.Height;

                    double.TryParse(fields[0], out x);
                    double.TryParse(fields[1], out y);
                    double.TryParse(fields[2], out width);
                    double.TryParse(fields[3], out height);

                    if (Monitors.Check(x, y, width, height))
                    {
                        result = true;
                        return new System.Windows.Rect(x, y, width, height);
                    }
                }
            }

            return def;
        }
    }

    internal static class Monitors
    {
        static List<Screen> Screens;

        /// <summary>
        /// Replaces the static Screens list and refills it through EnumDisplayMonitors, which calls
        /// MonitorEnumProc once per monitor before returning.
        /// </summary>
        internal static List<Screen> GetScreens()
        {
            Screens = new List<Screen>();
            NativeMethods.DisplayDevicesMethods.EnumMonitorsDelegate del = new NativeMethods.DisplayDevicesMethods.EnumMonitorsDelegate(MonitorEnumProc);
            NativeMethods.DisplayDevicesMethods.EnumDisplayMonitors(IntPtr.Zero, IntPtr.Zero, del, IntPtr.Zero);
            return Screens;
        }

        /// <summary>
        /// One screen is returned as is. With none, a primary-sized screen at the origin is built
        /// from SystemParameters. Otherwise the window's centre is converted to pixels and the
        /// first screen containing it is chosen, edges included, falling back to the first screen.
        /// </summary>
        internal static Screen GetScreenForWindow(System.Windows.Rect w)
        {
            List<Screen> screens = GetScreens();
            if (screens.Count == 1)
            {
                return screens[0];
            }

            if (screens.Count == 0)
            {
                return new Screen(true, 0, 0, (int)System.Windows.SystemParameters.PrimaryScreenWidth, (int)System.Windows.SystemParameters.PrimaryScreenHeight);
            }

            int x = CPC.UI.DisplayState.DipToPixels(w.Left + w.Width / 2);
            int y = CPC.UI.DisplayState.DipToPixels(w.Top + w.Height / 2);

            foreach (var screen in screens)
            {
                if (screen.Left <= x && screen.Left + screen.Width >= x && screen.Top <= y && screen.Top + screen.Height >= y)
                {
                    return screen;
                }
            }

            return screens[0];
        }

        /// <summary>
        /// Converts to pixels and moves the left and top edges 20 pixels inward, leaving the right
        /// and bottom edges where they were. A rectangle 20 pixels or less across or tall is
        /// rejected. Any overlap with a screen, touching edges included, is accepted. Pixel left
        /// -2000 with width 800 spans -1980 to -1200, so it misses a single screen at 0..1920 and
        /// is rejected.
        /// </summary>
        internal static bool Check(double left, double top, double width, double height)
        {
            int intLeft = CPC.UI.DisplayState.DipToPixels(left);
            int intTop = CPC.UI.DisplayState.DipToPixels(top);
            int intWidth = CPC.UI.DisplayState.DipToPixels(width);
            int intHeight = CPC.UI.DisplayState.DipToPixels(height);

            intHeight -= 20;
            intWidth -= 20;
            intTop += 20;
            intLeft += 20;
            int intRight = intLeft + intWidth;
            int intBottom = intTop + intHeight;

            if (intLeft >= intRight || intBottom <= intTop)
            {
                return false;
            }

            foreach (Screen s in GetScreens())
            {
                if (s.Top <= intBottom && s.Top + s.Height >= intTop && s.Left + s.Width >= intLeft && s.Left <= intRight)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Called once per monitor. Bit 1 of dwFlags marks the primary monitor, and the size comes
        /// from rcMonitor. Monitors whose info cannot be read are skipped, and returning true
        /// continues the enumeration.
        /// </summary>
        private static bool MonitorEnumProc(IntPtr hMonitor, IntPtr hdcMonitor, NativeMethods.DisplayDevicesMethods.RECT rect, IntPtr dwData)
        {
            var monitorInfo = new NativeMethods.DisplayDevicesMethods.MONITORINFO();
            bool success = NativeMethods.DisplayDevicesMethods.GetMonitorInfo(hMonitor, monitorInfo);
            if (success)
            {
                Screens.Add(new Screen((monitorInfo.dwFlags & 1) == 1, monitorInfo.rcMonitor.Left,
                    monitorInfo.rcMonitor.Top, Math.Abs(monitorInfo.rcMonitor.Right - monitorInfo.rcMonitor.Left),
                    Math.Abs(monitorInfo.rcMonitor.Bottom - monitorInfo.rcMonitor.Top)));
            }

            return true;
        }

        /// <summary>
        /// Holds a monitor's rectangle and primary flag as filled in by MonitorEnumProc or the
        /// fallback in GetScreenForWindow.
        /// </summary>
        internal sealed class Screen
        {
            internal bool IsPrimary;

            internal int Left;
            internal int Top;
            internal int Width;
            internal int Height;

            internal Screen(bool primary, int x, int y, int w, int h)
            {
                IsPrimary = primary;
                Left = x;
                Top = y;
                Width = w;
                Height = h;
            }
        }
    }
}
