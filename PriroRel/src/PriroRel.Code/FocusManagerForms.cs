using PriroRel.MyViews.Helpers;
using Xamarin.Forms;

namespace PriroRel.Code
{
    /// <summary>
    /// Holds the Forms view that has the program's focus; a focus change goes to the old and the new view.
    /// </summary>
    public static class FocusManagerForms
    {
        public static readonly object csCurrentFocus = new object();
        public static View CurrentFocus;

        public static bool IsReallyFocused()
        {
            return CurrentFocus != null;
        }

        public static bool IsPossibleFocusable(View v)
        {
            return v is IMyFocusable f && f.IMyFocusable_IsFocusable();
        }

        public static void DoRequestFocus(View v)
        {
            lock (csCurrentFocus)
            {
                if (CurrentFocus == v)
                    return;
                (CurrentFocus as IMyFocusable)?.IMyFocusable_OnFocus(false);
                CurrentFocus = v;
                (v as IMyFocusable)?.IMyFocusable_OnFocus(true);
            }
        }
    }

    /// <summary>
    /// Whether the right button opens popup menus; when it does, renderers do not forward it as a touch.
    /// </summary>
    public static class FtvPopupMenus
    {
        public static bool IsPossible;
    }
}
