using Xamarin.Forms;

namespace PriroRel.MyViews.Helpers
{
    /// <summary>
    /// The navigation and touch flags of one Forms view, which the native renderers read to decide
    /// which input the view gets.
    /// </summary>
    public class FormsMyControlHelper
    {
        private readonly View _View;
        private readonly Color _Background;

        public bool IsFocusable;
        public bool IsPressEfect;
        public bool IsFocusEfect;
        public bool IsFocused;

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
            if (IsFocusEfect)
                _View.BackgroundColor = hasFocus ? PriroRel.MyColors.FocusedColor : _Background;
        }
    }
}
