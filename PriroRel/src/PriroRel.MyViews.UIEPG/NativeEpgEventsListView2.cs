using EPG.Data;
using PriroRel.UIEpg;
using UIC.OSD;

namespace PriroRel.MyViews.UIEPG
{
    /// <summary>
    /// The events list as the program places it: it owns the native list view, hands itself to it,
    /// gives it the list of events as its renderer and holds the key handler built around it.
    /// </summary>
    internal class NativeEpgEventsListView2 : BaseEpgEventsListView
    {
        public UIC.UIElemetModels.BaseListKeyImp _ListKeyImp;
        public readonly NativeEpgEventsListView _NativeView;

        public NativeEpgEventsListView2(EpgEventList events)
        {
            _NativeView = new NativeEpgEventsListView { _FormsView = this };
            _NativeView.Renderer = new EpgEventsListModel(events, (index, ev) => _NativeView.OnEventClick?.Invoke(index, ev));
            Content = _NativeView;
        }
    }
}
