/*
 * Color wheel tool that gives WheelToolColorWheelBase four fixed identifiers from the 0008 Color
 * Corrector group.
 */
namespace Zalbevan;

public class WheelToolColorWheelShadows : WheelToolColorWheelBase
{
	public WheelToolColorWheelShadows()
		: base("ADBE Color Corrector-0008-000A", "ADBE Color Corrector-0008-0008", "ADBE Color Corrector-0008-0002", "ADBE Color Corrector-0008-000E")
	{
	}
}
