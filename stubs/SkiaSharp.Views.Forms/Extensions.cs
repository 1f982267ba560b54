// Stand-in for SkiaSharp.Views.Forms (no registry serves it): the Forms colour to SKColor conversion
// that the views call.
namespace SkiaSharp.Views.Forms
{
    public static class Extensions
    {
        public static SKColor ToSkColor(this Xamarin.Forms.Color color)
        {
            return new SKColor((byte)(color.R * 255), (byte)(color.G * 255), (byte)(color.B * 255), (byte)(color.A * 255));
        }
    }
}
