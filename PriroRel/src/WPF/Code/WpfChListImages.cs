/*
 * Turns channel logo sources and UI image files into WPF ImageSource objects for channel lists.
 * Images loaded by path go through one dictionary cache keyed by that path. Four attribute icons
 * are loaded lazily into their own static fields. UpdateLogoImage tries a logo source first, then
 * the logo name as a URI, then the file name through the cache. OnDestroy clears only the
 * attribute icons and ResetCache clears only the dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PriroRel.WPF.Code
{
    class WpfChListImages
    {
        //************************** channels ui

        public static void OnDestroy()
        {
            g_AttrImage_Favorite = null;
            g_AttrImage_Archive = null;
            g_AttrImage_ParentControl = null;
            g_AttrImage_Crypted = null;
        }

        /// <summary>
        /// A converted logo source wins. Failing that, an empty name yields null. With a file name
        /// present, the name is first loaded as a URI without caching, and if that throws, the file
        /// name goes through the cache instead. Otherwise the name itself goes through the cache.
        /// </summary>
        public static System.Windows.Media.ImageSource UpdateLogoImage(ChList.Node node)
        {
            string filename;
            Tools.ChLogos.MyChLogoSource s;
            string name = UIImages.GetChannelLogo(node, out filename, out s);
            if (s != null)
            {
                System.Windows.Media.Imaging.BitmapImage r = Convert(s);
                if (r != null)
                {
                    return r;
                }
            }

            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            if (filename != null)
            {
                try
                {
                    return new System.Windows.Media.Imaging.BitmapImage(new Uri(name));
                }
                catch
                {
                }

                name = filename;
            }

            return WpfMyImage(name);
        }

        //*************************** attributes
        private static System.Windows.Media.ImageSource g_AttrImage_Favorite = null;
        private static System.Windows.Media.ImageSource g_AttrImage_Archive = null;
        private static System.Windows.Media.ImageSource g_AttrImage_ParentControl = null;
        private static System.Windows.Media.ImageSource g_AttrImage_Crypted = null;

        /// <summary>
        /// Each getter loads its icon on the first call and returns the same instance afterwards,
        /// until OnDestroy clears it.
        /// </summary>
        public static System.Windows.Media.ImageSource GetAttrImage_Favorite()
        {
            if (g_AttrImage_Favorite == null)
            {
                g_AttrImage_Favorite = WpfMyImage(UIImages.MyImageFileName("list_favorite"));
            }
            return g_AttrImage_Favorite;
        }
        public static System.Windows.Media.ImageSource GetAttrImage_Archive()
        {
            if (g_AttrImage_Archive == null)
            {
                g_AttrImage_Archive = WpfMyImage(UIImages.MyImageFileName("list_archive"));
            }
            return g_AttrImage_Archive;
        }
        public static System.Windows.Media.ImageSource GetAttrImage_ParentControl()
        {
            if (g_AttrImage_ParentControl == null)
            {
                g_AttrImage_ParentControl = WpfMyImage(UIImages.MyImageFileName("lock_parent_control"));
            }
            return g_AttrImage_ParentControl;
        }
        public static System.Windows.Media.ImageSource GetAttrImage_Crypted()
        {
            if (g_AttrImage_Crypted == null)
            {
                g_AttrImage_Crypted = WpfMyImage(UIImages.MyImageFileName("lock_crypted"));
            }
            return g_AttrImage_Crypted;
        }

        /// <summary>
        /// A null or empty name yields null; any other name is loaded through the shared cache.
        /// </summary>
        public static System.Windows.Media.ImageSource GetAttrImage(string uiimage)
        {
            if (!string.IsNullOrEmpty(uiimage))
            {
                return WpfMyImage(UIImages.MyImageFileName(uiimage));
            }

            return null;
        }

        /// <summary>
        /// Returns the cached source for an identical path. Otherwise it builds a BitmapImage from
        /// the path and stores it. A path that is not a valid URI throws, and nothing is cached.
        /// </summary>
        public static System.Windows.Media.ImageSource WpfMyImage(string s)
        {
            System.Windows.Media.ImageSource v = null;
            if (_UIImagesCache.TryGetValue(s, out v))
            {
                return v;
            }

            v = new System.Windows.Media.Imaging.BitmapImage(new Uri(s));

            _UIImagesCache[s] = v;

            return v;
        }

        public static void ResetCache()
        {
            _UIImagesCache.Clear();
        }

        /// <summary>
        /// Prefers the stream over the file name. OnLoad makes the image read the whole stream
        /// during EndInit, so the source can be disposed right afterwards. A source that fails to
        /// load yields null, and any non-null source is disposed.
        /// </summary>
        public static System.Windows.Media.Imaging.BitmapImage Convert(Tools.ChLogos.MyChLogoSource s)
        {
            if (s == null)
            {
                return null;
            }

            System.Windows.Media.Imaging.BitmapImage ret = null;

            try
            {
                if (s.Stream != null)
                {
                    ret = new System.Windows.Media.Imaging.BitmapImage();
                    ret.BeginInit();
                    ret.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                    ret.StreamSource = s.Stream;
                    ret.EndInit();
                }
                else if (s.FileName != null)
                {
                    ret = new System.Windows.Media.Imaging.BitmapImage(new Uri(s.FileName));
                }
                else
                {
                    ret = null;
                }
            }
            catch
            {
                ret = null;
            }

            s.Dispose();
            return ret;
        }

        static Dictionary<string, System.Windows.Media.ImageSource> _UIImagesCache = new Dictionary<string, System.Windows.Media.ImageSource>();
    }
}
