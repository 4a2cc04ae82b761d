/*
 * Reads attribute values from an XPath-navigable XML node and turns them into a string, a boolean,
 * an integer or a yes/no string. Each typed reader goes through GetStringAttribute, which scans
 * the node's attributes and returns the supplied default when the node is null or has no matching
 * attribute. The typed readers pass an empty default there and fall back to their own default when
 * the result is empty.
 */
using System;

namespace Quavito.Eva.Core.Persistence.Common
{
  public sealed class XmlFunctions
  {
    private XmlFunctions()
    {
    }

    public static bool GetBoolAttribute(System.Xml.XPath.IXPathNavigable xmlNode, string attributeName, bool defaultValue)
    {		
      bool valueBool = defaultValue;
      string valueString = GetStringAttribute(xmlNode, attributeName, "");

      // Any non-empty value other than "yes" or "true", in any letter case, gives false, so "1" or
      // "on" read as false; only a missing or empty attribute keeps the default.
      if (valueString != null && valueString.Length > 0)
      {
        if (String.Compare(valueString, "yes", true, System.Globalization.CultureInfo.InvariantCulture)
          == 0 || String.Compare(valueString, "true", true,
          System.Globalization.CultureInfo.InvariantCulture) == 0)
        {
          valueBool = true;
        }
        else
        {
          valueBool = false;
        }
      }
      return valueBool;
    }

    public static int GetInt32Attribute(System.Xml.XPath.IXPathNavigable xmlNode, string attributeName, int defaultValue)
    {
      int value = defaultValue;
      string valueString = GetStringAttribute(xmlNode, attributeName, "");
      // Parsed with the current culture; a non-numeric value such as "12a" makes Convert.ToInt32
      // throw FormatException.
      if (valueString != null && valueString.Length > 0)
        value = Convert.ToInt32(valueString, System.Globalization.CultureInfo.CurrentCulture);
      return value;
    }

    public static string GetYesNoString(System.Xml.XPath.IXPathNavigable xmlNode, string attributeName, string defaultValue)
    {
      string yesNoString = GetStringAttribute(xmlNode, attributeName, defaultValue);
      yesNoString = yesNoString.ToLower(System.Globalization.CultureInfo.CurrentCulture);
      // Anything except "yes" after lowering becomes "no", including "true".
      if (String.Compare(yesNoString, "yes") != 0)
      {
        yesNoString = "no";
      }
      return yesNoString;
    }

    public static string GetStringAttribute(System.Xml.XPath.IXPathNavigable xmlNode, string attributeName, string defaultValue)
    {
      string attributeValue = defaultValue;

      if (xmlNode != null)
      {
        System.Xml.XPath.XPathNavigator attributeNavigator = xmlNode.CreateNavigator();
        if (attributeNavigator.MoveToFirstAttribute())
        {
          do
          {
            // Names match case-insensitively and the first matching attribute wins;
            // CreateNavigator gives a fresh navigator, so moving it does not move the caller's
            // node.
            if ( String.Compare(attributeNavigator.Name, attributeName, true, 
                               System.Globalization.CultureInfo.CurrentCulture) == 0 )
            {
              attributeValue = attributeNavigator.Value;
              break;
            }
          }
          while (attributeNavigator.MoveToNextAttribute());
        }
      }
      return attributeValue;
    }
  }
}
