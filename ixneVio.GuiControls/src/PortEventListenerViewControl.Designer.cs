namespace ixneVio.GuiControls
{
    public class PortEventListenerViewControl: ixneVio.GuiApi.ViewControl
    {
        private System.Windows.Forms.Label _lblPort;
        private DevExpress.XtraEditors.TextEdit _tePort;
        private DevExpress.XtraGrid.GridControl _gcPortAccessList;
        private DevExpress.XtraGrid.Views.Grid.GridView _gvPortAccessList;
        private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter1;
        private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter gridControlAdapter1;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.TextEdit textEdit1;
        private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter2;

        private System.ComponentModel.IContainer components = null;

        public PortEventListenerViewControl()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._lblPort = new System.Windows.Forms.Label();
            this._tePort = new DevExpress.XtraEditors.TextEdit();
            this._gcPortAccessList = new DevExpress.XtraGrid.GridControl();
            this._gvPortAccessList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.textEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
            this.gridControlAdapter1 = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
            this.label1 = new System.Windows.Forms.Label();
            this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
            this.textEditAdapter2 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
            ((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._tePort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._gcPortAccessList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._gvPortAccessList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // view
            // 
            this.view.Adapters.Add(this.textEditAdapter1);
            this.view.Adapters.Add(this.gridControlAdapter1);
            this.view.Adapters.Add(this.textEditAdapter2);
            this.view.ApplicationType = typeof(ixneVio.Data.Application);
            this.view.DataType = typeof(ixneVio.Data.PortEventListener);
            this.view.Description = "PortEventListener view";
            // 
            // _lblPort
            // 
            this._lblPort.Location = new System.Drawing.Point(16, 16);
            this._lblPort.Name = "_lblPort";
            this._lblPort.TabIndex = 0;
            this._lblPort.Text = "_lblPort";
            // 
            // _tePort
            // 
            this._tePort.EditValue = "Port";
            this._tePort.Location = new System.Drawing.Point(144, 16);
            this._tePort.Name = "_tePort";
            this._tePort.Size = new System.Drawing.Size(75, 20);
            this._tePort.TabIndex = 1;
            // 
            // _gcPortAccessList
            // 
            this._gcPortAccessList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._gcPortAccessList.EmbeddedNavigator.Name = "";
            this._gcPortAccessList.Location = new System.Drawing.Point(16, 56);
            this._gcPortAccessList.MainView = this._gvPortAccessList;
            this._gcPortAccessList.Name = "_gcPortAccessList";
            this._gcPortAccessList.Size = new System.Drawing.Size(480, 232);
            this._gcPortAccessList.TabIndex = 2;
            this._gcPortAccessList.Text = "PortAccessRules";
            // 
            // _gvPortAccessList
            // 
            this._gvPortAccessList.GridControl = this._gcPortAccessList;
            this._gvPortAccessList.Name = "_gvPortAccessList";
            this._gvPortAccessList.OptionsView.ShowGroupPanel = false;
            this._gvPortAccessList.PaintStyleName = "Office2003";
            // 
            // textEditAdapter1
            // 
            this.textEditAdapter1.Component = this._tePort;
            this.textEditAdapter1.Field = "Port";
            this.textEditAdapter1.Label = this._lblPort;
            // 
            // gridControlAdapter1
            // 
            this.gridControlAdapter1.Component = this._gcPortAccessList;
            this.gridControlAdapter1.Field = "PortAccessRules";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(256, 16);
            this.label1.Name = "label1";
            this.label1.TabIndex = 3;
            this.label1.Text = "label1";
            // 
            // textEdit1
            // 
            this.textEdit1.EditValue = "BindInterfaceIP";
            this.textEdit1.Location = new System.Drawing.Point(368, 16);
            this.textEdit1.Name = "textEdit1";
            this.textEdit1.Size = new System.Drawing.Size(120, 20);
            this.textEdit1.TabIndex = 4;
            this.textEdit1.EditValueChanged += new System.EventHandler(this.textEdit1_EditValueChanged);
            // 
            // textEditAdapter2
            // 
            this.textEditAdapter2.Component = this.textEdit1;
            this.textEditAdapter2.Field = "BindInterfaceIP";
            this.textEditAdapter2.Label = this.label1;
            // 
            // PortEventListenerViewControl
            // 
            this.Controls.Add(this.textEdit1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._gcPortAccessList);
            this.Controls.Add(this._tePort);
            this.Controls.Add(this._lblPort);
            this.Name = "PortEventListenerViewControl";
            this.Size = new System.Drawing.Size(512, 312);
            ((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._tePort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._gcPortAccessList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._gvPortAccessList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        private void textEdit1_EditValueChanged(object sender, System.EventArgs e)
        {
        
        }
    }
}
