using System;
using ixneVio.Data;
using ixneVio.GuiControls.Controls;
using Stimulsoft.Report;
using Xunit;

namespace ixneVio.Tests.Client
{
	public class ReportDesignerTests
	{
		[Fact]
		public void ReportDesignerOpensOnTheObjectModelOfAMap()
		{
			ixneVio.Data.Application app = ClientServer.Form.Context.App;
			Reports report;
			using (Quavito.Eva.Core.ITransaction tx = app.WriteTransaction())
			{
				report = ((Node)app.Node).CreateReports();
				report.Name = "Orders";
				report.SourceType = typeof(ixneVio.MappingObjects.Edifact.D96A.Messages.ORDERS.ORDERS).FullName;
				tx.Commit();
			}
			NewReportViewer viewer = Assert.IsType<NewReportViewer>(ClientServer.Form.ShowObject(report));
			StiReport sti = ClientServer.Field<Stimulsoft.Report.Design.StiDesignerControl>(viewer, "stiDesignerControl1").Report;
			StiDataSource source = Assert.Single(sti.DataSources);
			Assert.Equal("ORDERS", source.Name);
			Assert.Contains("BGM", source.Columns);
			Assert.Contains(typeof(ixneVio.MappingObjects.Edifact.D96A.Messages.ORDERS.ORDERS).Assembly.CodeBase, sti.ReferencedAssemblies);
		}
	}
}
