/*
 * Tests the report designer view. Open stores a new report whose source type is the ORDERS message
 * class, commits it and shows it, expecting a NewReportViewer. The tests reach the viewer's
 * controls by field name through ClientServer.Field, click its toolbar buttons and inspect the
 * designer's report, data sources, tree and data store. Buttons that open modal dialogs are driven
 * by a Windows Forms timer whose Tick handler runs inside the dialog's message loop, picks items
 * and presses Accept or Cancel. The timer is stopped once the clicks return.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using ixneVio.Data;
using ixneVio.GuiControls;
using ixneVio.GuiControls.Common;
using ixneVio.GuiControls.Controls;
using Stimulsoft.Report;
using Xunit;

namespace ixneVio.Tests.Client
{
	public class ReportDesignerTests
	{
		/// <summary>A new report of ORDERS named name, opened in the report designer.</summary>
		static NewReportViewer Open(string name, out Reports report)
		{
			ixneVio.Data.Application app = ClientServer.Form.Context.App;
			using (Quavito.Eva.Core.ITransaction tx = app.WriteTransaction())
			{
				report = app.Node.CreateReports();
				report.Name = name;
				report.SourceType = typeof(ixneVio.MappingObjects.Edifact.D96A.Messages.ORDERS.ORDERS).FullName;
				tx.Commit();
			}
			// Assert.IsType fails the test unless ShowObject returned exactly a NewReportViewer,
			// and hands the viewer back typed.
			return Assert.IsType<NewReportViewer>(ClientServer.Form.ShowObject(report));
		}

		[Fact]
		public void ReportDesignerOpensOnTheObjectModelOfAMap()
		{
			Reports report;
			NewReportViewer viewer = Open("Orders", out report);
			StiReport sti = ClientServer.Field<Stimulsoft.Report.Design.StiDesignerControl>(viewer, "stiDesignerControl1").Report;
			StiDataSource source = Assert.Single(sti.DataSources);
			Assert.Equal("ORDERS", source.Name);
			Assert.Contains("BGM", source.Columns);
			// The message class's assembly must be among the designer report's referenced
			// assemblies, matched by its CodeBase path.
			Assert.Contains(typeof(ixneVio.MappingObjects.Edifact.D96A.Messages.ORDERS.ORDERS).Assembly.CodeBase, sti.ReferencedAssemblies);
		}

		[Fact]
		public void SetSourceObjectShowsThePickedTypeInTheDesignerAndCancelKeepsIt()
		{
			Reports report;
			NewReportViewer viewer = Open("Order list", out report);
			// pick is read by the timer handler on every tick, so changing it between the two
			// clicks switches the handler from accepting to cancelling.
			Type ordrsp = typeof(ixneVio.MappingObjects.Edifact.D96A.Messages.ORDERS.ORDRSP), pick = ordrsp;
			// A System.Windows.Forms.Timer ticks on the UI thread, so it fires while the modal
			// selector opened by PerformClick runs its own message loop.
			Timer user = new Timer();
			user.Interval = 50;
			user.Tick += delegate
			{
				foreach (Form f in System.Windows.Forms.Application.OpenForms)
				{
					if (!(f is SelectorForm)) continue;
					ClientServer.Field<ListBox>(f, "_lbItems").SelectedItem = pick;
					(pick == null ? f.CancelButton : f.AcceptButton).PerformClick();
					return;
				}
			};
			user.Start();
			ToolStripSplitButton setSource = ClientServer.Field<ToolStripSplitButton>(viewer, "toolStripSplitButton1");
			setSource.PerformClick();
			TreeView tree = ClientServer.Field<TreeView>(ClientServer.Field<Stimulsoft.Report.Design.StiDesignerControl>(viewer, "stiDesignerControl1"), "_tree");
			// After ORDRSP is accepted, the first child of the tree's first node must show the
			// newly picked type.
			Assert.Equal("ORDRSP", tree.Nodes[0].Nodes[0].Text);
			// The second click is cancelled, and the stored source type must still be the one
			// picked first, which shows that cancelling leaves it unchanged.
			pick = null;
			setSource.PerformClick();
			user.Stop();
			using (ClientServer.Form.Context.App.ReadTransaction())
				Assert.Equal(ordrsp.FullName, report.SourceType);
		}

		[Fact]
		public void ReportWithoutSourceTypeKeepsNoneOfTheReportShownBefore()
		{
			Reports orders, plain;
			NewReportViewer viewer = Open("Orders out", out orders);
			// The filename set while the first report is shown must not turn into the next
			// report's output.
			viewer.Filename = "orders.txt";
			ixneVio.Data.Application app = ClientServer.Form.Context.App;
			using (Quavito.Eva.Core.ITransaction tx = app.WriteTransaction())
			{
				plain = app.Node.CreateReports();
				plain.Name = "Plain";
				tx.Commit();
			}
			using (app.ReadTransaction())
				viewer.DataInstance = plain;
			Assert.Equal("", viewer.SourceTypeText);
			// After this button is clicked, the plain report must hold neither a source type nor
			// the earlier filename as its output.
			ClientServer.Field<ToolStripButton>(viewer, "toolStripButton3").PerformClick();
			using (app.ReadTransaction())
			{
				Assert.Null(plain.SourceType);
				Assert.Equal("", plain.Output);
			}
		}

		[Fact]
		public void DocumentPickedThroughTheAnalyzerIsTheDataTheReportRenders()
		{
			Reports report;
			NewReportViewer viewer = Open("Orders read", out report);
			ixneVio.Data.Application app = ClientServer.Form.Context.App;
			using (Quavito.Eva.Core.ITransaction tx = app.WriteTransaction())
			{
				// The repository is created as a part of the application node, with the
				// recognizer, analyzer and object reader under it, all in one committed
				// transaction, so the analyzer dialog can list "edifact".
				TypeRepository tr = (TypeRepository)app.CreatePart(typeof(TypeRepository), app.Node);
				tr.Name = "Report repo";
				FileTypeRecognizer recognizer = tr.CreateRecognizer();
				recognizer.Name = "edi";
				recognizer.RecognizerTypeName = typeof(ixneVio.ClassLib.Analyzers.EdifactTypeRecognizer).FullName;
				EntityAnalyzer analyzer = tr.CreateEntityAnalyzer();
				analyzer.Name = "edifact";
				analyzer.AnalyzerTypeName = typeof(ixneVio.ClassLib.Analyzers.EdifactEntityAnalyzer).FullName;
				analyzer.Recognizer = recognizer;
				analyzer.CoreObjectReader = tr.CreateObjectReader(typeof(EdifactReaderConfig));
				analyzer.CoreObjectReader.Name = "edifact";
				tx.Commit();
			}
			string file = Path.Combine(Path.GetTempPath(), "ixorders" + Guid.NewGuid().ToString("N") + ".txt");
			File.WriteAllText(file, ixneVio.Tests.Engine.EdifactTests.Edi);
			// the user picks the analyzer, the file and its first document
			Timer user = new Timer();
			user.Interval = 50;
			user.Tick += delegate
			{
				foreach (Form f in System.Windows.Forms.Application.OpenForms)
				{
					// One handler serves each dialog in turn. It skips non-modal forms and forms
					// without an accept button, selects any list entry matching the analyzer name
					// or the first document's label, and writes the file path into any editable
					// combo box among the form's direct controls before confirming.
					if (!f.Modal || f.AcceptButton == null) continue;
					ListBox items = f is SelectorForm ? ClientServer.Field<ListBox>(f, "_lbItems") : null;
					for (int i = 0; items != null && i < items.Items.Count; i++)
						if (items.GetItemText(items.Items[i]) == "edifact" || items.GetItemText(items.Items[i]) == "[1] ORDERS - PO123")
							items.SetSelected(i, true);
					foreach (Control c in f.Controls)
						if (c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown) c.Text = file;
					f.AcceptButton.PerformClick();
					return;
				}
			};
			user.Start();
			// The dialogs shown by this click are answered by the timer, which is stopped once the
			// click returns so it cannot act on later forms.
			ClientServer.Field<ToolStripButton>(viewer, "toolStripButton2").PerformClick();
			user.Stop();
			// The designer's data store must hold exactly one entry, keyed by the message name,
			// whose value lists the single order read from the file.
			KeyValuePair<string, object> data = Assert.Single(ClientServer.Field<Stimulsoft.Report.Design.StiDesignerControl>(viewer, "stiDesignerControl1").Report.DataStore);
			Assert.Equal("ORDERS", data.Key);
			object order = Assert.Single(Assert.IsType<MapTypeBindingList>(data.Value));
			Assert.Equal("PO123", ((ixneVio.MappingObjects.Edifact.D96A.Messages.ORDERS.ORDERS)order).BGM.DE_1004);
		}
		[Fact]
		public void ColumnsOfAFieldWithoutSubItemsAreEmpty()
		{
			ixneVio.ClassLib.Maps.MapObjectMeta meta = new ixneVio.ClassLib.Maps.MapObjectMeta(typeof(ixneVio.MappingObjects.Edifact.D96A.Messages.ORDERS.ORDERS));
			// Both binding list classes, the GUI one and the one in ClassLib.Jobs, are held to the
			// same rule.
			foreach (ITypedList list in new ITypedList[] { new MapTypeBindingList(meta.Root), new ixneVio.ClassLib.Jobs.MapTypeBindingList(meta.Root) })
			{
				// The path is resolved step by step: the root's properties give BGM, and BGM's
				// properties give DE_1004. DE_1004 has no sub-items, so the path BGM, DE_1004 must
				// yield no properties at all.
				PropertyDescriptor bgm = list.GetItemProperties(null)["BGM"];
				PropertyDescriptor number = ListBindingHelper.GetListItemProperties(list, new PropertyDescriptor[] { bgm })["DE_1004"];
				Assert.Empty(ListBindingHelper.GetListItemProperties(list, new PropertyDescriptor[] { bgm, number }));
			}
		}
	}
}
