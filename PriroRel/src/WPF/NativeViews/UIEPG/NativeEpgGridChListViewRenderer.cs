/*
 * Two Xamarin.Forms renderers that draw EPG grid parts into a WPF Image through a DrawingGroup
 * wrapped in a DrawingImage. The channel-column renderer draws only the rows visible in the scroll
 * window: a focus highlight, a logo and a trimmed caption for each row. It maps taps to rows,
 * where a first tap selects the row and a tap on the focused row opens it. The time-header
 * renderer rounds the visible start time down to a one-hour step and places a time label at each
 * later step, converting seconds to dip with ScaleMulDip. Each renderer sets itself as the view's
 * Renderer, so the view can call MyInvalidate or Update.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using PriroRel.WPF.Code;
using UIC.Helpers;
using Xamarin.Forms.Platform.WPF;
using Color = System.Windows.Media.Color;

namespace PriroRel.WPF.NativeViews.UIEPG
{

    class NativeEpgGridChListViewRenderer : ViewRenderer<Xamarin.Forms.View, System.Windows.Controls.Image>, MyViews.UIEPG.NativeEpgGridChListView.INativeEpgGridChListViewRenderer
    {
        private MyViews.UIEPG.NativeEpgGridChListView _View;

        private UIEpg.EpgGridPanelState _State;

        /// <summary>
        /// This is the view's node list, and its row indexes match the row positions used when
        /// drawing and when hit-testing taps.
        /// </summary>
        internal List<UIEpg.EpgChListNode2> _Nodes;
        private UIEpg.EventsGridModel _Model;
        private double _FontSize;
        private Color _FontColor;

        /// <summary>
        /// The caption is drawn this far below the top of its row.
        /// </summary>
        private double _MarginTopBottom;

        private Helpers.MyLongPressDetector _MyLongPressDetector;

        private bool _bLogoPresent;
        private BaseTypes.ChannelsTreeFormat.ETreeLayoutStyle _ChLogosStyle;

        public NativeEpgGridChListViewRenderer()
        {
            _FontColor = MyColors.MainColor.FormsColor2WPF();
            _FontSize = Dimentions.Font_Medium;

            _MarginTopBottom = Dimentions.ChannelsItemsBorder;
        }
        /// <summary>
        /// A detached element loses its press detector and its renderer link. The native Image is
        /// created only once and stretches its drawing to fill. A new element supplies the state,
        /// nodes and model.
        /// </summary>
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.View> e)
        {
            base.OnElementChanged(e);

            if (e.OldElement != null)
            {
                if (_MyLongPressDetector != null)
                {
                    _MyLongPressDetector.OnLongClick -= CallLongClick;
                    _MyLongPressDetector.OnTouch -= CallTouch;
                    _MyLongPressDetector.DoneEvents();
                }
                _View.Renderer = null;
                _View = null;
                _Model = null;
            }
            if (e.NewElement != null)
            {
                if (Control == null)
                {
                    SetNativeControl(new System.Windows.Controls.Image());
                    Control.Stretch = System.Windows.Media.Stretch.Fill;
                }

                _View = (MyViews.UIEPG.NativeEpgGridChListView)e.NewElement;
                _State = _View._Model._State;

                _Nodes = _View._Nodes;
                _Model = _View._Model;


                _View.Renderer = this;
                // A zero offset keeps tap coordinates local to the Image.
                _MyLongPressDetector = new Helpers.MyLongPressDetector(Control, 0);
                _MyLongPressDetector.OnLongClick += CallLongClick;
                _MyLongPressDetector.OnTouch += CallTouch;
            }
        }

        private void CallTouch(double x, double y)
        {
            // The drawing is shifted up by _View.Y, so adding it maps a tap back to content space.
            // For example, y 30, View.Y 90 and a row height of 40 give (30+90)/40, which is row 3.
            // Taps past the last row are ignored.
            int row = (int)((y + _View.Y) / _State.RowHeightDip);
            if (_Nodes.Count <= row)
                return;

            // A tap on an unfocused row only selects it, posted to the UI thread. The model is
            // checked inside the callback because the renderer may be detached by the time it
            // runs.
            if (_State.FocusedRowIndex != row)
            {
                CPC.CpcApi.Owner.Threads_AlwaysAsyncUIRun(
                    () =>
                    {
                        if (_Model != null)
                        {
                            _Model.SelectEvent(row, _State.UtcFocusedTime, PriroRel.UIEpg.EventsGridModel.ECenterMode.EventCenter, true);
                        }
                    });
                return;
            }


            // A tap on the already focused row opens it: a folder passes its first child node to
            // the channel-list state, and a channel opens through the model.
            if (_Nodes[row].IsFolder)
            {
                var firstChild = _Nodes[row].Node.Nodes[0];
                CPC.UI.UIChList.State.Set2(firstChild, true, false);
            }
            else
            {
                _Model.IGridForChList_OpenChannelByNodeIndex(row);
            }
        }

        private void CallLongClick(double x, double y)
        {

        }


        public void OnDestroy()
        {

        }

        public void OnUpdateChannelList(bool isLogoPresent)
        {
            _bLogoPresent = isLogoPresent;
            _ChLogosStyle = isLogoPresent ? CPC.UIOptions.ChListStyleForLogos : BaseTypes.ChannelsTreeFormat.ETreeLayoutStyle.OneAfterOne;
        }
        public void MyInvalidate()
        {

            // There is nothing to draw until the view has a positive width.
            if (_View == null || _View.Width <= 0)
                return;

            var rect = new System.Windows.Rect(0, 0, _View.Width, _View.Height);

            // Visible rows come from the scroll position and the window height. For example, top
            // 100, window 500 and row height 40 give start 100/40 = 2 and finish (600+39)/40-1,
            // truncated to 14. Finish is then clamped to the last node.
            double top = _Model._ScrollFilter.PrevY;
            if (top < 0)
                top = 0;
            var screenHeightDip = _View._Model.WindowHeightDip;
            var bottom = top + screenHeightDip;
            var visibleRowStart = (int)(top / _State.RowHeightDip);
            var visibleRowFinish = (int)((bottom + _State.RowHeightDip - 1) / _State.RowHeightDip - 1);
            if (visibleRowFinish >= _Nodes.Count)
                visibleRowFinish = _Nodes.Count - 1;

            var visibleRowsStart = (float)(visibleRowStart * _State.RowHeightDip);
            // The text area is the view width less LeftRightBorder plus ScrollbarWidth.
            var textRectW = (float)rect.Width - (float)(Dimentions.LeftRightBorder - Dimentions.ScrollbarWidth);
            const float logoMargin = 5;
            // The logo box is square, with sides equal to the row height.
            var logoW = _State.RowHeightDip;
            var logoH = _State.RowHeightDip;
            // Content is drawn at absolute row positions, then translated up by the view's Y and
            // clipped to a window starting there, so the part at that offset lands at the Image
            // origin.
            var croppedTop = (float)_View.Y;

            var brush = new System.Windows.Media.SolidColorBrush(_FontColor);

            var drawingGroup = new System.Windows.Media.DrawingGroup();
            using (var drawingContext = drawingGroup.Open())
            {
                try
                {
                    drawingContext.PushTransform(new System.Windows.Media.TranslateTransform(0, -croppedTop));

                    var clippedRect = new Rect(0, croppedTop, textRectW, _View.Height);
                    drawingContext.PushClip(new System.Windows.Media.RectangleGeometry(clippedRect));

                    // A stroke with a transparent pen makes the drawing's bounds cover the whole
                    // clip area. The DrawingImage takes its size from those bounds, so the scale
                    // under Stretch.Fill stays fixed.
                    drawingContext.DrawRectangle(null, new System.Windows.Media.Pen(System.Windows.Media.Brushes.Transparent, 1), clippedRect);

                    // The highlight is drawn only when the focused row is in the visible range.
                    // Folders use FocusedColor and channels use EpgActiveButNotFocusedColor.
                    // Right-menu mode starts the highlight 50 dip to the left.
                    if (_State.FocusedRowIndex >= 0)
                    {
                        var curInd = _State.FocusedRowIndex;
                        if (_Nodes.Count > 0 && curInd >= visibleRowStart && curInd <= visibleRowFinish)
                        {
                            float ry = (float)(curInd * _State.RowHeightDip);
                            var rcFocus = new Rect(CPC.UIOptions.RightMenuMode ? -50 : 0, ry, textRectW, _State.RowHeightDip);

                            var focBrush = MyColors.FocusedColor.FormsColor2WPF();
                            if (!_Nodes[_State.FocusedRowIndex].IsFolder)
                            {
                                focBrush = MyColors.EpgActiveButNotFocusedColor.FormsColor2WPF();
                            }

                            drawingContext.DrawRectangle(new System.Windows.Media.SolidColorBrush(focBrush), null, rcFocus);
                        }
                    }



                    if (_Nodes.Count == 0)
                    {
                        var textUnknown = CreateCaptionFormattedText(CPC.Loc.g.GetString("No channels"), brush, textRectW, rect.Height - 1);
                        drawingContext.DrawText(textUnknown, new System.Windows.Point(Dimentions.LeftRightBorder, 0));
                    }
                    else
                    {
                        var ry = visibleRowsStart;


                        for (int i = visibleRowStart; i <= visibleRowFinish; i++)
                        {
                            var nodeData = _Nodes[i];
                            var node = nodeData.Node;
                            float x = 0;

                            // A logo with zero width is treated as missing.
                            var img = WpfChListImages.UpdateLogoImage(node);
                            if (img != null && img.Width <= 0)
                                img = null;

                            if (img != null)
                            {
                                var imgRect = new System.Windows.Rect(0, 0, img.Width, img.Height);

                                // The logo is fitted inside the square inset by logoMargin on
                                // every side; for example, row height 40 gives a 30 by 30 box at
                                // (5, ry+5).
                                var srcLogoR = CalcLogoDestHelper(x + logoMargin, ry + logoMargin, logoW - 2 * logoMargin, logoH - 2 * logoMargin, img);
                                try
                                {
                                    // A failing image draw is swallowed, so that row keeps its
                                    // caption and only the logo is skipped.
                                    drawingContext.DrawImage(img, srcLogoR);
                                }
                                catch
                                {
                                }
                                // The caption starts after the logo and a margin, or at
                                // LeftRightBorder when there is no logo.
                                x += logoW + logoMargin;
                            }
                            else
                            {
                                x += (float)Dimentions.LeftRightBorder;
                            }

                            var txtR = new Rect(x, ry + _MarginTopBottom, textRectW - x, _State.RowHeightDip);

                            var text = CreateCaptionFormattedText(nodeData.NodeCaption, brush, txtR.Width, txtR.Height);
                            drawingContext.DrawText(text, txtR.TopLeft);

                            ry += (float)_State.RowHeightDip;

                        }
                    }
                    // Pops the clip, and then the next Pop removes the translation, in reverse
                    // order of the pushes.
                    drawingContext.Pop();

                    drawingContext.Pop();
                }
                catch
                {
                }

                // A drawing interrupted by an exception is still shown, in its partial state.
                Control.Source = new System.Windows.Media.DrawingImage(drawingGroup);


            }
        }

        private System.Windows.Media.FormattedText CreateCaptionFormattedText(string text, System.Windows.Media.Brush fontBrush, double maxWidth, double maxHeight)
        {
            // Captions use the main window's font family, with pixels-per-dip set to the display
            // density, and are cut with an ellipsis at the given width and height.
            return new System.Windows.Media.FormattedText(text,
                        System.Globalization.CultureInfo.CurrentCulture,
                        System.Windows.FlowDirection.LeftToRight,
                        new System.Windows.Media.Typeface(App.g_UiWindow.FontFamily.Source),
                        _FontSize, fontBrush, CPC.UI.DisplayState.Density) { MaxTextWidth = maxWidth, MaxTextHeight = maxHeight, TextAlignment = System.Windows.TextAlignment.Left, Trimming = System.Windows.TextTrimming.CharacterEllipsis };
        }
        /// <summary>
        /// Fits the image into the box, keeping its aspect ratio, and centres it. For example, 60
        /// by 30 into 30 by 30 gives 30 by 15 with cY 7.5, and 20 by 40 gives 15 by 30 with cX 7.5.
        /// </summary>
        private System.Windows.Rect CalcLogoDestHelper(float left, float top, float destWidth, float destHeight, System.Windows.Media.ImageSource bmp)
        {
            var aspect = (float)bmp.Width / (float)bmp.Height;
            var rW = destWidth;
            var rH = rW / aspect;
            if (rH > destHeight)
            {
                rH = destHeight;
                rW = destHeight * aspect;
                if (rW > destWidth)
                {
                    var coeff = destWidth / rW;
                    rW *= coeff;
                    rH *= coeff;
                }
            }
            var cX = (destWidth - rW) / 2;
            var cY = (destHeight - rH) / 2;

            return new Rect(left + cX, top + cY, rW, rH);


        }
    }


    class NativeEpgGridTimeMarkersViewRenderer : ViewRenderer<Xamarin.Forms.View, System.Windows.Controls.Image>, MyViews.UIEPG.NativeEpgGridTimeMarkersView.INativeEpgGridTimeMarkersView
    {
        private UIEpg.EpgGridPanelState _State;
        private MyViews.UIEPG.NativeEpgGridTimeMarkersView _View;

        private System.Windows.Media.SolidColorBrush _FontColor;
        private double _FontSize;
        /// <summary>
        /// Time labels are placed at every multiple of this step.
        /// </summary>
        private TimeSpan _Step = TimeSpan.FromMinutes(60);


        public NativeEpgGridTimeMarkersViewRenderer()
        {
            _FontColor = new System.Windows.Media.SolidColorBrush(MyColors.SecondColor.FormsColor2WPF());
            _FontSize = Dimentions.Font_Small;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.View> e)
        {
            base.OnElementChanged(e);

            if (e.OldElement != null)
            {
                // Only the size subscription is removed, because a resize is what triggers a
                // redraw.
                _View.SizeChanged -= _View_SizeChanged;
            }
            if (e.NewElement != null)
            {
                if (Control == null)
                {
                    SetNativeControl(new System.Windows.Controls.Image());
                    Control.Stretch = System.Windows.Media.Stretch.Fill;
                }

                _View = (MyViews.UIEPG.NativeEpgGridTimeMarkersView)e.NewElement;
                _State = _View._State;
                _View.Renderer = this;


                _View.SizeChanged += _View_SizeChanged;
            }
        }

        private void _View_SizeChanged(object sender, EventArgs e)
        {
            MyInvalidate();
        }

        public void Update()
        {
            // DateTime.MinValue means there is no visible start, and the date label is then
            // cleared.
            var start = _View._EventsGridView.GetVisibleStartTime();
            _View._DateText.Text = start == DateTime.MinValue ? "" : start.ToLocalTime().ToShortDateString();
            MyInvalidate();
        }


        public int GetRequestHeight()
        {
            // For example, a font size of 14.7 gives a height of 15.
            return (int)_FontSize + 1;
        }
        public void OnDestroy()
        {

        }



        public void MyInvalidate()
        {
            var drawingGroup = new System.Windows.Media.DrawingGroup();
            using (var drawingContext = drawingGroup.Open())
            {

                try
                {
                    // With no visible start nothing is drawn, and the Image gets an empty drawing.
                    DateTime origStart = _View._EventsGridView.GetVisibleStartTime();
                    if (origStart > DateTime.MinValue)
                    {
                        var start = origStart;
                        // Rounds down by the time of day modulo the step. For example, 10:47:30
                        // with a 60-minute step gives t = 47:30, so start becomes 10:00.
                        var t = new TimeSpan(0, start.Hour, start.Minute, start.Second);
                        t = TimeSpan.FromTicks(t.Ticks % _Step.Ticks);
                        start = start - t;
                        double w = _View.Width;
                        double h = _View.Height;
                        var rect = new System.Windows.Rect(0, 0, w, h);

                        drawingContext.PushClip(new System.Windows.Media.RectangleGeometry(rect));
                        // The transparent stroke fixes the drawing's bounds to the full header
                        // rectangle, as in the channel column.
                        drawingContext.DrawRectangle(null, new System.Windows.Media.Pen(System.Windows.Media.Brushes.Transparent, 1), rect);

                        double x = 0;
                        while (x < w)
                        {
                            // For example, with ScaleMulDip 0.1 the 10:00 mark lands at -285 dip
                            // and gets no label, and 11:00 lands at 75 dip. The loop ends when x
                            // passes the control width or reaches the view width.
                            x = (start - origStart).TotalSeconds * _State.ScaleMulDip;
                            if (x > Control.Width)
                                break;
                            // Only marks strictly to the right of the left edge get labels, so a
                            // mark exactly at the visible start has none.
                            if (x > 0)
                            {
                                var r = new System.Windows.Media.FormattedText(Tools.TimeFormat.ShortTimeStringUtc(start.ToLocalTime()), System.Globalization.CultureInfo.CurrentCulture,
                                    System.Windows.FlowDirection.LeftToRight, new System.Windows.Media.Typeface(App.g_UiWindow.FontFamily.Source), _FontSize, _FontColor, CPC.UI.DisplayState.Density);
                                r.TextAlignment = System.Windows.TextAlignment.Left;
                                r.Trimming = System.Windows.TextTrimming.CharacterEllipsis;
                                drawingContext.DrawText(r, new System.Windows.Point(x, -1));
                            }
                            start = start + _Step;
                        }
                    }
                }
                catch
                {
                }
                // The image is replaced even after an exception, in which case it shows whatever
                // was drawn before the failure.
                Control.Source = new System.Windows.Media.DrawingImage(drawingGroup);

            }

        }
    }

}
