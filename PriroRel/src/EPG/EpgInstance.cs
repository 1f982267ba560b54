namespace EPG
{
    /// <summary>
    /// The program guide: MainStorage holds the guide of the channel being watched.
    /// </summary>
    public static class EpgInstance
    {
        public static EpgStorage MainStorage = new EpgStorage();
    }

    public class EpgStorage
    {
        /// <summary>The current channel's guide, or null when none is known.</summary>
        public Data.EpgChannel CurrentEpgChannel;
    }
}
