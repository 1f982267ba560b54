using System;
using System.IO;

namespace PriroRel
{
    /// <summary>
    /// The files of the user interface's images and of the channels' logos.
    /// </summary>
    public static class UIImages
    {
        public static string ImagesFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Images");

        public static string MyImageFileName(string name)
        {
            return Path.Combine(ImagesFolder, name + ".png");
        }

        /// <summary>
        /// Returns the node's logo name (a URL or a file name). The file name is the logo's copy in
        /// the logos folder, or null when the name is a full path; the source is a logo file named
        /// after the channel, or null.
        /// </summary>
        public static string GetChannelLogo(ChList.Node node, out string filename, out Tools.ChLogos.MyChLogoSource s)
        {
            s = Tools.ChLogos.Find(node.Caption);
            string name = node.Logo;
            filename = string.IsNullOrEmpty(name) || Path.IsPathRooted(name) ? null : Path.Combine(Tools.ChLogos.LogosFolder, Path.GetFileName(name));
            return name;
        }
    }
}
