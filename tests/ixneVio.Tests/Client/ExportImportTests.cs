/*
 * Tests the client's export and import commands end to end. Each test writes a temporary file,
 * runs a command through ClientServer with its file dialog answered by that path, and then checks
 * the stored data. One test dumps a partner to XML, renames it inside the dump and loads it back
 * under the application node. The other two load semicolon-separated rows into a lookup value
 * provider and into a lookup table, each created and committed in a write transaction beforehand.
 */
using System;
using System.IO;
using ixneVio.Data;
using ixneVio.GuiControls.Commands;
using Xunit;

namespace ixneVio.Tests.Client
{
	public class ExportImportTests
	{
		/// <summary>Runs the load command on target, answering its file dialog with a file holding csv.</summary>
		static void LoadCsv(Type command, object target, string csv)
		{
			// A fresh Guid in "N" form (32 hex digits, no hyphens) gives every call its own file,
			// so repeated runs never share one.
			string file = Path.Combine(Path.GetTempPath(), "ixcsv" + Guid.NewGuid().ToString("N") + ".csv");
			File.WriteAllText(file, csv);
			using (ClientServer.AnswerDialogs(file))
				ClientServer.Execute(command, target);
		}

		[Fact]
		public void PartnerIsExportedByItsCommandAndImportedAgain()
		{
			string file = Path.Combine(Path.GetTempPath(), "ixdump" + Guid.NewGuid().ToString("N") + ".xml");
			using (ClientServer.AnswerDialogs(file))
				ClientServer.Execute(typeof(DumpPartnerCommand), ClientServer.Find(typeof(Partner), "Initech"));
			Assert.Contains("Initech", File.ReadAllText(file));

			// The name is swapped inside the dump so the loaded partner can be told apart from the
			// one already stored; finding the new name proves the import ran.
			File.WriteAllText(file, File.ReadAllText(file).Replace("Initech", "Globex"));
			object node;
			using (ClientServer.Form.Context.App.ReadTransaction())
				node = ClientServer.Form.Context.App.Node;
			using (ClientServer.AnswerDialogs(file))
				ClientServer.Execute(typeof(LoadPartnerCommand), node, "TradingPartners");
			Assert.NotNull(ClientServer.Find(typeof(Partner), "Globex"));
		}

		[Fact]
		public void LookupValuesOfACsvFileMakeOneEntryPerValue()
		{
			ixneVio.Data.Application app = ClientServer.Form.Context.App;
			LookupTableValueProvider provider;
			using (Quavito.Eva.Core.ITransaction tx = app.WriteTransaction())
			{
				provider = app.Node.CreateLookupTableValueProvider();
				provider.Name = "units csv";
				tx.Commit();
			}
			// Rows one and three are identical, so three rows are expected to give two entries.
			LoadCsv(typeof(LoadLookupValues), provider, "a;b;PCE;piece\na;b;KGM;kilogram\na;b;PCE;piece\n");
			using (app.ReadTransaction())
				Assert.Equal(2, provider.Entries.Count);
		}

		[Fact]
		public void LookupTableRowsOfACsvFileNeedOnlyTheKey()
		{
			ixneVio.Data.Application app = ClientServer.Form.Context.App;
			LookupTable table;
			using (Quavito.Eva.Core.ITransaction tx = app.WriteTransaction())
			{
				LookupTableType type = app.Node.CreateLookupTableType();
				type.Name = "units keys";
				type.ValueProvider = app.Node.CreateLookupTableValueProvider();
				type.ValueProvider.Name = "units keys";
				table = type.CreateLookupTable();
				table.Name = "units keys";
				tx.Commit();
			}
			LoadCsv(typeof(LoadLookupTableValues), table, "PCE\nKGM;kilogram\n");
			using (app.ReadTransaction())
				Assert.Equal(2, table.Entries.Count);
		}
	}
}
