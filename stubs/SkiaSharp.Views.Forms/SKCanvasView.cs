// Stand-in for SkiaSharp.Views.Forms (no registry serves it): only the members that the project's
// views call. InvalidateSurface really draws into an SKSurface of the view's size in pixels and keeps
// the last image; a host delivers touches through OnTouch.
using System;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public class SKCanvasView : View
    {
        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;
        public event EventHandler<SKTouchEventArgs> Touch;

        public bool EnableTouchEvents { get; set; }

        /// <summary>The image painted by the last InvalidateSurface, for a host to show or save.</summary>
        public SKImage LastImage { get; private set; }

        public void InvalidateSurface()
        {
            double scale = Device.Info?.ScalingFactor ?? 1.0;
            int w = (int)Math.Round(Width * scale);
            int h = (int)Math.Round(Height * scale);
            if (w <= 0 || h <= 0)
                return;
            var info = new SKImageInfo(w, h);
            using (var surface = SKSurface.Create(info))
            {
                PaintSurface?.Invoke(this, new SKPaintSurfaceEventArgs(surface, info));
                LastImage?.Dispose();
                LastImage = surface.Snapshot();
            }
        }

        /// <summary>The one entry through which a host delivers a touch, in pixels of the canvas.</summary>
        public void OnTouch(SKTouchEventArgs e)
        {
            if (EnableTouchEvents)
                Touch?.Invoke(this, e);
        }
    }
}
