/*
 * Connects native WPF panels and controls to the shared Forms control helpers.
 * ViewBackgroundHelper maps a background type to a brush on a Panel and remembers the last type so
 * repeated requests are skipped. RendererNavigationHelper subscribes a control's mouse, key and
 * focus events according to the helper's flags. It translates them into touch actions, press and
 * release effects, click or long click, focus requests and key presses. The static MyCurrentFocus
 * is shared by all instances: stOnFocusChanged records the element that gains focus, and a
 * GotFocus on any other focusable element sends focus back to it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PriroRel.WPF.Code;
using Xamarin.Forms.Platform.WPF;
using Brush = System.Windows.Media.Brush;
using Brushes = System.Windows.Media.Brushes;
using Color = System.Windows.Media.Color;
using Colors = System.Windows.Media.Colors;
using DrawingContext = System.Windows.Media.DrawingContext;
using FormattedText = System.Windows.Media.FormattedText;
using Matrix = System.Windows.Media.Matrix;
using Point = System.Windows.Point;
using Rectangle = System.Windows.Shapes.Rectangle;
using SolidColorBrush = System.Windows.Media.SolidColorBrush;
using Transform = System.Windows.Media.Transform;
using TranslateTransform = System.Windows.Media.TranslateTransform;

namespace PriroRel.WPF.NativeViews.Helpers
{
    internal class ViewBackgroundHelper
    {
        private Panel _Control;
        /// <summary>
        /// When set, a transparent None background is swapped for WpfFunctions.NearTransparent.
        /// </summary>
        private bool _TouchNeeded;
        private MyViews.NativeGradiendBackground.EBackgroundType _LastBackground;
        private MyViews.Helpers.IChangeColor _IChangeColor;

        internal MyViews.NativeGradiendBackground.EBackgroundType LastBackground
        {
            get { return _LastBackground; }
        }
        /// <summary>
        /// The Color background type paints this value, which starts as Transparent and is set by
        /// MySetBackgroundColor.
        /// </summary>
        private Xamarin.Forms.Color _OriginalBackground = Xamarin.Forms.Color.Transparent;
        internal ViewBackgroundHelper(Panel c, bool touchNeeded, MyViews.Helpers.IChangeColor icc)
        {
            _Control = c;
            _IChangeColor = icc;
            _TouchNeeded = touchNeeded;
        }

        /// <summary>
        /// This writes the brush directly and keeps the color for the Color type. It leaves
        /// _LastBackground alone, so a later UpdateBackgroundType call with the same type and
        /// force false will not replace it.
        /// </summary>
        public void MySetBackgroundColor(Xamarin.Forms.Color color)
        {
            _OriginalBackground = color;
            _Control.Background = new SolidColorBrush(color.FormsColor2WPF());
        }

        public void UpdateBackgroundType(MyViews.NativeGradiendBackground.EBackgroundType type, bool force)
        {
            // The force flag lets callers repaint an unchanged type, for example None after the
            // temporary color has changed.
            if (_LastBackground == type && !force)
                return;
            _LastBackground = type;
            Color color;

            // An unlisted type leaves the current brush in place, although _LastBackground has
            // already been updated.
            switch (type)
            {
                case MyViews.NativeGradiendBackground.EBackgroundType.None:
                    // The None type reads the temporary color from the IChangeColor source on
                    // every call.
                    color = _IChangeColor.GetTempBackgroundColor().FormsColor2WPF();
                    if (color == Colors.Transparent && _TouchNeeded)
                    {
                        color = WpfFunctions.NearTransparent;
                    }
                    _Control.Background = new SolidColorBrush() { Color = color};
                    break;
                case MyViews.NativeGradiendBackground.EBackgroundType.OSD:
                    _Control.Background = Resources.WpfBackgroudManager.GetBackground(Resources.FtvBackgroudManager.EType.OSD);
                    break;
                case MyViews.NativeGradiendBackground.EBackgroundType.DebugTransparent20:
                    _Control.Background = new SolidColorBrush() { Color = MyColors.DebugTransparent20.FormsColor2WPF() };
                    break;
                case MyViews.NativeGradiendBackground.EBackgroundType.Color:
                    _Control.Background = new SolidColorBrush() { Color = _OriginalBackground.FormsColor2WPF() };
                    break;
                case MyViews.NativeGradiendBackground.EBackgroundType.Main2:
                    _Control.Background = Resources.WpfBackgroudManager.GetBackground(Resources.FtvBackgroudManager.EType.Global);
                    break;
                case MyViews.NativeGradiendBackground.EBackgroundType.MainDialog:
                    _Control.Background = Resources.WpfBackgroudManager.GetBackground(Resources.FtvBackgroudManager.EType.Dialog);
                    break;
                case MyViews.NativeGradiendBackground.EBackgroundType.LeftPanelOnlyLeft:
                    _Control.Background = Resources.WpfBackgroudManager.GetBackground(Resources.FtvBackgroudManager.EType.LeftPanel);
                    break;
                case MyViews.NativeGradiendBackground.EBackgroundType.FullScreenAsLeft:
                    _Control.Background = Resources.WpfBackgroudManager.GetBackground(Resources.FtvBackgroudManager.EType.FullscreenLeftPanel);
                    break;
                default:
                    break;
            }
        }
    }

    internal class RendererNavigationHelper : MyViews.Helpers.INativeFocusAPI
    {
        private Xamarin.Forms.View _View;
        private FrameworkElement _Control;
        public MyViews.Helpers.FormsMyControlHelper _FormsMyControlHelper;

        /// <summary>
        /// This is static, so one element is shared by every helper instance.
        /// </summary>
        public static FrameworkElement MyCurrentFocus;

        /// <summary>
        /// Holds the event Timestamp, in milliseconds, of the last left press, or -1 when no press
        /// is pending. Each release resets it.
        /// </summary>
        private int _PressTime = -1;
        public RendererNavigationHelper(FrameworkElement control, Xamarin.Forms.View v, MyViews.Helpers.FormsMyControlHelper helper)
        {
            _View = v;
            _Control = control;
            _FormsMyControlHelper = helper;

            _Control.Focusable = _FormsMyControlHelper.IsFocusable;
            // Only focusable controls get the GotFocus handler that redirects focus to
            // MyCurrentFocus.
            if (_FormsMyControlHelper.IsFocusable)
            {
                _Control.GotFocus += _Control_GotFocus;
            }
            _Control.KeyDown += Control_KeyPress;
            // Mouse handlers are attached only for controls that need touch, a press effect or
            // clicks, and the Forms view is made to accept input. ResetControl repeats the same
            // flag tests to detach them.
            if (_FormsMyControlHelper.IsTouchNeeded || _FormsMyControlHelper.IsPressEffect || _FormsMyControlHelper.IsClickable)
            {
                _View.InputTransparent = false;
                _Control.MouseDown += _Control_PointerPressed;
                _Control.MouseUp += _Control_PointerReleased;
                _Control.MouseLeave += _Control_MouseLeave;
                if (_FormsMyControlHelper.IsTouchNeeded)
                {
                    _Control.MouseMove += _Control_PointerMoved;
                }
            }
        }

        public bool IsTouchOrClickNeeded()
        {
            return _FormsMyControlHelper.IsTouchNeeded || _FormsMyControlHelper.IsPressEffect || _FormsMyControlHelper.IsClickable;
        }

        public void ResetControl()
        {
            if (_FormsMyControlHelper.IsTouchNeeded || _FormsMyControlHelper.IsPressEffect || _FormsMyControlHelper.IsClickable)
            {
                _Control.MouseDown -= _Control_PointerPressed;
                _Control.MouseUp -= _Control_PointerReleased;
                _Control.MouseLeave -= _Control_MouseLeave;
                if (_FormsMyControlHelper.IsTouchNeeded)
                {
                    _Control.MouseMove -= _Control_PointerMoved;
                }
            }
        }

        private void _Control_PointerMoved(object sender, MouseEventArgs e)
        {
            // Move actions are forwarded only while the left button is held, so plain hovering
            // sends nothing.
            if (_FormsMyControlHelper.IsTouchNeeded && e.LeftButton == MouseButtonState.Pressed)
            {
                Point p = e.GetPosition(_Control);
                _FormsMyControlHelper.MyTouchDip((float)p.X, (float)p.Y, MyViews.Helpers.EMyTouchActions.Move);
                e.Handled = true;
            }
        }

        private void _Control_PointerReleased(object sender, MouseButtonEventArgs e)
        {
            bool handled = false;
            // For example, a press at Timestamp 1000 and a release at 1700 with a 500 ms minimum
            // gives a long click. The handled flag then stops the ordinary click below.
            if (e.ChangedButton == MouseButton.Left && _FormsMyControlHelper.IsLongClickable && _PressTime > 0 &&
                e.Timestamp - _PressTime >= Dimentions.LONG_TOUCH_MIN_TIME.TotalMilliseconds)
            {
                _FormsMyControlHelper.CallLongClick();
                e.Handled = true;
                handled = true;
            }
            if (_FormsMyControlHelper.IsTouchNeeded)
            {
                Point p = e.GetPosition(_Control);
                MyViews.Helpers.EMyTouchActions action = MyViews.Helpers.EMyTouchActions.Unknow;
                // Right-button actions are forwarded only when popup menus are not possible. Other
                // buttons stay Unknow and are not sent on release.
                if (e.ChangedButton == MouseButton.Left)
                {
                    action = MyViews.Helpers.EMyTouchActions.Up;
                }
                else if (!PriroRel.Code.FtvPopupMenus.IsPossible && e.ChangedButton == MouseButton.Right)
                {
                    action = MyViews.Helpers.EMyTouchActions.RightButtonUp;
                }
                if (action != MyViews.Helpers.EMyTouchActions.Unknow)
                {
                    _FormsMyControlHelper.MyTouchDip((float)p.X, (float)p.Y, action);
                    e.Handled = true;
                }
            }
            if (_FormsMyControlHelper.IsPressEffect)
            {
                _FormsMyControlHelper.OnReleased();
            }
            // A click fires only for a left release that did not already produce a long click.
            if (e.ChangedButton == MouseButton.Left && _FormsMyControlHelper.IsClickable && !handled)
            {
                _FormsMyControlHelper.CallClick();
                e.Handled = true;
            }
            _PressTime = -1;
        }

        private void _Control_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving the control counts as a release for the press effect and cancels any touch
            // in progress. The event is marked handled according to the touch callback's result.
            _FormsMyControlHelper.OnReleased();
            if (_FormsMyControlHelper.IsTouchNeeded)
            {
                Point p = e.GetPosition(_Control);

                e.Handled = _FormsMyControlHelper.MyTouchDip((float)p.X, (float)p.Y, MyViews.Helpers.EMyTouchActions.Cancel);
            }

        }

        private void _Control_Holding(object sender, MouseButtonEventArgs e)
        {
            _FormsMyControlHelper.CallLongClick();
            e.Handled = true;
        }

        private void _Control_PointerPressed(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                // Only left presses start the long-click timer.
                _PressTime = e.Timestamp;
            }
            if (_FormsMyControlHelper.IsTouchNeeded)
            {
                Point p = e.GetPosition(_Control);
                MyViews.Helpers.EMyTouchActions a = MyViews.Helpers.EMyTouchActions.Unknow;
                if (e.ChangedButton == MouseButton.Left)
                {
                    // A ClickCount above one is reported as DoubleDown, so the second press of a
                    // double click does not arrive as an ordinary Down.
                    a = e.ClickCount > 1 ? MyViews.Helpers.EMyTouchActions.DoubleDown : MyViews.Helpers.EMyTouchActions.Down;
                }
                else if (!PriroRel.Code.FtvPopupMenus.IsPossible && e.ChangedButton == MouseButton.Right)
                {
                    a = MyViews.Helpers.EMyTouchActions.RightButtonDown;
                }
                // The callback is invoked even for Unknow, for example a middle-button press, but
                // the event is marked handled only for a known action.
                _FormsMyControlHelper.MyTouchDip?.Invoke((float)p.X, (float)p.Y, a);

                e.Handled = a != MyViews.Helpers.EMyTouchActions.Unknow;
            }
            if (_FormsMyControlHelper.IsPressEffect)
            {
                _FormsMyControlHelper.OnPressed();
            }

            // A press on a focusable control also requests Forms focus, when the focus manager
            // allows this view to take it.
            if (_FormsMyControlHelper.IsFocusable)
            {
                if (PriroRel.Code.FocusManagerForms.IsPossibleFocusable(_View))
                {
                    PriroRel.Code.FocusManagerForms.DoRequestFocus(_View);
                }
            }
            // Controls with clicks or long clicks consume the press whatever happened above.
            if (_FormsMyControlHelper.IsClickable || _FormsMyControlHelper.IsLongClickable)
            {
                e.Handled = true;
            }
        }

        public void EnableFocusable(bool v)
        {
            _FormsMyControlHelper.IsFocusable = v;
            _Control.IsHitTestVisible = _FormsMyControlHelper.IsFocusable;
        }

        private void _Control_Click(object sender, EventArgs e)
        {
            if (_FormsMyControlHelper != null)
            {
                _FormsMyControlHelper.CallClick();
            }
        }

        public void INativeFocusAPI_OnFocusChanged(bool hasFocus)
        {
            stOnFocusChanged(_Control, hasFocus);
        }

        /// <summary>
        /// Only gaining focus has an effect. The element is recorded as MyCurrentFocus and scrolled
        /// into view, and it gets keyboard focus only if it is a Control. Exceptions are swallowed.
        /// </summary>
        public static void stOnFocusChanged(FrameworkElement view, bool hasFocus)
        {
            try
            {
                if (view != null)
                {
                    var c = view as Control;
                    if (hasFocus)
                    {

                        MyCurrentFocus = view;
                        c?.Focus();
                        MyCurrentFocus.BringIntoView();
                    }
                }

            }
            catch
            {

            }
        }

        /// <summary>
        /// Runs for every focusable control. If an element other than MyCurrentFocus gets focus,
        /// focus is moved back to MyCurrentFocus while holding the focus manager's lock.
        /// </summary>
        public static void _Control_GotFocus(object sender, RoutedEventArgs e)
        {
            if (sender != MyCurrentFocus)
            {

                lock (PriroRel.Code.FocusManagerForms.csCurrentFocus)
                {
                    if (PriroRel.Code.FocusManagerForms.IsReallyFocused())
                    {
                        MyCurrentFocus?.Focus();
                    }
                    else
                    {
                        MyCurrentFocus?.Focus();
                    }
                }
            }
        }

        private void Control_KeyPress(object sender, KeyEventArgs e)
        {
            // The WPF key and its modifiers are converted with ToCPC, and a repeat is passed as 1,
            // otherwise 0. The event is marked handled according to the result of CallKeyPress.
            var args = new UIC.Helpers.UICKeyEventArgs(e.Key.ToCPC(e.KeyboardDevice.Modifiers), e.IsRepeat ? 1 : 0, true);
            e.Handled = _FormsMyControlHelper.CallKeyPress(args);
        }
    }
}
