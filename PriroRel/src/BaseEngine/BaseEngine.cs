using System;

namespace BaseEngine
{
    /// <summary>Identifies one playback graph, the player's run for a channel.</summary>
    public class GraphID
    {
        static GraphID _Current = new GraphID();

        public static GraphID Current()
        {
            return _Current;
        }
    }

    /// <summary>The states a player reports to its owner.</summary>
    public enum ENetworkConnectionStatus
    {
        PlayerOpen,
        Playing,
        PlaybackBufferingBegin,
        PlaybackBufferingEnd,
        CannotStartPlaying,
        PlayerFormatNotSupported,
    }

    /// <summary>The video size and audio stream count of what is playing.</summary>
    public class MediaProperties
    {
        public int m_Width;
        public int m_Height;
        public int m_AudioStreams;
    }

    public enum EPlaybackType
    {
        NotAvailable,
    }

    /// <summary>
    /// The span that can be played back, in UTC: begin and end, the time now being viewed, when the
    /// engine started and how full the buffer is.
    /// </summary>
    public class TimeShiftStatus
    {
        public EPlaybackType m_Type;
        public DateTime m_UtcEngineStartTime;
        public DateTime m_UtcViewTime;
        public DateTime m_UtcBeginTime;
        public DateTime m_UtcEndTime;
        public int m_BufferUsedPercent;
    }
}
