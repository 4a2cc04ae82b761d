/*
 * Shows the ValueProviders field of Node data in a multi-select grid under a top toolbar. A
 * BarManager docks that toolbar and also holds two button items captioned for dumping and loading
 * lookup tables. Setup follows the lookup-table-type grid, and MergeToolBar returns the docked
 * bar.
 */
namespace ixneVio.GuiControls
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using ixneVio.Data;
	using ixneVio.Api;
	using ixneVio.ClassLib;
	using ixneVio.GuiApi;
	using Quavito.Eva.Gui;
	using ViewControl = ixneVio.GuiApi.ViewControl;
	using DevExpress.XtraGrid.Columns;

	/// <summary>
	/// Summary description for LookupTableTypeValueProviderGridControl.
	/// </summary>
	public class LookupTableTypeValueProviderGridControl : ViewControl
	{
		private DevExpress.XtraGrid.GridControl _grdProviderType;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter _grdProvider;
		private DevExpress.XtraBars.BarManager bm;
		private DevExpress.XtraBars.Bar _toolBar;
		/// <summary>
		/// This item gets Id 3 and the load item gets Id 4. bm's MaxItemId of 7 stays above both,
		/// so ids that the manager assigns later do not collide with them.
		/// </summary>
		private DevExpress.XtraBars.BarButtonItem _biDumpLookupTables;
		private DevExpress.XtraBars.BarButtonItem _biLoadLookupTables;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;

		private System.ComponentModel.IContainer components;

		public LookupTableTypeValueProviderGridControl()	{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// MultiSelect on gridView1 lets the user select several provider rows at once. The grid is
		/// added before the dock controls, so Fill leaves room for the toolbar.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this._grdProviderType = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this._grdProvider = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
			this.bm = new DevExpress.XtraBars.BarManager();
			this._toolBar = new DevExpress.XtraBars.Bar();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this._biDumpLookupTables = new DevExpress.XtraBars.BarButtonItem();
			this._biLoadLookupTables = new DevExpress.XtraBars.BarButtonItem();
			((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._grdProviderType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bm)).BeginInit();
			this.BeginInit();
			this.SuspendLayout();
			// 
			// view
			// 
			this.view.Adapters.Add(this._grdProvider);
			this.view.ApplicationType = typeof(ixneVio.Data.Application);
			this.view.DataType = typeof(ixneVio.Data.Node);
			this.view.Description = "Node view";
			this.view.HostingControl = this;
			// 
			// _grdProviderType
			// 
			this._grdProviderType.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// 
			// 
			this._grdProviderType.EmbeddedNavigator.Name = "";
			this._grdProviderType.Location = new System.Drawing.Point(0, 24);
			this._grdProviderType.MainView = this.gridView1;
			this._grdProviderType.Name = "_grdProviderType";
			this._grdProviderType.Size = new System.Drawing.Size(364, 164);
			this._grdProviderType.TabIndex = 0;
			this._grdProviderType.Text = "ValueProviders";
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this._grdProviderType;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsSelection.MultiSelect = true;
			// 
			// _grdProvider
			// 
			this._grdProvider.Component = this._grdProviderType;
			this._grdProvider.Field = "ValueProviders";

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
																		 this._biDumpLookupTables,
																		 this._biLoadLookupTables});
			this.bm.MaxItemId = 7;
			// 
			// _toolBar
			// 
			this._toolBar.BarName = "Toolbar";
			this._toolBar.DockCol = 0;
			this._toolBar.DockRow = 0;
			this._toolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this._toolBar.Text = "Toolbar";
			// 
			// _biDumpLookupTables
			// 
			this._biDumpLookupTables.Caption = "Dump Lookup-Tables";
			this._biDumpLookupTables.Id = 3;
			this._biDumpLookupTables.Name = "_biDumpLookupTables";
			// 
			// _biLoadLookupTables
			// 
			this._biLoadLookupTables.Caption = "Load Lookup-Tables";
			this._biLoadLookupTables.Id = 4;
			this._biLoadLookupTables.Name = "_biLoadLookupTables";
			// 
			// LookupTableTypeValueProviderGridControl
			// 
			this.Controls.Add(this._grdProviderType);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "LookupTableTypeValueProviderGridControl";
			((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._grdProviderType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bm)).EndInit();
			this.EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Returns _toolBar, the one bar in bm's Bars collection.
		/// </summary>
		public override DevExpress.XtraBars.Bar MergeToolBar {
			get {
				return _toolBar;
			}
		}

	}
}
