// Starts the portable views as a host would: sets up the Forms platform stand-in, then runs each job
// on the input given and prints what it did.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using BaseEngineCP;
using CPC.Actions;
using PriroRel.Engines;
using PriroRel.MyViews.Skia;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using UIC.OSD;
using Xamarin.Forms;

namespace PriroRel.Example
{
    /// <summary>
    /// Runs each demonstration in a fixed order from one settings file, writing PNG files into
    /// _OutDir and printing what happened. Later jobs inherit the static subtitle colour, mute flag
    /// and zoom that earlier ones leave set.
    /// </summary>
    public static class Program
    {
        static string _OutDir;

        public static int Main(string[] args)
        {
            // Installed first so that the Forms views built below find platform services and
            // device info.
            Xamarin.Forms.PlatformServices.PlatformServices.Init();
            // The first argument names the settings file, by default input.txt beside the program;
            // the second names the output folder, by default out.
            string input = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "input.txt");
            _OutDir = args.Length > 1 ? args[1] : "out";
            Directory.CreateDirectory(_OutDir);

            Console.WriteLine($"Version: {ThisAssembly.Git.SemVer.Major}.{ThisAssembly.Git.SemVer.Minor}.{ThisAssembly.Git.SemVer.Patch}"
                + $" (base {ThisAssembly.Git.BaseVersion.Major}.{ThisAssembly.Git.BaseVersion.Minor}.{ThisAssembly.Git.BaseVersion.Patch},"
                + $" tag {ThisAssembly.Git.Tag}, branch {ThisAssembly.Git.Branch}, commit {ThisAssembly.Git.Commit}, dirty {ThisAssembly.Git.IsDirtyString})");

            // Each line that has a colon and does not start with # gives a key and a value, split
            // at the first colon and trimmed: "volume: 0.3 0.97" gives volume and "0.3 0.97". A
            // repeated key makes ToDictionary throw.
            var settings = File.ReadAllLines(input)
                .Where(l => !l.StartsWith("#") && l.Contains(':'))
                .ToDictionary(l => l.Substring(0, l.IndexOf(':')).Trim(), l => l.Substring(l.IndexOf(':') + 1).Trim());

            Subtitles(settings);
            TimeShift(Numbers(settings["timeshift"]));
            Volume(Numbers(settings["volume"]), bool.Parse(settings["mute"]));
            Zoom(Numbers(settings["zoom"]));
            EpgEvents(settings["epg-events"].Split('|'), settings["epg-keys"].Split(' ', StringSplitOptions.RemoveEmptyEntries));
            return 0;
        }

        static double[] Numbers(string s)
        {
            // Splits on spaces, dropping empty parts, and reads each number with the invariant
            // culture, so "0.5" gives 0.5 whatever the machine's culture.
            return s.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
        }

        static void Touch(SKCanvasView view, double fraction, SKTouchAction action)
        {
            // x is the fraction of the width passed through DipToPixels, since OnTouch takes
            // canvas pixels, and y is half the Height as it stands. Only Released is sent as out
            // of contact.
            var x = (float)(CPC.UI.DisplayState.DipToPixels(view.Width) * fraction);
            view.OnTouch(new SKTouchEventArgs(1, action, new SKPoint(x, (float)view.Height / 2), action != SKTouchAction.Released));
        }

        static void Save(SKCanvasView view, string name)
        {
            string path = Path.Combine(_OutDir, name + ".png");
            using (var data = view.LastImage.Encode(SKEncodedImageFormat.Png, 100))
            using (var file = File.Create(path))
                data.SaveTo(file);
            Console.WriteLine($"  painted {path}");
        }

        static void Subtitles(Dictionary<string, string> settings)
        {
            Console.WriteLine("Subtitles:");
            var view = new SubtitlesSkiaView();
            view.Layout(new Rectangle(0, 0, 640, 360));
            // With a click handler set, the press and release at the end of this job are reported
            // as a tap.
            view.SetLongPressEvent(() => Console.WriteLine("  tap reported"), null);
            AVSettings.OnSubtitlesColorChanged += () => Console.WriteLine($"  subtitle colour changed to {AVSettings.SubtitlesColor:X8}");

            var parts = settings["subtitle-lines"].Split('|');
            string lines = Regex.Replace(string.Join("\n", parts.Skip(1)), @"\{([0-7])\}", m => ((char)(16 + m.Groups[1].Value[0] - '0')).ToString());
            view.SetLines3(int.Parse(parts[0]), lines);
            Console.WriteLine($"  {parts.Length - 1} text lines, {parts[0]} characters per line, colour {view.Subtitles_FontColor}");
            Save(view, "subtitles-text");

            // An empty text is checked by the view: it clears the subtitles and draws nothing.
            view.SetLines3(0, settings["subtitle-empty"]);
            Save(view, "subtitles-empty");

            // The colour is read as hex without a 0x prefix, such as FF00FF00. The text is set
            // again because the empty text above cleared it.
            AVSettings.SubtitlesColor = uint.Parse(settings["subtitle-color"], NumberStyles.HexNumber);
            view.SetLines3(int.Parse(parts[0]), lines);
            Console.WriteLine($"  text colour now {view.Subtitles_FontColor}");
            Save(view, "subtitles-color");

            // The four fractions of subtitle-bitmap are the left, top, right and bottom of the
            // view.
            var r = Numbers(settings["subtitle-bitmap"]);
            var bitmap = new SKBitmap(120, 20);
            bitmap.Erase(SKColors.Orange);
            view.UpdateBitmap(new BitmapSubtitlesParams { Bitmap = bitmap, Left = (float)r[0], Top = (float)r[1], Right = (float)r[2], Bottom = (float)r[3] });
            Console.WriteLine($"  bitmap subtitle at {r[0]},{r[1]} to {r[2]},{r[3]} of the view");
            Save(view, "subtitles-bitmap");

            Touch(view, 0.5, SKTouchAction.Pressed);
            Touch(view, 0.5, SKTouchAction.Released);
            view.OnDestroy();
        }

        static void TimeShift(double[] v)
        {
            Console.WriteLine("Time-shift bar:");
            var begin = DateTime.UtcNow.Date.AddHours(12);
            var end = begin.AddSeconds(v[0]);
            var channel = new EPG.Data.EpgChannel();
            // Programmes of 25 minutes run from 20 minutes before the begin until the end. With a
            // range of 3600 s they start at -20, 5, 30 and 55 minutes, four in all.
            for (var t = begin.AddMinutes(-20); t < end; t = t.AddMinutes(25))
                channel.Events.Add(new EPG.Data.EpgEvent { UtcTime = t, UtcEndTime = t.AddMinutes(25), Title = $"Programme {t:HH:mm}" });
            // The model is given no events, so the programme list is only available through this
            // shared current channel.
            EPG.EpgInstance.MainStorage.CurrentEpgChannel = channel;

            var view = new TimeShiftTrackBarView();
            // The callback receives the time to seek to; the model calls it on release, not during
            // the drag.
            view._Model = new TimeShiftTrackBarModel(view, t => Console.WriteLine($"  seek to {(t - begin).TotalSeconds:0} s after the begin"));
            view.Layout(new Rectangle(0, 0, 600, 40));
            // v holds the range and the current offset in seconds, the buffered fraction, then the
            // press and drag positions as fractions of the width.
            view._Model.Update(begin, end, begin.AddSeconds(v[1]), v[2], true);
            Console.WriteLine($"  range {v[0]} s, current {v[1]} s, buffer {v[2]:P0}, {channel.Events.Count} programmes");
            Save(view, "timeshift");

            Touch(view, v[3], SKTouchAction.Pressed);
            Touch(view, v[4], SKTouchAction.Moved);
            Console.WriteLine($"  dragging, cursor at {(view._Model._UtcCurrentTime - begin).TotalSeconds:0} s");
            Save(view, "timeshift-drag");
            Touch(view, v[4], SKTouchAction.Released);

            // Disabling keeps the cursor where the drag left it; a disabled bar ignores touches,
            // so the press changes no state.
            view._Model.Update(begin, end, view._Model._UtcCurrentTime, v[2], false);
            Touch(view, v[3], SKTouchAction.Pressed);
            Console.WriteLine($"  disabled, a press leaves the state {view._Model._State}");
            Save(view, "timeshift-disabled");
        }

        static void Volume(double[] v, bool mute)
        {
            Console.WriteLine("Volume:");
            var view = new VolumeView();
            view.VolumeManualChanging += (value, up) => Console.WriteLine($"  volume changed by touch to {value:0.00}{(up ? ", released" : "")}");
            view.Layout(new Rectangle(0, 0, 200, 100));
            view.SetVolume(v[0]);
            Save(view, "volume");
            // Values after the first are touch positions: moves, then a release for the last one.
            for (int i = 1; i < v.Length; i++)
                Touch(view, v[i], i == v.Length - 1 ? SKTouchAction.Released : SKTouchAction.Moved);
            view.MyInvalidate();
            Save(view, "volume-touched");

            Audio._m.bMute = mute;
            view.MyInvalidate();
            Console.WriteLine($"  mute {mute}");
            Save(view, "volume-muted");
        }

        static void Zoom(double[] v)
        {
            Console.WriteLine("Zoom:");
            var view = new ZoomCustomView();
            view.TouchChanging += f =>
            {
                // The touch fraction maps linearly onto ZoomMin to ZoomMax; with the 50 to 300
                // range the zoom test assumes, 0.4 gives 150. The view then shows ZoomIn's zoom
                // cut to a whole number.
                ZoomIn.SetZoom(ZoomIn.ZoomMin + f * (ZoomIn.ZoomMax - ZoomIn.ZoomMin));
                view.Value = (int)ZoomIn.GetZoom();
                Console.WriteLine($"  zoom touched at {f:0.00}: {view.Value}%");
            };
            view.Layout(new Rectangle(0, 0, 300, 40));
            // Painted here so that LastImage exists before the first Save.
            view.InvalidateSurface();
            Save(view, "zoom");
            foreach (var f in v)
                Touch(view, f, SKTouchAction.Pressed);
            Save(view, "zoom-touched");
        }

        static void EpgEvents(string[] titles, string[] keys)
        {
            Console.WriteLine("EPG events list:");
            var events = new EPG.Data.EpgEventList();
            var begin = DateTime.UtcNow.Date.AddHours(18);
            foreach (var title in titles)
                events.Add(new EPG.Data.EpgEvent { UtcTime = begin.AddHours(events.Count), UtcEndTime = begin.AddHours(events.Count + 1), Title = title });
            var list = new PriroRel.MyViews.UIEPG.NativeEpgEventsListView2(events);
            var view = list._NativeView;
            view.OnEventClick += (index, ev) => Console.WriteLine($"  clicked item {index}: {ev.Title} at {ev.UtcTime:HH:mm}");
            list.Layout(new Rectangle(0, 0, 300, 200));
            view.IMyFocusable_OnFocus(true);
            Console.WriteLine($"  {events.Count} events, focused {view._FormsMyControlHelper.IsFocused}");
            foreach (var key in keys)
            {
                // Key names must match an EnumID member exactly, or Enum.Parse throws; each key is
                // sent as a key down.
                bool handled = view.IMyFocusable_OnMyKeyCode(new UIC.Helpers.UICKeyEventArgs(Enum.Parse<ProgTV.EnumID>(key), 0, true));
                Console.WriteLine($"  key {key}: {(handled ? "handled" : "not handled")}, current item {view.Renderer.IBaseListKeyImpOwner_GetCurrentItemIndex()}");
            }
        }
    }
}
