using System.Collections.Generic;
using PriroRel.UIEpg;
using Xamarin.Forms;

namespace PriroRel.MyViews.UIEPG
{
    /// <summary>
    /// The EPG grid's channel column, drawn by a native renderer from the grid model's rows.
    /// </summary>
    public class NativeEpgGridChListView : View
    {
        public interface INativeEpgGridChListViewRenderer
        {
            void OnDestroy();
            void OnUpdateChannelList(bool isLogoPresent);
            void MyInvalidate();
        }

        public INativeEpgGridChListViewRenderer Renderer;
        public readonly EventsGridModel _Model;
        public readonly List<EpgChListNode2> _Nodes;

        public NativeEpgGridChListView(EventsGridModel model)
        {
            _Model = model;
            _Nodes = model.Nodes;
            model.ChListView = this;
        }
    }

    /// <summary>
    /// The EPG grid's time header: the date of the visible start and a native renderer's time labels.
    /// </summary>
    public class NativeEpgGridTimeMarkersView : View
    {
        public interface INativeEpgGridTimeMarkersView
        {
            void Update();
            int GetRequestHeight();
            void OnDestroy();
            void MyInvalidate();
        }

        public INativeEpgGridTimeMarkersView Renderer;
        public readonly EpgGridPanelState _State;
        public readonly EventsGridModel _EventsGridView;
        public readonly Label _DateText = new Label();

        public NativeEpgGridTimeMarkersView(EventsGridModel model)
        {
            _EventsGridView = model;
            _State = model._State;
            model.TimeMarkersView = this;
        }
    }
}
