/*
 * Holds the shared colours as static readonly fields, built once when the class is first used.
 * Several colours repeat the same RGB at different alphas; FromRgba's last byte sets the alpha,
 * and FromRgb makes the colour opaque.
 */
using Xamarin.Forms;

namespace PriroRel
{
    /// <summary>
    /// The colours of the views and renderers.
    /// </summary>
    public static class MyColors
    {
        public static readonly Color MainColor = Color.FromRgb(0xE8, 0xE8, 0xE8);
        public static readonly Color SecondColor = Color.FromRgb(0x9A, 0xB8, 0xD8);
        public static readonly Color ThirdColor = Color.FromRgb(0x60, 0x60, 0x60);

        public static readonly Color FocusedColor = Color.FromRgba(0x30, 0x70, 0xC0, 0xC0);
        /// <summary>
        /// The same colour as FocusedColor at half its alpha (0x60 against 0xC0), so an active item
        /// shows as a weaker focus.
        /// </summary>
        public static readonly Color EpgActiveButNotFocusedColor = Color.FromRgba(0x30, 0x70, 0xC0, 0x60);
        /// <summary>
        /// Alpha 0x33 is 51 of 255, the 20 percent in the name.
        /// </summary>
        public static readonly Color DebugTransparent20 = Color.FromRgba(0xFF, 0x00, 0x00, 0x33);

        public static readonly Color VolumeBackground = Color.FromRgba(0x20, 0x20, 0x20, 0xC0);
        /// <summary>
        /// The same value as MainColor, but kept as its own field.
        /// </summary>
        public static readonly Color VolumeFrame = Color.FromRgb(0xE8, 0xE8, 0xE8);
        public static readonly Color VolumeFrameInMute = Color.FromRgb(0x80, 0x80, 0x80);
        /// <summary>
        /// Differs from VolumeBackground only in its red byte (0x50 against 0x20), with the same
        /// alpha.
        /// </summary>
        public static readonly Color VolumeBackgroundInMuteState = Color.FromRgba(0x50, 0x20, 0x20, 0xC0);
        public static readonly Color VolumeValueBackground = Color.FromRgb(0x30, 0x90, 0xE0);

        /// <summary>
        /// VolumeValueBackground's RGB at alpha 0x80, drawn over the scale so the scale beneath
        /// still shows.
        /// </summary>
        public static readonly Color TsScaleBufferFullness = Color.FromRgba(0x30, 0x90, 0xE0, 0x80);
        public static readonly Color TsCursorNormalColor = Color.FromRgb(0xFF, 0xFF, 0xFF);
        public static readonly Color TsCursorNormalFrame = Color.FromRgb(0x30, 0x90, 0xE0);
        /// <summary>
        /// This colour and the frame below replace the normal cursor pair when the bar is disabled.
        /// </summary>
        public static readonly Color TsCursorNormalDisabledColor = Color.FromRgb(0x90, 0x90, 0x90);
        public static readonly Color TsCursorNormalDisabledFrame = Color.FromRgb(0x60, 0x60, 0x60);
    }
}
