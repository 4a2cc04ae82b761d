using System;
using System.Windows.Forms;
using ixneVio.Data;
using ixneVio.GuiApi;
using ixneVio.GuiControls;
using Quavito.Eva.Gui.Adapters;
using Quavito.Eva.Gui.Utilities;
using Quavito.Gui.Menu;
using Quavito.Services.Commands;
using Xunit;
using MessageBox = ixneVio.Data.MessageBox;

namespace ixneVio.Tests.Client
{
	public class TreeTests
	{
		/// <summary>
		/// The folder node of the node's collection field, expanded as the user expands the tree.
		/// </summary>
		private static TreeNode Folder(string field)
		{
			TreeView tree = ClientServer.Field<TreeView>(ClientServer.Form, "_tvObjects");
			TreeNode root = tree.Nodes[0];
			root.Expand();
			foreach (TreeNode n in root.Nodes)
			{
				INodeData data = n.Tag as INodeData;
				if (data != null && data.NodeType == NodeType.StructureNode && data.ParentField.Name == field)
					return n;
			}
			throw new InvalidOperationException(field + " is not in the tree");
		}

		[Theory]
		[InlineData("Jobs", typeof(JobDefGridControl))]
		[InlineData("TradingPartners", typeof(DefaultGridControl))]
		public void SelectingAFolderShowsItsCollection(string field, Type grid)
		{
			TreeNode folder = Folder(field);
			folder.TreeView.SelectedNode = folder;

			ViewControl shown = ClientServer.Form.Context.HostingControl.HostedControl;
			Assert.IsType(grid, shown);
			DevExpress.XtraGrid.Views.Grid.GridView rows = ClientServer.Field<DevExpress.XtraGrid.Views.Grid.GridView>(shown, "gridView1");
			Assert.NotNull(rows.GetRow(0));
		}

		[Fact]
		public void NewInAFoldersContextMenuCreatesAnObject()
		{
			// a message box's view, which holds its control adapters in a detail view
			ClientServer.Form.ShowObject(ClientServer.Find(typeof(MessageBox), "In"));
			TreeNode folder = Folder("TradingPartners");
			folder.Expand();
			System.Collections.ArrayList shown = new System.Collections.ArrayList();
			TreeViewAdapter adapter = ClientServer.Field<TreeViewAdapter>(ClientServer.Form, "_tvaObjects");
			// The folder's context menu, built as the tree adapter builds it on a right click.
			ContextMenu menu;
			using (ClientServer.Form.Context.App.ReadTransaction())
			{
				foreach (TreeNode n in folder.Nodes)
					shown.Add(((INodeData)n.Tag).Instance);
				CommandCollection commands = new CommandCollection();
				ICommandContext context = adapter.CommandCreationStrategy.CreateNodeCommandContext((INodeData)folder.Tag, commands);
				menu = new ContextMenuCreator().Create(commands, context);
			}
			MenuItem create = null;
			foreach (MenuItem item in menu.MenuItems)
				if (item.Text.IndexOf("New") >= 0) create = item;
			Assert.True(create.Enabled);

			// The new partner is shown in the folder; the user opens it, names it and saves it.
			create.PerformClick();
			// Saved without its Name, the commit fails: the message is shown and the change set stays.
			ClientServer.Click(ClientServer.Form.Context.HostingControl, "_biSave");
			InfoBox box = null;
			foreach (Form f in System.Windows.Forms.Application.OpenForms)
				if (f is ControlErrorBox && f.Visible) box = (InfoBox)f;
			Assert.Contains("Mandatory violation", box.Text);
			folder = Folder("TradingPartners");
			folder.Expand();
			Assert.Equal(shown.Count + 1, folder.Nodes.Count);
			TreeNode added = null;
			using (ClientServer.Form.Context.App.ReadTransaction())
				foreach (TreeNode n in folder.Nodes)
					if (!shown.Contains(((INodeData)n.Tag).Instance)) added = n;
			folder.TreeView.SelectedNode = added;
			ViewControl vc = Assert.IsType<PartnerViewControl>(ClientServer.Form.Context.HostingControl.HostedControl);
			ClientServer.Control<DevExpress.XtraEditors.TextEdit>(vc, "_txName").Focus();
			ClientServer.TypeKeys("Vandelay");
			ClientServer.Click(ClientServer.Form.Context.HostingControl, "_biSave");
			Assert.NotNull(ClientServer.Saved(typeof(Partner), "Vandelay"));
		}
	}
}
