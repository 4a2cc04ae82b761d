/*
 * Shows a single grid that fills the control. Its view is typed for Node data but no adapters are
 * added to it, so nothing in this code binds a field to the grid.
 */
namespace ixneVio.GuiControls
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using ixneVio.Data;
	using ixneVio.ClassLib;
	using ixneVio.GuiApi;
	using Quavito.Eva.Gui;
	using ViewControl = ixneVio.GuiApi.ViewControl;
	using DevExpress.XtraGrid.Columns;
	using DevExpress.XtraVerticalGrid;


	/// <summary>
	/// Summary description for LookupTableValueProviderGridControl.
	/// </summary>
	public class LookupTableValueProviderGridControl : ViewControl {
		private DevExpress.XtraGrid.GridControl _grdValueProvider;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;

		private System.ComponentModel.Container components = null;

		public LookupTableValueProviderGridControl()	{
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
		/// AddReplace stores the ColumnFilterButtonActive style on the grid and overwrites any
		/// style already held under that name.
		/// </summary>
		private void InitializeComponent() {
			this._grdValueProvider = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._grdValueProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.BeginInit();
			this.SuspendLayout();
			// 
			// view
			// 
			this.view.ApplicationType = typeof(ixneVio.Data.Application);
			this.view.DataType = typeof(ixneVio.Data.Node);
			this.view.Description = "Node view";
			// 
			// _grdValueProvider
			// 
			this._grdValueProvider.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// 
			// 
			this._grdValueProvider.EmbeddedNavigator.Name = "";
			this._grdValueProvider.Location = new System.Drawing.Point(0, 0);
			this._grdValueProvider.MainView = this.gridView1;
			this._grdValueProvider.Name = "_grdValueProvider";
			this._grdValueProvider.Size = new System.Drawing.Size(364, 188);
			// 
			// _grdValueProvider.Styles
			// 
			this._grdValueProvider.Styles.AddReplace("ColumnFilterButtonActive", new DevExpress.Utils.ViewStyleEx("ColumnFilterButtonActive", "Grid", System.Drawing.SystemColors.Control, System.Drawing.Color.Blue, System.Drawing.SystemColors.ControlLightLight, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
			this._grdValueProvider.TabIndex = 0;
			this._grdValueProvider.Text = "gridControl1";
			// 
			// gridView1
			// 
			this.gridView1.Name = "gridView1";
			// 
			// LookupTableValueProviderGridControl
			// 
			this.Controls.Add(this._grdValueProvider);
			this.Name = "LookupTableValueProviderGridControl";
			((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._grdValueProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
