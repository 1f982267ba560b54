namespace CPC.UI
{
    /// <summary>
    /// The display's density (pixels per dip) and screen size, set by the platform at start.
    /// </summary>
    public static class DisplayState
    {
        public static double Density = 1.0;
        public static double ScreenWidthDip = 1920;
        public static double ScreenHeightDip = 1080;

        public static int DipToPixels(double dip)
        {
            return (int)System.Math.Round(dip * Density);
        }

        public static double PixelsToDip(double pixels)
        {
            return pixels / Density;
        }
    }
}
