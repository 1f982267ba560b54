using System;

namespace BaseTypes
{
    /// <summary>
    /// A channel and the rules for its URLs.
    /// </summary>
    public class Channel
    {
        public string Url;

        /// <summary>The placeholder URL of a channel whose real URL comes later.</summary>
        public static string GetDelayedUrl()
        {
            return "delayed://";
        }

        /// <summary>
        /// An empty URL, a local file and a URL of a streaming scheme (http, https, rtsp, mms) can be
        /// handed to a player; anything else cannot.
        /// </summary>
        public static bool IsReadableUrl(string url)
        {
            if (string.IsNullOrEmpty(url) || Tools.MyUrl.IsLocalFile(url))
                return true;
            return Uri.TryCreate(url, UriKind.Absolute, out Uri u)
                && (u.Scheme == "http" || u.Scheme == "https" || u.Scheme == "rtsp" || u.Scheme == "mms");
        }
    }
}
