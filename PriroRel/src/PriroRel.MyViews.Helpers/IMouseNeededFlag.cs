namespace PriroRel.MyViews.Helpers
{
    /// <summary>
    /// A view that wants mouse (touch) input delivered to it even without a click handler.
    /// </summary>
    public interface IMouseNeededFlag
    {
        bool IMouseNeededFlag_IsNeed();
    }
}
