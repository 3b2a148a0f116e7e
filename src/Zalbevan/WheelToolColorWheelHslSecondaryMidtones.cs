/*
 * Color wheel tool that passes four 0041-group identifiers to the base, using the suffix set
 * shared by the HSL secondary wheels.
 */
namespace Zalbevan;

public class WheelToolColorWheelHslSecondaryMidtones : WheelToolColorWheelBase
{
	public WheelToolColorWheelHslSecondaryMidtones()
		: base("ADBE Color Corrector-0041-000A", "ADBE Color Corrector-0041-0002", "ADBE Color Corrector-0041-000M", "ADBE Color Corrector-0041-0004")
	{
	}
}
