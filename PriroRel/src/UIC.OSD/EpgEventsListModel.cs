using EPG.Data;
using PriroRel.UIEpg;

namespace UIC.OSD
{
    /// <summary>
    /// The EPG events of the events list view with its current item; a click reports the item's
    /// index and event.
    /// </summary>
    public class EpgEventsListModel : IEpgEventListView
    {
        public readonly EpgEventList Events;
        public int CurrentIndex;
        private readonly BaseEpgEventsListView.ItemClickEventHandler _OnClick;

        public EpgEventsListModel(EpgEventList events, BaseEpgEventsListView.ItemClickEventHandler onClick)
        {
            Events = events;
            _OnClick = onClick;
        }

        public int IBaseListKeyImpOwner_GetCurrentItemIndex()
        {
            return CurrentIndex;
        }

        public int IBaseListKeyImpOwner_GetItemCount()
        {
            return Events.Count;
        }

        public void IBaseListKeyImpOwner_SetCurrentItemIndex(int index)
        {
            CurrentIndex = index;
        }

        public void IBaseListKeyImpOwner_OnItemClick(int index)
        {
            _OnClick?.Invoke(index, Events[index]);
        }
    }
}
