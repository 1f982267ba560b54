namespace PriroRel.MyViews.Helpers
{
    /// <summary>
    /// A native renderer that follows its Forms view's focus.
    /// </summary>
    public interface INativeFocusAPI
    {
        void INativeFocusAPI_OnFocusChanged(bool hasFocus);
    }
}
