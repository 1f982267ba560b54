using System;
using System.Windows;
using System.Windows.Threading;
using PriroRel;
using PriroRel.MyViews.UIEPG;
using PriroRel.UIEpg;
using PriroRel.WPF;
using PriroRel.WPF.Code;
using PriroRel.WPF.PlaybackEngines.MP;

/// <summary>
/// The desktop program's start: the TV window and the main window, their bounds restored from the
/// options at start and saved when the main window closes, and the player, which plays in the TV
/// window the first URL or file given on the command line. The main window shows the EPG grid of
/// the command line's channels; opening a row plays its channel.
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

        var model = new EventsGridModel();
        foreach (string arg in args)
        {
            bool file = System.IO.File.Exists(arg);
            var node = new ChList.Node { Caption = file ? System.IO.Path.GetFileNameWithoutExtension(arg) : arg, Channel = new BaseTypes.Channel { Url = file ? System.IO.Path.GetFullPath(arg) : arg } };
            model.Nodes.Add(new EpgChListNode2(node));
        }
        var chList = new NativeEpgGridChListView(model);
        var header = new NativeEpgGridTimeMarkersView(model);
        var headerElement = Xamarin.Forms.Platform.WPF.Platform.CreateRenderer(header).GetNativeElement();
        headerElement.Height = header.Renderer.GetRequestHeight();
        System.Windows.Controls.DockPanel.SetDock(headerElement, System.Windows.Controls.Dock.Top);
        var panel = new System.Windows.Controls.DockPanel();
        panel.Children.Add(headerElement);
        panel.Children.Add(Xamarin.Forms.Platform.WPF.Platform.CreateRenderer(chList).GetNativeElement());
        g_UiWindow.Content = panel;
        // The panel lays both views out, since their images have no size before their first drawing.
        panel.SizeChanged += (s, e) =>
        {
            header.Layout(new Xamarin.Forms.Rectangle(0, 0, e.NewSize.Width, headerElement.Height));
            chList.Layout(new Xamarin.Forms.Rectangle(0, 0, e.NewSize.Width, Math.Max(0, e.NewSize.Height - headerElement.Height)));
        };
        chList.SizeChanged += (s, e) =>
        {
            model.WindowWidthDip = chList.Width;
            model.WindowHeightDip = chList.Height;
            model.SelectEvent(Math.Max(0, model._State.FocusedRowIndex), DateTime.UtcNow, EventsGridModel.ECenterMode.EventCenter, true);
        };
        CPC.UI.UIChList.State.NodeSet += (node, play) =>
        {
            if (play)
                player.Play(new PlayParams { Url = node.Channel.Url });
        };

        g_UiWindow.Closing += (s, e) => config.Save();
        g_UiWindow.Closed += (s, e) => { player.Destroy(); g_TvWindow.Close(); };
        g_TvWindow.Show();
        g_UiWindow.Show();
        if (model.Nodes.Count > 0)
            model.IGridForChList_OpenChannelByNodeIndex(0);
        app.Run(g_UiWindow);
    }
}
