/*
 * Edits an EMailAddress: the view binds User and Domain to text boxes, and a DetailAdapter ties
 * the AddressBase field to a second view, _vwBase, whose adapter binds Name. All three editors and
 * their labels sit on this one control.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace ixneVio.GuiControls
{
	/// <summary>
	/// Editor of an e-mail address: user and domain of the EMailAddress, and the Name of its
	/// AddressBase through a nested view, as in HarddiskAddressControl.
	/// </summary>
	public class EMailAddressControl : ixneVio.GuiApi.ViewControl
	{
		private DevExpress.XtraEditors.TextEdit _teName;
		private System.Windows.Forms.Label _lbName;
		private DevExpress.XtraEditors.TextEdit _teUser;
		private System.Windows.Forms.Label _lbUser;
		private DevExpress.XtraEditors.TextEdit _teDomain;
		private System.Windows.Forms.Label _lbDomain;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter _adpName;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter _adpUser;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter _adpDomain;
		private Quavito.Eva.Gui.View _vwBase;
		private Quavito.Eva.Gui.DetailAdapter _adpDetail;
		private System.ComponentModel.IContainer components = null;

		public EMailAddressControl()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			// components holds _vwBase, which was created with it, so that view is disposed along
			// with this control.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._teName = new DevExpress.XtraEditors.TextEdit();
			this._lbName = new System.Windows.Forms.Label();
			this._teUser = new DevExpress.XtraEditors.TextEdit();
			this._lbUser = new System.Windows.Forms.Label();
			this._teDomain = new DevExpress.XtraEditors.TextEdit();
			this._lbDomain = new System.Windows.Forms.Label();
			this._adpName = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this._adpUser = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this._adpDomain = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this._vwBase = new Quavito.Eva.Gui.View(this.components);
			this._adpDetail = new Quavito.Eva.Gui.DetailAdapter();
			((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._vwBase)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			this.view.Adapters.Add(this._adpUser);
			this.view.Adapters.Add(this._adpDomain);
			this.view.Adapters.Add(this._adpDetail);
			this.view.ApplicationType = typeof(ixneVio.Data.Application);
			this.view.DataType = typeof(ixneVio.Data.EMailAddress);
			this.view.Description = "EMailAddress view";
			this._lbName.Location = new System.Drawing.Point(16, 16);
			this._lbName.Size = new System.Drawing.Size(56, 16);
			this._lbName.Text = "Name:";
			this._teName.Location = new System.Drawing.Point(80, 16);
			this._teName.Size = new System.Drawing.Size(232, 19);
			this._teName.TabIndex = 1;
			this._lbUser.Location = new System.Drawing.Point(16, 48);
			this._lbUser.Size = new System.Drawing.Size(56, 16);
			this._lbUser.Text = "User:";
			this._teUser.Location = new System.Drawing.Point(80, 48);
			this._teUser.Size = new System.Drawing.Size(232, 19);
			this._teUser.TabIndex = 2;
			this._lbDomain.Location = new System.Drawing.Point(16, 80);
			this._lbDomain.Size = new System.Drawing.Size(56, 16);
			this._lbDomain.Text = "Domain:";
			this._teDomain.Location = new System.Drawing.Point(80, 80);
			this._teDomain.Size = new System.Drawing.Size(232, 19);
			this._teDomain.TabIndex = 3;
			this._adpUser.Component = this._teUser;
			this._adpUser.Field = "User";
			this._adpUser.Label = this._lbUser;
			this._adpDomain.Component = this._teDomain;
			this._adpDomain.Field = "Domain";
			this._adpDomain.Label = this._lbDomain;
			this._vwBase.Adapters.Add(this._adpName);
			this._vwBase.ApplicationType = typeof(ixneVio.Data.Application);
			this._vwBase.DataType = typeof(ixneVio.Data.AddressBase);
			this._vwBase.Description = "AddressBase view";
			this._vwBase.HostingControl = this;
			this._adpName.Component = this._teName;
			this._adpName.Field = "Name";
			this._adpName.Label = this._lbName;
			this._adpDetail.Component = this._vwBase;
			this._adpDetail.Field = "AddressBase";
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.AddRange(new Control[] { this._teName, this._lbName, this._teUser, this._lbUser, this._teDomain, this._lbDomain });
			this.Name = "EMailAddressControl";
			this.Size = new System.Drawing.Size(328, 128);
			((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._vwBase)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
