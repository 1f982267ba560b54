namespace PriroRel.MyViews
{
    /// <summary>
    /// The backgrounds a native panel can be painted with.
    /// </summary>
    public static class NativeGradiendBackground
    {
        public enum EBackgroundType
        {
            None,
            OSD,
            DebugTransparent20,
            Color,
            Main2,
            MainDialog,
            LeftPanelOnlyLeft,
            FullScreenAsLeft,
        }
    }
}
