using UIC.UIElemetModels;

namespace UIC.OSD
{
    /// <summary>
    /// The list of one channel's EPG events that the events list view shows and moves through.
    /// </summary>
    public interface IEpgEventListView : IBaseListKeyImpOwner
    {
    }
}
