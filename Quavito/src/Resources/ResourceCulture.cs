using System.Xml;

namespace Quavito.Resources
{
	/// <summary>
	/// the configuration data for one culture. A culture configuration tag contains
	/// a basename and a culture name. The culture name is either empty, composed
	/// of the two letter ISO culture name or the two letter ISO country and
	/// the two letter ISO country separated by a minus.
	/// </summary>
	public class ResourceCulture
	{
		private string _culture = "";
		private string _basename = "";
		
		/// <summary>
		/// constructor using a XmlNode for setting the data.
		/// </summary>
		public ResourceCulture(XmlNode node)
		{
			// Only the "iso" and "basename" attributes are allowed. A missing attribute leaves the
			// empty string.
			foreach (XmlAttribute attr in node.Attributes)
			{
				switch (attr.Name)
				{
					case ResourceConstants.cCultureIsoAttr :
						_culture = attr.Value;
						break;
					case ResourceConstants.cCultureBaseNameAttr :
						_basename = attr.Value;
						break;
					default :
						throw new XmlException("Unexpected attribute \"" + attr.Name + "\"in tag \"" + node.Name + "\"");
				}
			}
		}

		#region Properties 

		/// <summary>
		/// name of the culture
		/// </summary>
		public string Culture
		{
			get{ return _culture; }
		}

		/// <summary>
		/// basename of the resource class
		/// </summary>
		public string BaseName
		{
			get{ return _basename; }
		}

		#endregion
	}
}
