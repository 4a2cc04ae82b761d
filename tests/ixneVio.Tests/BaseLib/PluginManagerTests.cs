using System.IO;
using ixneVio.Api;
using ixneVio.BaseLib;
using Xunit;

namespace ixneVio.Tests.BaseLib
{
	public interface ISamplePlugin
	{
	}

	public class SamplePlugin : ISamplePlugin
	{
		public string Greeting;

		public SamplePlugin(string greeting)
		{
			Greeting = greeting;
		}
	}

	public class PluginManagerTests
	{
		[Fact]
		public void FindsAndCreatesTypeByName()
		{
			PluginManager.Initialize();
			Assert.Contains(typeof(SamplePlugin), PluginManager.GetTypesByInterface("ISamplePlugin"));
			SamplePlugin p = (SamplePlugin) PluginManager.CreateInstance("ixneVio.Tests.BaseLib.SamplePlugin", "hello");
			Assert.Equal("hello", p.Greeting);
			Assert.Null(PluginManager.CreateInstance("ixneVio.Tests.BaseLib.NoSuchPlugin"));
		}

		[Fact]
		public void AssemblyRetrieverFindsAssemblyFileInSearchPath()
		{
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			string api = typeof(IAddress).Assembly.Location;
			File.Copy(api, Path.Combine(dir, Path.GetFileName(api)));

			AssemblyRetriever ar = new AssemblyRetriever();
			ar.AddSeatchPaths(Path.Combine(dir, "missing") + ";" + dir);
			Assert.Equal(Path.Combine(dir, Path.GetFileName(api)), ar.FindAssembly(typeof(IAddress).Assembly.FullName));
			Assert.Equal(Path.Combine(dir, Path.GetFileName(api)), ar.FindAssembly("ixneVio.Api"));
			Assert.Null(ar.FindAssembly("ixneVio.Api, Version=9.9.9.9, Culture=neutral, PublicKeyToken=null"));
			Directory.Delete(dir, true);
		}
	}
}
