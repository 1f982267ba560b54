/*
 * Registers WPF renderers for three Forms views and renders NativeStackLayout. On each element
 * change it creates the Grid only once, then builds a new background helper and navigation helper
 * for the new element, both from that element's _FormsMyControlHelper.
 */
using System.Windows.Controls;
using Grid = System.Windows.Controls.Grid;
using PriroRel.WPF.NativeViews.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.WPF;

[assembly: ExportRenderer(typeof(PriroRel.MyViews.NativeStackLayout), typeof(PriroRel.WPF.NativeViews.NativeStackLayoutRenderer))]
[assembly: ExportRenderer(typeof(PriroRel.MyViews.UIEPG.NativeEpgGridChListView), typeof(PriroRel.WPF.NativeViews.UIEPG.NativeEpgGridChListViewRenderer))]
[assembly: ExportRenderer(typeof(PriroRel.MyViews.UIEPG.NativeEpgGridTimeMarkersView), typeof(PriroRel.WPF.NativeViews.UIEPG.NativeEpgGridTimeMarkersViewRenderer))]

namespace PriroRel.WPF.NativeViews
{
    /// <summary>
    /// Draws a NativeStackLayout as a Grid with its background and navigation. The Grid's first
    /// child, a ContentControl, holds native content such as a player's video.
    /// </summary>
    class NativeStackLayoutRenderer : ViewRenderer<MyViews.NativeStackLayout, Grid>
    {
        private ViewBackgroundHelper _Background;
        private RendererNavigationHelper _Navigation;

        protected override void OnElementChanged(ElementChangedEventArgs<MyViews.NativeStackLayout> e)
        {
            base.OnElementChanged(e);
            // _Navigation was set when this old element was attached, so it is not null here;
            // resetting it first detaches the old element before the helpers are replaced.
            if (e.OldElement != null)
            {
                _Navigation.ResetControl();
            }
            if (e.NewElement != null)
            {
                // Later elements reuse the existing Grid, and its ContentControl stays the first
                // child.
                if (Control == null)
                {
                    SetNativeControl(new Grid());
                    // The ContentControl is added first so it stays at index 0, drawn under any
                    // child added later.
                    Control.Children.Add(new ContentControl());
                }
                var v = e.NewElement;
                _Background = new ViewBackgroundHelper(Control, v._FormsMyControlHelper.IsTouchNeeded, v);
                _Background.UpdateBackgroundType(v.BackgroundType, true);
                // The navigation helper is created after the background has been applied.
                _Navigation = new RendererNavigationHelper(Control, v, v._FormsMyControlHelper);
            }
        }
    }
}
