/*
 * Triple color wheel whose three parameters on each page share one group: page 0 uses 004P, page 1
 * uses 004O and page 2 uses 004Q.
 */
namespace Zalbevan;

public class WheelToolTripleColorWheelSecondary : WheelToolTripleColorWheel
{
	public WheelToolTripleColorWheelSecondary()
		: base("ADBE Color Corrector-004F", "ADBE Color Corrector-0051")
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
			_adjustmentParameterX = "ADBE Color Corrector-004P-000A";
			_adjustmentParameterY = "ADBE Color Corrector-004P-0002";
			_adjustmentParameterZ = "ADBE Color Corrector-004P-0004";
			return;
		// Page 1 is the start page, so 004O is active first.
		case 1:
			_adjustmentParameterX = "ADBE Color Corrector-004O-000A";
			_adjustmentParameterY = "ADBE Color Corrector-004O-0002";
			_adjustmentParameterZ = "ADBE Color Corrector-004O-0004";
			return;
		case 2:
			_adjustmentParameterX = "ADBE Color Corrector-004Q-000A";
			_adjustmentParameterY = "ADBE Color Corrector-004Q-0002";
			_adjustmentParameterZ = "ADBE Color Corrector-004Q-0004";
			return;
		}
	}
}
