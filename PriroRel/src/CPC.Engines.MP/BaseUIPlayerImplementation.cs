using System;
using System.Collections.Generic;
using PriroRel;

namespace CPC.Engines.MP
{
    /// <summary>
    /// The base of a player built on a platform's media element. It holds the owner that gets the
    /// states and errors, the video panel, the terminated flag, the forced ratio and when the last
    /// channel was set; its public calls go to the overrides that each player writes.
    /// </summary>
    public abstract class BaseUIPlayerImplementation
    {
        protected readonly IMediaPlayerImpOwner MediaPlayerImpOwner;
        protected BaseEngineCP.IVideoPanelOfPlayer _VideoPanelOfPlayer;
        /// <summary>Set while no element is live: after a reset or destroy, until the next one is made.</summary>
        protected bool _bTerminated;
        /// <summary>The ratio forced on the current channel, 0 for the video's own.</summary>
        protected float _AutoRatio;
        protected DateTime _LastSetChannelTime;

        protected BaseUIPlayerImplementation(IMediaPlayerImpOwner own)
        {
            MediaPlayerImpOwner = own;
        }

        /// <summary>The panel that shows the player's view; set before the first Play.</summary>
        public void SetVideoPanel(BaseEngineCP.IVideoPanelOfPlayer panel)
        {
            _VideoPanelOfPlayer = panel;
        }

        /// <summary>Pauses a playing player or resumes a paused one; returns whether it is now paused.</summary>
        public bool TogglePause()
        {
            return intPause();
        }

        public bool NavChangePosition(TimeSpan delta, int generation)
        {
            return intNavChangePosition(delta, generation);
        }

        public List<BaseEngineCP.StreamItem> GetTracks(BaseTypes.Channel ch, bool needAudio, out int current)
        {
            return intGetTracks(ch, needAudio, out current);
        }

        public BaseEngine.MediaProperties GetMediaInfo()
        {
            return intGetMediaInfo();
        }

        public BaseEngine.TimeShiftStatus GetTimeShiftStatus()
        {
            var tss = new BaseEngine.TimeShiftStatus();
            intUpdateTimeShiftStatus(ref tss);
            return tss;
        }

        /// <summary>Destroys the element and takes the player's view from the panel.</summary>
        public void Destroy()
        {
            DestroyMediaPlayer("Destroy", false);
            OnDestroySurface();
        }

        /// <summary>Reports the video's frame size; a negative ratio stands for the forced one.</summary>
        protected void OnRatio(int width, int height, float ratio, bool force)
        {
            EngineWrapper.ProgEngine.EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi._BackApi.DoVideoSize(
                BaseEngine.GraphID.Current(), width, height, ratio < 0 ? _AutoRatio : ratio, force);
        }

        public abstract bool intIsInited();
        public abstract bool Play(PlayParams p);
        public abstract void MPStop();
        public abstract void DoMute(bool mute);
        public abstract void DoPause();
        public abstract void DoPlay();
        public abstract bool intPause();
        public abstract void SetVolume(float volume);
        public abstract bool intNavChangePosition(TimeSpan delta_time, int generation);
        public abstract List<BaseEngineCP.StreamItem> intGetTracks(BaseTypes.Channel ch, bool needAudio, out int current);
        public abstract bool SetSubtitlesTrack(BaseEngineCP.StreamItem item);
        public abstract BaseEngine.MediaProperties intGetMediaInfo();
        public abstract void intUpdateTimeShiftStatus(ref BaseEngine.TimeShiftStatus tss);
        public abstract BaseEngineCP.IEqualizerImplementation GetOrCreateEqualizer(bool force, out bool isPossibleNow);
        public abstract void SetSurface(BaseEngineCP.MySurfaceWrapper s, bool possibleForStartPlayStatus, string debugStr);
        public abstract void OnDestroySurface();
        public abstract void DestroyMediaPlayer(string debugSource, bool forRestart);
    }
}
