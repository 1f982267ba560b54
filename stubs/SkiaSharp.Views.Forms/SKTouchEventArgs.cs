// Stand-in for SkiaSharp.Views.Forms (no registry serves it): the touch arguments and actions that
// the views and their touch helper read.
using System;

namespace SkiaSharp.Views.Forms
{
    public enum SKTouchAction
    {
        Entered,
        Pressed,
        Moved,
        Released,
        Cancelled,
        Exited,
    }

    public class SKTouchEventArgs : EventArgs
    {
        public SKTouchEventArgs(long id, SKTouchAction type, SKPoint location, bool inContact)
        {
            Id = id;
            ActionType = type;
            Location = location;
            InContact = inContact;
        }

        public long Id { get; }
        public SKTouchAction ActionType { get; }
        /// <summary>In pixels of the canvas.</summary>
        public SKPoint Location { get; }
        public bool InContact { get; }
        public bool Handled { get; set; }
    }
}
