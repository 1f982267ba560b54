using System;
using System.IO;

namespace Tools
{
    /// <summary>
    /// The logos folder: a logo file named after the channel is that channel's logo.
    /// </summary>
    public static class ChLogos
    {
        public static string LogosFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logos");

        /// <summary>The logo file for the caption, or null when the folder holds none.</summary>
        public static MyChLogoSource Find(string caption)
        {
            if (string.IsNullOrEmpty(caption) || caption.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                return null;
            string f = Path.Combine(LogosFolder, caption + ".png");
            return File.Exists(f) ? new MyChLogoSource { FileName = f } : null;
        }

        /// <summary>A logo as an open stream or as a file; Dispose closes the stream.</summary>
        public class MyChLogoSource : IDisposable
        {
            public Stream Stream;
            public string FileName;

            public void Dispose()
            {
                Stream?.Dispose();
                Stream = null;
            }
        }
    }

    public static class TimeFormat
    {
        /// <summary>The short time text ("HH:mm") of the time given.</summary>
        public static string ShortTimeStringUtc(DateTime t)
        {
            return t.ToString("HH:mm");
        }
    }
}
