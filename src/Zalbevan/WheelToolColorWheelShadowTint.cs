/*
 * Color wheel tool that gives WheelToolColorWheelBase four fixed identifiers from the 000T Color
 * Corrector group.
 */
namespace Zalbevan;

public class WheelToolColorWheelShadowTint : WheelToolColorWheelBase
{
	public WheelToolColorWheelShadowTint()
		: base("ADBE Color Corrector-000T-000A", "ADBE Color Corrector-000T-0008", "ADBE Color Corrector-000T-0002", "ADBE Color Corrector-000T-000E")
	{
	}
}
