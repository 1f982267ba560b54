using PriroRel.MyViews.Helpers;
using Xamarin.Forms;

namespace PriroRel.MyViews
{
    /// <summary>
    /// A stack layout that a native renderer draws as a panel with its background type and the
    /// navigation of its control helper; a player places its video output in it.
    /// </summary>
    public class NativeStackLayout : StackLayout, IChangeColor
    {
        public readonly FormsMyControlHelper _FormsMyControlHelper;
        public NativeGradiendBackground.EBackgroundType BackgroundType = NativeGradiendBackground.EBackgroundType.None;

        public NativeStackLayout(bool isFocusable)
        {
            _FormsMyControlHelper = new FormsMyControlHelper(this, Color.Transparent) { IsFocusable = isFocusable };
        }

        public Color GetTempBackgroundColor()
        {
            return BackgroundColor;
        }
    }
}
