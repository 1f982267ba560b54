/*
 * Maps each background kind to a pair of colours; each call builds a new two-element array, so a
 * caller that changes the array affects no other caller.
 */
using Xamarin.Forms;

namespace PriroRel.Resources
{
    /// <summary>
    /// The gradient (top and bottom colour) of each kind of background.
    /// </summary>
    public static class FtvBackgroudManager
    {
        public enum EType
        {
            OSD,
            Global,
            Dialog,
            LeftPanel,
            FullscreenLeftPanel,
        }

        public static Color[] GetGradient(EType type)
        {
            switch (type)
            {
                // Black in both colours; only the alpha differs, 0x60 then 0xC0, so the second
                // colour hides more of what lies beneath.
                case EType.OSD:
                    return new[] { Color.FromRgba(0, 0, 0, 0x60), Color.FromRgba(0, 0, 0, 0xC0) };
                case EType.Dialog:
                    return new[] { Color.FromRgb(0x30, 0x38, 0x48), Color.FromRgb(0x18, 0x1C, 0x24) };
                // FullscreenLeftPanel uses the same colour with lower alphas (0xC0 and 0x60
                // instead of 0xE0 and 0xA0), so more shows through it.
                case EType.LeftPanel:
                    return new[] { Color.FromRgba(0x10, 0x18, 0x28, 0xE0), Color.FromRgba(0x10, 0x18, 0x28, 0xA0) };
                case EType.FullscreenLeftPanel:
                    return new[] { Color.FromRgba(0x10, 0x18, 0x28, 0xC0), Color.FromRgba(0x10, 0x18, 0x28, 0x60) };
                // Global comes here, as does any value outside the enum, such as a cast integer.
                default:
                    return new[] { Color.FromRgb(0x20, 0x28, 0x38), Color.FromRgb(0x08, 0x0C, 0x14) };
            }
        }
    }
}
