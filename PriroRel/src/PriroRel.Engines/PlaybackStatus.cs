using System;

namespace PriroRel.Engines
{
    /// <summary>
    /// A player's owner: the last state and error it reported, with a change event.
    /// </summary>
    public class PlaybackStatus : IMediaPlayerImpOwner
    {
        public bool IsOk = true;
        public BaseEngine.ENetworkConnectionStatus Status;
        public string Error;
        public event Action Changed;

        public void IMediaPlayerImpOwner_SetState(bool ok, BaseEngine.ENetworkConnectionStatus status, int arg)
        {
            IsOk = ok;
            Status = status;
            Error = null;
            Changed?.Invoke();
        }

        public void IMediaPlayerImpOwner_SetErrorFromProvider(string error)
        {
            IsOk = false;
            Error = error;
            Changed?.Invoke();
        }
    }
}
