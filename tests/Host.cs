using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xunit;

// The views share static settings (AVSettings, Audio, ZoomIn, the EPG storage).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PriroRel.Tests
{
    /// <summary>The host's part: lays a view out and delivers touches at a fraction of its width.</summary>
    static class Host
    {
        public static T Layout<T>(T view, double width, double height) where T : SKCanvasView
        {
            Xamarin.Forms.PlatformServices.PlatformServices.Init();
            view.Layout(new Rectangle(0, 0, width, height));
            return view;
        }

        public static void Touch(SKCanvasView view, double fraction, SKTouchAction action)
        {
            view.OnTouch(new SKTouchEventArgs(1, action, new SKPoint((float)(view.Width * fraction), (float)view.Height / 2), action != SKTouchAction.Released));
        }

        public static SKColor Pixel(SKCanvasView view, int x, int y)
        {
            using (var bitmap = SKBitmap.FromImage(view.LastImage))
                return bitmap.GetPixel(x, y);
        }
    }
}
