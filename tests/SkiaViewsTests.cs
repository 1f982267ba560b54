/*
 * Drives the Skia views through the Host helpers: each test lays a view out, sends touches or
 * changes a setting, then checks the events raised or pixels of the last painted image. Static
 * settings such as AVSettings, Audio mute and ZoomIn are set back after use, so the next test
 * starts from the same values.
 */
using System;
using System.Collections.Generic;
using BaseEngineCP;
using CPC.Actions;
using PriroRel.Engines;
using PriroRel.MyViews.Skia;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using UIC.OSD;
using Xunit;
using static PriroRel.Tests.Host;

namespace PriroRel.Tests
{
    public class SubtitlesTests
    {
        [Fact]
        public void ColourCodeSwitchesTheColourOfTheTextAfterIt()
        {
            AVSettings.SubtitlesColor = 0xFFFFFFFF;
            var view = Layout(new SubtitlesSkiaView(), 400, 200);
            view.SetLines3(8, "WWWW\u0014WWWW");

            int blueLeft = 0, blueRight = 0;
            // Strongly blue pixels are counted on each side of x = 190. None on the left, where
            // the text before the code lies, and over 100 on the right, show that the colour
            // switches only after the code.
            for (int x = 0; x < 400; x++)
                for (int y = 0; y < 200; y++)
                {
                    var c = Pixel(view, x, y);
                    if (c.Alpha > 200 && c.Blue > 200 && c.Red < 60 && c.Green < 60)
                        if (x < 190) blueLeft++; else blueRight++;
                }
            Assert.Equal(0, blueLeft);
            Assert.True(blueRight > 100);
        }

        [Fact]
        public void BitmapIsScaledAboutItsCentreAndReplacesTheText()
        {
            var view = Layout(new SubtitlesSkiaView(), 400, 200);
            // Text is set first, so the test can show the bitmap replacing it.
            view.SetLines3(0, "text");
            var bitmap = new SKBitmap(20, 20);
            bitmap.Erase(SKColors.Orange);
            AVSettings.SubtitlesScale = 1.5f;
            try
            {
                view.UpdateBitmap(new BitmapSubtitlesParams { Bitmap = bitmap, Left = 0.2f, Top = 0.5f, Right = 0.4f, Bottom = 0.7f });
            }
            finally
            {
                // The scale is back to 1 before any pixel is read, so the scaled picture shows
                // that UpdateBitmap takes the scale when it runs.
                AVSettings.SubtitlesScale = 1.0f;
            }
            // At 1.5 the rectangle 0.2..0.4 grows to 0.15..0.45 of the width.
            Assert.Equal(SKColors.Orange, Pixel(view, 62, 120));
            Assert.Equal(0, Pixel(view, 185, 120).Alpha);
            Assert.Equal(0, Pixel(view, 200, 195).Alpha);
        }

        [Fact]
        public void PaintWaitsWhileTheDecoderThreadHoldsTheSubtitles()
        {
            var view = Layout(new SubtitlesSkiaView(), 400, 200);
            var bitmap = new SKBitmap(20, 20);
            bitmap.Erase(SKColors.Orange);
            view.UpdateBitmap(new BitmapSubtitlesParams { Bitmap = bitmap, Left = 0.2f, Top = 0.5f, Right = 0.4f, Bottom = 0.7f });
            var paint = new System.Threading.Thread(view.InvalidateSurface);
            // UpdateBitmap and SetLines3 dispose the bitmaps while they hold the view.
            lock (view)
            {
                paint.Start();
                // The paint thread is still blocked after 300 ms while the test holds the view's
                // lock; the last Join waits for it to finish once the lock is released.
                Assert.False(paint.Join(300));
            }
            paint.Join();
        }

        [Fact]
        public void TapIsReportedOnlyWithAClickHandlerAndColourChangesReachTheView()
        {
            var view = Layout(new SubtitlesSkiaView(), 400, 200);
            var touch = new SKTouchEventArgs(1, SKTouchAction.Pressed, new SKPoint(10, 10), true);
            view.OnTouch(touch);
            // Without a click handler the view leaves a press unhandled.
            Assert.False(touch.Handled);

            int clicks = 0;
            view.SetLongPressEvent(() => clicks++, null);
            foreach (var action in new[] { SKTouchAction.Pressed, SKTouchAction.Moved, SKTouchAction.Released })
            {
                touch = new SKTouchEventArgs(1, action, new SKPoint(10, 10), action != SKTouchAction.Released);
                view.OnTouch(touch);
                Assert.True(touch.Handled);
                // With a handler every action is handled, and the click counts only on release.
                Assert.Equal(action == SKTouchAction.Released ? 1 : 0, clicks);
            }

            AVSettings.SubtitlesColor = 0xFF00FF00;
            // The colour is ARGB, so 0xFF00FF00 is opaque green; it is set back to white just
            // after.
            Assert.Equal(new SKColor(0, 255, 0), view.Subtitles_FontColor);
            AVSettings.SubtitlesColor = 0xFFFFFFFF;
        }
    }

    public class TimeShiftTests
    {
        static readonly DateTime Begin = new DateTime(2026, 12, 24, 12, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Builds a 600 by 40 bar over one hour from Begin, with the cursor at 10 minutes and half
        /// the range buffered, and collects the seeks its model asks for.
        /// </summary>
        static (TimeShiftTrackBarView, List<DateTime>) Bar(bool enabled)
        {
            var view = Layout(new TimeShiftTrackBarView(), 600, 40);
            var seeks = new List<DateTime>();
            view._Model = new TimeShiftTrackBarModel(view, seeks.Add);
            view._Model.Update(Begin, Begin.AddHours(1), Begin.AddMinutes(10), 0.5, enabled);
            return (view, seeks);
        }

        [Fact]
        public void DragMovesTheCursorInsideTheBufferAndReleaseSeeks()
        {
            var (view, seeks) = Bar(true);
            Touch(view, 0.2, SKTouchAction.Pressed);
            Touch(view, 0.4, SKTouchAction.Moved);
            // A move while pressed drags the cursor without seeking yet.
            Assert.Equal(TimeShiftTrackBarModel.EState.Touched, view._Model._State);
            Assert.Empty(seeks);

            Touch(view, 0.9, SKTouchAction.Released);
            // The release at 0.9 of the width lies past the half-full buffer, so the seek stops at
            // the buffer's end, 30 minutes after Begin.
            Assert.Equal(new[] { Begin.AddMinutes(30) }, seeks);
            Assert.Equal(TimeShiftTrackBarModel.EState.Normal, view._Model._State);
            // Past the half-full buffer the scale keeps its own colour.
            Assert.Equal(MyColors.ThirdColor.ToSkColor(), Pixel(view, 540, 20));
        }

        [Fact]
        public void DisabledBarIgnoresTouchesAndIsDrawnInTheDisabledColour()
        {
            var (view, seeks) = Bar(false);
            Touch(view, 0.2, SKTouchAction.Pressed);
            Touch(view, 0.3, SKTouchAction.Released);
            Assert.Empty(seeks);
            Assert.Equal(Begin.AddMinutes(10), view._Model._UtcCurrentTime);
            // The cursor at 10 of 60 minutes is filled with the disabled cursor colour.
            int x = (int)view._Model.TimeToIntCursor(Begin.AddMinutes(10), 600 - 2 * view._Model._HorPadding - 1);
            Assert.Equal(MyColors.TsCursorNormalDisabledColor.ToSkColor(), Pixel(view, x, 20));
        }

        [Fact]
        public void EventsAreFoundFromStartUpToButNotIncludingTheEnd()
        {
            var events = new EPG.Data.EpgEventList
            {
                new EPG.Data.EpgEvent { UtcTime = Begin, UtcEndTime = Begin.AddMinutes(30) },
                new EPG.Data.EpgEvent { UtcTime = Begin.AddMinutes(40), UtcEndTime = Begin.AddMinutes(60) },
            };
            // The gap from 30 to 40 minutes and the last end at 60 give -1.
            Assert.Equal(0, events.FindEventForTime(Begin));
            Assert.Equal(-1, events.FindEventForTime(Begin.AddMinutes(30)));
            Assert.Equal(1, events.FindEventForTime(Begin.AddMinutes(40)));
            Assert.Equal(-1, events.FindEventForTime(Begin.AddMinutes(60)));
        }
    }

    public class VolumeTests
    {
        [Fact]
        public void TouchSetsTheVolumeAndMuteChangesTheColours()
        {
            var view = Layout(new VolumeView(), 200, 100);
            var changes = new List<(double, bool)>();
            view.VolumeManualChanging += (v, up) => changes.Add((v, up));
            Touch(view, 0.5, SKTouchAction.Moved);
            Touch(view, 0.97, SKTouchAction.Released);
            // A move to 0.5 reports 0.5 while still pressed, and a release at 0.97 snaps to 1.0
            // and reports the release.
            Assert.Equal(new[] { (0.5, false), (1.0, true) }, changes);

            // The wedge's value part below (150, 80) has the value colour, the muted one the mute colour.
            view.SetVolume(1);
            Assert.Equal(MyColors.VolumeValueBackground.ToSkColor(), Pixel(view, 150, 80));
            Audio._m.bMute = true;
            try
            {
                view.MyInvalidate();
                // Alpha is set to 255 on both sides, so only red, green and blue are compared.
                Assert.Equal(MyColors.VolumeBackgroundInMuteState.ToSkColor().WithAlpha(255), Pixel(view, 150, 80).WithAlpha(255));
            }
            finally
            {
                // Mute is static and is put back even when the check fails.
                Audio._m.bMute = false;
            }
        }

        [Fact]
        public void SmallMovesAreIgnoredAndTheEndsSnap()
        {
            var view = Layout(new VolumeView(), 200, 100);
            var changes = new List<(double, bool)>();
            view.VolumeManualChanging += (v, up) => changes.Add((v, up));
            Touch(view, 0.25, SKTouchAction.Moved);
            Touch(view, 0.2515, SKTouchAction.Moved);
            Touch(view, 0.03, SKTouchAction.Moved);
            Touch(view, 1.4, SKTouchAction.Moved);
            // The move from 0.25 to 0.2515 is too small to report, 0.03 snaps to 0, and 1.4, past
            // the right end, gives 1.
            Assert.Equal(new[] { (0.25, false), (0.0, false), (1.0, false) }, changes);
        }
    }

    public class ZoomTests
    {
        [Fact]
        public void TouchIsReportedAndTheBarIsFilledUpToTheZoom()
        {
            var view = Layout(new ZoomCustomView(), 250, 40);
            var touches = new List<float>();
            view.TouchChanging += touches.Add;
            Touch(view, 0.4, SKTouchAction.Pressed);
            Assert.Equal(new[] { 0.4f }, touches);

            // 175% lies halfway between 50 and 300.
            ZoomIn.SetZoom(175);
            try
            {
                view.InvalidateSurface();
                Assert.Equal(MyColors.VolumeValueBackground.ToSkColor(), Pixel(view, 110, 20));
                Assert.NotEqual(MyColors.VolumeValueBackground.ToSkColor(), Pixel(view, 140, 20));
            }
            finally
            {
                // Zoom is put back to 100, so later tests start from it.
                ZoomIn.SetZoom(100);
            }
        }
    }
}
