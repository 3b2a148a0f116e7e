/*
 * Serializable record of three settable strings: Value, DisplayName and GroupName.
 */
using System;

namespace Zalbevan.Models;

[Serializable]
public class Parameter
{
	public string Value { get; set; }

	public string DisplayName { get; set; }

	public string GroupName { get; set; }
}
