namespace PriroRel.MyViews.Helpers
{
    /// <summary>
    /// The touch and mouse actions that native renderers hand to a Forms view.
    /// </summary>
    public enum EMyTouchActions
    {
        Unknow,
        Down,
        DoubleDown,
        Move,
        Up,
        Cancel,
        RightButtonDown,
        RightButtonUp,
    }

    /// <summary>
    /// A touch at (x, y) in dip; the result tells whether the view used it.
    /// </summary>
    public delegate bool MyTouchDipHandler(float x, float y, EMyTouchActions action);

    /// <summary>
    /// A view whose background can be changed for a while; native renderers paint this colour.
    /// </summary>
    public interface IChangeColor
    {
        Xamarin.Forms.Color GetTempBackgroundColor();
    }
}
