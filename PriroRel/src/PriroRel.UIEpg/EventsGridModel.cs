using System;
using System.Collections.Generic;

namespace PriroRel.UIEpg
{
    /// <summary>
    /// The EPG grid's shared state: row height, focused row and time, visible start and the scale
    /// of seconds to dip.
    /// </summary>
    public class EpgGridPanelState
    {
        public float RowHeightDip = 40;
        public int FocusedRowIndex = -1;
        public DateTime UtcFocusedTime;
        public DateTime UtcVisibleStartTime = DateTime.MinValue;
        public double ScaleMulDip = 0.1;
    }

    /// <summary>A row of the grid's channel column.</summary>
    public class EpgChListNode2
    {
        public ChList.Node Node;
        public bool IsFolder;
        public string NodeCaption;

        public EpgChListNode2(ChList.Node node)
        {
            Node = node;
            IsFolder = node.Nodes.Count > 0;
            NodeCaption = node.Caption;
        }
    }

    /// <summary>The grid's vertical scroll position in dip.</summary>
    public class ScrollFilter
    {
        public double PrevY;
    }

    /// <summary>
    /// The EPG grid: its rows, the scroll position and window size, selecting a row at a time and
    /// opening a row's channel. Its channel column and time header are redrawn on a selection.
    /// </summary>
    public class EventsGridModel
    {
        public enum ECenterMode
        {
            None,
            EventCenter,
        }

        public readonly EpgGridPanelState _State = new EpgGridPanelState();
        public readonly List<EpgChListNode2> Nodes = new List<EpgChListNode2>();
        public readonly ScrollFilter _ScrollFilter = new ScrollFilter();
        public double WindowHeightDip;
        public double WindowWidthDip;
        public MyViews.UIEPG.NativeEpgGridChListView ChListView;
        public MyViews.UIEPG.NativeEpgGridTimeMarkersView TimeMarkersView;

        /// <summary>
        /// Focuses the row and time and scrolls the row into the window; EventCenter also puts
        /// the time in the middle of the window.
        /// </summary>
        public void SelectEvent(int row, DateTime utcTime, ECenterMode mode, bool redraw)
        {
            _State.FocusedRowIndex = row;
            _State.UtcFocusedTime = utcTime;
            double y = row * _State.RowHeightDip;
            if (y < _ScrollFilter.PrevY)
                _ScrollFilter.PrevY = y;
            else if (y + _State.RowHeightDip > _ScrollFilter.PrevY + WindowHeightDip)
                _ScrollFilter.PrevY = y + _State.RowHeightDip - WindowHeightDip;
            if (mode == ECenterMode.EventCenter)
                _State.UtcVisibleStartTime = utcTime - TimeSpan.FromSeconds(WindowWidthDip / 2 / _State.ScaleMulDip);
            if (redraw)
            {
                ChListView?.Renderer?.MyInvalidate();
                TimeMarkersView?.Renderer?.Update();
            }
        }

        public DateTime GetVisibleStartTime()
        {
            return _State.UtcVisibleStartTime;
        }

        /// <summary>Chooses the row's channel in the channel list and has it played.</summary>
        public void IGridForChList_OpenChannelByNodeIndex(int row)
        {
            CPC.UI.UIChList.State.Set2(Nodes[row].Node, true, true);
        }
    }
}
