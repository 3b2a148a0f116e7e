// Stand-in for the device host's plug-in SDK (not available here): the events a device sends to a wheel tool.
namespace Zalbevan.Devices.Zalbevan2Devices
{
    using System;

    public enum DeviceTouchEventType
    {
        Tap,
        DoubleTap,
        Swipe,
        Move,
    }

    public class DeviceTouchEvent
    {
        private readonly Boolean _fnPressed;

        public DeviceTouchEvent(DeviceTouchEventType eventType, Int32 deltaX, Int32 deltaY, Boolean fnPressed)
        {
            this.EventType = eventType;
            this.DeltaX = deltaX;
            this.DeltaY = deltaY;
            this._fnPressed = fnPressed;
        }

        public DeviceTouchEventType EventType { get; }

        public Int32 DeltaX { get; }

        public Int32 DeltaY { get; }

        public Boolean IsFnPressed() => this._fnPressed;
    }

    public class DeviceEncoderEvent
    {
        private readonly Boolean _fnPressed;

        public DeviceEncoderEvent(Int32 clicks, Boolean fnPressed)
        {
            this.Clicks = clicks;
            this._fnPressed = fnPressed;
        }

        public Int32 Clicks { get; }

        public Boolean IsFnPressed() => this._fnPressed;
    }

    /// <summary>Throttles encoder ticks: lets one tick through for every N that arrive.</summary>
    public class EverySecondTick
    {
        private readonly Int32 _every;
        private Int32 _pending;

        public EverySecondTick(Int32 every) => this._every = every;

        /// <summary>Adds the ticks to those held back, rewrites them to the number let through, and tells whether any were.</summary>
        public Boolean UpdateTicks(ref Int32 ticks)
        {
            this._pending += ticks;
            ticks = this._pending / this._every;
            this._pending -= ticks * this._every;
            return ticks != 0;
        }
    }
}
