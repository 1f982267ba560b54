using PriroRel.MyViews.Helpers;
using Xamarin.Forms;

namespace PriroRel.MyViews.UIEPG
{
    /// <summary>
    /// The native channel list; its renderer interface is shared by the native list views.
    /// </summary>
    public class NativeChannelListView : View
    {
        public interface INativeChannelListViewRenderer : INativeFocusAPI
        {
            Rectangle IMyFocusable_GetCurrentFocusRect();
        }
    }
}
