using System;
using System.Windows;
using System.Windows.Threading;
using PriroRel;
using PriroRel.WPF;
using PriroRel.WPF.Code;
using PriroRel.WPF.PlaybackEngines.MP;

/// <summary>
/// The desktop program's start: the TV window and the main window, their bounds restored from the
/// options at start and saved when the main window closes, and the player, which plays the URL or
/// file given on the command line in the TV window.
/// </summary>
class App : Application
{
    public static TvWindow g_TvWindow;
    public static UiWindow g_UiWindow;

    [STAThread]
    static void Main(string[] args)
    {
        Xamarin.Forms.Forms.Init();
        var app = new App();
        CPC.CpcApi.Owner.UIContext = new DispatcherSynchronizationContext(app.Dispatcher);
        g_TvWindow = new TvWindow { Title = "TV", Background = System.Windows.Media.Brushes.Black };
        g_UiWindow = new UiWindow { Title = "PriroRel" };
        var config = new AppWindowConfig(g_UiWindow);
        config.Load(new Rect(100, 100, 1280, 720));

        var status = new PriroRel.Engines.PlaybackStatus();
        status.Changed += () => g_UiWindow.Title = "PriroRel - " + (status.Error ?? status.Status.ToString());
        var player = new WpfMediaPlayerImp(status);
        player.SetVideoPanel(g_TvWindow);

        g_UiWindow.Closing += (s, e) => config.Save();
        g_UiWindow.Closed += (s, e) => { player.Destroy(); g_TvWindow.Close(); };
        g_TvWindow.Show();
        g_UiWindow.Show();
        if (args.Length > 0)
            player.Play(new PlayParams { Url = System.IO.File.Exists(args[0]) ? System.IO.Path.GetFullPath(args[0]) : args[0] });
        app.Run(g_UiWindow);
    }
}
