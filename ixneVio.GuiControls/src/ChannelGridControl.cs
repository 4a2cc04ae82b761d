/*
 * Shows a node's Channels collection in a multi-select DevExpress grid, bound through a
 * GridControlAdapter registered on the inherited view. Creation is switched off on both the view
 * and the adapter. Channels are created instead through the context-menu commands, which the
 * adapter's CommandCollection event replaces with a fresh set, or through the toolbar button. The
 * toolbar is exposed through MergeToolBar so a host can merge it. Its Create Channel button starts
 * out hidden (Visibility Never).
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Quavito.Eva.Gui;

using DevExpress.XtraGrid;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors;
using Quavito.Eva.Gui.XtraAdapters;

using ixneVio.GuiControls.Commands;
using Quavito.Services.Commands;
using Quavito.Eva.Core;
using ixneVio.Data;
using ixneVio.BaseLib;

namespace ixneVio.GuiControls
{
	/// <summary>
	/// Grid of the channels of a node.
	/// </summary>
	public class ChannelGridControl : ixneVio.GuiApi.ViewControl
	{
		private DevExpress.XtraGrid.GridControl _grdUser;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private GridControlAdapter gridControlAdapter1;
		private DevExpress.XtraBars.BarManager bm;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.Bar _toolBar;
		private DevExpress.XtraBars.BarButtonItem _biCreateChannel;
		
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;


		public ChannelGridControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._grdUser = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridControlAdapter1 = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
			this.bm = new DevExpress.XtraBars.BarManager();
			this._toolBar = new DevExpress.XtraBars.Bar();
			this._biCreateChannel = new DevExpress.XtraBars.BarButtonItem();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._grdUser)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bm)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// view
			// 
			this.view.Adapters.AddRange(new Quavito.Eva.Gui.IBindingAdapter[] {
																			   this.gridControlAdapter1});
			this.view.AllowCreate = false;
			this.view.ApplicationType = typeof(ixneVio.Data.Application);
			this.view.DataType = typeof(ixneVio.Data.Node);
			this.view.Description = "Channel view";
			// 
			// _grdUser
			// 
			this._grdUser.Dock = System.Windows.Forms.DockStyle.Fill;
			this._grdUser.EmbeddedNavigator.Name = "";
			this._grdUser.Location = new System.Drawing.Point(0, 23);
			this._grdUser.MainView = this.gridView1;
			this._grdUser.Name = "_grdUser";
			this._grdUser.Size = new System.Drawing.Size(560, 321);
			this._grdUser.TabIndex = 0;
			this._grdUser.Text = "Channels";
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this._grdUser;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsSelection.MultiSelect = true;
			// 
			// gridControlAdapter1
			// 
			this.gridControlAdapter1.AllowCreate = false;
			this.gridControlAdapter1.Component = this._grdUser;
			this.gridControlAdapter1.EnableDynamicStyles = false;
			this.gridControlAdapter1.Field = "Channels";
			this.gridControlAdapter1.CommandCollection += new Quavito.Eva.Gui.CommandCollectionEventHandler(this.gridControlAdapter1_CommandCollection);
			
			// 
			// bm
			// 
			this.bm.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
																	this._toolBar});
			this.bm.DockControls.Add(this.barDockControlTop);
			this.bm.DockControls.Add(this.barDockControlBottom);
			this.bm.DockControls.Add(this.barDockControlLeft);
			this.bm.DockControls.Add(this.barDockControlRight);
			this.bm.Form = this;
			this.bm.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
																		 this._biCreateChannel});
			this.bm.MaxItemId = 3;
			// 
			// _toolBar
			// 
			this._toolBar.BarName = "Toolbar";
			this._toolBar.DockCol = 0;
			this._toolBar.DockRow = 0;
			this._toolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this._toolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																								  new DevExpress.XtraBars.LinkPersistInfo(this._biCreateChannel)});
			this._toolBar.Text = "Toolbar";
			// 
			// _biCreateChannel
			// 
			this._biCreateChannel.Caption = "Create Channel";
			this._biCreateChannel.Id = 0;
			this._biCreateChannel.Name = "_biCreateChannel";
			this._biCreateChannel.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			this._biCreateChannel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this._biCreateChannel_ItemClick);
			// 
			// ChannelGridControl
			// 
			this.Controls.Add(this._grdUser);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "ChannelGridControl";
			this.Size = new System.Drawing.Size(560, 344);
			((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._grdUser)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bm)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void _biCreateChannel_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Collects every plugin type that implements the IChannel interface, named here by
			// string, and lets the user pick one by its FullName. A null result ends the handler
			// without changing anything.
			Array types = BaseLib.PluginManager.GetTypesByInterface("ixneVio.Data.IChannel");

            Type type = SelectorForm.Select(types, "FullName") as Type;

            if (type != null)
            {
                ((view.Application as ixneVio.Data.Application)).AutoBeginChangeSet();
                using (ITransaction trans = view.Application.WriteTransaction())
                {
                    (DataInstance as Node).CreateChannel(type);
                    trans.Commit();
                }
            }
		}

		private void gridControlAdapter1_CommandCollection(object sender, CommandCollectionEventArgs e)
		{
			// Drops the adapter's default commands so the menu offers only the two channel
			// commands. Both are built from the metaclass the application holds for CoreChannel.
			e.Commands.Clear();
			IMetaClass mci = e.Adapter.Application[typeof(CoreChannel)];
			// Add commands to the context sensitive menu
			e.Commands.Add(new CreateChannelCommands(mci));
			e.Commands.Add(new DumpChannelCommand(mci));
		}

		#region IQuavitoMergeableToolStrip Members

		/// <summary>
		/// Hands the host the toolbar holding the Create Channel button so it can be merged into
		/// the host's bars.
		/// </summary>
		public override DevExpress.XtraBars.Bar MergeToolBar
		{
			get { return _toolBar; }
		}

		#endregion
	}
}
