using System;
using System.IO;
using ixneVio.Data;
using ixneVio.GuiControls.Commands;
using Xunit;

namespace ixneVio.Tests.Client
{
	public class ExportImportTests
	{
		[Fact]
		public void PartnerIsExportedByItsCommandAndImportedAgain()
		{
			string file = Path.Combine(Path.GetTempPath(), "ixdump" + Guid.NewGuid().ToString("N") + ".xml");
			using (ClientServer.AnswerDialogs(file))
				ClientServer.Execute(typeof(DumpPartnerCommand), ClientServer.Find(typeof(Partner), "Initech"));
			Assert.Contains("Initech", File.ReadAllText(file));

			File.WriteAllText(file, File.ReadAllText(file).Replace("Initech", "Globex"));
			object node;
			using (ClientServer.Form.Context.App.ReadTransaction())
				node = ClientServer.Form.Context.App.Node;
			using (ClientServer.AnswerDialogs(file))
				ClientServer.Execute(typeof(LoadPartnerCommand), node, "TradingPartners");
			Assert.NotNull(ClientServer.Find(typeof(Partner), "Globex"));
		}
	}
}
