/*
 * Checks the CommandLine Parser against CommandLineArgs. Arguments may start with '/' or '-' and
 * use any case, and they fill the matching fields. Bad input is reported through the error
 * callback, and the usage text wraps to a given width.
 */
using System.Collections;
using CommandLine;
using Xunit;

namespace ixneVio.Tests.BaseLib
{
	public class CommandLineArgs
	{
		[Argument(ArgumentType.Required, HelpText = "CommandMode to run: 'New' or 'Update'")]
		public string CmdMode;
		[Argument(ArgumentType.AtMostOnce, HelpText = "Directory for the templates")]
		public string TemplateDir;
		[Argument(ArgumentType.AtMostOnce, HelpText = "Number of retries")]
		public int Retries;
	}

	public class CommandLineTests
	{
		[Fact]
		public void ParsesGoodArgumentsAndReportsBadOnes()
		{
			ArrayList errors = new ArrayList();
			Parser p = new Parser(typeof(CommandLineArgs), delegate(string m) { errors.Add(m); });
			CommandLineArgs a = new CommandLineArgs();
			Assert.True(p.Parse(new string[] { "/CmdMode:New", "-templatedir:c:\\tpl", "/Retries:3" }, a));
			Assert.Equal("New", a.CmdMode);
			Assert.Equal("c:\\tpl", a.TemplateDir);
			Assert.Equal(3, a.Retries);
			Assert.Empty(errors);

			// Four bad arguments come in, and the required CmdMode is missing; the assertions
			// expect five messages, with the one about CmdMode last at errors[4].
			Assert.False(p.Parse(new string[] { "/Retries:x", "/TemplateDir:a", "/TemplateDir:b", "/Other:1", "New" }, new CommandLineArgs()));
			Assert.Equal(5, errors.Count);
			Assert.Contains("CmdMode", (string) errors[4]);

			// Every usage line, apart from trailing space, must fit in 45 columns, so the help
			// text has to wrap.
			string usage = p.GetUsageString(45);
			Assert.StartsWith("/CmdMode:<string>", usage);
			Assert.Contains("'New' or", usage);
			foreach (string line in usage.Split('\n'))
				Assert.True(line.TrimEnd().Length <= 45, line);
		}
	}
}
