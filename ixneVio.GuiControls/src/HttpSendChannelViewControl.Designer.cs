using ixneVio.Data;
namespace ixneVio.GuiControls {
	partial class HttpSendChannelViewControl {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		/// <summary>
		/// Initializes the components.
		/// </summary>
		private void InitializeComponent()
		{
			this._teMimeType = new DevExpress.XtraEditors.TextEdit();
			this._lblMimeType = new System.Windows.Forms.Label();
			this._grpTLSOptions = new System.Windows.Forms.GroupBox();
			this._lblAuthDomain = new System.Windows.Forms.Label();
			this._teAuthDomain = new DevExpress.XtraEditors.TextEdit();
			this._lblAuthPass = new System.Windows.Forms.Label();
			this._teAuthPass = new DevExpress.XtraEditors.TextEdit();
			this._lblAuthUser = new System.Windows.Forms.Label();
			this._teAuthUser = new DevExpress.XtraEditors.TextEdit();
			this._chkAuthenticate = new DevExpress.XtraEditors.CheckEdit();
			this._lblHttpVersion = new System.Windows.Forms.Label();
			this._teHttpVersion = new DevExpress.XtraEditors.TextEdit();
			this.textEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this.textEditAdapter2 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this.checkEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter();
			this.textEditAdapter3 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this.textEditAdapter4 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this.textEditAdapter5 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this._lblBaseUri = new System.Windows.Forms.Label();
			this._teBaseURI = new DevExpress.XtraEditors.TextEdit();
			this.textEditAdapter6 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._teMimeType.Properties)).BeginInit();
			this._grpTLSOptions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._teAuthDomain.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._teAuthPass.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._teAuthUser.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._chkAuthenticate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._teHttpVersion.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._teBaseURI.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// view
			// 
			this.view.Adapters.Add(this.textEditAdapter1);
			this.view.Adapters.Add(this.textEditAdapter2);
			this.view.Adapters.Add(this.checkEditAdapter1);
			this.view.Adapters.Add(this.textEditAdapter3);
			this.view.Adapters.Add(this.textEditAdapter4);
			this.view.Adapters.Add(this.textEditAdapter5);
			this.view.Adapters.Add(this.textEditAdapter6);
			this.view.ApplicationType = typeof(ixneVio.Data.Application);
			this.view.DataType = typeof(ixneVio.Data.HttpSendChannel);
			this.view.Description = "HttpSendChannel view";
			// 
			// _teMimeType
			// 
			this._teMimeType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this._teMimeType.EditValue = "MimeType";
			this._teMimeType.Location = new System.Drawing.Point(160, 64);
			this._teMimeType.Name = "_teMimeType";
			this._teMimeType.Size = new System.Drawing.Size(328, 20);
			this._teMimeType.TabIndex = 0;
			// 
			// _lblMimeType
			// 
			this._lblMimeType.Location = new System.Drawing.Point(8, 64);
			this._lblMimeType.Name = "_lblMimeType";
			this._lblMimeType.TabIndex = 1;
			this._lblMimeType.Text = "_lblMimeType";
			// 
			// _grpTLSOptions
			// 
			this._grpTLSOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this._grpTLSOptions.Controls.Add(this._lblAuthDomain);
			this._grpTLSOptions.Controls.Add(this._teAuthDomain);
			this._grpTLSOptions.Controls.Add(this._lblAuthPass);
			this._grpTLSOptions.Controls.Add(this._teAuthPass);
			this._grpTLSOptions.Controls.Add(this._lblAuthUser);
			this._grpTLSOptions.Controls.Add(this._teAuthUser);
			this._grpTLSOptions.Location = new System.Drawing.Point(16, 168);
			this._grpTLSOptions.Name = "_grpTLSOptions";
			this._grpTLSOptions.Size = new System.Drawing.Size(480, 128);
			this._grpTLSOptions.TabIndex = 2;
			this._grpTLSOptions.TabStop = false;
			this._grpTLSOptions.Text = "AuthentificationOptions";
			// 
			// _lblAuthDomain
			// 
			this._lblAuthDomain.Location = new System.Drawing.Point(8, 89);
			this._lblAuthDomain.Name = "_lblAuthDomain";
			this._lblAuthDomain.Size = new System.Drawing.Size(200, 23);
			this._lblAuthDomain.TabIndex = 7;
			this._lblAuthDomain.Text = "_lblAuthDomain";
			// 
			// _teAuthDomain
			// 
			this._teAuthDomain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this._teAuthDomain.EditValue = "AuthenticateDomain";
			this._teAuthDomain.Location = new System.Drawing.Point(224, 88);
			this._teAuthDomain.Name = "_teAuthDomain";
			this._teAuthDomain.Size = new System.Drawing.Size(240, 20);
			this._teAuthDomain.TabIndex = 6;
			// 
			// _lblAuthPass
			// 
			this._lblAuthPass.Location = new System.Drawing.Point(8, 57);
			this._lblAuthPass.Name = "_lblAuthPass";
			this._lblAuthPass.Size = new System.Drawing.Size(200, 23);
			this._lblAuthPass.TabIndex = 5;
			this._lblAuthPass.Text = "_lblAuthPass";
			// 
			// _teAuthPass
			// 
			this._teAuthPass.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this._teAuthPass.EditValue = "AuthenticatePassword";
			this._teAuthPass.Location = new System.Drawing.Point(224, 56);
			this._teAuthPass.Name = "_teAuthPass";
			this._teAuthPass.Size = new System.Drawing.Size(240, 20);
			this._teAuthPass.TabIndex = 4;
			// 
			// _lblAuthUser
			// 
			this._lblAuthUser.Location = new System.Drawing.Point(8, 25);
			this._lblAuthUser.Name = "_lblAuthUser";
			this._lblAuthUser.Size = new System.Drawing.Size(200, 23);
			this._lblAuthUser.TabIndex = 3;
			this._lblAuthUser.Text = "_lblAuthUser";
			// 
			// _teAuthUser
			// 
			this._teAuthUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this._teAuthUser.EditValue = "AuthenticateUser";
			this._teAuthUser.Location = new System.Drawing.Point(224, 24);
			this._teAuthUser.Name = "_teAuthUser";
			this._teAuthUser.Size = new System.Drawing.Size(240, 20);
			this._teAuthUser.TabIndex = 2;
			// 
			// _chkAuthenticate
			// 
			this._chkAuthenticate.Location = new System.Drawing.Point(16, 136);
			this._chkAuthenticate.Name = "_chkAuthenticate";
			this._chkAuthenticate.Properties.Caption = "Authenticate";
			this._chkAuthenticate.Size = new System.Drawing.Size(280, 19);
			this._chkAuthenticate.TabIndex = 3;
			// 
			// _lblHttpVersion
			// 
			this._lblHttpVersion.Location = new System.Drawing.Point(8, 96);
			this._lblHttpVersion.Name = "_lblHttpVersion";
			this._lblHttpVersion.TabIndex = 5;
			this._lblHttpVersion.Text = "_lblHttpVersion";
			// 
			// _teHttpVersion
			// 
			this._teHttpVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this._teHttpVersion.EditValue = "HttpVersion";
			this._teHttpVersion.Location = new System.Drawing.Point(160, 96);
			this._teHttpVersion.Name = "_teHttpVersion";
			this._teHttpVersion.Size = new System.Drawing.Size(328, 20);
			this._teHttpVersion.TabIndex = 4;
			// 
			// textEditAdapter1
			// 
			this.textEditAdapter1.Component = this._teMimeType;
			this.textEditAdapter1.Field = "MimeType";
			this.textEditAdapter1.Label = this._lblMimeType;
			// 
			// textEditAdapter2
			// 
			this.textEditAdapter2.Component = this._teHttpVersion;
			this.textEditAdapter2.Field = "HttpVersion";
			this.textEditAdapter2.Label = this._lblHttpVersion;
      // 
			// checkEditAdapter1
			// 
			this.checkEditAdapter1.Component = this._chkAuthenticate;
			this.checkEditAdapter1.Field = "Authenticate";
			this.checkEditAdapter1.Label = this._chkAuthenticate;
			// 
			// textEditAdapter3
			// 
			this.textEditAdapter3.Component = this._teAuthUser;
			this.textEditAdapter3.Field = "AuthenticateUser";
			this.textEditAdapter3.Label = this._lblAuthUser;
			// 
			// textEditAdapter4
			// 
			this.textEditAdapter4.Component = this._teAuthPass;
			this.textEditAdapter4.Field = "AuthenticatePassword";
			this.textEditAdapter4.Label = this._lblAuthPass;
			// 
			// textEditAdapter5
			// 
			this.textEditAdapter5.Component = this._teAuthDomain;
			this.textEditAdapter5.Field = "AuthenticateDomain";
			this.textEditAdapter5.Label = this._lblAuthDomain;
      //
			// _lblBaseUri
      //
			this._lblBaseUri.Location = new System.Drawing.Point(8, 24);
			this._lblBaseUri.Name = "_lblBaseUri";
			this._lblBaseUri.TabIndex = 7;
			this._lblBaseUri.Text = "label1";
			// 
			// _teBaseURI
			// 
			this._teBaseURI.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this._teBaseURI.EditValue = "MimeType";
			this._teBaseURI.Location = new System.Drawing.Point(160, 24);
			this._teBaseURI.Name = "_teBaseURI";
			this._teBaseURI.Size = new System.Drawing.Size(328, 20);
			this._teBaseURI.TabIndex = 6;
			// 
			// textEditAdapter6
			// 
			this.textEditAdapter6.Component = this._teBaseURI;
			this.textEditAdapter6.Field = "BaseURI";
			this.textEditAdapter6.Label = this._lblBaseUri;
			// 
			// HttpSendChannelViewControl
			// 
			this.Controls.Add(this._lblBaseUri);
			this.Controls.Add(this._teBaseURI);
			this.Controls.Add(this._lblHttpVersion);
			this.Controls.Add(this._teHttpVersion);
			this.Controls.Add(this._chkAuthenticate);
			this.Controls.Add(this._grpTLSOptions);
			this.Controls.Add(this._lblMimeType);
			this.Controls.Add(this._teMimeType);
			this.Name = "HttpSendChannelViewControl";
			this.Size = new System.Drawing.Size(512, 312);
			((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._teMimeType.Properties)).EndInit();
			this._grpTLSOptions.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._teAuthDomain.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._teAuthPass.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._teAuthUser.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._chkAuthenticate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._teHttpVersion.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._teBaseURI.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

    private System.Windows.Forms.GroupBox _grpTLSOptions;
    private DevExpress.XtraEditors.CheckEdit _chkAuthenticate;
    private System.Windows.Forms.Label _lblAuthPass;
    private System.Windows.Forms.Label _lblAuthDomain;
    private System.Windows.Forms.Label _lblAuthUser;
    private DevExpress.XtraEditors.TextEdit _teAuthPass;
    private DevExpress.XtraEditors.TextEdit _teAuthDomain;
    private DevExpress.XtraEditors.TextEdit _teAuthUser;
    private DevExpress.XtraEditors.TextEdit _teMimeType;
    private System.Windows.Forms.Label _lblMimeType;
    private System.Windows.Forms.Label _lblHttpVersion;
    private DevExpress.XtraEditors.TextEdit _teHttpVersion;
    private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter1;
    private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter2;
    private Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter checkEditAdapter1;
    private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter3;
    private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter4;
    private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter5;
    private System.Windows.Forms.Label _lblBaseUri;
    private DevExpress.XtraEditors.TextEdit _teBaseURI;
    private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter6;
  }
}
