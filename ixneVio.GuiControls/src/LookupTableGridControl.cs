/*
 * Hosts a grid that fills the control and is bound, through a grid adapter on the base view, to
 * the LookupTables field of LookupTableType data. The constructor builds everything in
 * InitializeComponent, and Dispose releases the container that owns the image list.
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
	/// Summary description for LookupTableGridControl.
	/// </summary>
	public class LookupTableGridControl : ViewControl
	{
		private DevExpress.XtraGrid.GridControl _grdTables;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter gridControlAdapter1;
		private System.Windows.Forms.ImageList imageList1;

		private System.ComponentModel.IContainer components;

		public LookupTableGridControl()	{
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
		/// The view, the grid, its main view and the control itself sit between BeginInit and
		/// EndInit, so each one applies the settings made here together at the matching EndInit.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this._grdTables = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridControlAdapter1 = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();

			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._grdTables)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.BeginInit();
			this.SuspendLayout();
			// 
			// view
			// 
			this.view.Adapters.Add(this.gridControlAdapter1);
			this.view.ApplicationType = typeof(ixneVio.Data.Application);
			this.view.DataType = typeof(ixneVio.Data.LookupTableType);
			this.view.Description = "LookupTableType view";
			// 
			// _grdTables
			// 
			this._grdTables.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// 
			// 
			this._grdTables.EmbeddedNavigator.Name = "";
			this._grdTables.Location = new System.Drawing.Point(0, 0);
			this._grdTables.MainView = this.gridView1;
			this._grdTables.Name = "_grdTables";
			this._grdTables.Size = new System.Drawing.Size(364, 188);
			this._grdTables.TabIndex = 0;
			this._grdTables.Text = "LookupTables";
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this._grdTables;
			this.gridView1.Name = "gridView1";
			// 
			// gridControlAdapter1
			// 
			this.gridControlAdapter1.Component = this._grdTables;
			this.gridControlAdapter1.Field = "LookupTables";
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// LookupTableGridControl
			// 
			this.Controls.Add(this._grdTables);
			this.Name = "LookupTableGridControl";
			((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._grdTables)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.EndInit();
			this.ResumeLayout(false);
		}
		#endregion

	}
}
