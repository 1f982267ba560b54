using System;
using SkiaSharp.Views.Forms;

namespace PriroRel.MyViews.Helpers
{
    /// <summary>
    /// Turns the touches of a Skia view into the horizontal position, as a fraction of the view's
    /// width, and the action. Moves count only while in contact. The touches are consumed.
    /// </summary>
    public class MySkiaTouchHelper
    {
        private readonly SKCanvasView _View;
        private readonly Action<float, SKTouchAction> _OnTouch;

        public MySkiaTouchHelper(SKCanvasView view, Action<float, SKTouchAction> onTouch)
        {
            _View = view;
            _OnTouch = onTouch;
            view.EnableTouchEvents = true;
            view.Touch += View_Touch;
        }

        private void View_Touch(object sender, SKTouchEventArgs e)
        {
            float width = CPC.UI.DisplayState.DipToPixels(_View.Width);
            if (width <= 0 || (e.ActionType == SKTouchAction.Moved && !e.InContact))
                return;
            _OnTouch(e.Location.X / width, e.ActionType);
            e.Handled = true;
        }
    }
}
