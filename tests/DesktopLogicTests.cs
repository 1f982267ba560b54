using System;
using System.IO;
using ChList;
using CPC;
using PriroRel.MyViews.UIEPG;
using PriroRel.UIEpg;
using Xunit;

namespace PriroRel.Tests
{
    // The desktop side's platform-neutral rules; WPF itself does not run here.
    public class DesktopLogicTests
    {
        [Fact]
        public void WindowBoundsAndOptionsSurviveAReloadOfTheOptionsFile()
        {
            // A fresh GUID folder means no earlier options exist, so the first read returns the
            // default LastPosition.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "/options.ini");
            UIOptions.Ini = new IniFile(file);
            Assert.Equal(UIOptions.EStartupWindowPosition.LastPosition, UIOptions.StartupWindowPosition);
            UIOptions.Ini.WriteString("MainAppWnd", "pos", "10:20:800:600");
            UIOptions.Ini.WriteBool("MainAppWnd", "fs", true);
            UIOptions.Ini.WriteString("UI", "StartupWindowPosition", "Fullscreen");

            // A new IniFile on the same path must return what the first one wrote; a section never
            // written gives the caller's default.
            UIOptions.Ini = new IniFile(file);
            Assert.Equal("10:20:800:600", UIOptions.Ini.ReadString("MainAppWnd", "pos", ""));
            Assert.True(UIOptions.Ini.ReadBool("MainAppWnd", "fs", false));
            Assert.Equal(UIOptions.EStartupWindowPosition.Fullscreen, UIOptions.StartupWindowPosition);
            Assert.Equal("d", UIOptions.Ini.ReadString("Other", "pos", "d"));
        }

        [Fact]
        public void GridSelectionScrollsTheRowIntoTheWindowAndOpeningChoosesTheChannel()
        {
            Xamarin.Forms.PlatformServices.PlatformServices.Init();
            var model = new EventsGridModel { WindowHeightDip = 100, WindowWidthDip = 200 };
            for (int i = 0; i < 10; i++)
                model.Nodes.Add(new EpgChListNode2(new Node { Caption = "ch" + i }));
            // The view is built over the model and not kept.
            new NativeEpgGridChListView(model);
            var time = new DateTime(2026, 1, 1, 20, 0, 0, DateTimeKind.Utc);

            model.SelectEvent(5, time, EventsGridModel.ECenterMode.EventCenter, true);
            Assert.Equal(5, model._State.FocusedRowIndex);
            Assert.Equal(140, model._ScrollFilter.PrevY);
            Assert.Equal(time.AddSeconds(-1000), model.GetVisibleStartTime());
            model.SelectEvent(1, time, EventsGridModel.ECenterMode.None, false);
            Assert.Equal(40, model._ScrollFilter.PrevY);

            bool played = false;
            // The handler records the play flag that the static NodeSet event passes when opening
            // row 3 sets its node; the handler stays attached afterwards.
            CPC.UI.UIChList.State.NodeSet += (n, play) => played = play;
            model.IGridForChList_OpenChannelByNodeIndex(3);
            Assert.Equal("ch3", CPC.UI.UIChList.State.CurrentNode.Caption);
            Assert.True(played);
        }
    }
}
