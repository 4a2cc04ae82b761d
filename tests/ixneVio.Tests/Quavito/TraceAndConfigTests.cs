/*
 * Tests the trace line format, a call to WriteCallees with a static delegate, and the
 * configuration manager reading a file's app settings and sections.
 */
using System.Diagnostics;
using System.IO;
using Quavito.Configuration;
using Quavito.Services.Tracing;
using Xunit;

namespace ixneVio.Tests.Framework
{
	public class TraceAndConfigTests
	{
		[Fact]
		public void TraceLineCarriesCategoryMessageAndCaller()
		{
			StringWriter output = new StringWriter();
			TextWriterTraceListener listener = new TextWriterTraceListener(output);
			// The listener is removed in the finally block so that later trace output does not
			// reach this writer.
			Trace.Listeners.Add(listener);
			try
			{
				QuavitoTrace.IncrIndent();
				QuavitoTrace.WriteLine("hello", "cat");
				QuavitoTrace.DecrIndent();
			}
			finally
			{
				Trace.Listeners.Remove(listener);
			}
			// The expected line holds the category, the message and the full name of the calling
			// test assembly, separated by " ; ".
			Assert.Contains(" ; cat ;   hello ; " + typeof(TraceAndConfigTests).Assembly.FullName + " ; ", output.ToString());
		}

		[Fact]
		public void WriteCalleesTakesAStaticDelegate()
		{
			// Passes as long as the call does not throw.
			Utilities.WriteCallees(new System.Action(System.Console.WriteLine));
		}

		[Fact]
		public void ConfigurationManagerReadsAppSettingsAndSectionsSkipsCommentsAndRescansAnEditedSettingOnce()
		{
			string file = Path.GetTempFileName();
			File.WriteAllText(file, "<configuration><appSettings><!-- note --><add key='k' value='v'/></appSettings><other/></configuration>");
			try
			{
				ConfigurationManager config = new ConfigurationManager(file);
				Assert.Equal("v", config.AppSettings["k"]);
				Assert.True(config.ConfigurationSections.Contains("other"));
				ConfigurationSetting setting = config.ConfigurationSections["appSettings"].ConfigurationSettings["add"];
				setting.CreateAttribute("value", "w");
				Assert.Equal(new object[] { "w" }, setting.Values.ToArray());
				// The value was replaced rather than added: Values holds only w, and the setting
				// still has two attributes, key and value.
				Assert.Equal(2, setting.ConfigurationAttributes.Count);
			}
			finally
			{
				File.Delete(file);
			}
		}
	}
}
