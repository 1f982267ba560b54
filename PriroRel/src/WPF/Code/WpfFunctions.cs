using System.Windows.Input;
using ProgTV;
using Color = System.Windows.Media.Color;

namespace PriroRel.WPF.Code
{
    static class WpfFunctions
    {
        /// <summary>Looks transparent but still takes the mouse.</summary>
        public static readonly Color NearTransparent = Color.FromArgb(1, 0, 0, 0);

        public static Color FormsColor2WPF(this Xamarin.Forms.Color c)
        {
            return Color.FromArgb((byte)(c.A * 255), (byte)(c.R * 255), (byte)(c.G * 255), (byte)(c.B * 255));
        }

        /// <summary>
        /// The program's key code of a WPF key: arrows, and Enter or Space as OK. With Ctrl or Alt
        /// held, or for any other key, None.
        /// </summary>
        public static EnumID ToCPC(this Key key, ModifierKeys modifiers)
        {
            if ((modifiers & (ModifierKeys.Control | ModifierKeys.Alt)) != 0)
                return EnumID.None;
            switch (key)
            {
                case Key.Up: return EnumID.Up;
                case Key.Down: return EnumID.Down;
                case Key.Left: return EnumID.Left;
                case Key.Right: return EnumID.Right;
                case Key.Enter:
                case Key.Space: return EnumID.OK;
                default: return EnumID.None;
            }
        }
    }
}
