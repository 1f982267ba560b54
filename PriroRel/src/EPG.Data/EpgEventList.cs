using System;
using System.Collections.Generic;

namespace EPG.Data
{
    public class EpgEvent
    {
        public DateTime UtcTime;
        public DateTime UtcEndTime;
        public string Title;
    }

    /// <summary>
    /// A channel's events, in time order.
    /// </summary>
    public class EpgEventList : List<EpgEvent>
    {
        /// <summary>
        /// The index of the event running at the given time, or -1 when none is.
        /// </summary>
        public int FindEventForTime(DateTime utcTime)
        {
            return FindIndex(e => e.UtcTime <= utcTime && utcTime < e.UtcEndTime);
        }
    }

    public class EpgChannel
    {
        public EpgEventList Events = new EpgEventList();
    }
}
