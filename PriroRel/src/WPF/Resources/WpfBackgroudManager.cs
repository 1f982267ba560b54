using System.Collections.Generic;
using System.Windows.Media;
using PriroRel.WPF.Code;

namespace PriroRel.Resources
{
    /// <summary>
    /// The WPF brush of each kind of background: a vertical gradient, made once and shared.
    /// </summary>
    static class WpfBackgroudManager
    {
        static readonly Dictionary<FtvBackgroudManager.EType, Brush> _Brushes = new Dictionary<FtvBackgroudManager.EType, Brush>();

        public static Brush GetBackground(FtvBackgroudManager.EType type)
        {
            if (!_Brushes.TryGetValue(type, out Brush b))
            {
                Xamarin.Forms.Color[] g = FtvBackgroudManager.GetGradient(type);
                b = new LinearGradientBrush(g[0].FormsColor2WPF(), g[1].FormsColor2WPF(), 90);
                b.Freeze();
                _Brushes[type] = b;
            }
            return b;
        }
    }
}
