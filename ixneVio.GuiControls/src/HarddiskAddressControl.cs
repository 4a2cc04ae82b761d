/*
 * Edits a HarddiskAddress through two nested views. The inherited view binds the Directory field
 * to _teDirectory, and through a DetailAdapter binds its AddressBase field to a second View,
 * _vwBase. _vwBase in turn binds the Name field of that AddressBase to _teName. The Name box
 * therefore edits the nested object, not a field of the address itself. All four label and edit
 * controls sit directly on this control, with no group box.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Quavito.Eva.Gui;
using Quavito.Eva.Gui.XtraAdapters;

using ixneVio.Data;

namespace ixneVio.GuiControls
{
	/// <summary>
	/// Summary description for HarddiskAddressControl.
	/// </summary>
	public class HarddiskAddressControl : ixneVio.GuiApi.ViewControl
	{
        DevExpress.XtraEditors.TextEdit _teDirectory;
		private System.Windows.Forms.Label _lbDirectory;
        private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter _adpDirectory;
        DevExpress.XtraEditors.TextEdit _teName;
		private System.Windows.Forms.Label _lbName;
        /// <summary>
        /// Created with the components container, so the Dispose override releases it together with
        /// that container.
        /// </summary>
        private Quavito.Eva.Gui.View _vwBase;
        private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter _adpName;
        /// <summary>
        /// Uses _vwBase as its component, which makes the whole AddressBase view act as the editor
        /// for one field of the outer view.
        /// </summary>
        private Quavito.Eva.Gui.DetailAdapter _adpDetail;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;


		public HarddiskAddressControl() {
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
                if(components != null) {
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
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this._lbDirectory = new System.Windows.Forms.Label();
            this._teDirectory = new DevExpress.XtraEditors.TextEdit();
            this._adpDirectory = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
            this._teName = new DevExpress.XtraEditors.TextEdit();
            this._lbName = new System.Windows.Forms.Label();
            this._vwBase = new Quavito.Eva.Gui.View(this.components);
            this._adpName = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
            this._adpDetail = new Quavito.Eva.Gui.DetailAdapter();
            ((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._teDirectory.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._teName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._vwBase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // view
            // 
            this.view.Adapters.Add(this._adpDirectory);
            this.view.Adapters.Add(this._adpDetail);
            this.view.ApplicationType = typeof(ixneVio.Data.Application);
            this.view.DataType = typeof(ixneVio.Data.HarddiskAddress);
            this.view.Description = "HarddiskAddress view";
            // 
            // _lbDirectory
            // 
            this._lbDirectory.Location = new System.Drawing.Point(16, 48);
            this._lbDirectory.Name = "_lbDirectory";
            this._lbDirectory.Size = new System.Drawing.Size(56, 16);
            this._lbDirectory.TabIndex = 2;
            this._lbDirectory.Text = "Directory:";
            // 
            // _teDirectory
            // 
            this._teDirectory.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._teDirectory.EditValue = "_teDirectory";
            this._teDirectory.Location = new System.Drawing.Point(80, 48);
            this._teDirectory.Name = "_teDirectory";
            this._teDirectory.Size = new System.Drawing.Size(232, 19);
            this._teDirectory.TabIndex = 3;
            // 
            // _adpDirectory
            // 
            this._adpDirectory.Component = this._teDirectory;
            this._adpDirectory.Field = "Directory";
            this._adpDirectory.Label = this._lbDirectory;
            // 
            // _teName
            // 
            this._teName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._teName.EditValue = "textEdit1";
            this._teName.Location = new System.Drawing.Point(80, 16);
            this._teName.Name = "_teName";
            this._teName.Size = new System.Drawing.Size(232, 19);
            this._teName.TabIndex = 1;
            // 
            // _lbName
            // 
            this._lbName.Location = new System.Drawing.Point(16, 16);
            this._lbName.Name = "_lbName";
            this._lbName.Size = new System.Drawing.Size(56, 16);
            this._lbName.TabIndex = 0;
            this._lbName.Text = "Name:";
            // 
            // _vwBase
            // 
            this._vwBase.Adapters.Add(this._adpName);
            this._vwBase.ApplicationType = typeof(ixneVio.Data.Application);
            this._vwBase.DataType = typeof(ixneVio.Data.AddressBase);
            this._vwBase.Description = "AddressBase view";
            this._vwBase.HostingControl = this;
            // 
            // _adpName
            // 
            this._adpName.Component = this._teName;
            this._adpName.Field = "Name";
            this._adpName.Label = this._lbName;
            // 
            // _adpDetail
            // 
            this._adpDetail.Component = this._vwBase;
            this._adpDetail.Field = "AddressBase";
            // 
            // HarddiskAddressControl
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this._teName);
            this.Controls.Add(this._lbName);
            this.Controls.Add(this._teDirectory);
            this.Controls.Add(this._lbDirectory);
            this.Name = "HarddiskAddressControl";
            this.Size = new System.Drawing.Size(328, 128);
            ((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._teDirectory.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._teName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._vwBase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
