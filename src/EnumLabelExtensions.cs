/*
 * Returns an enum value's LabelAttribute text, or its ToString name when there is none.
 */
using System;
using Zalbevan;

internal static class EnumLabelExtensions
{
	public static string GetLabel(this Enum value)
	{
		return value.GetCustomAttribute<LabelAttribute>()?.Label ?? value.ToString();
	}
}
