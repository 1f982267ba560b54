/*
 * Draws a volume control as a right triangle rising from bottom-left to top-right. A smaller
 * similar triangle is filled up to the current value, which is a fraction from 0 to 1. Touches
 * snap near the ends, update the value and raise VolumeManualChanging. SetVolume clamps the value
 * and repaints. When IsDisabledColor returns true (by default, when audio is muted), the view
 * switches to its muted colors.
 */
using CPC;
using PriroRel.MyViews.Helpers;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System;

namespace PriroRel.MyViews.Skia
{
    internal class VolumeView : SKCanvasView, IMouseNeededFlag
    {
        /// <summary>
        /// OnTouch changes this value without repainting. The screen changes only through SetVolume
        /// or MyInvalidate.
        /// </summary>
        public double _CurrentValue;

        private SKColor _BackgroundColor = MyColors.VolumeBackground.ToSkColor();
        private SKColor _FrameColor = MyColors.VolumeFrame.ToSkColor();
        private SKColor _FrameInMuteColor = MyColors.VolumeFrameInMute.ToSkColor();

        private SKColor _BackColor = MyColors.VolumeBackground.ToSkColor();

        private SKColor _BackInMuteColor = MyColors.VolumeBackgroundInMuteState.ToSkColor();

        private SKColor _ValueColor = MyColors.VolumeValueBackground.ToSkColor();

        public VolumeView()
        {
            this.PaintSurface += VolumeView_PaintSurface;
            new MySkiaTouchHelper(this, OnTouch);
        }

        public delegate void VolumeManualChangingHandler(double v, bool up);

        public event VolumeManualChangingHandler VolumeManualChanging;

        /// <summary>
        /// Values above 0.95 snap to 1 and values below 0.05 snap to 0. The event fires only on a
        /// change of more than 0.002 or on release, so the final value is always reported. For
        /// example, a move from 0.500 to 0.501 is ignored, but a release at 0.501 raises (0.501,
        /// true).
        /// </summary>
        public void OnTouch(float v, SKTouchAction ev)
        {
            if (v > 0.95)
                v = 1;
            if (v < 0.05)
                v = 0;
            var up = ev == SKTouchAction.Released;
            if ((Math.Abs(_CurrentValue - v) > 0.002) || up)
            {
                _CurrentValue = v;
                if (VolumeManualChanging != null)
                {
                    VolumeManualChanging(v, up);
                }
            }
        }

        /// <summary>
        /// The value is clamped to 0..1 before it is stored and repainted.
        /// </summary>
        public void SetVolume(double v)
        {
            if (v < 0)
                v = 0;
            if (v > 1)
                v = 1;
            _CurrentValue = v;
            InvalidateSurface();
        }

        public void MyInvalidate()
        {
            InvalidateSurface();
        }

        /// <summary>
        /// Virtual so that a subclass can choose another condition for the muted look.
        /// </summary>
        public virtual bool IsDisabledColor()
        {
            return Engines.Audio._m.bMute;
        }

        private void VolumeView_PaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            bool isDisabledColor = IsDisabledColor();
            SKColor frameColor = isDisabledColor ? _FrameInMuteColor : _FrameColor;

            var info = args.Info;
            var canvas = args.Surface.Canvas;

            int w = info.Width;
            int h = info.Height;

            // 10% of the height is inset at the top and bottom, and 1 px at each side.
            int yIndent = h / 10;
            int xIndent = 1;

            float left = xIndent;
            float top = yIndent;
            float right = w - xIndent;
            float bottom = h - yIndent;

            canvas.Clear();

            using (SKPath path = new SKPath())
            {
                path.AddPoly(new SKPoint[]
                {
                    new SKPoint(left, bottom),
                    new SKPoint(right, top),
                    new SKPoint(right, bottom),
                    new SKPoint(left, bottom)
                });

                using (SKPath pathV = new SKPath())
                {
                    float valScale = (float)_CurrentValue;
                    // The value point lies on the hypotenuse at the value fraction. For example,
                    // 101x50 gives left 1, right 100, top 5 and bottom 45, and 0.5 gives the point
                    // (50.5, 25).
                    float valX = (right - left) * valScale + left;
                    float valY = (bottom - top) * (1.0f - valScale) + top;
                    pathV.AddPoly(new SKPoint[]
                    {
                        new SKPoint(left, bottom),
                        new SKPoint(valX, valY),
                        new SKPoint(valX, bottom),
                        new SKPoint(left, bottom)
                    });

                    using (SKPaint paint = new SKPaint()
                    {
                        FilterQuality = SKFilterQuality.High,
                        IsAntialias = true,
                        Style = SKPaintStyle.Fill
                    })
                    {
                        // The outline triangle is filled and framed first, and the value triangle
                        // is then filled and framed over it.
                        paint.Color = isDisabledColor ? _BackInMuteColor : _BackColor;

                        canvas.DrawPath(path, paint);
                        paint.Color = frameColor;
                        paint.Style = SKPaintStyle.Stroke;
                        canvas.DrawPath(path, paint);
                        paint.Style = SKPaintStyle.Fill;
                        // When muted, the value triangle is filled with the background color, so
                        // only its frame stands out.
                        paint.Color = isDisabledColor ? _BackInMuteColor
                            : _ValueColor;
                        canvas.DrawPath(pathV, paint);
                        paint.Style = SKPaintStyle.Stroke;
                        paint.Color = frameColor;
                        canvas.DrawPath(pathV, paint);
                    }
                }
            }
        }

        public bool IMouseNeededFlag_IsNeed()
        {
            return true;
        }
    }
}
