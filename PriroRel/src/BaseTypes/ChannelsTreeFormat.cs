namespace BaseTypes
{
    public static class ChannelsTreeFormat
    {
        /// <summary>How a channel list lays out its logos and names.</summary>
        public enum ETreeLayoutStyle
        {
            OneAfterOne,
        }
    }
}
