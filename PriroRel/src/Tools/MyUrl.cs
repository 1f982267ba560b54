namespace Tools
{
    public static class MyUrl
    {
        /// <summary>A "file://" URL or a rooted path without a scheme.</summary>
        public static bool IsLocalFile(string url)
        {
            return url.StartsWith("file://") || (!url.Contains("://") && System.IO.Path.IsPathRooted(url));
        }
    }
}
