/*
 * Holds the subtitle drawing settings in static fields. The three colour setters share SetColor;
 * SubtitlesScale and bSubtitlesBackRect are plain fields, so changing them raises no event and
 * listeners must read them themselves.
 */
using NoPCL;

namespace PriroRel.Engines
{
    /// <summary>
    /// Audio/video settings that the subtitles view draws with. Colours are ARGB; changing one raises
    /// OnSubtitlesColorChanged.
    /// </summary>
    public static class AVSettings
    {
        public static event SimpleEventHandler OnSubtitlesColorChanged;

        private static uint _SubtitlesColor = 0xFFFFFFFF;
        private static uint _SubtitlesPerimeterColor = 0xFF000000;
        /// <summary>
        /// A translucent black: alpha 0xA0 is 160 of 255, about 63% opaque.
        /// </summary>
        private static uint _SubtitlesBackRectColorARGB = 0xA0000000;

        public static float SubtitlesScale = 1.0f;
        public static bool bSubtitlesBackRect = false;

        public static uint SubtitlesColor
        {
            get { return _SubtitlesColor; }
            set { SetColor(ref _SubtitlesColor, value); }
        }

        public static uint SubtitlesPerimeterColor
        {
            get { return _SubtitlesPerimeterColor; }
            set { SetColor(ref _SubtitlesPerimeterColor, value); }
        }

        public static uint SubtitlesBackRectColorARGB
        {
            get { return _SubtitlesBackRectColorARGB; }
            set { SetColor(ref _SubtitlesBackRectColorARGB, value); }
        }

        private static void SetColor(ref uint field, uint value)
        {
            // Setting the same colour again returns here, so listeners run only on a real change.
            if (field == value)
                return;
            field = value;
            OnSubtitlesColorChanged?.Invoke();
        }
    }
}
