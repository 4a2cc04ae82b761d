/*
 * Shows the Items collection of an ixneVio.Data.CoreListView in a DevExpress grid, with a quick
 * search box on a top toolbar. The grid adapter binds Items with DynamicTypes enabled, and the
 * quick search adapter sends its searches through that grid adapter.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Quavito.Eva.Gui;
using Quavito.Eva.Gui.XtraAdapters;
using Quavito.Services;
using ixneVio.Api;
using ixneVio.Data;


namespace ixneVio.GuiControls.Controls
{
	public class CoreListView : ixneVio.GuiApi.ViewControl
	{
		#region GuiStuff

		/// <summary>
		/// Hosts the single toolbar and owns the four dock controls placed around the grid.
		/// </summary>
		private DevExpress.XtraBars.BarManager _bm;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.Bar bar1;
		private DevExpress.XtraBars.BarEditItem _quickSearch;
		private DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit repositoryItemPopupContainerEdit1;
		/// <summary>
		/// Connects the quick search popup editor to gridControlAdapter1, which is its search
		/// target.
		/// </summary>
		private Quavito.Eva.Gui.XtraAdapters.XtraQuickSearchAdapter xtraQuickSearchAdapter1;
		private DevExpress.XtraGrid.GridControl _gc;
		private DevExpress.XtraGrid.Views.Grid.GridView _gridView;
		private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter gridControlAdapter1;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#endregion
			
		public CoreListView()
		{
			InitializeComponent();
		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed cleanup runs only when disposing is true.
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
			this._bm = new DevExpress.XtraBars.BarManager();
			this.bar1 = new DevExpress.XtraBars.Bar();
			this._quickSearch = new DevExpress.XtraBars.BarEditItem();
			this.repositoryItemPopupContainerEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this._gc = new DevExpress.XtraGrid.GridControl();
			this._gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridControlAdapter1 = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
			this.xtraQuickSearchAdapter1 = new Quavito.Eva.Gui.XtraAdapters.XtraQuickSearchAdapter();
			((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._bm)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._gc)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._gridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// view
			// 
			this.view.Adapters.AddRange(new Quavito.Eva.Gui.IBindingAdapter[] {
																			   this.gridControlAdapter1,
																			   this.xtraQuickSearchAdapter1});
			this.view.ApplicationType = typeof(ixneVio.Data.Application);
			this.view.DataType = typeof(ixneVio.Data.CoreListView);
			this.view.Description = "CoreListView view";
			// 
			// _bm
			// 
			this._bm.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
																	 this.bar1});
			this._bm.DockControls.Add(this.barDockControlTop);
			this._bm.DockControls.Add(this.barDockControlBottom);
			this._bm.DockControls.Add(this.barDockControlLeft);
			this._bm.DockControls.Add(this.barDockControlRight);
			this._bm.Form = this;
			this._bm.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
																		  this._quickSearch});
			this._bm.MaxItemId = 1;
			this._bm.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
																										 this.repositoryItemPopupContainerEdit1});
			// 
			// bar1
			// 
			this.bar1.BarName = "ToolBar";
			this.bar1.DockCol = 0;
			this.bar1.DockRow = 0;
			this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																							  new DevExpress.XtraBars.LinkPersistInfo(((DevExpress.XtraBars.BarLinkUserDefines)((DevExpress.XtraBars.BarLinkUserDefines.PaintStyle | DevExpress.XtraBars.BarLinkUserDefines.Width))), this._quickSearch, "", true, true, true, 133, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph)});
			this.bar1.Text = "ToolBar";
			// 
			// _quickSearch
			// 
			this._quickSearch.Caption = "QuickSearch";
			this._quickSearch.Edit = this.repositoryItemPopupContainerEdit1;
			this._quickSearch.Id = 0;
			this._quickSearch.Name = "_quickSearch";
			// 
			// repositoryItemPopupContainerEdit1
			// 
			this.repositoryItemPopupContainerEdit1.AutoHeight = false;
			this.repositoryItemPopupContainerEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																														   new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.repositoryItemPopupContainerEdit1.Name = "repositoryItemPopupContainerEdit1";
			// 
			// _gc
			// 
			this._gc.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// _gc.EmbeddedNavigator
			// 
			this._gc.EmbeddedNavigator.Name = "";
			this._gc.Location = new System.Drawing.Point(0, 24);
			this._gc.MainView = this._gridView;
			this._gc.Name = "_gc";
			this._gc.Size = new System.Drawing.Size(364, 164);
			this._gc.TabIndex = 4;
			this._gc.Text = "gridControl1";
			// 
			// _gridView
			// 
			this._gridView.GridControl = this._gc;
			this._gridView.Name = "_gridView";
			// 
			// gridControlAdapter1
			// 
			this.gridControlAdapter1.Component = this._gc;
			this.gridControlAdapter1.DynamicTypes = true;
			this.gridControlAdapter1.Field = "Items";
			// 
			// xtraQuickSearchAdapter1
			// 
			this.xtraQuickSearchAdapter1.Component = this.repositoryItemPopupContainerEdit1;
			this.xtraQuickSearchAdapter1.SearchAdapter = this.gridControlAdapter1;
			// 
			// CoreListView
			// 
			this.Controls.Add(this._gc);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "CoreListView";
			((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._bm)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._gc)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._gridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

	}
}
