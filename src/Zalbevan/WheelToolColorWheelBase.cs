using System;
using Zalbevan.Devices.Zalbevan2Devices;

namespace Zalbevan;

/// <summary>
/// A single colour wheel: touch moves adjust X and Y, the encoder adjusts Z, or the Fn parameter while Fn is held, and a
/// double tap resets all four.
/// </summary>
public abstract class WheelToolColorWheelBase : WheelTool
{
	private readonly string _parameterX;

	private readonly string _parameterY;

	private readonly string _parameterFn;

	private readonly string _parameterZ;

	protected WheelToolColorWheelBase(string parameterX, string parameterY, string parameterFn, string parameterZ)
		: base(null, null)
	{
		_parameterX = parameterX;
		_parameterY = parameterY;
		_parameterFn = parameterFn;
		_parameterZ = parameterZ;
		// Each tool is named after its class: WheelToolColorWheelShadows gives "Color Wheel Shadows".
		string name = GetType().Name.Substring("WheelTool".Length);
		Name = "com.SuiteIntegration.ControlSurface." + name;
		DisplayName = name.SplitWords();
	}

	protected override void OnStart()
	{
		Draw();
	}

	protected override BitmapImage CreateImage()
	{
		using (BitmapImage backgroundImage = EmbeddedResources.ReadImage("Zalbevan.Resources.wheelToolColorWheelFive.png"))
		{
			using (BitmapBuilder bitmapBuilder = CreateBitmapBuilder())
			{
				bitmapBuilder.SetBackgroundImage(backgroundImage);
				bitmapBuilder.DrawText(DisplayName, 59, 31, 60, 31, BitmapColor.White, 61, 29, 21);
				return bitmapBuilder.ToImage();
			}
		}
	}

	protected override void OnTouchEvent(DeviceTouchEvent deviceTouchEvent)
	{
		if (deviceTouchEvent.EventType == DeviceTouchEventType.DoubleTap)
		{
			foreach (string parameter in new[] { _parameterX, _parameterY, _parameterFn, _parameterZ })
			{
				ExecuteAction(WheelToolTripleColorWheel.ResetActionName, parameter, 0);
			}
		}
		else if (deviceTouchEvent.EventType == DeviceTouchEventType.Move)
		{
			// Same steps as the triple wheel: DeltaX 8 gives 3, -8 gives -3; Y is inverted.
			if (deviceTouchEvent.DeltaX != 0)
			{
				ExecuteAction(WheelToolTripleColorWheel.AdjustActionName, _parameterX, deviceTouchEvent.DeltaX / 4 + Math.Sign(deviceTouchEvent.DeltaX));
			}
			if (deviceTouchEvent.DeltaY != 0)
			{
				ExecuteAction(WheelToolTripleColorWheel.AdjustActionName, _parameterY, -deviceTouchEvent.DeltaY / 4 - Math.Sign(deviceTouchEvent.DeltaY));
			}
		}
	}

	protected override void OnEncoderEvent(DeviceEncoderEvent deviceEncoderEvent)
	{
		ExecuteAction(WheelToolTripleColorWheel.AdjustActionName, deviceEncoderEvent.IsFnPressed() ? _parameterFn : _parameterZ, deviceEncoderEvent.Clicks);
	}
}
