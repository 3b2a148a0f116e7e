// Stand-in for the device host's plug-in SDK (not available here): a tool that owns the device's wheel and its screen.
namespace Zalbevan
{
    using System;

    using Zalbevan.Devices.Zalbevan2Devices;

    public abstract class WheelTool
    {
        protected WheelTool(String name, String displayName)
        {
            this.Name = name;
            this.DisplayName = displayName;
        }

        public String Name { get; protected set; }

        public String DisplayName { get; protected set; }

        public Plugin Plugin { get; set; }

        /// <summary>The image the device shows, as last drawn.</summary>
        public BitmapImage Image { get; private set; }

        // Called by the host.
        public void Start() => this.OnStart();

        public void Stop() => this.OnStop();

        public void Touch(DeviceTouchEvent deviceTouchEvent) => this.OnTouchEvent(deviceTouchEvent);

        public void Turn(DeviceEncoderEvent deviceEncoderEvent) => this.OnEncoderEvent(deviceEncoderEvent);

        protected virtual void OnStart()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual BitmapImage CreateImage() => null;

        protected virtual BitmapImage CreateDemoImage() => this.CreateImage();

        protected virtual void OnTouchEvent(DeviceTouchEvent deviceTouchEvent)
        {
        }

        protected virtual void OnEncoderEvent(DeviceEncoderEvent deviceEncoderEvent)
        {
        }

        protected void Draw()
        {
            this.Image?.Dispose();
            this.Image = this.CreateImage();
        }

        protected BitmapBuilder CreateBitmapBuilder() => new BitmapBuilder();

        protected void ExecuteAction(String action, String parameter, Int32 ticks) => this.Plugin.ExecuteWheelToolAction(action, parameter, ticks);
    }
}
