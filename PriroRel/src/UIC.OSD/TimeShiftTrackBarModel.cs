using System;

namespace UIC.OSD
{
    /// <summary>
    /// The state of the time-shift bar: the visible time range, the buffered part of it (from the
    /// begin time), the current play time and the touch state. Positions are in pixels: the scale
    /// starts at _HorPadding and is the given length wide. A press, moves and a release drag the
    /// cursor inside the buffered part, and the release seeks to the cursor's time.
    /// </summary>
    public class TimeShiftTrackBarModel
    {
        public enum EState
        {
            Normal,
            Touched
        }

        private readonly ITimeShiftTrackBarView _View;
        private readonly Action<DateTime> _Seek;

        public DateTime _UtcBeginTime = DateTime.MinValue;
        public DateTime _UtcEndTime = DateTime.MinValue;
        public DateTime _UtcCurrentTime = DateTime.MinValue;
        /// <summary>The buffered part of the range, 0 to 1.</summary>
        public double _BufferLevel;
        public bool _Enabled = true;
        public EState _State = EState.Normal;
        public float _HorPadding;
        public float _VertPadding;

        public TimeShiftTrackBarModel(ITimeShiftTrackBarView view, Action<DateTime> seek)
        {
            _View = view;
            _Seek = seek;
            _HorPadding = CPC.UI.DisplayState.DipToPixels(PriroRel.Dimentions.TsCursorTouchedHeight / 2);
        }

        public void Update(DateTime utcBegin, DateTime utcEnd, DateTime utcCurrent, double bufferLevel, bool enabled)
        {
            _UtcBeginTime = utcBegin;
            _UtcEndTime = utcEnd;
            _BufferLevel = Math.Max(0, Math.Min(1, bufferLevel));
            _Enabled = enabled;
            // While the cursor is dragged it shows the dragged time, not the playing one.
            if (_State == EState.Normal)
                _UtcCurrentTime = utcCurrent;
            _View.InvalidateFromModel();
        }

        public bool IsTimeshiftPresent()
        {
            return _UtcEndTime > _UtcBeginTime && _BufferLevel > 0;
        }

        /// <summary>
        /// The x of a time on a scale of the given length, NaN when the range is empty. Times
        /// outside the range fall outside the scale.
        /// </summary>
        public float TimeToIntMarker(DateTime utcTime, double length)
        {
            double range = (_UtcEndTime - _UtcBeginTime).TotalSeconds;
            if (range <= 0)
                return float.NaN;
            return (float)(_HorPadding + (utcTime - _UtcBeginTime).TotalSeconds / range * length);
        }

        /// <summary>
        /// The x of the cursor for a time, kept on the scale.
        /// </summary>
        public double TimeToIntCursor(DateTime utcTime, double length)
        {
            float x = TimeToIntMarker(utcTime, length);
            if (float.IsNaN(x))
                return _HorPadding;
            return Math.Max(_HorPadding, Math.Min(_HorPadding + length, x));
        }

        private DateTime PositionToTime(double x, double width)
        {
            double length = width - 2 * _HorPadding;
            double f = length > 0 ? (x - _HorPadding) / length : 0;
            f = Math.Max(0, Math.Min(_BufferLevel, f));
            return _UtcBeginTime.AddSeconds((_UtcEndTime - _UtcBeginTime).TotalSeconds * f);
        }

        public void View_OnMouseDown(double x, double width)
        {
            if (!_Enabled || !IsTimeshiftPresent())
                return;
            _State = EState.Touched;
            _UtcCurrentTime = PositionToTime(x, width);
            _View.InvalidateFromModel();
        }

        public void View_OnMove(double x, double width)
        {
            if (_State == EState.Normal)
                return;
            _UtcCurrentTime = PositionToTime(x, width);
            _View.InvalidateFromModel();
        }

        public void View_OnMouseUp(double x, double width, double height)
        {
            if (_State == EState.Normal)
                return;
            _State = EState.Normal;
            _UtcCurrentTime = PositionToTime(x, width);
            _View.InvalidateFromModel();
            _Seek?.Invoke(_UtcCurrentTime);
        }
    }
}
