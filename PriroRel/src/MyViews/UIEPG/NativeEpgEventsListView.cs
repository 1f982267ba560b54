/*
 * Stands in for a natively rendered EPG event list inside the Forms layout, and passes focus,
 * focus bounds and key input to the renderers. Setting Renderer builds a BaseListKeyImp on
 * _FormsView, so _FormsView must be assigned first. Key presses go through that object together
 * with the renderer's current item index and item count, so Renderer must be set before any key
 * arrives.
 */
using BaseState;
using PriroRel.MyViews.Helpers;
using PriroRel.UIEpg;
using Tools;
using UIC;
using UIC.Attributes;
using UIC.Helpers;
using UIC.IO;
using UIC.OverlappedV3;
using Xamarin.Forms;

namespace PriroRel.MyViews.UIEPG
{
    using EnumID = ProgTV.EnumID;
    internal class NativeEpgEventsListView : Xamarin.Forms.View, IMyFocusable
    {
        public NativeEpgEventsListView2 _FormsView;

        public FormsMyControlHelper _FormsMyControlHelper;
        public NativeChannelListView.INativeChannelListViewRenderer NavRenderer;

        public UIC.OSD.IEpgEventListView _Renderer = null;
        /// <summary>
        /// Each assignment replaces the key handler on _FormsView with one built for the new
        /// renderer.
        /// </summary>
        public UIC.OSD.IEpgEventListView Renderer
        {
            get { return _Renderer; }
            set
            {
                _Renderer = value;
                this._FormsView._ListKeyImp = new UIC.UIElemetModels.BaseListKeyImp(Renderer, true, false);
            }

        }

        public BaseEpgEventsListView.ItemClickEventHandler OnEventClick;
        public BaseEpgEventsListView.ItemClickEventHandler OnRightMouseOrLongClick;

        public NativeEpgEventsListView()
        {
            _FormsMyControlHelper = new FormsMyControlHelper(this, Color.Transparent);

            _FormsMyControlHelper.IsPressEffect = false;
            _FormsMyControlHelper.IsFocusEffect = false;
            _FormsMyControlHelper.IsFocusable = true;
        }

        public bool IMyFocusable_IsFocusable()
        {
            return true;
        }

        /// <summary>
        /// The helper's focus state is updated first, and then the native renderer is told, if one
        /// is set.
        /// </summary>
        public void IMyFocusable_OnFocus(bool hasFocus)
        {
            _FormsMyControlHelper.OnFocused3(hasFocus);
            if (NavRenderer != null)
                NavRenderer.INativeFocusAPI_OnFocusChanged(hasFocus);
        }

        /// <summary>
        /// While focused, the renderer's focus rectangle is returned, and otherwise the view
        /// bounds.
        /// </summary>
        public Rectangle IMyFocusable_GetCurrentFocusRectOrBounds()
        {
            if (_FormsMyControlHelper.IsFocused)
            {
                if (NavRenderer != null)
                    return NavRenderer.IMyFocusable_GetCurrentFocusRect();
            }
            return this.Bounds;
        }

        public FormsMyControlHelper IMyFocusable_Get()
        {
            return null;
        }

        /// <summary>
        /// Renderer and _FormsView._ListKeyImp must both be set before this is called.
        /// </summary>
        public bool IMyFocusable_OnMyKeyCode(UICKeyEventArgs args)
        {
            return _FormsView._ListKeyImp.OnKeyPress(args, Renderer.IBaseListKeyImpOwner_GetCurrentItemIndex(), Renderer.IBaseListKeyImpOwner_GetItemCount());
        }

    }
}
