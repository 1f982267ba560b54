namespace CPC.Actions
{
    /// <summary>
    /// The video zoom action: the zoom in percent, kept between ZoomMin and ZoomMax.
    /// </summary>
    public static class ZoomIn
    {
        public const int ZoomMin = 50;
        public const int ZoomMax = 300;

        private static float _Zoom = 100;

        public static float GetZoom()
        {
            return _Zoom;
        }

        public static void SetZoom(float zoom)
        {
            _Zoom = zoom < ZoomMin ? ZoomMin : zoom > ZoomMax ? ZoomMax : zoom;
        }
    }
}
