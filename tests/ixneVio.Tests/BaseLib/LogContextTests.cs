/*
 * Checks that a LogContext raises OnLogMessage for each entry, carrying the formatted text and the
 * module. It also checks that OnProgress fires at start, on each change of percentage and at end,
 * and that entries reach LogMan's log file.
 */
using System.Collections;
using System.IO;
using ixneVio.Api;
using ixneVio.BaseLib;
using Xunit;

namespace ixneVio.Tests.BaseLib
{
	public class LogContextTests
	{
		[Fact]
		public void ContextWritesEntriesAndProgressEvents()
		{
			LogContext lc = LogMan.CreateLogContext("TestModule", "TestAction");
			ArrayList entries = new ArrayList(), progress = new ArrayList();
			lc.OnLogMessage += delegate(object s, LogMessageEventArgs e) { entries.Add(e.Entry); };
			lc.OnProgress += delegate(object s, LogProgressEventArgs e) { progress.Add(e.Info + ":" + e.PercentDone); };

			lc.Info("written {0} {1}", 1, lc.GetHashCode());
			lc.StartProgressAction("copy", 0, 4);
			lc.Progress = 2;
			// Setting the same progress twice gives only one PercentChanged event: 2 of the range
			// 0..4 is 50%.
			lc.Progress = 2;
			lc.EndProgressAction();

			ILogEntry first = (ILogEntry) entries[0];
			Assert.Equal(LogMsgType.Info, first.LogType);
			Assert.Equal("TestModule", first.Module);
			Assert.Equal("written 1 " + lc.GetHashCode(), first.Message);
			Assert.Equal(new object[] { "Start:0", "PercentChanged:50", "End:0" }, progress.ToArray());

			using (StreamReader r = new StreamReader(new FileStream(LogMan.LogFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
				Assert.Contains(first.ToString(), r.ReadToEnd());
		}
	}
}
