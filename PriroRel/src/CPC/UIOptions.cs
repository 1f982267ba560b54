using System;
using System.IO;

namespace CPC
{
    /// <summary>
    /// The user interface options, kept in the options file's "UI" section.
    /// </summary>
    public static class UIOptions
    {
        public enum EStartupWindowPosition
        {
            Default,
            LastPosition,
            Fullscreen,
        }

        public static IniFile Ini = new IniFile(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PriroRel", "options.ini"));

        public static EStartupWindowPosition StartupWindowPosition
        {
            get { return ReadEnum(nameof(StartupWindowPosition), EStartupWindowPosition.LastPosition); }
        }

        public static BaseTypes.ChannelsTreeFormat.ETreeLayoutStyle ChListStyleForLogos
        {
            get { return ReadEnum(nameof(ChListStyleForLogos), BaseTypes.ChannelsTreeFormat.ETreeLayoutStyle.OneAfterOne); }
        }

        /// <summary>The menu stands at the right, so left-aligned highlights start further left.</summary>
        public static bool RightMenuMode
        {
            get { return Ini.ReadBool("UI", nameof(RightMenuMode), false); }
        }

        private static T ReadEnum<T>(string key, T def) where T : struct
        {
            return Enum.TryParse(Ini.ReadString("UI", key, ""), out T v) ? v : def;
        }
    }
}
