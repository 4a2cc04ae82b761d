using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList;
using ixneVio.ClassLib;
using ixneVio.ClassLib.Maps;
using ixneVio.Data;
using ixneVio.GuiApi;
using ixneVio.GuiControls;
using ixneVio.WinClient;
using MindFusion.FlowChartX;
using Quavito.Eva.Core;
using Quavito.Eva.Gui.Utilities;
using Quavito.Eva.Gui.XtraAdapters.Forms;
using Xunit;
using Application = ixneVio.Data.Application;
using MessageBox = ixneVio.Data.MessageBox;

namespace ixneVio.Tests.Client
{
	/// <summary>
	/// Save in the HostingControl's toolbar, the grids and the "..." value picker, as the user
	/// clicks them.
	/// </summary>
	public class SaveTests
	{
		private static HostingControl Host
		{
			get { return ClientServer.Form.Context.HostingControl; }
		}

		/// <summary>
		/// Makes an object in the client's application and commits it.
		/// </summary>
		private static T Create<T>(Func<Node, T> create)
		{
			Application app = ClientServer.Form.Context.App;
			using (ITransaction tx = app.WriteTransaction())
			{
				T created = create(app.Node);
				tx.Commit();
				return created;
			}
		}

		[Fact]
		public void SaveWithoutAnEditAndWithTheCursorInTheEditedField()
		{
			Partner partner = Create(n => { Partner p = n.CreateTradingPartner(); p.Name = "Hooli"; return p; });
			ViewControl vc = ClientServer.Form.ShowObject(partner);
			ClientServer.Click(Host, "_biSave");

			TextEdit name = ClientServer.Control<TextEdit>(vc, "_txName");
			name.Focus();
			name.Text = "Hooli XYZ";
			ClientServer.Click(Host, "_biSave");
			Assert.NotNull(ClientServer.Saved(typeof(Partner), "Hooli XYZ"));
		}

		[Fact]
		public void SaveOnAMessageBoxsViewShowsNoFailure()
		{
			// the view's refresh changes the views the Save refreshes
			ClientServer.Form.ShowObject(ClientServer.Find(typeof(MessageBox), "In"));
			ClientServer.Click(Host, "_biSave");
			foreach (Form f in System.Windows.Forms.Application.OpenForms)
				Assert.False(f is ControlErrorBox && f.Visible, f.Text);
		}

		[Fact]
		public void SaveWithAnEmptyNameShowsTheMessageAndSavesNothing()
		{
			Partner partner = Create(n => { Partner p = n.CreateTradingPartner(); p.Name = "Pied Piper"; return p; });
			ViewControl vc = ClientServer.Form.ShowObject(partner);
			TextEdit name = ClientServer.Control<TextEdit>(vc, "_txName");
			name.Focus();
			name.Text = "";
			ClientServer.Click(Host, "_biSave");

			InfoBox box = null;
			foreach (Form f in System.Windows.Forms.Application.OpenForms)
				if (f is ControlErrorBox && ((InfoBox)f).Target == name) box = (InfoBox)f;
			Assert.NotNull(box);
			Assert.NotEmpty(box.Text);
			Assert.NotNull(ClientServer.Saved(typeof(Partner), "Pied Piper"));
			ClientServer.Click(Host, "_biCancel");
		}

		[Fact]
		public void SaveWritesARuleAddedInTheMapEditor()
		{
			MapDef md = Create(n => { MapDef d = n.CreateMapping(); d.Mapping = new Mapping("SaveRule"); d.SaveMapping(); return d; });
			MapEditorControl editor = Assert.IsType<MapEditorControl>(ClientServer.Form.ShowObject(md));
			TreeList rules = ClientServer.Field<TreeList>(editor, "tlMapping");
			DataGridView cells = (DataGridView)rules.Controls[0];
			cells.Focus();
			ClientServer.Click(editor, "biMAddRuls");
			// Add Rule opens the editor of the new rule's Name; a click on the rule's Selection
			// cell posts the Name and edits the Selection, with the focus for the keys typed next.
			ClientServer.TypeKeys("ShipTo");
			ClientServer.ClickCell(cells, 1, 1);
			Assert.True(rules.ActiveEditor.ContainsFocus);
			ClientServer.TypeKeys("/ORDERS\r");
			ClientServer.Click(Host, "_biSave");

			MappingRule rule = (MappingRule)ClientServer.Saved(typeof(MapDef), "SaveRule", d => Assert.Single(((Mapping)((MapDef)d).Mapping).RuleSet.Rules));
			Assert.Equal(new[] { "ShipTo", "/ORDERS" }, new[] { rule.Name, rule.Selector.Query });
		}

		[Fact]
		public void SaveWritesABoxAddedInTheJobDesigner()
		{
			User user = (User)ClientServer.Find(typeof(User), "Admin");
			JobDef jd = Create(n => { JobDef d = n.CreateJobDef(); d.Job = new Job("SaveBox"); d.Owner = user; d.SaveJob(); return d; });
			ViewControl designer = ClientServer.Form.ShowObject(jd);
			FlowChart fc = ClientServer.Field<FlowChart>(designer, "fc");
			// the first step of the list, as the user drags it out
			NavBarItemLink link = null;
			foreach (Control c in ClientServer.Field<NavBarControl>(designer, "nbc").Controls)
				if (c is ListView) link = (NavBarItemLink)((ListView)c).Items[0].Tag;
			Point drop = fc.PointToScreen(new Point(40, 40));
			typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(fc, new object[] { new DragEventArgs(new DataObject(link), 0, drop.X, drop.Y, DragDropEffects.Copy, DragDropEffects.Copy) });
			ClientServer.Click(Host, "_biSave");

			Assert.Equal(1, ClientServer.Saved(typeof(JobDef), "SaveBox", d => ((Job)((JobDef)d).Job).Items.Count));
		}

		/// <summary>
		/// Clicks the Name cell of the row named name and types text ("\r" for Enter), as the user does.
		/// </summary>
		private static void EditName(GridControl grid, string name, string text)
		{
			DataGridView cells = (DataGridView)grid.Controls[0];
			DevExpress.XtraGrid.Columns.GridColumn column = null;
			int cell = -1, row = 0;
			while (column == null || column.FieldName != "Name")
				column = (DevExpress.XtraGrid.Columns.GridColumn)cells.Columns[++cell].Tag;
			while (row < cells.RowCount && !name.Equals(((GridView)grid.MainView).GetRowCellValue(row, column)))
				row++;
			Assert.True(row < cells.RowCount, name + " is not in the grid");
			ClientServer.ClickCell(cells, cell, row);
			ClientServer.TypeKeys(text);
		}

		[Fact]
		public void SaveWritesTextTypedIntoGridCells()
		{
			Create(n => { MessageBox b = n.CreateMessageBox(); b.Name = "Spare"; return b; });
			Node node;
			using (ClientServer.Form.Context.App.ReadTransaction())
				node = ClientServer.Form.Context.App.Node;
			GridControl grid = ClientServer.Field<GridControl>(ClientServer.Form.ShowCollection(node, "MessageBoxes"), "_grdMessageBoxes");
			// The first click lands on a cell the grid has not focused; Enter posts the name, and
			// the click after it edits again.
			EditName(grid, "Spare", "Spare 1\r");
			EditName(grid, "Spare 1", "Spare 2");
			ClientServer.Click(Host, "_biSave");
			// With nothing else pending, Save posts the name still in the editor.
			EditName(grid, "Spare 2", "Spare box");
			ClientServer.Click(Host, "_biSave");

			Assert.NotNull(ClientServer.Saved(typeof(MessageBox), "Spare box"));
			// A name posted with Enter waits in the change set; Cancel rolls it back.
			EditName(grid, "Spare box", "Spare 3\r");
			ClientServer.Click(Host, "_biCancel");
			Assert.NotNull(ClientServer.Saved(typeof(MessageBox), "Spare box"));
			Assert.Null(ClientServer.Saved(typeof(MessageBox), "Spare 3"));
			// the grid shows the old name again; Escape leaves its editor
			EditName(grid, "Spare box", "\x1b");
		}

		[Fact]
		public void ViewModeDropDownListsTheViewModes()
		{
			ViewControl vc = ClientServer.Form.ShowObject(ClientServer.Find(typeof(User), "Admin"));
			ComboBoxEdit combo = ClientServer.Control<ComboBoxEdit>(vc, "_cbxViewMode");
			// the drop-down button, as the user clicks it
			foreach (Control panel in combo.Controls)
				foreach (Control button in panel.Controls)
					if (button is Button) ((Button)button).PerformClick();
			Assert.True(combo.IsPopupOpen);
			// the popup's list, item by item as the user reads it; the field is optional, so a blank comes first
			ListBox list = null;
			foreach (Form f in System.Windows.Forms.Application.OpenForms)
				if (f is DevExpress.XtraEditors.Popup.PopupBaseForm) list = (ListBox)f.Controls[0];
			string[] texts = new string[list.Items.Count];
			for (int i = 0; i < texts.Length; i++) texts[i] = list.GetItemText(list.Items[i]);
			Assert.Equal(new[] { "", "Admin", "User", "Beginner", "Readable", "Detail" }, texts);
			combo.ClosePopup();
		}

		[Fact]
		public void ValuePickerPicksAnotherMessageBoxForTheChannel()
		{
			MessageBox other = Create(n => { MessageBox b = n.CreateMessageBox(); b.Name = "Picked"; return b; });
			ViewControl vc = ClientServer.Form.ShowObject(ClientServer.Find(typeof(CoreChannel), "in"));
			ButtonEdit edit = ClientServer.Control<ButtonEdit>(vc, "_beMessageBox");
			Timer user = new Timer();
			user.Interval = 50;
			user.Tick += delegate
			{
				foreach (Form f in System.Windows.Forms.Application.OpenForms)
				{
					if (!(f is ValueSetGrid) || !f.Visible) continue;
					user.Stop();
					GridControl grid = ClientServer.Field<GridControl>(f, "_grid");
					GridView view = (GridView)grid.MainView;
					for (int row = 0; view.GetRow(row) != null; row++)
						if (view.GetRow(row) == other) view.FocusedRowHandle = row;
					typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { EventArgs.Empty });
					return;
				}
			};
			user.Start();
			// the "..." button, as the user clicks it
			foreach (Control panel in edit.Controls)
				foreach (Control button in panel.Controls)
					if (button is Button) ((Button)button).PerformClick();
			user.Stop();
			Assert.Equal("Picked", edit.Text);
			ClientServer.Click(Host, "_biSave");

			Assert.Equal("Picked", ClientServer.Saved(typeof(CoreChannel), "in", c => ((CoreChannel)c).MessageBox.Name));
		}

		[Fact]
		public void SaveWritesTheTlsSettingsOfAnHttpReceiveChannel()
		{
			MessageBox box = (MessageBox)ClientServer.Find(typeof(MessageBox), "In");
			HttpReceiveChannel http = Create(n => { CoreChannel c = n.CreateChannel(typeof(HttpReceiveChannel)); c.Name = "https in"; c.MessageBox = box; return (HttpReceiveChannel)c.Channel; });
			ViewControl vc = ClientServer.Form.ShowObject(http);
			ClientServer.Field<TabControl>(vc, "_tc").SelectedTab = ClientServer.Field<TabPage>(vc, "_tpTls");
			CheckEdit useTls = ClientServer.Control<CheckEdit>(vc, "_chkUseTLS");
			useTls.Focus();
			// the check box ticked with the space key, the certificate typed in
			ClientServer.TypeKeys(" ");
			ClientServer.Type(ClientServer.Control<ButtonEdit>(vc, "_beCertificate"), "server.pfx");
			ClientServer.Click(Host, "_biSave");

			Assert.Equal("True server.pfx", ClientServer.Saved(typeof(CoreChannel), "https in", c =>
			{
				HttpReceiveChannel saved = (HttpReceiveChannel)((CoreChannel)c).Channel;
				return saved.UseTLS + " " + saved.CertificateFile;
			}));
		}

		[Fact]
		public void NodeViewShowsItsJobDefinitions()
		{
			// A client of its own (logged on to the server the shared one started), as the user
			// starts it: once the job designer was opened, its ProcessEnvironment keeps every row
			// cached and none is read again while painted.
			_ = ClientServer.Form;
			ApplicationSpace space = ApplicationSpace.DefaultApplicationSpace;
			GuiControlContext context = MainForm.Logon();
			MainForm form = new MainForm(context);
			ArrayList failures = new ArrayList();
			System.Threading.ThreadExceptionEventHandler failed = (s, e) => failures.Add(e.Exception);
			System.Windows.Forms.Application.ThreadException += failed;
			try
			{
				form.Show();
				Node node;
				using (context.App.ReadTransaction())
					node = context.App.Node;
				ViewControl vc = form.ShowObject(node);
				ClientServer.Field<TabControl>(vc, "_tcNode").SelectedTab = ClientServer.Field<TabPage>(vc, "_tpJobDefs");
				form.Refresh();
				System.Windows.Forms.Application.DoEvents();
			}
			finally
			{
				System.Windows.Forms.Application.ThreadException -= failed;
				form.Dispose();
				context.Session.Logoff();
				ApplicationSpace.DefaultApplicationSpace = space;
			}
			Assert.Empty(failures);
		}
	}
}
