namespace UIC.UIManager
{
    /// <summary>The program's main window, as the platform gives it.</summary>
    public interface IAppMainWindow
    {
        bool IAppMainWindow_IsFullscreenMode();
        void IAppMainWindow_SetFullscreenMode(bool fullscreen);
    }

    public static class MainUIManager
    {
        public static IAppMainWindow AppMainWindow;
    }
}
