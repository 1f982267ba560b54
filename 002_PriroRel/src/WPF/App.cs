using System;
using System.Windows;
using System.Windows.Threading;
using PriroRel.WPF;
using PriroRel.WPF.Code;

/// <summary>
/// The desktop program's start: the TV window and the main window, their bounds restored from the
/// options at start and saved when the main window closes.
/// </summary>
class App : Application
{
    public static Window g_TvWindow;
    public static UiWindow g_UiWindow;

    [STAThread]
    static void Main(string[] args)
    {
        Xamarin.Forms.Forms.Init();
        var app = new App();
        CPC.CpcApi.Owner.UIContext = new DispatcherSynchronizationContext(app.Dispatcher);
        g_TvWindow = new Window { Title = "TV", Background = System.Windows.Media.Brushes.Black };
        g_UiWindow = new UiWindow { Title = "PriroRel" };
        var config = new AppWindowConfig(g_UiWindow);
        config.Load(new Rect(100, 100, 1280, 720));
        g_UiWindow.Closing += (s, e) => config.Save();
        g_UiWindow.Closed += (s, e) => g_TvWindow.Close();
        g_TvWindow.Show();
        app.Run(g_UiWindow);
    }
}
