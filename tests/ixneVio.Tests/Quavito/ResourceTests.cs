using System;
using System.Globalization;
using System.IO;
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

		/// <summary>
		/// A base name with no compiled resources falls back to the resourcePath entry of the
		/// application's configuration file, which lies elsewhere than the current directory.
		/// </summary>
		[Fact]
		public void ManagerReadsResourcesNamedInApplicationConfig()
		{
			string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			using (System.Resources.ResourceWriter writer = new System.Resources.ResourceWriter(dir + "\\" + typeof(ResourceTests).Assembly.GetName().Name + ".resources"))
				writer.AddResource("Hello", "Hallo {0}");
			string configFile = Path.Combine(dir, "app.config");
			File.WriteAllText(configFile, "<configuration><resources><resource resourcePath='" + dir + "' culture='de-DE'/></resources></configuration>");

			AppDomainSetup setup = new AppDomainSetup();
			setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
			setup.ConfigurationFile = configFile;
			Assert.Equal("Hallo {0}", ReadInDomain(setup, dir, reader => reader.Read("de-DE")));
		}

		/// <summary>
		/// The resources section is read from the config beside the assembly in the application's
		/// folder, whatever the current directory is.
		/// </summary>
		[Fact]
		public void ContextReadsResourcesSectionFromTheApplicationFolder()
		{
			string name = typeof(ResourceTests).Assembly.GetName().Name;
			string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path.Combine(dir, name + ".dll.config"), "<configuration><resources><assemblyresource assembly='ixneVio.*' resourceassembly='" + name + "'>"
				+ "<culture iso='de' basename='ixneVio.Tests.Quavito.Strings'/></assemblyresource></resources></configuration>");

			AppDomainSetup setup = new AppDomainSetup();
			setup.ApplicationBase = dir;
			Assert.Equal("Hallo {0}", ReadInDomain(setup, dir, reader => reader.ReadByContext("de-DE")));
		}

		/// <summary>
		/// Reads through a ConfigResourceReader in a domain of the given set-up, then unloads the
		/// domain and deletes the folder of its files.
		/// </summary>
		static string ReadInDomain(AppDomainSetup setup, string dir, Func<ConfigResourceReader, string> read)
		{
			AppDomain domain = AppDomain.CreateDomain("Resources", null, setup);
			try
			{
				return read((ConfigResourceReader)domain.CreateInstanceFromAndUnwrap(typeof(ConfigResourceReader).Assembly.Location, typeof(ConfigResourceReader).FullName));
			}
			finally
			{
				AppDomain.Unload(domain);
				Directory.Delete(dir, true);
			}
		}

		public class ConfigResourceReader : MarshalByRefObject
		{
			public string ReadByContext(string culture)
			{
				ResourceContext context = new ResourceContext(typeof(ResourceTests));
				context.Culture = new CultureInfo(culture);
				return context.GetResourceString("Hello");
			}

			public string Read(string culture)
			{
				return new ResourceManager("ixneVio.Tests.Missing", typeof(ResourceTests).Assembly).GetString("Hello", new CultureInfo(culture));
			}
		}
	}
}
