/*
 * Lays out an editor for an ixneVio.Data.HttpReceiveChannel: URI at top, then tabs for TLS,
 * response documents and proxy settings. Each adapter binds one editor and its label to a named
 * data field and is registered with the inherited view. Resize and tab-click handlers keep the two
 * answer memos split side by side.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Quavito.Eva.Gui;
using Quavito.Eva.Gui.XtraAdapters;

namespace ixneVio.GuiControls {
	public class HttpReceiveChannelViewControl : ixneVio.GuiApi.ViewControl {
		private TextEdit _teURI;
		private Label _lblURI;
		private TextEditAdapter textEditAdapter1;
		private TabControl _tc;
		private TabPage _tpTls;
		private TabPage _tpResponseDocuments;
		private Label _lblCertificate;
		private ButtonEdit _beCertificate;
		private CheckEdit _chkUseTLS;
		private CheckEdit _ceSendAnswer;
		private CheckEditAdapter checkEditAdapter1;
		private MemoEdit _mmoPositiveAnswer;
		private MemoEdit _mmkNegativeAnswer;
		private Label _lblPositiveAnswer;
		private Label _lblNegativeAnswer;

		private TextEditAdapter textEditAdapter2;
		private TextEditAdapter textEditAdapter3;
		private Panel _panel1;
		private TabPage _tpProxyHandling;
		private ComboBoxEdit _cbxProxyHandling;
		private Label _lblProxyHandling;
		private ComboBoxEditAdapter comboBoxEditAdapter1;
		private CheckEditAdapter checkEditAdapter2;
		private TextEditAdapter textEditAdapter4;
		private System.ComponentModel.IContainer components = null;

		public HttpReceiveChannelViewControl() {
			InitializeComponent();
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent() {
			this._teURI = new DevExpress.XtraEditors.TextEdit();
			this._lblURI = new System.Windows.Forms.Label();
			this.textEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this._tc = new System.Windows.Forms.TabControl();
			this._tpTls = new System.Windows.Forms.TabPage();
			this._lblCertificate = new System.Windows.Forms.Label();
			this._beCertificate = new DevExpress.XtraEditors.ButtonEdit();
			this._chkUseTLS = new DevExpress.XtraEditors.CheckEdit();
			this._tpResponseDocuments = new System.Windows.Forms.TabPage();
			this._panel1 = new System.Windows.Forms.Panel();
			this._mmoPositiveAnswer = new DevExpress.XtraEditors.MemoEdit();
			this._mmkNegativeAnswer = new DevExpress.XtraEditors.MemoEdit();
			this._lblNegativeAnswer = new System.Windows.Forms.Label();
			this._lblPositiveAnswer = new System.Windows.Forms.Label();
			this._ceSendAnswer = new DevExpress.XtraEditors.CheckEdit();
			this.checkEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter();
			this.textEditAdapter2 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this.textEditAdapter3 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this._tpProxyHandling = new System.Windows.Forms.TabPage();
			this._cbxProxyHandling = new DevExpress.XtraEditors.ComboBoxEdit();
			this._lblProxyHandling = new System.Windows.Forms.Label();
			this.comboBoxEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter();
			this.checkEditAdapter2 = new Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter();
			this.textEditAdapter4 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._teURI.Properties)).BeginInit();
			this._tc.SuspendLayout();
			this._tpTls.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._beCertificate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._chkUseTLS.Properties)).BeginInit();
			this._tpResponseDocuments.SuspendLayout();
			this._panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._mmoPositiveAnswer.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._mmkNegativeAnswer.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._ceSendAnswer.Properties)).BeginInit();
			this._tpProxyHandling.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._cbxProxyHandling.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// view
			// 
			this.view.Adapters.Add(this.textEditAdapter1);
			this.view.Adapters.Add(this.checkEditAdapter1);
			this.view.Adapters.Add(this.textEditAdapter2);
			this.view.Adapters.Add(this.textEditAdapter3);
			this.view.Adapters.Add(this.comboBoxEditAdapter1);
			this.view.Adapters.Add(this.checkEditAdapter2);
			this.view.Adapters.Add(this.textEditAdapter4);
			this.view.ApplicationType = typeof(ixneVio.Data.Application);
			this.view.DataType = typeof(ixneVio.Data.HttpReceiveChannel);
			this.view.Description = "HttpReceiveChannel view";
			// 
			// _teURI
			// 
			this._teURI.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
			this._teURI.EditValue = "URI";
			this._teURI.Location = new System.Drawing.Point(168, 24);
			this._teURI.Name = "_teURI";
			this._teURI.Size = new System.Drawing.Size(328, 20);
			this._teURI.TabIndex = 0;
			// 
			// _lblURI
			// 
			this._lblURI.Location = new System.Drawing.Point(16, 24);
			this._lblURI.Name = "_lblURI";
			this._lblURI.TabIndex = 1;
			this._lblURI.Text = "_lblURI";
			// 
			// textEditAdapter1
			// 
			this.textEditAdapter1.Component = this._teURI;
			this.textEditAdapter1.Field = "URI";
			this.textEditAdapter1.Label = this._lblURI;
			// 
			// _tc
			// 
			this._tc.Anchor = ((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
			this._tc.Controls.Add(this._tpTls);
			this._tc.Controls.Add(this._tpResponseDocuments);
			this._tc.Controls.Add(this._tpProxyHandling);
			this._tc.Location = new System.Drawing.Point(8, 56);
			this._tc.Name = "_tc";
			this._tc.SelectedIndex = 0;
			this._tc.Size = new System.Drawing.Size(488, 248);
			this._tc.TabIndex = 4;
			this._tc.Click += new System.EventHandler(this._tc_Click);
			// 
			// _tpTls
			// 
			this._tpTls.Controls.Add(this._lblCertificate);
			this._tpTls.Controls.Add(this._beCertificate);
			this._tpTls.Controls.Add(this._chkUseTLS);
			this._tpTls.Location = new System.Drawing.Point(4, 22);
			this._tpTls.Name = "_tpTls";
			this._tpTls.Size = new System.Drawing.Size(480, 222);
			this._tpTls.TabIndex = 0;
			this._tpTls.Text = "Transport Layer Security";
			// 
			// _lblCertificate
			// 
			this._lblCertificate.Location = new System.Drawing.Point(8, 48);
			this._lblCertificate.Name = "_lblCertificate";
			this._lblCertificate.Size = new System.Drawing.Size(168, 24);
			this._lblCertificate.TabIndex = 5;
			this._lblCertificate.Text = "Certificate";
			// 
			// _beCertificate
			// 
			this._beCertificate.EditValue = "CertificateFile";
			this._beCertificate.Location = new System.Drawing.Point(200, 48);
			this._beCertificate.Name = "_beCertificate";
			this._beCertificate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this._beCertificate.Size = new System.Drawing.Size(256, 20);
			this._beCertificate.TabIndex = 4;
			// 
			// _chkUseTLS
			// 
			this._chkUseTLS.Location = new System.Drawing.Point(16, 16);
			this._chkUseTLS.Name = "_chkUseTLS";
			this._chkUseTLS.Properties.Caption = "UseTLS";
			this._chkUseTLS.Size = new System.Drawing.Size(280, 19);
			this._chkUseTLS.TabIndex = 6;
			// 
			// _tpResponseDocuments
			// 
			this._tpResponseDocuments.Controls.Add(this._panel1);
			this._tpResponseDocuments.Controls.Add(this._lblNegativeAnswer);
			this._tpResponseDocuments.Controls.Add(this._lblPositiveAnswer);
			this._tpResponseDocuments.Controls.Add(this._ceSendAnswer);
			this._tpResponseDocuments.Location = new System.Drawing.Point(4, 22);
			this._tpResponseDocuments.Name = "_tpResponseDocuments";
			this._tpResponseDocuments.Size = new System.Drawing.Size(480, 222);
			this._tpResponseDocuments.TabIndex = 1;
			this._tpResponseDocuments.Text = "Reponse Documents";
			// 
			// _panel1
			// 
			this._panel1.Anchor = ((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
			this._panel1.Controls.Add(this._mmoPositiveAnswer);
			this._panel1.Controls.Add(this._mmkNegativeAnswer);
			this._panel1.Location = new System.Drawing.Point(8, 72);
			this._panel1.Name = "_panel1";
			this._panel1.Size = new System.Drawing.Size(464, 144);
			this._panel1.TabIndex = 12;
			// 
			// _mmoPositiveAnswer
			// 
			this._mmoPositiveAnswer.Dock = DockStyle.Left;
			this._mmoPositiveAnswer.EditValue = "PositiveAnswerDocument";
			this._mmoPositiveAnswer.Location = new System.Drawing.Point(0, 0);
			this._mmoPositiveAnswer.Name = "_mmoPositiveAnswer";
			this._mmoPositiveAnswer.Size = new System.Drawing.Size(224, 144);
			this._mmoPositiveAnswer.TabIndex = 8;
			// 
			// _mmkNegativeAnswer
			// 
			this._mmkNegativeAnswer.Dock = DockStyle.Fill;
			this._mmkNegativeAnswer.EditValue = "NegativeAnswerDocument";
			this._mmkNegativeAnswer.Location = new System.Drawing.Point(0, 0);
			this._mmkNegativeAnswer.Name = "_mmkNegativeAnswer";
			this._mmkNegativeAnswer.Size = new System.Drawing.Size(464, 144);
			this._mmkNegativeAnswer.TabIndex = 9;
			// 
			// _lblNegativeAnswer
			// 
			this._lblNegativeAnswer.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this._lblNegativeAnswer.Location = new System.Drawing.Point(320, 48);
			this._lblNegativeAnswer.Name = "_lblNegativeAnswer";
			this._lblNegativeAnswer.Size = new System.Drawing.Size(150, 23);
			this._lblNegativeAnswer.TabIndex = 11;
			this._lblNegativeAnswer.Text = "label1";
			this._lblNegativeAnswer.TextAlign = ContentAlignment.TopRight;
			// 
			// _lblPositiveAnswer
			// 
			this._lblPositiveAnswer.Location = new System.Drawing.Point(8, 48);
			this._lblPositiveAnswer.Name = "_lblPositiveAnswer";
			this._lblPositiveAnswer.Size = new System.Drawing.Size(150, 23);
			this._lblPositiveAnswer.TabIndex = 10;
			this._lblPositiveAnswer.Text = "label1";
			// 
			// _ceSendAnswer
			// 
			this._ceSendAnswer.Location = new System.Drawing.Point(16, 16);
			this._ceSendAnswer.Name = "_ceSendAnswer";
			this._ceSendAnswer.Properties.Caption = "SendAnswerDocuments";
			this._ceSendAnswer.Size = new System.Drawing.Size(280, 19);
			this._ceSendAnswer.TabIndex = 7;
			// 
			// checkEditAdapter1
			// 
			this.checkEditAdapter1.Component = this._ceSendAnswer;
			this.checkEditAdapter1.Field = "SendAnswerDocuments";
			this.checkEditAdapter1.Label = this._ceSendAnswer;
			// 
			// textEditAdapter2
			// 
			this.textEditAdapter2.Component = this._mmoPositiveAnswer;
			this.textEditAdapter2.Field = "PositiveAnswerDocument";
			this.textEditAdapter2.Label = this._lblPositiveAnswer;
			// 
			// textEditAdapter3
			// 
			this.textEditAdapter3.Component = this._mmkNegativeAnswer;
			this.textEditAdapter3.Field = "NegativeAnswerDocument";
			this.textEditAdapter3.Label = this._lblNegativeAnswer;
			// 
			// _tpProxyHandling
			// 
			this._tpProxyHandling.Controls.Add(this._lblProxyHandling);
			this._tpProxyHandling.Controls.Add(this._cbxProxyHandling);
			this._tpProxyHandling.Location = new System.Drawing.Point(4, 22);
			this._tpProxyHandling.Name = "_tpProxyHandling";
			this._tpProxyHandling.Size = new System.Drawing.Size(480, 222);
			this._tpProxyHandling.TabIndex = 2;
			this._tpProxyHandling.Text = "Proxy Settings";
			// 
			// _cbxProxyHandling
			// 
			this._cbxProxyHandling.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
			this._cbxProxyHandling.EditValue = "comboBoxEdit1";
			this._cbxProxyHandling.Location = new System.Drawing.Point(144, 24);
			this._cbxProxyHandling.Name = "_cbxProxyHandling";
			this._cbxProxyHandling.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this._cbxProxyHandling.Properties.ImmediatePopup = true;
			this._cbxProxyHandling.Size = new System.Drawing.Size(312, 20);
			this._cbxProxyHandling.TabIndex = 0;
			// 
			// _lblProxyHandling
			// 
			this._lblProxyHandling.Location = new System.Drawing.Point(16, 24);
			this._lblProxyHandling.Name = "_lblProxyHandling";
			this._lblProxyHandling.TabIndex = 1;
			this._lblProxyHandling.Text = "label1";
			// 
			// comboBoxEditAdapter1
			// 
			this.comboBoxEditAdapter1.Component = this._cbxProxyHandling;
			this.comboBoxEditAdapter1.Field = "ProxyBehaviour";
			this.comboBoxEditAdapter1.Label = this._lblProxyHandling;
			// 
			// checkEditAdapter2
			// 
			this.checkEditAdapter2.Component = this._chkUseTLS;
			this.checkEditAdapter2.Field = "UseTLS";
			this.checkEditAdapter2.Label = this._chkUseTLS;
			// 
			// textEditAdapter4
			// 
			this.textEditAdapter4.Component = this._beCertificate;
			this.textEditAdapter4.Field = "CertificateFile";
			this.textEditAdapter4.Label = this._lblCertificate;
			// 
			// HttpReceiveChannelViewControl
			// 
			this.Controls.Add(this._tc);
			this.Controls.Add(this._lblURI);
			this.Controls.Add(this._teURI);
			this.Name = "HttpReceiveChannelViewControl";
			this.Size = new System.Drawing.Size(512, 312);
			this.Resize += new System.EventHandler(this.HttpReceiveChannelViewControl_Resize);
			((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._teURI.Properties)).EndInit();
			this._tc.ResumeLayout(false);
			this._tpTls.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._beCertificate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._chkUseTLS.Properties)).EndInit();
			this._tpResponseDocuments.ResumeLayout(false);
			this._panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._mmoPositiveAnswer.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._mmkNegativeAnswer.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._ceSendAnswer.Properties)).EndInit();
			this._tpProxyHandling.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._cbxProxyHandling.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// The positive memo is docked left and the negative one fills the rest, so this splits the
		/// panel. For example, a 464-pixel panel gives 464 / 2 - 10 = 222 pixels to the positive
		/// memo.
		/// </summary>
		private void HttpReceiveChannelViewControl_Resize(object sender, System.EventArgs e) {
			this._mmoPositiveAnswer.Width = this._panel1.Width / 2 - 10;
			this._mmoPositiveAnswer.Width = this._panel1.Width / 2 - 10;
		}
		#endregion

		/// <summary>
		/// Reapplies the split when the response documents tab (index 1) is clicked, because a tab
		/// click does not raise this control's Resize.
		/// </summary>
		private void _tc_Click(object sender, System.EventArgs e) {

			if (_tc.SelectedTab == _tc.TabPages[1])
				HttpReceiveChannelViewControl_Resize(null, null);
		}
	}
}
