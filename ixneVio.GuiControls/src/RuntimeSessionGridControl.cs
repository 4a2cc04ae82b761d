/*
 * Shows the ActiveSessions field of an ixneVio.Data.Application instance in a grid that fills the
 * control. The grid is bound through one grid adapter registered with the inherited view, and
 * creating new items is switched off on both the view and that adapter.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Quavito.Eva.Gui;
using Quavito.Eva.Gui.XtraAdapters;
using ixneVio.Data;
using ixneVio.ClassLib;
using ixneVio.GuiApi;


namespace ixneVio.GuiControls
{
	public class RuntimeSessionGridControl : ixneVio.GuiApi.ViewControl
	{
		private DevExpress.XtraGrid.GridControl _grdUser;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		/// <summary>
		/// Connects _grdUser to the view's data instance, with Field naming the collection property
		/// the grid displays.
		/// </summary>
		private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter gridControlAdapter1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public RuntimeSessionGridControl()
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
			((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._grdUser)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// view
			// 
			this.view.Adapters.Add(this.gridControlAdapter1);
			this.view.AllowCreate = false;
			this.view.ApplicationType = typeof(ixneVio.Data.Application);
			this.view.DataType = typeof(ixneVio.Data.Application);
			this.view.Description = "Application view";
			// 
			// _grdUser
			// 
			this._grdUser.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// _grdUser.EmbeddedNavigator
			// 
			this._grdUser.EmbeddedNavigator.Name = "";
			this._grdUser.Location = new System.Drawing.Point(0, 0);
			this._grdUser.MainView = this.gridView1;
			this._grdUser.Name = "_grdUser";
			this._grdUser.Size = new System.Drawing.Size(560, 344);
			this._grdUser.TabIndex = 0;
			this._grdUser.Text = "gridControl1";
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this._grdUser;
			this.gridView1.Name = "gridView1";
			// 
			// gridControlAdapter1
			// 
			this.gridControlAdapter1.AllowCreate = false;
			this.gridControlAdapter1.Component = this._grdUser;
			this.gridControlAdapter1.Field = "ActiveSessions";
			// 
			// RuntimeSessionGridControl
			// 
			this.Controls.Add(this._grdUser);
			this.Name = "RuntimeSessionGridControl";
			this.Size = new System.Drawing.Size(560, 344);
			((System.ComponentModel.ISupportInitialize)(this._grdUser)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
