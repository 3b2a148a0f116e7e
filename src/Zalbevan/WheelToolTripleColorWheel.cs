/*
 * Base class for a wheel tool that drives three color parameters over three pages, numbered 0 to
 * 2, starting on page 1. Subclasses fill the X, Y and Z parameter fields in SetActions, and
 * OnStart and SetPage call it before redrawing. A swipe with Fn held moves between pages with
 * wraparound, and a double-tap with Fn held returns to page 1. A plain double-tap resets all three
 * parameters, and touch moves adjust X and Y. The encoder adjusts Z, or sends the Fn action while
 * Fn is held.
 */
using System;
using Zalbevan.Devices.Zalbevan2Devices;

namespace Zalbevan;

public abstract partial class WheelToolTripleColorWheel : WheelTool
{
	private readonly string _adjustActionName;

	private readonly string _resetActionName;

	private readonly string _fnActionName;

	private int _pageIndex;

	private readonly string _titlePrefix;

	private readonly string[] _pageNameKeys;

	/// <summary>
	/// These stay empty until SetActions assigns them; while Z is empty, plain encoder turns do
	/// nothing.
	/// </summary>
	protected string _adjustmentParameterX = "";

	protected string _adjustmentParameterY = "";

	protected string _adjustmentParameterZ = "";

	/// <summary>
	/// Must assign X, Y and Z for each page from 0 to 2, because every page change relies on it.
	/// </summary>
	protected abstract void SetActions(int pageIndex);

	protected override void OnStart()
	{
		_pageIndex = 1;
		SetActions(_pageIndex);
		base.Draw();
	}

	protected override void OnStop()
	{
	}

	private void SetPage(int pageIndex)
	{
		pageIndex = WrapPageIndex(pageIndex);
		// Selecting the current page again skips both SetActions and the redraw.
		if (pageIndex == _pageIndex)
		{
			return;
		}
		_pageIndex = pageIndex;
		SetActions(pageIndex);
		base.Draw();
	}

	private string GetPageName(int pageIndex)
	{
		return base.Plugin.Localization.GetString(_pageNameKeys[WrapPageIndex(pageIndex)]);
	}

	/// <summary>
	/// Not modular: any negative index becomes 2 and anything above 2 becomes 0, e.g. -1 gives 2
	/// and 7 gives 0.
	/// </summary>
	private int WrapPageIndex(int pageIndex)
	{
		if (pageIndex >= 0)
		{
			if (pageIndex <= 2)
			{
				return pageIndex;
			}
			return 0;
		}
		return 2;
	}

	protected override BitmapImage CreateDemoImage()
	{
		return CreateImage();
	}

	protected override BitmapImage CreateImage()
	{
		using (BitmapImage backgroundImage = EmbeddedResources.ReadImage("Zalbevan.Resources.wheelToolColorWheelFive.png"))
		{
			using (BitmapBuilder bitmapBuilder = CreateBitmapBuilder())
			{
				bitmapBuilder.SetBackgroundImage(backgroundImage);
				// The neighbouring pages are drawn as labels above and below, and they wrap: on
				// page 0 the upper label shows page 2.
				bitmapBuilder.DrawText(GetPageName(_pageIndex - 1), 0, 21, 58, 17, BitmapColor.Black, 14, 29, 4);
				bitmapBuilder.DrawText(_titlePrefix + GetPageName(_pageIndex), 59, 31, 60, 31, BitmapColor.White, 61, 29, 21);
				bitmapBuilder.DrawText(GetPageName(_pageIndex + 1), 0, 62, 58, 17, BitmapColor.Black, 14, 29, 4);
				return bitmapBuilder.ToImage();
			}
		}
	}

	protected override void OnTouchEvent(DeviceTouchEvent deviceTouchEvent)
	{
		if (deviceTouchEvent.EventType == DeviceTouchEventType.Swipe)
		{
			// Swipes without Fn are ignored.
			if (!deviceTouchEvent.IsFnPressed())
			{
				return;
			}
			// A negative DeltaY moves to the next page and any other value to the previous one,
			// wrapping 2 to 0 and 0 to 2.
			int pageIndex = _pageIndex + ((deviceTouchEvent.DeltaY < 0) ? 1 : (-1));
			if (pageIndex < 0)
			{
				pageIndex = 2;
			}
			if (pageIndex > 2)
			{
				pageIndex = 0;
			}
			SetPage(pageIndex);
		}
		else if (deviceTouchEvent.EventType == DeviceTouchEventType.DoubleTap)
		{
			if (deviceTouchEvent.IsFnPressed())
			{
				SetPage(1);
				return;
			}
			// Each parameter gets its own reset call with value 0, even when its identifier is
			// empty.
			base.ExecuteAction(_resetActionName, _adjustmentParameterX, 0);
			base.ExecuteAction(_resetActionName, _adjustmentParameterY, 0);
			base.ExecuteAction(_resetActionName, _adjustmentParameterZ, 0);
		}
		else if (deviceTouchEvent.EventType == DeviceTouchEventType.Move)
		{
			// Each axis sends a separate adjustment, and only when its delta is nonzero.
			if (Math.Abs(deviceTouchEvent.DeltaX) > 0)
			{
				// Integer division truncates toward zero: DeltaX 8 gives 3, -8 gives -3, 2 gives
				// 1.
				base.ExecuteAction(_adjustActionName, _adjustmentParameterX, deviceTouchEvent.DeltaX / 4 + Math.Sign(deviceTouchEvent.DeltaX));
			}
			if (Math.Abs(deviceTouchEvent.DeltaY) > 0)
			{
				// Y is inverted: DeltaY 8 gives -3, -8 gives 3.
				base.ExecuteAction(_adjustActionName, _adjustmentParameterY, -deviceTouchEvent.DeltaY / 4 - Math.Sign(deviceTouchEvent.DeltaY));
			}
		}
	}

	protected override void OnEncoderEvent(DeviceEncoderEvent deviceEncoderEvent)
	{
		if (deviceEncoderEvent.IsFnPressed())
		{
			// Raw clicks go to the Fn action with no parameter.
			base.ExecuteAction(_fnActionName, null, deviceEncoderEvent.Clicks);
		}
		else if (!string.IsNullOrEmpty(_adjustmentParameterZ))
		{
			base.ExecuteAction(_adjustActionName, _adjustmentParameterZ, deviceEncoderEvent.Clicks);
		}
	}
}
