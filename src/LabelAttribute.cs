/*
 * Attribute that holds one label string, fixed at construction and read through Label.
 */
using System;

internal class LabelAttribute : Attribute
{
	private readonly string label;

	public string Label => label;

	public LabelAttribute(string label)
	{
		this.label = label;
	}
}
