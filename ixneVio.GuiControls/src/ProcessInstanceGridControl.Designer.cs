namespace ixneVio.GuiControls
{
    public class ProcessInstanceGridControl : ixneVio.GuiApi.ViewControl
    {
        #region private members : View Control
        private DevExpress.XtraGrid.GridControl _grdUser;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter gridControlAdapter1;
        #endregion

        #region private members : DesignTime support
        private System.ComponentModel.Container components = null;
        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance of a ProcessInstanceGridControl.
        /// </summary>
        public ProcessInstanceGridControl()
        {
            InitializeComponent();
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer : Windows.Forms.Control : Region

        /// <summary>
        /// Method required for Designer support, do not modify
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
            this.view.ApplicationType = typeof(ixneVio.Data.Application);
            this.view.DataType = typeof(ixneVio.Data.Node);
            this.view.Description = "Node view";
            // 
            // _grdUser
            // 
            this._grdUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this._grdUser.EmbeddedNavigator.Name = "";
            this._grdUser.Location = new System.Drawing.Point(0, 0);
            this._grdUser.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
            this._grdUser.LookAndFeel.UseDefaultLookAndFeel = false;
            this._grdUser.LookAndFeel.UseWindowsXPTheme = false;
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
            this.gridControlAdapter1.Component = this._grdUser;
            this.gridControlAdapter1.Field = "ProcessInstances";
            // 
            // ProcessInstanceGridControl
            // 
            this.Controls.Add(this._grdUser);
            this.Name = "ProcessInstanceGridControl";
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
