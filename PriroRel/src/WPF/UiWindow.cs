using System;
using System.Windows;
using PriroRel.WPF.Code;

namespace PriroRel.WPF
{
    /// <summary>
    /// The main window. It keeps its last bounds in the normal state and can cover its screen in
    /// full-screen mode.
    /// </summary>
    class UiWindow : Window, UIC.UIManager.IAppMainWindow
    {
        /// <summary>The bounds of the window when it was last neither maximized, minimized nor full screen.</summary>
        public Rect _MyLastNormalBounds;
        private bool _FullScreen;

        public UiWindow()
        {
            LocationChanged += (s, e) => RememberNormalBounds();
            SizeChanged += (s, e) => RememberNormalBounds();
            UIC.UIManager.MainUIManager.AppMainWindow = this;
        }

        private void RememberNormalBounds()
        {
            if (WindowState == WindowState.Normal && !_FullScreen)
                _MyLastNormalBounds = new Rect(Left, Top, ActualWidth, ActualHeight);
        }

        public bool IAppMainWindow_IsFullscreenMode()
        {
            return _FullScreen;
        }

        /// <summary>Full screen is a maximized window without borders; leaving it restores the normal window.</summary>
        public void IAppMainWindow_SetFullscreenMode(bool fullscreen)
        {
            _FullScreen = fullscreen;
            WindowStyle = fullscreen ? WindowStyle.None : WindowStyle.SingleBorderWindow;
            WindowState = fullscreen ? WindowState.Maximized : WindowState.Normal;
        }

        /// <summary>Places the window at pos, so that it goes full screen on that screen, and leaves pos to return to.</summary>
        public void SetFullScreenOnStart(Rect pos)
        {
            Win32GuiFunctions.MoveWindowDip(this, pos.Left, pos.Top, pos.Width, pos.Height);
            IAppMainWindow_SetFullscreenMode(true);
        }
    }
}
