using System;
using UIC.Helpers;
using Xamarin.Forms;

namespace PriroRel.MyViews.Helpers
{
    /// <summary>
    /// The navigation and touch flags of one Forms view, which the native renderers read to decide
    /// which input the view gets, and the entries through which they hand that input to the view.
    /// </summary>
    public class FormsMyControlHelper
    {
        private readonly View _View;
        private readonly Color _Background;

        public bool IsFocusable;
        public bool IsPressEffect;
        public bool IsFocusEffect;
        public bool IsFocused;
        public bool IsTouchNeeded;
        public bool IsClickable;
        public bool IsLongClickable;
        public bool IsPressed;

        /// <summary>Receives touches in dip when IsTouchNeeded is set.</summary>
        public MyTouchDipHandler MyTouchDip;
        public event EventHandler Click;
        public event EventHandler LongClick;

        public FormsMyControlHelper(View view, Color background)
        {
            _View = view;
            _Background = background;
        }

        /// <summary>
        /// Records the view's focus; with the focus effect on, a focused view takes the focus colour.
        /// </summary>
        public void OnFocused3(bool hasFocus)
        {
            IsFocused = hasFocus;
            if (IsFocusEffect)
                _View.BackgroundColor = hasFocus ? PriroRel.MyColors.FocusedColor : _Background;
        }

        public void CallClick()
        {
            Click?.Invoke(_View, EventArgs.Empty);
        }

        public void CallLongClick()
        {
            LongClick?.Invoke(_View, EventArgs.Empty);
        }

        /// <summary>
        /// With the press effect on, a pressed view takes the focus colour until it is released.
        /// </summary>
        public void OnPressed()
        {
            IsPressed = true;
            if (IsPressEffect)
                _View.BackgroundColor = PriroRel.MyColors.FocusedColor;
        }

        public void OnReleased()
        {
            if (IsPressed && IsPressEffect)
                _View.BackgroundColor = IsFocused && IsFocusEffect ? PriroRel.MyColors.FocusedColor : _Background;
            IsPressed = false;
        }

        /// <summary>
        /// Hands a key to the view when it takes part in focus navigation; the result tells whether it was used.
        /// </summary>
        public bool CallKeyPress(UICKeyEventArgs args)
        {
            return (_View as IMyFocusable)?.IMyFocusable_OnMyKeyCode(args) ?? false;
        }
    }
}
