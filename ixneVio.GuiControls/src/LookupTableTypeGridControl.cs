/*
 * Lists the LookupTableTypes field of Node data in a grid under a toolbar that a BarManager docks
 * on this control. The view's HostingControl points back to this control, and MergeToolBar returns
 * that same toolbar.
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
	/// Summary description for LookupTableTypeGridControl.
	/// </summary>
	public class LookupTableTypeGridControl : ViewControl
	{
		private DevExpress.XtraGrid.GridControl _grdLookupTableTypes;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter _adpLookupTableTypes;
		private DevExpress.XtraBars.BarManager bm;
		private DevExpress.XtraBars.Bar _toolBar;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;

		private System.ComponentModel.IContainer components;

		public LookupTableTypeGridControl()	{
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
		/// The grid is added to Controls before the four bar dock controls. WinForms docks in
		/// reverse order of addition, so the dock controls take the edges first and the Fill grid
		/// gets the remaining space, which starts 24 pixels down under the top toolbar.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this._grdLookupTableTypes = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this._adpLookupTableTypes = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
			this.bm = new DevExpress.XtraBars.BarManager();
			this._toolBar = new DevExpress.XtraBars.Bar();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._grdLookupTableTypes)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bm)).BeginInit();
			this.BeginInit();
			this.SuspendLayout();
			// 
			// view
			// 
			this.view.Adapters.Add(this._adpLookupTableTypes);
			this.view.ApplicationType = typeof(ixneVio.Data.Application);
			this.view.DataType = typeof(ixneVio.Data.Node);
			this.view.Description = "Node view";
			this.view.HostingControl = this;
			// 
			// _grdLookupTableTypes
			// 
			this._grdLookupTableTypes.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// 
			// 
			this._grdLookupTableTypes.EmbeddedNavigator.Name = "";
			this._grdLookupTableTypes.Location = new System.Drawing.Point(0, 24);
			this._grdLookupTableTypes.MainView = this.gridView1;
			this._grdLookupTableTypes.Name = "_grdLookupTableTypes";
			this._grdLookupTableTypes.Size = new System.Drawing.Size(364, 164);
			this._grdLookupTableTypes.TabIndex = 0;
			this._grdLookupTableTypes.Text = "LookupTableTypes";
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this._grdLookupTableTypes;
			this.gridView1.Name = "gridView1";
			// 
			// _adpLookupTableTypes
			// 
			this._adpLookupTableTypes.Component = this._grdLookupTableTypes;
			this._adpLookupTableTypes.Field = "LookupTableTypes";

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
			this.bm.MaxItemId = 5;
			// 
			// _toolBar
			// 
			this._toolBar.BarName = "Toolbar";
			this._toolBar.DockCol = 0;
			this._toolBar.DockRow = 0;
			this._toolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this._toolBar.Text = "Toolbar";
			// 
			// LookupTableTypeGridControl
			// 
			this.Controls.Add(this._grdLookupTableTypes);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "LookupTableTypeGridControl";
			((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._grdLookupTableTypes)).EndInit();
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
