/*
 * Draws a horizontal zoom bar: a framed background, a fill from the left edge to the current zoom,
 * and a marker line at zoom 100. The zoom is mapped linearly from ZoomIn.ZoomMin to ZoomIn.ZoomMax
 * across the width. The level that is drawn is read from ZoomIn.GetZoom() on every paint. Touch
 * fractions are passed unchanged to TouchChanging subscribers.
 */
using CPC;
using CPC.Actions;
using PriroRel.MyViews.Helpers;
using SkiaSharp;
using SkiaSharp.Views.Forms;

namespace PriroRel.MyViews.Skia
{
    internal class ZoomCustomView : SKCanvasView, IMouseNeededFlag
    {
        /// <summary>
        /// Setting this only triggers a repaint when the value changes. The paint reads
        /// ZoomIn.GetZoom(), not this field.
        /// </summary>
        private int _Value = 100;

        private SKColor _BackgroundColor = MyColors.VolumeBackground.ToSkColor();
        private SKColor _FrameColor = MyColors.VolumeFrame.ToSkColor();
        private SKColor _ValueColor = MyColors.VolumeValueBackground.ToSkColor();

        private float _LineWidth = 1.0f;

        public ZoomCustomView()
        {
            this.PaintSurface += ZoomCustomView_PaintSurface;
            new MySkiaTouchHelper(this, OnMyTouchProcess);
        }

        public int Value
        {
            get { return _Value; }
            set
            {
                if (_Value != value)
                {
                    _Value = value;
                    InvalidateSurface();
                }
            }
        }

        public delegate void TouchChangingHandler(float v);

        public event TouchChangingHandler TouchChanging;

        private void OnMyTouchProcess(float v, SKTouchAction ev)
        {
            if (TouchChanging != null)
            {
                TouchChanging(v);
            }
        }

        /// <summary>
        /// ZoomMin maps to l, ZoomMax to r and values between them linearly, and the result is
        /// truncated to an int. Values outside the range land outside l..r.
        /// </summary>
        private int CalcPosition(float l, float t, float r, float b, float value)
        {
            float scale = (value - ZoomIn.ZoomMin) / (ZoomIn.ZoomMax - ZoomIn.ZoomMin);
            float x = l + (r - l) * scale;
            return (int)x;
        }

        private void ZoomCustomView_PaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            var info = args.Info;
            var canvas = args.Surface.Canvas;

            int x = 0;
            // A seventh of the height is inset at the top and bottom, with none at the sides. For
            // example, 70 px gives top 10 and bottom 59.
            int y = info.Height / 7;

            float w = info.Width - x * 2;
            float h = info.Height - y * 2;

            float top = y;
            float left = x;
            float bottom = h - 1 + top;
            float right = w - 1 + left;

            canvas.Clear();

            using (SKPaint paint = new SKPaint()
            {
                Style = SKPaintStyle.StrokeAndFill,

                Color = _BackgroundColor,
                StrokeWidth = _LineWidth
            })
            {
                using (SKPath path = new SKPath())
                {
                    path.AddRect(new SKRect(left, top, right, bottom));
                    canvas.DrawPath(path, paint);

                    paint.Style = SKPaintStyle.Stroke;
                    paint.Color = _FrameColor;
                    canvas.DrawPath(path, paint);
                }

                paint.Style = SKPaintStyle.StrokeAndFill;
                paint.Color = _ValueColor;

                float zoomValue = ZoomIn.GetZoom();
                float xv = CalcPosition(left, top, right, bottom, zoomValue);

                int indent = 0;
                // min is the rightmost end the fill may reach and max is where the fill starts,
                // each one line width inside the frame. A zoom at or left of max draws no fill.
                float min = right - indent - _LineWidth;
                float max = left + indent + _LineWidth;

                if (xv > min)
                    xv = min;
                if (xv > max)
                {
                    using (SKPath pathV = new SKPath())
                    {
                        pathV.AddRect(new SKRect(max, top + indent, xv, bottom - indent));
                        canvas.DrawPath(pathV, paint);
                    }
                }

                // Above 100 the fill covers the marker's position, so the marker takes the
                // background color to stay visible there.
                paint.Color = zoomValue > 100 ? _BackgroundColor : _FrameColor;
                paint.Style = SKPaintStyle.StrokeAndFill;
                paint.StrokeWidth = 2;
                xv = CalcPosition(left, top + _LineWidth, right, bottom - _LineWidth, 100);

                using (SKPath pathV = new SKPath())
                {
                    pathV.MoveTo(xv, bottom);
                    pathV.LineTo(xv, top);
                    canvas.DrawPath(pathV, paint);
                }
            }
        }

        public bool IMouseNeededFlag_IsNeed()
        {
            return true;
        }
    }
}
