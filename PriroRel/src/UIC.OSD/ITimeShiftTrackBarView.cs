namespace UIC.OSD
{
    /// <summary>
    /// The view that draws a TimeShiftTrackBarModel; the model asks it to repaint after a change.
    /// </summary>
    public interface ITimeShiftTrackBarView
    {
        void InvalidateFromModel();
    }
}
