using Xamarin.Forms;

namespace PriroRel.UIEpg
{
    /// <summary>
    /// The Forms view that lists one channel's EPG events.
    /// </summary>
    public class BaseEpgEventsListView : ContentView
    {
        public delegate void ItemClickEventHandler(int index, EPG.Data.EpgEvent ev);
    }
}
