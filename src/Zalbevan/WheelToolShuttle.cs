/*
 * Shuttle wheel tool: a tap stops shuttling, encoder clicks shuttle right, and with Fn held the
 * clicks shuttle left through a throttle.
 */
using Zalbevan.Devices.Zalbevan2Devices;

namespace Zalbevan;

public class WheelToolShuttle : WheelTool
{
	/// <summary>
	/// Applies only to clicks made with Fn held.
	/// </summary>
	private readonly EverySecondTick _jogThrottle = new EverySecondTick(2);

	public WheelToolShuttle()
		: base("com.SuiteIntegration.ControlSurface.Shuttle", "Shuttle")
	{
	}

	protected override void OnStart()
	{
		Draw();
	}

	protected override BitmapImage CreateImage()
	{
		return EmbeddedResources.ReadImage("Zalbevan.Resources.wheelToolShuttle");
	}

	protected override void OnTouchEvent(DeviceTouchEvent deviceTouchEvent)
	{
		if (deviceTouchEvent.EventType == DeviceTouchEventType.Tap)
		{
			base.ExecuteAction("com.adobe.asl.UI.ShuttleStop", "Stop", 0);
		}
	}

	protected override void OnEncoderEvent(DeviceEncoderEvent deviceEncoderEvent)
	{
		int ticks = deviceEncoderEvent.Clicks;
		if (deviceEncoderEvent.IsFnPressed())
		{
			// UpdateTicks may change ticks by reference; the action is sent only when it returns
			// true.
			if (_jogThrottle.UpdateTicks(ref ticks))
			{
				base.ExecuteAction("com.adobe.asl.Transport.ShuttleLeft", null, ticks);
			}
		}
		else
		{
			// Clicks pass through unthrottled, with their sign kept, to ShuttleRight.
			base.ExecuteAction("com.adobe.asl.Transport.ShuttleRight", null, ticks);
		}
	}
}
