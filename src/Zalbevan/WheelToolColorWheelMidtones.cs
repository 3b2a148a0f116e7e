/*
 * Color wheel tool that gives WheelToolColorWheelBase four fixed identifiers from the 0009 Color
 * Corrector group.
 */
namespace Zalbevan;

public class WheelToolColorWheelMidtones : WheelToolColorWheelBase
{
	public WheelToolColorWheelMidtones()
		: base("ADBE Color Corrector-0009-000A", "ADBE Color Corrector-0009-0008", "ADBE Color Corrector-0009-0002", "ADBE Color Corrector-0009-000E")
	{
	}
}
