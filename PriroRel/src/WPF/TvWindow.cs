/*
 * Hosts a player engine's video view in a WPF window. Connecting makes the view's native WPF
 * element the window content and keeps the engine's layout object. Each size change then hands
 * that object the window's actual size, passed through DipToPixels, until disconnect drops it.
 */
using System.Windows;
using Xamarin.Forms.Platform.WPF;

namespace PriroRel.WPF
{
    /// <summary>
    /// The window that shows the video: a player's view fills it and is laid out to its size.
    /// </summary>
    class TvWindow : Window, BaseEngineCP.IVideoPanelOfPlayer
    {
        private BaseEngineCP.IMyLayoutInterface _Layout;

        public TvWindow()
        {
            SizeChanged += (s, e) => LayoutPlayer();
        }

        private void LayoutPlayer()
        {
            // The null check makes size changes before connect or after disconnect do nothing.
            _Layout?.MyLayout2(0, 0, CPC.UI.DisplayState.DipToPixels(ActualWidth), CPC.UI.DisplayState.DipToPixels(ActualHeight), 1, false, false, 0, 0);
        }

        public void IVideoPanelOfPlayer_OnPlayerEngineConnect_AddView(Xamarin.Forms.View view, BaseEngineCP.IMyLayoutInterface layout)
        {
            Content = Platform.CreateRenderer(view).GetNativeElement();
            _Layout = layout;
            LayoutPlayer();
        }

        public void IVideoPanelOfPlayer_OnPlayerEngineDisconnect()
        {
            _Layout = null;
        }

        public void IVideoPanelOfPlayer_OnPlayerEngineDisconnect_RemoveView(Xamarin.Forms.View view)
        {
            Content = null;
        }
    }
}
