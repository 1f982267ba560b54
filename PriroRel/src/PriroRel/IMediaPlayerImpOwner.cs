namespace PriroRel
{
    /// <summary>Receives a player's state and errors.</summary>
    public interface IMediaPlayerImpOwner
    {
        void IMediaPlayerImpOwner_SetState(bool ok, BaseEngine.ENetworkConnectionStatus status, int arg);
        void IMediaPlayerImpOwner_SetErrorFromProvider(string error);
    }

    /// <summary>What to play: a channel, or a URL or file.</summary>
    public class PlayParams
    {
        public BaseTypes.Channel Channel;
        public string Url;

        /// <summary>The URL to open: the given one, else the channel's, without surrounding blanks.</summary>
        public string GetFixedUrl()
        {
            return (Url ?? Channel?.Url)?.Trim();
        }
    }
}
