/*
 * Shows data in a grid that fills the control, bound through a single grid adapter registered on
 * the inherited view.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quavito.Eva;
using Quavito.Eva.Gui;
using Quavito.Eva.Gui.XtraAdapters;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

using ixneVio.Data;
using ixneVio.GuiApi;


namespace ixneVio.GuiControls
{
	public class DefaultGridControl : ixneVio.GuiApi.DynamicViewControl
	{
        private DevExpress.XtraGrid.GridControl _grid;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter gridControlAdapter1;

        public DefaultGridControl()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            this._grid = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridControlAdapter1 = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
            ((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // view
            // 
            this.view.Adapters.Add(this.gridControlAdapter1);
            // 
            // _grid
            // 
            this._grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._grid.EmbeddedNavigator.Name = "";
            this._grid.Location = new System.Drawing.Point(0, 0);
            this._grid.MainView = this.gridView1;
            this._grid.Name = "_grid";
            this._grid.Size = new System.Drawing.Size(472, 272);
            this._grid.TabIndex = 0;
            this._grid.Text = "gridControl1";
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this._grid;
            this.gridView1.Name = "gridView1";
            // 
            // gridControlAdapter1
            // 
            this.gridControlAdapter1.Component = this._grid;
            this.gridControlAdapter1.EnableDynamicStyles = false;
            this.gridControlAdapter1.Label = this._grid;
            // 
            // DefaultGridControl
            // 
            this.Controls.Add(this._grid);
            this.Name = "DefaultGridControl";
            this.Size = new System.Drawing.Size(472, 272);
            ((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

		}

        /// <summary>
        /// The adapter gets no field at design time and takes it only from this setter, which
        /// stores the value in the base first and then copies it to the adapter.
        /// </summary>
        public override string SelectedField
        {
            get
            {
                return base.SelectedField;
            }
            set
            {
                base.SelectedField = value;
                this.gridControlAdapter1.Field = value;
            }
        }
    }
}
