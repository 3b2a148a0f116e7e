/*
 * Color wheel tool that passes four 0042-group identifiers to the base, using the suffix set
 * shared by the HSL secondary wheels.
 */
namespace Zalbevan;

public class WheelToolColorWheelHslSecondaryHighlights : WheelToolColorWheelBase
{
	public WheelToolColorWheelHslSecondaryHighlights()
		: base("ADBE Color Corrector-0042-000A", "ADBE Color Corrector-0042-0002", "ADBE Color Corrector-0042-000M", "ADBE Color Corrector-0042-0004")
	{
	}
}
