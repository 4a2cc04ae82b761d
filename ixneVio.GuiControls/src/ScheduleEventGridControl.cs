/*
 * Lists the ScheduleEvents field of an ixneVio.Data.Node instance in a grid that fills the
 * control, bound through one grid adapter on the inherited view. The grid uses the Office2003
 * style instead of the default look and feel.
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
	public class ScheduleEventGridControl : ixneVio.GuiApi.ViewControl
	{
		private DevExpress.XtraGrid.GridControl _grdScheduleEvents;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		/// <summary>
		/// Its Label is the grid itself, since this control has no separate caption control.
		/// </summary>
		private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter gridControlAdapter1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ScheduleEventGridControl()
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
			this._grdScheduleEvents = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridControlAdapter1 = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
			((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._grdScheduleEvents)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// view
			// 
			this.view.Adapters.Add(this.gridControlAdapter1);
			this.view.ApplicationType = typeof(ixneVio.Data.Application);
			this.view.DataType = typeof(ixneVio.Data.Node);
			this.view.Description = "Node view";
			// 
			// _grdScheduleEvents
			// 
			this._grdScheduleEvents.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// _grdScheduleEvents.EmbeddedNavigator
			// 
			this._grdScheduleEvents.EmbeddedNavigator.Name = "";
			this._grdScheduleEvents.Location = new System.Drawing.Point(0, 0);
			this._grdScheduleEvents.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
			this._grdScheduleEvents.LookAndFeel.UseDefaultLookAndFeel = false;
			this._grdScheduleEvents.LookAndFeel.UseWindowsXPTheme = false;
			this._grdScheduleEvents.MainView = this.gridView1;
			this._grdScheduleEvents.Name = "_grdScheduleEvents";
			this._grdScheduleEvents.Size = new System.Drawing.Size(560, 344);
			this._grdScheduleEvents.TabIndex = 0;
			this._grdScheduleEvents.Text = "gridControl1";
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this._grdScheduleEvents;
			this.gridView1.Name = "gridView1";
			// 
			// gridControlAdapter1
			// 
			this.gridControlAdapter1.Component = this._grdScheduleEvents;
			this.gridControlAdapter1.Field = "ScheduleEvents";
			this.gridControlAdapter1.Label = this._grdScheduleEvents;
			// 
			// ScheduleEventGridControl
			// 
			this.Controls.Add(this._grdScheduleEvents);
			this.Name = "ScheduleEventGridControl";
			this.Size = new System.Drawing.Size(560, 344);
			((System.ComponentModel.ISupportInitialize)(this._grdScheduleEvents)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
