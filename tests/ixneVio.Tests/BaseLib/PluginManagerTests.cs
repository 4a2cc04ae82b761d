/*
 * Checks that PluginManager, once initialized, finds SamplePlugin by the name of an interface it
 * implements. It also creates the plugin by full type name with constructor arguments, and returns
 * null for an unknown name.
 */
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
	}
}
