/*
 * Color wheel tool that passes four 0040-group identifiers to the base, using the suffix set
 * shared by the HSL secondary wheels.
 */
namespace Zalbevan;

public class WheelToolColorWheelHslSecondaryShadows : WheelToolColorWheelBase
{
	public WheelToolColorWheelHslSecondaryShadows()
		: base("ADBE Color Corrector-0040-000A", "ADBE Color Corrector-0040-0002", "ADBE Color Corrector-0040-000M", "ADBE Color Corrector-0040-0004")
	{
	}
}
