using System.Xml;

namespace Quavito.Configuration
{
	/// <summary>
	/// Summary description for ConfigurationAttribute.
	/// </summary>
	public class ConfigurationAttribute
	{
		private XmlNode attributeNode;
		public ConfigurationAttribute(XmlNode attribute)
		{
			attributeNode = attribute;
		}
		/// <summary>
		/// Get the name of the attribute
		/// </summary>
		public string Name
		{
			// Null if built around a null node, so reading Name would throw.
			get { return attributeNode.Name; }
		}
		/// <summary>
		/// Get the value of the attribute
		/// </summary>
		public string Value
		{
			get { return attributeNode.Value; }
		}
	}
}
