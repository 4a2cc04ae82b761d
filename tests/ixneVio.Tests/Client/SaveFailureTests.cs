using System.Windows.Forms;
using DevExpress.XtraEditors;
using ixneVio.Data;
using ixneVio.GuiApi;
using Quavito.Eva.Gui.Adapters;
using Quavito.Eva.Gui.Utilities;
using Quavito.Gui.Menu;
using Quavito.Services.Commands;
using Xunit;
using MessageBox = ixneVio.Data.MessageBox;

namespace ixneVio.Tests.Client
{
	/// <summary>
	/// Save in the HostingControl's toolbar where the commit fails or the views change while refreshed.
	/// </summary>
	public class SaveFailureTests
	{
		/// <summary>
		/// The TradingPartners folder of the tree, expanded.
		/// </summary>
		private static TreeNode Partners(TreeView tree)
		{
			tree.Nodes[0].Expand();
			foreach (TreeNode n in tree.Nodes[0].Nodes)
				if (((INodeData)n.Tag).ParentField.Name == "TradingPartners")
				{
					n.Expand();
					return n;
				}
			return null;
		}

		[Fact]
		public void AFailedSaveShowsItsMessageAndKeepsTheChangeSet()
		{
			TreeView tree = ClientServer.Field<TreeView>(ClientServer.Form, "_tvObjects");
			// a message box's view holds its control adapters in a detail view
			ClientServer.Form.ShowObject(ClientServer.Find(typeof(MessageBox), "In"));
			// "New ..." (below a separator) of the folder's context menu, built as the tree adapter builds it on a right click
			ContextMenu menu;
			using (ClientServer.Form.Context.App.ReadTransaction())
			{
				CommandCollection commands = new CommandCollection();
				ICommandContext context = ClientServer.Field<TreeViewAdapter>(ClientServer.Form, "_tvaObjects").CommandCreationStrategy.CreateNodeCommandContext((INodeData)Partners(tree).Tag, commands);
				menu = new ContextMenuCreator().Create(commands, context);
			}
			menu.MenuItems[4].PerformClick();
			HostingControl host = ClientServer.Form.Context.HostingControl;
			ClientServer.Click(host, "_biSave");

			InfoBox box = null;
			foreach (Form f in System.Windows.Forms.Application.OpenForms)
				if (f is ControlErrorBox && f.Visible) box = (InfoBox)f;
			Assert.Contains("Mandatory violation", box.Text);
			// the new partner, opened from the tree, named and saved
			foreach (TreeNode n in Partners(tree).Nodes)
				if (n.Text == "") tree.SelectedNode = n;
			ClientServer.Control<TextEdit>(host.HostedControl, "_txName").Focus();
			ClientServer.TypeKeys("Soylent");
			ClientServer.Click(host, "_biSave");
			Assert.NotNull(ClientServer.Saved(typeof(Partner), "Soylent"));
		}

		[Fact]
		public void SaveOnAMessageBoxsViewKeepsTheClientUp()
		{
			// the view's refresh changes the views the Save refreshes
			ClientServer.Form.ShowObject(ClientServer.Find(typeof(MessageBox), "In"));
			ClientServer.Click(ClientServer.Form.Context.HostingControl, "_biSave");
		}
	}
}
