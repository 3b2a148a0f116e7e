/*
 * Reads the text of a child selected under an XML node and converts it, returning null, false or 0
 * when the child is missing.
 */
using System.Xml;

namespace Zalbevan.PremiereProHelpers;

public static class XmlNodeExtensions
{
	public static string GetChildText(this XmlNode xmlNode, string childTagName)
	{
		// SelectSingleNode treats childTagName as an XPath expression.
		return xmlNode.SelectSingleNode(childTagName)?.InnerText;
	}

	public static bool GetChildBoolean(this XmlNode xmlNode, string childTagName)
	{
		string childText = GetChildText(xmlNode, childTagName);
		if (childText == null)
		{
			return false;
		}
		return childText.EqualsNoCase("true");
	}

	public static uint GetChildUInt32(this XmlNode xmlNode, string childTagName)
	{
		// TryParse fails on null, negative or non-numeric text, and each of these gives 0.
		if (!uint.TryParse(GetChildText(xmlNode, childTagName), out var result))
		{
			return 0u;
		}
		return result;
	}
}
