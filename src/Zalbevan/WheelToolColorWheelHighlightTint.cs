/*
 * Color wheel tool that gives WheelToolColorWheelBase four fixed identifiers from the 000U Color
 * Corrector group.
 */
namespace Zalbevan;

public class WheelToolColorWheelHighlightTint : WheelToolColorWheelBase
{
	public WheelToolColorWheelHighlightTint()
		: base("ADBE Color Corrector-000U-000A", "ADBE Color Corrector-000U-0008", "ADBE Color Corrector-000U-0002", "ADBE Color Corrector-000U-000E")
	{
	}
}
