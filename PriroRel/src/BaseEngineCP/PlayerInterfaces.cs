namespace BaseEngineCP
{
    /// <summary>A player's output that the video panel lays out in pixels.</summary>
    public interface IMyLayoutInterface
    {
        void MyLayout2(int l, int t, int r, int b, float zoom, bool forceUpdate, bool needToForegroundInWPF, int shiftX, int shiftY);
        void SetGraphID(BaseEngine.GraphID graphID);
        void SetMySurfaceEventsReceiver(IMySurfaceEvents receiver);
        IMySurfaceEvents GetMySurfaceEventsReceiver();
        void BeforeDestroy();
        MySurfaceWrapper ResendOfSurface();
        bool IsOpenGLSurface();
    }

    /// <summary>Receives a drawing surface's events.</summary>
    public interface IMySurfaceEvents
    {
    }

    /// <summary>A drawing surface handed to a player.</summary>
    public class MySurfaceWrapper
    {
    }

    public interface IEqualizerImplementation
    {
    }

    /// <summary>An audio or subtitle track.</summary>
    public class StreamItem
    {
    }

    /// <summary>The panel that shows a player's video view.</summary>
    public interface IVideoPanelOfPlayer
    {
        void IVideoPanelOfPlayer_OnPlayerEngineConnect_AddView(Xamarin.Forms.View view, IMyLayoutInterface layout);
        void IVideoPanelOfPlayer_OnPlayerEngineDisconnect();
        void IVideoPanelOfPlayer_OnPlayerEngineDisconnect_RemoveView(Xamarin.Forms.View view);
    }
}
