using System.Globalization;
using System.Xml;
using Quavito.Resources;
using Xunit;

namespace ixneVio.Tests.Framework
{
	public class ResourceTests
	{
		/// <summary>
		/// A resources section maps this assembly to the embedded Strings.resx; the entry hands out
		/// a Quavito ResourceManager that reads the resource set for the culture.
		/// </summary>
		[Fact]
		public void ConfiguredManagerReadsResourceSet()
		{
			string name = typeof(ResourceTests).Assembly.GetName().Name;
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<resources><assemblyresource assembly='ixneVio.*' resourceassembly='" + name + "'>"
				+ "<culture iso='de' basename='ixneVio.Tests.Quavito.Strings'/></assemblyresource></resources>");
			ResourceConfiguration config = (ResourceConfiguration)new ResourceSectionHandler().Create(null, null, doc.DocumentElement);

			CultureInfo german = new CultureInfo("de-DE");
			System.Resources.ResourceManager manager = config.FindConfig(typeof(ResourceTests).Assembly).GetResourceManager(german);
			Assert.IsType<ResourceManager>(manager);
			Assert.Equal("Hallo {0}", manager.GetString("Hello", german));
			// A neutral culture asked first still finds the set.
			CultureInfo neutral = new CultureInfo("de");
			Assert.Equal("Hallo {0}", config.FindConfig(typeof(ResourceTests).Assembly).GetResourceManager(neutral).GetString("Hello", neutral));
			Assert.Null(config.FindConfig("Other.Assembly"));
		}
	}
}
