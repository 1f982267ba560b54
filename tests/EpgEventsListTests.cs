/*
 * Checks key handling of a three-item EPG events list. Up on the first item and Down on the last
 * are not handled, OK counts only on key down, and Right is not handled. The single click goes to
 * item 1, "b".
 */
using System;
using System.Collections.Generic;
using EPG.Data;
using PriroRel.MyViews.UIEPG;
using ProgTV;
using UIC.Helpers;
using Xunit;

namespace PriroRel.Tests
{
    public class EpgEventsListTests
    {
        [Fact]
        public void KeysMoveThroughTheListStopAtItsEndAndOkClicksTheCurrentEvent()
        {
            Xamarin.Forms.PlatformServices.PlatformServices.Init();
            var events = new EpgEventList();
            foreach (var title in new[] { "a", "b", "c" })
                events.Add(new EpgEvent { UtcTime = DateTime.UtcNow, UtcEndTime = DateTime.UtcNow.AddHours(1), Title = title });
            var view = new NativeEpgEventsListView2(events)._NativeView;
            var clicks = new List<string>();
            view.OnEventClick += (index, ev) => clicks.Add(index + ev.Title);
            // Each call sends one key with the given down flag and returns whether the view
            // handled it.
            Func<EnumID, bool, bool> key = (id, down) => view.IMyFocusable_OnMyKeyCode(new UICKeyEventArgs(id, 0, down));

            Assert.False(key(EnumID.Up, true));
            Assert.True(key(EnumID.Down, true));
            Assert.True(key(EnumID.Down, true));
            Assert.False(key(EnumID.Down, true));
            Assert.False(key(EnumID.OK, false));
            Assert.True(key(EnumID.Up, true));
            Assert.False(key(EnumID.Right, true));
            Assert.True(key(EnumID.OK, true));
            Assert.Equal(new[] { "1b" }, clicks);
        }
    }
}
