namespace BaseEngineCP
{
    /// <summary>
    /// One bitmap subtitle: the bitmap (an SKBitmap) and its rectangle as fractions of the video
    /// frame. ext marks a bitmap that is added to those already shown.
    /// </summary>
    public class BitmapSubtitlesParams
    {
        public object Bitmap;
        public float Left;
        public float Top;
        public float Right;
        public float Bottom;
        public bool ext;
    }
}
