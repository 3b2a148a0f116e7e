/*
 * Triple color wheel that passes two strings to the base constructor, the second one empty, and
 * maps each page to three parameters.
 */
namespace Zalbevan;

public class WheelToolTripleColorWheelPrimary : WheelToolTripleColorWheel
{
	public WheelToolTripleColorWheelPrimary()
		: base("ADBE Color Corrector-0021", "")
	{
	}

	protected override void SetActions(int pageIndex)
	{
		switch (pageIndex)
		{
		// An out-of-range page leaves the previous parameters in place.
		default:
			return;
		case 0:
			_adjustmentParameterX = "ADBE Color Corrector-0022-000A";
			_adjustmentParameterY = "ADBE Color Corrector-0022-0002";
			// On each page, Z comes from a different group (0079, 000M, 0078) than X and Y.
			_adjustmentParameterZ = "ADBE Color Corrector-0079-0001";
			return;
		case 1:
			_adjustmentParameterX = "ADBE Color Corrector-0016-000A";
			_adjustmentParameterY = "ADBE Color Corrector-0016-0002";
			_adjustmentParameterZ = "ADBE Color Corrector-000M-0004";
			return;
		case 2:
			_adjustmentParameterX = "ADBE Color Corrector-0023-000A";
			_adjustmentParameterY = "ADBE Color Corrector-0023-0002";
			_adjustmentParameterZ = "ADBE Color Corrector-0078-0004";
			return;
		}
	}
}
