namespace PriroRel.Engines
{
    /// <summary>
    /// The audio state of the playback engine; _m is the one instance.
    /// </summary>
    public class Audio
    {
        public static Audio _m = new Audio();

        public bool bMute;
    }
}
