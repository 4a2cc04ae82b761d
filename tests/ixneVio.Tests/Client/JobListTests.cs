/*
 * Shows the node's Jobs collection, runs the first job from its grid, then waits up to 30 seconds
 * for the trace dialog's log to mention "RemoveTasks".
 */
using System;
using System.Windows.Forms;
using ixneVio.GuiApi;
using ixneVio.GuiControls;
using Xunit;

namespace ixneVio.Tests.Client
{
	public class JobListTests
	{
		[Fact]
		public void JobListRunsAJobAndTheTraceDialogShowsItsLog()
		{
			object node;
			// The node is read inside a read transaction of the client's application.
			using (ClientServer.Form.Context.App.ReadTransaction())
				node = ClientServer.Form.Context.App.Node;
			ViewControl jobs = ClientServer.Form.ShowCollection(node, "Jobs");
			Assert.IsType<JobDefGridControl>(jobs);
			ClientServer.Field<DevExpress.XtraGrid.Views.Grid.GridView>(jobs, "gridView1").FocusedRowHandle = 0;
			ClientServer.Click(jobs, "biRunJob");

			JobTraceDialog trace = null;
			// The trace dialog is found among the open forms, and the last match wins.
			foreach (Form f in System.Windows.Forms.Application.OpenForms)
				if (f is JobTraceDialog) trace = (JobTraceDialog)f;
			Assert.NotNull(trace);
			GuiLogControl log = ClientServer.Field<GuiLogControl>(trace, "_guiLogControl");
			DateTime until = DateTime.Now.AddSeconds(30);
			// DoEvents keeps messages flowing so the log can fill; the loop ends at the text or
			// the deadline, and the assert below fails in the latter case.
			while (log.GetLog().IndexOf("RemoveTasks") < 0 && DateTime.Now < until)
				System.Windows.Forms.Application.DoEvents();
			Assert.Contains("RemoveTasks", log.GetLog());
			trace.Close();
		}
	}
}
