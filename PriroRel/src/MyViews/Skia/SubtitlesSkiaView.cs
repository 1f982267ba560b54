/*
 * Renders subtitles on a transparent Skia canvas, either as bitmap images placed by fractional
 * coordinates or as text lines whose segments can change color in mid-line. UpdateBitmap and
 * SetLines3 change the content under a lock on the view and then call MyInvalidate, which asks for
 * a repaint. The paint handler takes the same lock and draws the bitmaps if there are any, and the
 * text otherwise. Colors are copied from AVSettings when the view is built and again each time the
 * settings raise their color-change event. The view stops listening to that event when it is
 * removed from its parent.
 */
using BaseEngineCP;
using System.Collections.Generic;
using NoPCL;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System;
using Tools;
using Xamarin.Forms;
using CPC;
using CPC.UI;

namespace PriroRel.MyViews.Skia
{
    internal class SubtitlesSkiaView : SKCanvasView
    {
        /// <summary>
        /// Set only by UpdateColors, and read by DrawLine as the default fill, outline and
        /// background colors for each line.
        /// </summary>
        public SKColor Subtitles_FontColor;
        public SKColor Subtitles_FontPerimeterColor;
        public SKColor Subtitles_BackgroundColor;

        private NoPCL.SimpleEventHandler _LongPressClick;
        private NoPCL.SimpleEventHandler _Click;

        /// <summary>
        /// Each entry gives Left, Top, Right and Bottom as fractions of the view size. Once an
        /// entry is added, the view owns its bitmap, and DestroyBitmaps disposes it.
        /// </summary>
        private List<BitmapSubtitlesParams> _Bitmaps = new List<BitmapSubtitlesParams>();
        /// <summary>
        /// Kept so that SetLines3 can skip a repaint when the same text arrives again.
        /// </summary>
        private string _Lines;
        /// <summary>
        /// A value of 0 is never stored here, because SetLines3 replaces it with 40.
        /// </summary>
        private int _CharsPerLine;

        /// <summary>
        /// Used as the margin on the left, on the right and below the text block.
        /// </summary>
        private float _LeftBorder;

        public SubtitlesSkiaView()
        {
            BackgroundColor = Xamarin.Forms.Color.Transparent;
            _LeftBorder = (float)Dimentions.LeftRightBorder;

            // UpdateColors runs right away so the colors are valid before the first paint.
            // OnParentSet removes this handler again.
            Engines.AVSettings.OnSubtitlesColorChanged += UpdateColors;
            UpdateColors();

            // Touch events are raised only when this flag is set.
            EnableTouchEvents = true;
            Touch += SubtitlesSkiaView_Touch;

            PaintSurface += SubtitlesSkiaView_PaintSurface;
        }

        /// <summary>
        /// A touch is consumed only when a click handler is set; otherwise it passes through to
        /// views underneath. The click is raised once a tap, on its release.
        /// </summary>
        private void SubtitlesSkiaView_Touch(object sender, SKTouchEventArgs e)
        {
            if (_Click != null)
            {
                e.Handled = true;
                if (e.ActionType == SKTouchAction.Released)
                    _Click.Invoke();
            }
        }

        /// <summary>
        /// Once the view has no parent, the handler is detached so the settings event no longer
        /// holds a reference to this view.
        /// </summary>
        protected override void OnParentSet()
        {
            base.OnParentSet();
            if (Parent == null)
                Engines.AVSettings.OnSubtitlesColorChanged -= UpdateColors;
        }

        /// <summary>
        /// Each setting is a packed uint color that goes through Color.FromUint and is then
        /// converted to SKColor. The fields are written without the view lock.
        /// </summary>
        private void UpdateColors()
        {
            Subtitles_FontColor = Xamarin.Forms.Color.FromUint(Engines.AVSettings.SubtitlesColor).ToSkColor();
            Subtitles_FontPerimeterColor = Xamarin.Forms.Color.FromUint(Engines.AVSettings.SubtitlesPerimeterColor).ToSkColor();
            Subtitles_BackgroundColor = Xamarin.Forms.Color.FromUint(Engines.AVSettings.SubtitlesBackRectColorARGB).ToSkColor();
        }

        /// <summary>
        /// Each bitmap must be an SKBitmap. Every caller takes the view lock first, so the paint
        /// handler never draws a bitmap that has been disposed.
        /// </summary>
        private void DestroyBitmaps()
        {
            foreach (var bp in _Bitmaps)
            {
                ((SKBitmap)bp.Bitmap).Dispose();
                bp.Bitmap = null;
            }

            _Bitmaps.Clear();
        }

        public void OnDestroy()
        {
            lock (this)
            {
                DestroyBitmaps();
            }
        }

        /// <summary>
        /// A null argument only clears the bitmaps. An entry with ext false replaces the current
        /// set, and one with ext true is added to it. For example, calls with ext false, true, true
        /// leave three bitmaps that are drawn together.
        /// </summary>
        public void UpdateBitmap(BitmapSubtitlesParams p)
        {
            lock (this)
            {
                if (p == null || !p.ext)
                {
                    DestroyBitmaps();
                }
                if (p != null)
                {
                    _Bitmaps.Add(p);
                }
            }

            // Invalidation happens outside the lock, so the paint handler can take the lock
            // without waiting.
            MyInvalidate();
        }

        /// <summary>
        /// Bitmaps are always discarded, so text replaces any bitmap subtitles. A charsPerLine of 0
        /// becomes 40.
        /// </summary>
        public void SetLines3(int charsPerLine, string lines)
        {
            lock (this)
            {
                bool hadBitmaps = _Bitmaps.Count > 0;
                DestroyBitmaps();

                // When bitmaps were removed, the same text still needs a repaint so the bitmaps
                // are erased from the screen.
                if (lines == _Lines && !hadBitmaps)
                {
                    return;
                }
                _Lines = lines;

                _CharsPerLine = charsPerLine == 0 ? 40 : charsPerLine;
            }
            MyInvalidate();
        }

        /// <summary>
        /// While the view has no size, this method copies the parent's size into WidthRequest and
        /// HeightRequest and returns without InvalidateSurface. It does nothing if the parent also
        /// has no size.
        /// </summary>
        public void MyInvalidate()
        {
            double w = this.Width;
            double h = this.Height;
            if (w <= 0 || h <= 0)
            {
                try
                {
                    if (Parent == null)
                        return;
                    // If the parent is not a View, this cast throws, and the empty catch swallows
                    // the exception.
                    var parent = (Xamarin.Forms.View)Parent;
                    double ww = parent.Width;
                    double hh = parent.Height;
                    if (ww > 0 && hh > 0)
                    {
                        w = ww;
                        h = hh;
                        WidthRequest = w;
                        HeightRequest = h;
                    }
                    else
                        return;
                }
                catch
                {
                }
                return;
            }
            InvalidateSurface();
        }

        public void SetLongPressEvent(NoPCL.SimpleEventHandler evClick, NoPCL.SimpleEventHandler evLong)
        {
            _LongPressClick = evLong;
            _Click = evClick;
        }

        private void SubtitlesSkiaView_PaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            var canvas = args.Surface.Canvas;

            // Width and Height are in DIPs. Converting them gives the right and bottom edges in
            // surface pixels.
            float r = DisplayState.DipToPixels(Width);
            float b = DisplayState.DipToPixels(Height);

            // The canvas is cleared on every paint, so old subtitles vanish even when there is
            // nothing new to draw.
            canvas.Clear(SKColors.Transparent);

            // UpdateBitmap and SetLines3, called from the decoder thread, replace the text and
            // dispose the bitmaps under the same lock.
            lock (this)
            {
                // Any exception during drawing is swallowed, and the canvas is left cleared.
                try
                {
                    // Bitmaps take precedence. Text is drawn only when no bitmaps are held.
                    if (_Bitmaps.Count > 0)
                    {
                        using (var paint = new SKPaint()
                        {
                            IsAntialias = true,
                            FilterQuality = SKFilterQuality.High,
                        })
                        {
                            foreach (var p in _Bitmaps)
                            {
                                SKRect rect;

                                if (Engines.AVSettings.SubtitlesScale == 1.0f)
                                {
                                    // With no scaling, the fractional edges are multiplied by the
                                    // pixel size and truncated to whole pixels.
                                    rect = new SKRect((int)(r * p.Left), (int)(b * p.Top),
                                    (int)(r * p.Right), (int)(b * p.Bottom));
                                }
                                else
                                {
                                    // The rectangle is scaled about its center. For example, Left
                                    // 0.2, Right 0.8 and scale 1.5 give w = 0.9 and x = 0.5 - 0.45
                                    // = 0.05, so the bitmap spans 0.05 to 0.95 of the width.
                                    var w = (p.Right - p.Left) * Engines.AVSettings.SubtitlesScale;
                                    var h = (p.Bottom - p.Top) * Engines.AVSettings.SubtitlesScale;
                                    var x = (p.Right + p.Left) / 2.0f - w / 2.0f;
                                    var y = (p.Top + p.Bottom) / 2.0f - h / 2.0f;

                                    rect = new SKRect((int)(r * x), (int)(b * y),
                                    (int)(r * (x + w)), (int)(b * (y + h)));
                                }

                                canvas.DrawBitmap((SKBitmap)p.Bitmap, rect, paint);
                            }
                        }
                    }
                    else if (!string.IsNullOrEmpty(_Lines))
                    {
                        using (var paint = new SKPaint()
                        {
                            Style = SKPaintStyle.StrokeAndFill,
                            Typeface = SKTypeface.FromFamilyName("Consolas", SKFontStyle.Bold),
                            IsAntialias = true

                        })
                        {
                            int cpl = _CharsPerLine == 0 ? 40 : _CharsPerLine;
                            string[] lines = MyStrings.SplitLines(_Lines);
                            var v = MyStrings.SubsMaxLinesLen(lines);
                            if (v > cpl)
                            {
                                cpl = v;
                            }
                            // The width of five 'W's at the default paint size is converted and
                            // scaled to min(40, _CharsPerLine) characters. The scale factor then
                            // fits that many wide characters between the side borders. For
                            // example, 50 px for "WWWWW" and 40 chars give 400 px, and with r =
                            // 1000 and a border of 20 the scale is 960 / 400 = 2.4.
                            var wTest = DisplayState.DipToPixels(paint.MeasureText("WWWWW")) * (float)Math.Min(40, _CharsPerLine) / 5.0f;

                            float scale = (r - _LeftBorder * 2) / wTest;

                            // The user's subtitle scale is applied on top of the fitted size.
                            paint.TextSize = paint.TextSize * scale * Engines.AVSettings.SubtitlesScale;
                            // This is measured again at the final size and used to center a block
                            // of _CharsPerLine characters horizontally.
                            wTest = paint.MeasureText("WWWWW") * _CharsPerLine / 5.0f;

                            float yOffset = paint.TextSize + 1;
                            // t is the top of the first line. Room for three lines is reserved
                            // above the bottom border, moved down one line when there are at most
                            // two lines, and then raised half a line. For example, b = 1000,
                            // TextSize 40 (pitch 41) and border 20 give 857, then 898 for two
                            // lines, then 877.5.
                            float t = b - 3 * yOffset - _LeftBorder;
                            if (lines.Length <= 2)
                                t += yOffset;

                            t -= yOffset /2;
                            float hLeft = (r - wTest) / 2.0f;
                            foreach (string ln in lines)
                            {
                                // Every line starts at the same hLeft, so lines are not centered
                                // one by one.
                                DrawLine(ln, canvas, paint, hLeft, t);
                                t += yOffset;
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Splits the text at the control characters 16 to 23. The text between them is drawn as
        /// segments from left to right, and each control character sets the colors for the text
        /// that follows it and is not drawn itself.
        /// </summary>
        private void DrawLine(string text, SKCanvas canvas, SKPaint paint, float l, float t)
        {
            float textSize = paint.TextSize;

            int posBegin = 0;
            int posEnd = 0;
            int len = text.Length;

            SKColor fpColor = Subtitles_FontPerimeterColor;
            SKColor fColor = Subtitles_FontColor;

            for (; posEnd < len;)
            {
                posEnd = len;

                for (int p = posBegin; p < len; p++)
                {
                    char ch = text[p];
                    if (ch >= 16 && ch <= 23)
                    {
                        posEnd = p;
                        break;
                    }
                }

                // Empty segments are skipped, such as a leading control character or two control
                // characters in a row.
                if (posEnd > posBegin)
                {
                    string ss = text.Substring(posBegin, posEnd - posBegin);
                    MyStrings.DetectLeftRightSpaces(ss, out int leftSpaces, out int rightSpaces);
                    // The outline width is the smaller of the DIP value PixelsToDip gives for 3
                    // and one twelfth of the text size. For example, TextSize 24 gives at most 2.
                    float borderWidth = (float)Math.Min(DisplayState.PixelsToDip(3), paint.TextSize / 12);
                    SKRect bounds = new SKRect();
                    paint.MeasureText(ss, ref bounds);
                    var ww = bounds.Width;
                    float x1 = l + borderWidth / 2f;

                    float y2 = t + borderWidth / 2f;
                    // FontMetrics.Top is negative in Skia, so subtracting it moves the baseline
                    // down by the ascent from the line top t. A fixed 12 px is then taken back
                    // off.
                    float y1 = t - paint.FontMetrics.Top - 12f + borderWidth / 2f;
                    if (Engines.AVSettings.bSubtitlesBackRect)
                    {
                        // The measured width divided by the character count. The background
                        // rectangle is widened by half of this on each side.
                        float onePixelWidth = ww / ss.Length;

                        float left = paint.MeasureText(ss.Substring(0, leftSpaces));
                        // Leading and trailing spaces are excluded, so the background covers only
                        // the visible characters.
                        string ss2 = ss.Substring(leftSpaces, ss.Length - rightSpaces - leftSpaces);
                        float center = paint.MeasureText(ss2);

                        paint.Color = Subtitles_BackgroundColor;
                        paint.Style = SKPaintStyle.StrokeAndFill;
                        paint.StrokeWidth = 0;

                        // This uses the x, y, width, height overload of DrawRect. The box runs
                        // from 1 px above t to the text size plus 2 in height.
                        canvas.DrawRect(l + left - onePixelWidth / 2, y2 - 1, center + onePixelWidth, textSize + 2, paint);
                    }
                    else
                    {
                        // In outline mode a stroke pass in the perimeter color is drawn first, and
                        // the fill pass after it covers the inner half of that stroke.
                        paint.Color = fpColor;
                        paint.Style = SKPaintStyle.Stroke;
                        paint.StrokeWidth = borderWidth;

                        canvas.DrawText(ss, x1, y1, paint);
                        paint.Style = SKPaintStyle.Fill;
                    }
                    paint.Color = fColor;
                    canvas.DrawText(ss, x1, y1, paint);

                    // The next segment begins after this one's measured width plus the outline
                    // width.
                    l = l + ww + borderWidth;
                }
                if (posEnd < len)
                {
                    char ch = text[posEnd];
                    if (ch >= 16 && ch <= 23)
                    {
                        fColor = GetColor(ch - 16);
                        // Colors 0 to 3 get a white outline and 4 to 7 a black one. For example,
                        // char 20 gives Blue on black, and char 17 gives Red on white.
                        fpColor = ch - 16 >= 4 ? SKColors.Black : SKColors.White;
                    }
                    posBegin = posEnd + 1;
                }
            }
        }

        /// <summary>
        /// A palette built once when first needed and shared by every instance.
        /// </summary>
        static private SKColor[] g_Colors = null;

        static public SKColor GetColor(int index)
        {
            if (g_Colors == null)
            {
                g_Colors = new SKColor[]
                {
                    SKColors.Black,
                    SKColors.Red,
                    SKColors.Green,
                    SKColors.Yellow,
                    SKColors.Blue,
                    SKColors.Magenta,
                    SKColors.Cyan,
                    SKColors.White
                };
            }
            // Masking with 7 keeps any index in 0 to 7. For example, 9 maps to 1, which is Red.
            return g_Colors[index & 0x7];
        }
    }
}
