namespace Zalbevan;

public abstract partial class WheelToolTripleColorWheel
{
	internal const string AdjustActionName = "AdjustEffectParameter";

	internal const string ResetActionName = "ResetEffectParameter";

	/// <summary>
	/// The Fn action is the effect parameter the encoder turns while Fn is held; the title prefix is drawn before the
	/// current page's name.
	/// </summary>
	protected WheelToolTripleColorWheel(string fnActionName, string titlePrefix)
		: base(null, null)
	{
		_adjustActionName = AdjustActionName;
		_resetActionName = ResetActionName;
		_fnActionName = fnActionName;
		_titlePrefix = titlePrefix;
		_pageNameKeys = new string[3] { "Shadows", "Midtones", "Highlights" };
		// Each tool is named after its class: WheelToolTripleColorWheelPrimary gives "Triple Color Wheel Primary".
		string name = GetType().Name.Substring("WheelTool".Length);
		Name = "com.SuiteIntegration.ControlSurface." + name;
		DisplayName = name.SplitWords();
	}
}
