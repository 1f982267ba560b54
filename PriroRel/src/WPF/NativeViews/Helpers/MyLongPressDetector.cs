/*
 * Turns left-button mouse presses and releases on a WPF element into touch and long-click
 * callbacks. The constructor hooks MouseDown and MouseUp, and both route into OnMyTouch. A press
 * records its time and its position, shifted left by the horizontal offset, and raises OnTouch. A
 * release raises OnLongClick only if the pointer stayed within a small distance and the hold was
 * long enough. A right press raises OnLongClick at once. After DoneEvents unhooks the handlers and
 * drops the element, OnMyTouch does nothing.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace PriroRel.WPF.NativeViews.Helpers
{
    internal class MyLongPressDetector
    {
        public delegate void OnLongClickHandler(double x, double y);
        public event OnLongClickHandler OnLongClick;
        public event OnLongClickHandler OnTouch;

        private FrameworkElement _View;
        private double DELTA_X;
        /// <summary>
        /// MaxValue means no press is pending: now minus MaxValue is negative, so IsLongDelay
        /// returns false until a press is recorded.
        /// </summary>
        private DateTime _DownTime = DateTime.MaxValue;
        private double _DownX = -1;
        private double _DownY = -1;
        /// <summary>
        /// The movement limit is computed once per detector, as one fiftieth of the screen height;
        /// for example, 1080 dip gives 21.6.
        /// </summary>
        private double LONG_TOUCH_DELTA = CPC.UI.DisplayState.ScreenHeightDip / 50;

        public MyLongPressDetector(FrameworkElement view, double deltaX)
        {
            DELTA_X = deltaX;
            _View = view;
            _View.MouseDown += _View_PointerPressed;
            _View.MouseUp += _View_PointerReleased;
        }

        public void DoneEvents()
        {
            _View.MouseDown -= _View_PointerPressed;
            _View.MouseUp -= _View_PointerReleased;
            _View = null;
        }

        public void OnMyTouch(object sender, MouseEventArgs e, MyViews.Helpers.EMyTouchActions action)
        {
            if (_View == null)
                return;
            Point pos = e.GetPosition(_View);
            switch (action)
            {
                case MyViews.Helpers.EMyTouchActions.Down:
                    _DownTime = DateTime.UtcNow;
                    // The same DELTA_X shift is applied on release, so dx compares positions in
                    // one coordinate space.
                    _DownX = pos.X - DELTA_X;
                    _DownY = pos.Y;
                    OnTouch?.Invoke(_DownX, _DownY);
                    return;
                case MyViews.Helpers.EMyTouchActions.Cancel:
                    _DownTime = DateTime.MaxValue;
                    break;
                case MyViews.Helpers.EMyTouchActions.Up:
                    double dx = (pos.X - DELTA_X) - _DownX;
                    double dy = pos.Y - _DownY;
                    // For example, a press at (100,200) and a release at (110,205) with a 21.6
                    // limit counts as stationary. The release is marked handled whether or not the
                    // hold was long enough.
                    if (Math.Abs(dx) < LONG_TOUCH_DELTA && Math.Abs(dy) < LONG_TOUCH_DELTA)
                    {
                        if (IsLongDelay())
                        {
                            OnLongClick?.Invoke(_DownX, _DownY);
                        }
                        e.Handled = true;
                    }
                    break;
                default:
                    break;
            }
        }
        public bool IsLongDelay()
        {
            return DateTime.UtcNow - _DownTime > Dimentions.LONG_TOUCH_MIN_TIME;
        }

        private void _View_PointerReleased(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
                OnMyTouch(sender, e, MyViews.Helpers.EMyTouchActions.Up);
        }

        private void _View_PointerPressed(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                OnMyTouch(sender, e, MyViews.Helpers.EMyTouchActions.Down);
                return;
            }
            // The right button acts as an immediate long click at the last left-press position,
            // which is (-1,-1) if no left press has happened yet.
            if (e.ChangedButton == MouseButton.Right && OnLongClick != null)
            {
                OnLongClick(_DownX, _DownY);
            }
        }
    }
}
