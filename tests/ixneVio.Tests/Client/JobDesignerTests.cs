/*
 * Opens the stored "Cleanup" job definition and checks that its designer draws it as a flowchart
 * with exactly one arrow joining two different boxes.
 */
using ixneVio.GuiApi;
using ixneVio.GuiControls;
using MindFusion.FlowChartX;
using Xunit;

namespace ixneVio.Tests.Client
{
	public class JobDesignerTests
	{
		[Fact]
		public void JobDesignerShowsTheStepsAsBoxesAndArrows()
		{
			object jd = ClientServer.Find(typeof(ixneVio.Data.JobDef), "Cleanup");
			ViewControl designer = ClientServer.Form.ShowObject(jd);
			Assert.IsType<JobViewDefinerControl>(designer);
			FlowChart fc = ClientServer.Field<FlowChart>(designer, "fc");
			// Assert.Single fails unless there is exactly one arrow, and returns that arrow.
			Arrow arrow = Assert.Single(fc.Arrows);
			Assert.IsType<Box>(arrow.Origin);
			Assert.IsType<Box>(arrow.Destination);
			Assert.NotSame(arrow.Origin, arrow.Destination);
		}
	}
}
