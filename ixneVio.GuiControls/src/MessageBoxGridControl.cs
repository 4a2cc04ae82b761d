/*
 * Shows the MessageBoxes member of a bound Node in a grid that fills the control, bound through a
 * grid adapter added to the inherited view. When the adapter gathers commands, the handler
 * replaces them with dump and load commands, both built from the MessageBox metaclass.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using ixneVio.GuiApi;
using ixneVio.Data;
using ixneVio.ClassLib;
using Quavito.Eva.Gui;
using Quavito.Eva.Gui.XtraAdapters ;
using Quavito.Eva.Core;
using ixneVio.GuiControls.Commands;
using Quavito.Services.Commands;



namespace ixneVio.GuiControls
{
	/// <summary>
	/// Summary description for MessageBoxGridControl.
	/// </summary>
	public class MessageBoxGridControl : ixneVio.GuiApi.ViewControl
	{
		private DevExpress.XtraGrid.GridControl _grdMessageBoxes;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter gridControlAdapter1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The designer setup wires the adapter's command event, so it must run before any commands
		/// are gathered.
		/// </summary>
		public MessageBoxGridControl()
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
				if(components != null)
					components.Dispose();
			}
			// Base disposal runs whether or not disposing is true.
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
            this._grdMessageBoxes = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridControlAdapter1 = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
            ((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._grdMessageBoxes)).BeginInit();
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
            // _grdMessageBoxes
            // 
            this._grdMessageBoxes.Dock = System.Windows.Forms.DockStyle.Fill;
            this._grdMessageBoxes.EmbeddedNavigator.Name = "";
            this._grdMessageBoxes.Location = new System.Drawing.Point(0, 0);
            this._grdMessageBoxes.MainView = this.gridView1;
            this._grdMessageBoxes.Name = "_grdMessageBoxes";
            this._grdMessageBoxes.Size = new System.Drawing.Size(364, 188);
            this._grdMessageBoxes.Styles.AddReplace("MsgWarning", new DevExpress.Utils.ViewStyleEx("MsgWarning", "", System.Drawing.Color.MistyRose, System.Drawing.SystemColors.WindowText, System.Drawing.Color.Tomato, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
            this._grdMessageBoxes.Styles.AddReplace("MsgError", new DevExpress.Utils.ViewStyleEx("MsgError", "", System.Drawing.Color.IndianRed, System.Drawing.SystemColors.WindowText, System.Drawing.Color.Firebrick, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
            this._grdMessageBoxes.TabIndex = 0;
            this._grdMessageBoxes.Text = "MessageBoxes";
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this._grdMessageBoxes;
            this.gridView1.Name = "gridView1";
            this.gridView1.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gridView1_RowCellStyle);
            // 
            // gridControlAdapter1
            // 
            this.gridControlAdapter1.Component = this._grdMessageBoxes;
            this.gridControlAdapter1.EnableDynamicStyles = false;
            this.gridControlAdapter1.Field = "MessageBoxes";
            this.gridControlAdapter1.CommandCollection += new Quavito.Eva.Gui.CommandCollectionEventHandler(this.gridControlAdapter1_CommandCollection);
            // 
            // MessageBoxGridControl
            // 
            this.Controls.Add(this._grdMessageBoxes);
            this.Name = "MessageBoxGridControl";
            ((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._grdMessageBoxes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        private void gridControlAdapter1_CommandCollection(object sender, Quavito.Eva.Gui.CommandCollectionEventArgs e)
		{
            // Clearing first discards any commands already in the list, so the two below are the
            // only ones left.
            e.Commands.Clear();

            // The metaclass is looked up by type in the adapter's application.
            IMetaClass metaClass = e.Adapter.Application[typeof(ixneVio.Data.MessageBox)];

            e.Commands.Add(new DumpMessageBoxCommand(metaClass));
            e.Commands.Add(new LoadMessageBoxCommand(metaClass));
		}

        private void gridView1_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
		{
		}

	}
}
