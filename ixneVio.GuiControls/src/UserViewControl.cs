/*
 * Lays out a one-tab editor for ixneVio.Data.User. Adapters in view.Adapters tie the name,
 * password, view-mode and notification-address editors, each with its label, to the User fields of
 * the same names. Changing the view-mode selection sets up the delete commands on the control's
 * context again.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraVerticalGrid;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors.Controls;

using Quavito.Eva;
using Quavito.Eva.Gui;
using Quavito.Eva.Gui.XtraAdapters;

using ixneVio.Api;
using ixneVio.GuiApi;

namespace ixneVio.GuiControls
{
	/// <summary>
	/// Edits an ixneVio.Data.User; each adapter added to view binds one editor and its label to the
	/// named user field.
	/// </summary>
	public class UserViewControl : ixneVio.GuiApi.ViewControl
	{

		#region private bereich

		CheckEditAdapter _adpEditJobs;
		CheckEditAdapter _adpCreateUser;
		CheckEditAdapter _adpCreateNodes;
		CheckEditAdapter _adpCreateJobs;
		System.Windows.Forms.TabPage _tpGeneral;
		GridButtonEditAdapter _adpNode;
		/// <summary>
		/// Masks typed characters with '*'.
		/// </summary>
		DevExpress.XtraEditors.TextEdit _txPassword;
		DevExpress.XtraEditors.TextEdit _txName;
		System.Windows.Forms.Label _lbPassword;
		System.Windows.Forms.Label _lbName;
		System.Windows.Forms.TabControl _tcUser;
		TextEditAdapter _adpPassword;
		TextEditAdapter _adpName;
		GridControlAdapter _adpAccessRights;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter1;
		private System.Windows.Forms.Label _lblViewMode;
		/// <summary>
		/// Selecting an entry fires the handler that redoes the delete-command setup.
		/// </summary>
		private DevExpress.XtraEditors.ComboBoxEdit _cbxViewMode;
		private Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter comboBoxEditAdapter1;
		private DevExpress.XtraEditors.TextEdit _teNotificationAddress;
		private System.Windows.Forms.Label _lblNotificationAddress;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter3;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter2;


		#endregion
		public UserViewControl()
		{
			//Verbindung der Komponenten mit dem Designer
			InitializeComponent();

		}


		/// <summary>
		/// Adds no cleanup of its own and leaves all disposal to the base class.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}



		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this._adpEditJobs = new Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter();
			this._adpCreateUser = new Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter();
			this._adpCreateNodes = new Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter();
			this._adpCreateJobs = new Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter();
			this._adpNode = new Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter();
			this._tpGeneral = new System.Windows.Forms.TabPage();
			this._lblNotificationAddress = new System.Windows.Forms.Label();
			this._teNotificationAddress = new DevExpress.XtraEditors.TextEdit();
			this._lblViewMode = new System.Windows.Forms.Label();
			this._cbxViewMode = new DevExpress.XtraEditors.ComboBoxEdit();
			this._txPassword = new DevExpress.XtraEditors.TextEdit();
			this._txName = new DevExpress.XtraEditors.TextEdit();
			this._lbPassword = new System.Windows.Forms.Label();
			this._lbName = new System.Windows.Forms.Label();
			this._tcUser = new System.Windows.Forms.TabControl();
			this._adpPassword = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this._adpName = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this._adpAccessRights = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
			this.textEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this.textEditAdapter2 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this.comboBoxEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter();
			this.textEditAdapter3 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
			this._tpGeneral.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._teNotificationAddress.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._cbxViewMode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._txPassword.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._txName.Properties)).BeginInit();
			this._tcUser.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// view
			// 
			this.view.Adapters.Add(this.textEditAdapter1);
			this.view.Adapters.Add(this.textEditAdapter2);
			this.view.Adapters.Add(this.comboBoxEditAdapter1);
			this.view.Adapters.Add(this.textEditAdapter3);
			this.view.ApplicationType = typeof(ixneVio.Data.Application);
			this.view.DataType = typeof(ixneVio.Data.User);
			this.view.Description = "User view";
			// 
			// _adpEditJobs
			// 
			this._adpEditJobs.Field = "CanEditJobs";
			// 
			// _adpCreateUser
			// 
			this._adpCreateUser.Field = "CanCreateUsers";
			// 
			// _adpCreateNodes
			// 
			this._adpCreateNodes.Field = "CanCreateNodes";
			// 
			// _adpCreateJobs
			// 
			this._adpCreateJobs.Field = "CanCreateJobs";
			// 
			// _adpNode
			// 
			this._adpNode.Field = "Node";
			// 
			// _tpGeneral
			// 
			this._tpGeneral.BackColor = System.Drawing.SystemColors.Control;
			this._tpGeneral.Controls.Add(this._lblNotificationAddress);
			this._tpGeneral.Controls.Add(this._teNotificationAddress);
			this._tpGeneral.Controls.Add(this._lblViewMode);
			this._tpGeneral.Controls.Add(this._cbxViewMode);
			this._tpGeneral.Controls.Add(this._txPassword);
			this._tpGeneral.Controls.Add(this._txName);
			this._tpGeneral.Controls.Add(this._lbPassword);
			this._tpGeneral.Controls.Add(this._lbName);
			this._tpGeneral.Location = new System.Drawing.Point(4, 22);
			this._tpGeneral.Name = "_tpGeneral";
			this._tpGeneral.Size = new System.Drawing.Size(624, 454);
			this._tpGeneral.TabIndex = 0;
			this._tpGeneral.Text = "Allgemein";
			// 
			// _lblNotificationAddress
			// 
			this._lblNotificationAddress.Location = new System.Drawing.Point(16, 144);
			this._lblNotificationAddress.Name = "_lblNotificationAddress";
			this._lblNotificationAddress.Size = new System.Drawing.Size(168, 23);
			this._lblNotificationAddress.TabIndex = 7;
			this._lblNotificationAddress.Text = "label1";
			// 
			// _teNotificationAddress
			// 
			this._teNotificationAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this._teNotificationAddress.EditValue = "NotificationAddress";
			this._teNotificationAddress.Location = new System.Drawing.Point(200, 144);
			this._teNotificationAddress.Name = "_teNotificationAddress";
			this._teNotificationAddress.Size = new System.Drawing.Size(344, 20);
			this._teNotificationAddress.TabIndex = 6;
			// 
			// _lblViewMode
			// 
			this._lblViewMode.Location = new System.Drawing.Point(16, 96);
			this._lblViewMode.Name = "_lblViewMode";
			this._lblViewMode.Size = new System.Drawing.Size(176, 16);
			this._lblViewMode.TabIndex = 5;
			this._lblViewMode.Text = "ViewMode:";
			// 
			// _cbxViewMode
			// 
			this._cbxViewMode.EditValue = "ViewMode";
			this._cbxViewMode.Location = new System.Drawing.Point(200, 96);
			this._cbxViewMode.Name = "_cbxViewMode";
			this._cbxViewMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this._cbxViewMode.Properties.ImmediatePopup = true;
			this._cbxViewMode.Size = new System.Drawing.Size(256, 23);
			this._cbxViewMode.TabIndex = 4;
			this._cbxViewMode.SelectedIndexChanged += new System.EventHandler(this._cbxViewMode_SelectedIndexChanged);
			// 
			// _txPassword
			// 
			this._txPassword.EditValue = "Password";
			this._txPassword.Location = new System.Drawing.Point(200, 56);
			this._txPassword.Name = "_txPassword";
			this._txPassword.Properties.PasswordChar = '*';
			this._txPassword.Size = new System.Drawing.Size(168, 20);
			this._txPassword.TabIndex = 3;
			// 
			// _txName
			// 
			this._txName.EditValue = "Name";
			this._txName.Location = new System.Drawing.Point(200, 24);
			this._txName.Name = "_txName";
			this._txName.Size = new System.Drawing.Size(168, 20);
			this._txName.TabIndex = 2;
			// 
			// _lbPassword
			// 
			this._lbPassword.Location = new System.Drawing.Point(16, 56);
			this._lbPassword.Name = "_lbPassword";
			this._lbPassword.Size = new System.Drawing.Size(176, 16);
			this._lbPassword.TabIndex = 1;
			this._lbPassword.Text = "Passwort:";
			// 
			// _lbName
			// 
			this._lbName.Location = new System.Drawing.Point(16, 24);
			this._lbName.Name = "_lbName";
			this._lbName.Size = new System.Drawing.Size(176, 16);
			this._lbName.TabIndex = 0;
			this._lbName.Text = "Name:";
			// 
			// _tcUser
			// 
			this._tcUser.Controls.Add(this._tpGeneral);
			this._tcUser.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tcUser.ItemSize = new System.Drawing.Size(57, 18);
			this._tcUser.Location = new System.Drawing.Point(0, 0);
			this._tcUser.Name = "_tcUser";
			this._tcUser.SelectedIndex = 0;
			this._tcUser.Size = new System.Drawing.Size(632, 480);
			this._tcUser.TabIndex = 0;
			// 
			// _adpPassword
			// 
			this._adpPassword.Component = this._txPassword;
			this._adpPassword.Field = "Password";
			this._adpPassword.Label = this._lbPassword;
			// 
			// _adpName
			// 
			this._adpName.Component = this._txName;
			this._adpName.Field = "Name";
			this._adpName.Label = this._lbName;
			// 
			// _adpAccessRights
			// 
			this._adpAccessRights.Field = "AccessRights";
			this._adpAccessRights.Visibility = "Lookup";
			// 
			// textEditAdapter1
			// 
			this.textEditAdapter1.Component = this._txName;
			this.textEditAdapter1.Field = "Name";
			this.textEditAdapter1.Label = this._lbName;
			// 
			// textEditAdapter2
			// 
			this.textEditAdapter2.Component = this._txPassword;
			this.textEditAdapter2.Field = "Password";
			this.textEditAdapter2.Label = this._lbPassword;
			// 
			// comboBoxEditAdapter1
			// 
			this.comboBoxEditAdapter1.Component = this._cbxViewMode;
			this.comboBoxEditAdapter1.Field = "ViewMode";
			this.comboBoxEditAdapter1.Label = this._lblViewMode;
			// 
			// textEditAdapter3
			// 
			this.textEditAdapter3.Component = this._teNotificationAddress;
			this.textEditAdapter3.Field = "NotificationAddress";
			this.textEditAdapter3.Label = this._lblNotificationAddress;
			// 
			// UserViewControl
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this._tcUser);
			this.Name = "UserViewControl";
			this.Size = new System.Drawing.Size(632, 480);
			((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
			this._tpGeneral.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._teNotificationAddress.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._cbxViewMode.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._txPassword.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._txName.Properties)).EndInit();
			this._tcUser.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Deregisters the delete commands before registering them again, so they are set up afresh
		/// for the current context. Context goes through an as-cast, which yields null when it is
		/// not a GuiControlContext.
		/// </summary>
		private void _cbxViewMode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			EvaCommands.ConfigureDeregisterDeleteCommands( base.Context as GuiControlContext );
			EvaCommands.ConfigureRegisterDeleteCommands( base.Context as GuiControlContext );
		}
	}
}
