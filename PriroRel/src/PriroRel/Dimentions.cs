using System;

namespace PriroRel
{
    /// <summary>
    /// Sizes in dip, and the touch timing, that the views and renderers read.
    /// </summary>
    public static class Dimentions
    {
        public static double LeftRightBorder = 10;
        public static double ScrollbarWidth = 6;
        public static double ChannelsItemsBorder = 4;

        public static double Font_Small = 12;
        public static double Font_Medium = 16;

        public static double TsCursorNormalHeight = 12;
        public static double TsCursorTouchedHeight = 24;

        /// <summary>A press held at least this long is a long press.</summary>
        public static TimeSpan LONG_TOUCH_MIN_TIME = TimeSpan.FromMilliseconds(500);
    }
}
