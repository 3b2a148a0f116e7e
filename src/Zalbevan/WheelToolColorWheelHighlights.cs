/*
 * Color wheel tool that gives WheelToolColorWheelBase four fixed identifiers from the 000A Color
 * Corrector group.
 */
namespace Zalbevan;

public class WheelToolColorWheelHighlights : WheelToolColorWheelBase
{
	public WheelToolColorWheelHighlights()
		: base("ADBE Color Corrector-000A-000A", "ADBE Color Corrector-000A-0008", "ADBE Color Corrector-000A-0002", "ADBE Color Corrector-000A-000E")
	{
	}
}
