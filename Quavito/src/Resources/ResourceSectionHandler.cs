/*
 * Builds a ResourceConfiguration from a configuration section by turning each child node, in
 * document order, into an entry through ResourceConfigEntryFactory.
 */
#region Using Directives

using System.Configuration;
using System.Xml;

#endregion Using Directives

namespace Quavito.Resources
{
	/// <summary>
	/// Summary description for ResourceSectionHandler.
	/// </summary>
	public class ResourceSectionHandler : IConfigurationSectionHandler
	{
		public ResourceSectionHandler()
		{
		}

		public object Create(object parent, object configContext, XmlNode section) {
			ResourceConfiguration config = new ResourceConfiguration();

			for(XmlNode child = section.FirstChild; child != null; child = child.NextSibling) {
				// Add ignores null, so a child for which the factory returns null adds no entry.
				config.Add(
					ResourceConfigEntryFactory.CreateResourceConfigEntry(child));
			}
			return config;
		}
	}
}
