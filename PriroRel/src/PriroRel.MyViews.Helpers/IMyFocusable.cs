using UIC.Helpers;
using Xamarin.Forms;

namespace PriroRel.MyViews.Helpers
{
    /// <summary>
    /// A view that takes part in the program's own focus navigation and gets its keys.
    /// </summary>
    public interface IMyFocusable
    {
        bool IMyFocusable_IsFocusable();
        void IMyFocusable_OnFocus(bool hasFocus);
        Rectangle IMyFocusable_GetCurrentFocusRectOrBounds();
        FormsMyControlHelper IMyFocusable_Get();
        bool IMyFocusable_OnMyKeyCode(UICKeyEventArgs args);
    }
}
