/*
 * Draws a timeshift track bar on a Skia canvas: a filled and framed rectangle, a fill proportional
 * to the buffer level, vertical marks at EPG event boundaries, and a cursor at the current time.
 * All positions and times come from _Model, which must be set before the first paint or touch.
 * Each paint recomputes the bar rectangle and writes the vertical padding back into the model.
 * Touch positions arrive as fractions of the width, are converted to pixels and passed to the
 * model's View_OnMouseDown, View_OnMove and View_OnMouseUp.
 */
using BaseGui;
using CPC;
using CPC.UI;
using PriroRel.MyViews.Helpers;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System;
using UIC.OSD;
using Xamarin.Forms;

namespace PriroRel.MyViews.Skia
{
    /// Класс - баннер в виде трек-бара
    internal class TimeShiftTrackBarView : SKCanvasView, ITimeShiftTrackBarView, IMouseNeededFlag
    {
        internal TimeShiftTrackBarModel _Model;
        public FormsMyControlHelper _FormsMyControlHelper;
        /// <summary>
        /// Recomputed at the start of every paint. DrawScale and DrawCursor read it, so they must
        /// run after CalcScaleRect.
        /// </summary>
        private SKRect _MainRect;
        private float _LastBufferWidth;
        private SKColor _MainColor = MyColors.MainColor.ToSkColor();
        private SKColor _SecondColor = MyColors.SecondColor.ToSkColor();
        private SKColor _ThirdColor = MyColors.ThirdColor.ToSkColor();
        /// <summary>
        /// Built from the same source color as the bar fill.
        /// </summary>
        private SKColor _MainColorDisabled = MyColors.ThirdColor.ToSkColor();
        private SKColor _FilledBackground = MyColors.TsScaleBufferFullness.ToSkColor();

        public TimeShiftTrackBarView()
        {
            _FormsMyControlHelper = new FormsMyControlHelper(this, Xamarin.Forms.Color.Transparent);
            _FormsMyControlHelper.IsFocusable = false;
            _FormsMyControlHelper.IsPressEffect = false;
            _FormsMyControlHelper.IsFocusEffect = false;
            this.PaintSurface += TimeShiftTrackBarView_PaintSurface;
            new MySkiaTouchHelper(this, OnMyTouchProcess);
        }

        /// <summary>
        /// Lets other code request a repaint without touching Skia directly.
        /// </summary>
        public void InvalidateFromModel()
        {
            InvalidateSurface();
        }

        /// <summary>
        /// v is a fraction of the view width. For example, v = 0.25 on an 800 px wide surface
        /// becomes 200 px. Only the release also passes the height, and other touch actions are
        /// ignored.
        /// </summary>
        private void OnMyTouchProcess(float v, SKTouchAction ev)
        {
            double width = DisplayState.DipToPixels(Width);

            switch (ev)
            {
                case SKTouchAction.Moved:
                    _Model.View_OnMove(v * width, width);
                    break;

                case SKTouchAction.Released:
                    _Model.View_OnMouseUp(v * width, width, DisplayState.DipToPixels(Height));
                    break;

                case SKTouchAction.Pressed:
                    _Model.View_OnMouseDown(v * width, width);
                    break;
            }
        }

        private void TimeShiftTrackBarView_PaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            var info = args.Info;
            var canvas = args.Surface.Canvas;

            _MainRect = CalcScaleRect(info);

            canvas.Clear();

            using (var paint = new SKPaint()
            {
                Style = SKPaintStyle.Fill,

                Color = _ThirdColor
            })
            {
                using (SKPath path = new SKPath())
                {
                    // The same path is filled and then stroked, so the frame color shows whether
                    // the model is enabled.
                    path.AddRect(_MainRect);
                    canvas.DrawPath(path, paint);

                    paint.Style = SKPaintStyle.Stroke;
                    paint.Color = _Model._Enabled ? _MainColor : _MainColorDisabled;
                    canvas.DrawPath(path, paint);

                    // Nothing is drawn until a begin time is set. The cursor is drawn only when
                    // DrawScale reports that a timeshift is present.
                    if (_Model._UtcBeginTime != DateTime.MinValue
                        && DrawScale(canvas))
                        DrawCursor(canvas);
                }
            }
        }

        /// <summary>
        /// The vertical padding is a quarter of the height and is stored in the model. The
        /// horizontal padding comes from the model. For example, 400x40 with HorPadding 10 gives
        /// the rectangle (10, 10, 389, 30).
        /// </summary>
        private SKRect CalcScaleRect(SKImageInfo info)
        {
            int height = info.Height;
            int width = info.Width;
            _Model._VertPadding = height / 4f;

            return new SKRect(_Model._HorPadding, _Model._VertPadding,
                width - _Model._HorPadding - 1, height - _Model._VertPadding);
        }

        private bool DrawScale(SKCanvas canvas)
        {
            double length = _MainRect.Width;

            // Список событий
            int beginEventIndex = -1;
            int endEventIndex = -1;

            EPG.Data.EpgEventList events = null;

            bool ts = false;

            var channel = EPG.EpgInstance.MainStorage.CurrentEpgChannel;
            if (channel != null)
            {
                events = channel.Events;
                // The begin and end times are looked up as event indexes. Event marks are drawn
                // only when both lookups return a non-negative index.
                beginEventIndex = events.FindEventForTime(_Model._UtcBeginTime);
                endEventIndex = events.FindEventForTime(_Model._UtcEndTime);
            }

            if (_Model.IsTimeshiftPresent())
            {
                ts = true;
                using (var backgroundPointsPaint = new SKPaint()
                {
                    Style = SKPaintStyle.Fill,

                    Color = _FilledBackground
                })
                {
                    using (SKPath bgPath = new SKPath())
                    {
                        // The buffer level is a fraction of the bar width, truncated to whole
                        // pixels. For example, 0.5 of 380 gives 190.
                        _LastBufferWidth = (int)(_MainRect.Width * _Model._BufferLevel);
                        bgPath.AddRect(new SKRect(_MainRect.Left, _MainRect.Top, _MainRect.Left + _LastBufferWidth, _MainRect.Bottom));
                        canvas.DrawPath(bgPath, backgroundPointsPaint);
                    }
                }
            }

            if (beginEventIndex >= 0 && endEventIndex >= 0)
                using (var paint = new SKPaint()
                {
                    Style = SKPaintStyle.Stroke,
                    StrokeWidth = 2,
                    Color = _SecondColor,
                })
                {
                    using (SKPath path = new SKPath())
                    {
                        // Every event from the begin index to the end index, inclusive, adds its
                        // start and end lines to one path. A start left of the bar or an end right
                        // of it is left out, and NaN positions are skipped.
                        for (int i = beginEventIndex; i <= endEventIndex; i++)
                        {
                            float x1 = _Model.TimeToIntMarker(events[i].UtcTime, length);
                            float x2 = _Model.TimeToIntMarker(events[i].UtcEndTime, length);

                            if (!double.IsNaN(x1)
                                && x1 >= _MainRect.Left)
                            {
                                path.MoveTo(x1, _MainRect.Top);
                                path.LineTo(x1, _MainRect.Bottom);
                            }
                            if (!double.IsNaN(x2)
                                && x2 <= _MainRect.Right)
                            {
                                path.MoveTo(x2, _MainRect.Top);
                                path.LineTo(x2, _MainRect.Bottom);
                            }
                        }

                        canvas.DrawPath(path, paint);
                    }
                }

            // The result tells the paint handler whether to draw the cursor.
            return ts;
        }

        /// <summary>
        /// In the Normal state the cursor is a filled, framed bar two thirds of
        /// TsCursorNormalHeight wide and as tall as the track. In the other states it is a hollow
        /// rectangle TsCursorTouchedHeight wide that sticks out a quarter of that height above and
        /// below. For example, 20 gives 5 px of overhang and a 5 px stroke.
        /// </summary>
        private void DrawCursor(SKCanvas canvas)
        {
            float v = (float)_Model.TimeToIntCursor(_Model._UtcCurrentTime, _MainRect.Width);

            var mainColor = _Model._Enabled ? _MainColor : _MainColorDisabled;

            using (SKPath path = new SKPath())
            {
                if (_Model._State == TimeShiftTrackBarModel.EState.Normal)
                {
                    float h2 = (float)(Dimentions.TsCursorNormalHeight / 3.0);
                    path.AddRect(new SKRect(v - h2, _MainRect.Top, v + h2, _MainRect.Bottom));

                    using (var paint = new SKPaint()
                    {
                        Style = SKPaintStyle.Fill,
                        Color = (_Model._Enabled ? MyColors.TsCursorNormalColor : MyColors.TsCursorNormalDisabledColor).ToSkColor(),
                    })
                    {
                        canvas.DrawPath(path, paint);

                        paint.Style = SKPaintStyle.Stroke;
                        paint.Color = (_Model._Enabled ? MyColors.TsCursorNormalFrame : MyColors.TsCursorNormalDisabledFrame).ToSkColor();
                        canvas.DrawPath(path, paint);
                    }
                }
                else
                {
                    float h2 = (float)(Dimentions.TsCursorTouchedHeight / 4.0);
                    using (var paint = new SKPaint()
                    {
                        Style = SKPaintStyle.Stroke,
                        Color = mainColor,
                        StrokeWidth = (float)Dimentions.TsCursorTouchedHeight / 4
                    })
                    {
                        path.AddRect(new SKRect(v - h2 * 2, _MainRect.Top - h2, v + 2 * h2, _MainRect.Bottom + h2));
                        canvas.DrawPath(path, paint);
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
