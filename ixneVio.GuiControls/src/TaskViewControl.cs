/*
 * Shows one Task data object: InitializeComponent lays out a header panel over a splitter and an
 * Info memo, and each editor is bound to a Task field by an adapter registered on the view. The
 * message, resolve-object and creation-date adapters are read-only. The button opens a resolver
 * wizard on the view's current data instance, running it under this control's application space.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ixneVio.GuiApi;

namespace ixneVio.GuiControls
{
	/// <summary>
	/// Summary description for TaskViewControl.
	/// </summary>
	public class TaskViewControl : ViewControl
	{
		private System.Windows.Forms.Panel _pnlTaskHeader;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Label _lblNote;
		private DevExpress.XtraEditors.TextEdit _txTaskMessage;
		private System.Windows.Forms.Label _lblSourceObject;
		private DevExpress.XtraEditors.MemoEdit _meInfo;
		private System.Windows.Forms.Label _lblInfo;
		private System.Windows.Forms.Label _lblResolvObject;
		private DevExpress.XtraEditors.TextEdit _teResolvObject;
		/// <summary>
		/// Adapters link an editor to a named Task field; each one here is added to view.Adapters,
		/// which is how the view reaches them.
		/// </summary>
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter _adpTaskMessage;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter _adpResolvObject;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter _adpInfo;
		private DevExpress.XtraEditors.TextEdit _txDate;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private DevExpress.XtraGrid.GridControl _gcSourceObjects;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter gridControlAdapter1;
		public DevExpress.XtraEditors.SimpleButton ButtonStartTaskWizard;
		private Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter checkEditAdapter1;
		private DevExpress.XtraEditors.CheckEdit _chkNotified;

		public static ixneVio.GuiControls.Wizards.ErrorResolveWizardMain ErrResWizard;

		public TaskViewControl()
		{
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
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		private void InitializeComponent()
		{
			this._pnlTaskHeader = new System.Windows.Forms.Panel();
			this._gcSourceObjects = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.ButtonStartTaskWizard = new DevExpress.XtraEditors.SimpleButton();
			this._txDate = new DevExpress.XtraEditors.TextEdit();
			this._lblInfo = new System.Windows.Forms.Label();
			this._lblSourceObject = new System.Windows.Forms.Label();
			this._lblResolvObject = new System.Windows.Forms.Label();
			this._teResolvObject = new DevExpress.XtraEditors.TextEdit();
			this._txTaskMessage = new DevExpress.XtraEditors.TextEdit();
			this._lblNote = new System.Windows.Forms.Label();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this._adpTaskMessage = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this._adpResolvObject = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this._meInfo = new DevExpress.XtraEditors.MemoEdit();
			this._adpInfo = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this.textEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this.gridControlAdapter1 = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
			this._chkNotified = new DevExpress.XtraEditors.CheckEdit();
			this.checkEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter();
			((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
			this._pnlTaskHeader.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._gcSourceObjects)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._txDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._teResolvObject.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._txTaskMessage.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._meInfo.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._chkNotified.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// view
			// 
			this.view.Adapters.Add(this._adpTaskMessage);
			this.view.Adapters.Add(this._adpResolvObject);
			this.view.Adapters.Add(this._adpInfo);
			this.view.Adapters.Add(this.textEditAdapter1);
			this.view.Adapters.Add(this.gridControlAdapter1);
			this.view.Adapters.Add(this.checkEditAdapter1);
			this.view.ApplicationType = typeof(ixneVio.Data.Application);
			this.view.DataType = typeof(ixneVio.Data.Task);
			this.view.Description = "Task view";
			this.view.Assigned += new Quavito.Eva.Gui.ViewEventHandler(this.view_Assigned);
			// 
			// _pnlTaskHeader
			// 
			this._pnlTaskHeader.Controls.Add(this._chkNotified);
			this._pnlTaskHeader.Controls.Add(this._gcSourceObjects);
			this._pnlTaskHeader.Controls.Add(this.ButtonStartTaskWizard);
			this._pnlTaskHeader.Controls.Add(this._txDate);
			this._pnlTaskHeader.Controls.Add(this._lblInfo);
			this._pnlTaskHeader.Controls.Add(this._lblSourceObject);
			this._pnlTaskHeader.Controls.Add(this._lblResolvObject);
			this._pnlTaskHeader.Controls.Add(this._teResolvObject);
			this._pnlTaskHeader.Controls.Add(this._txTaskMessage);
			this._pnlTaskHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this._pnlTaskHeader.Location = new System.Drawing.Point(0, 0);
			this._pnlTaskHeader.Name = "_pnlTaskHeader";
			this._pnlTaskHeader.Size = new System.Drawing.Size(656, 224);
			this._pnlTaskHeader.TabIndex = 0;
			// 
			// _gcSourceObjects
			// 
			this._gcSourceObjects.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			// 
			// _gcSourceObjects.EmbeddedNavigator
			// 
			this._gcSourceObjects.EmbeddedNavigator.Name = "";
			this._gcSourceObjects.Location = new System.Drawing.Point(232, 96);
			this._gcSourceObjects.MainView = this.gridView1;
			this._gcSourceObjects.Name = "_gcSourceObjects";
			this._gcSourceObjects.Size = new System.Drawing.Size(416, 96);
			this._gcSourceObjects.TabIndex = 11;
			this._gcSourceObjects.Text = "SourceObjects";
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this._gcSourceObjects;
			this.gridView1.Name = "gridView1";
			// 
			// ButtonStartTaskWizard
			// 
			this.ButtonStartTaskWizard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonStartTaskWizard.Location = new System.Drawing.Point(376, 200);
			this.ButtonStartTaskWizard.Name = "ButtonStartTaskWizard";
			this.ButtonStartTaskWizard.Size = new System.Drawing.Size(272, 23);
			this.ButtonStartTaskWizard.TabIndex = 10;
			this.ButtonStartTaskWizard.Text = "Start Task Wizard ...";
			this.ButtonStartTaskWizard.Click += new System.EventHandler(this._btnStartTaskWizard_Click);
			// 
			// _txDate
			// 
			this._txDate.EditValue = "CreationDate";
			this._txDate.Location = new System.Drawing.Point(8, 16);
			this._txDate.Name = "_txDate";
			this._txDate.Size = new System.Drawing.Size(208, 20);
			this._txDate.TabIndex = 8;
			// 
			// _lblInfo
			// 
			this._lblInfo.Location = new System.Drawing.Point(8, 200);
			this._lblInfo.Name = "_lblInfo";
			this._lblInfo.Size = new System.Drawing.Size(208, 23);
			this._lblInfo.TabIndex = 7;
			this._lblInfo.Text = "_lblInfo";
			// 
			// _lblSourceObject
			// 
			this._lblSourceObject.Location = new System.Drawing.Point(8, 96);
			this._lblSourceObject.Name = "_lblSourceObject";
			this._lblSourceObject.Size = new System.Drawing.Size(208, 23);
			this._lblSourceObject.TabIndex = 5;
			this._lblSourceObject.Text = "_lblSourceObject";
			// 
			// _lblResolvObject
			// 
			this._lblResolvObject.Location = new System.Drawing.Point(8, 40);
			this._lblResolvObject.Name = "_lblResolvObject";
			this._lblResolvObject.Size = new System.Drawing.Size(208, 23);
			this._lblResolvObject.TabIndex = 4;
			this._lblResolvObject.Text = "_lblResolvObject";
			// 
			// _teResolvObject
			// 
			this._teResolvObject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._teResolvObject.EditValue = "ResolvObjectReference";
			this._teResolvObject.Location = new System.Drawing.Point(232, 40);
			this._teResolvObject.Name = "_teResolvObject";
			this._teResolvObject.Size = new System.Drawing.Size(416, 20);
			this._teResolvObject.TabIndex = 2;
			// 
			// _txTaskMessage
			// 
			this._txTaskMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._txTaskMessage.EditValue = "TaskMessage";
			this._txTaskMessage.Location = new System.Drawing.Point(232, 16);
			this._txTaskMessage.Name = "_txTaskMessage";
			this._txTaskMessage.Size = new System.Drawing.Size(416, 20);
			this._txTaskMessage.TabIndex = 1;
			// 
			// _lblNote
			// 
			this._lblNote.Location = new System.Drawing.Point(10, 10);
			this._lblNote.Name = "_lblNote";
			this._lblNote.TabIndex = 0;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 224);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(656, 8);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// _adpTaskMessage
			// 
			this._adpTaskMessage.CommitType = Quavito.Eva.Gui.CommitType.TextChanged;
			this._adpTaskMessage.Component = this._txTaskMessage;
			this._adpTaskMessage.Field = "TaskMessage";
			this._adpTaskMessage.ReadOnly = true;
			// 
			// _adpResolvObject
			// 
			this._adpResolvObject.CommitType = Quavito.Eva.Gui.CommitType.TextChanged;
			this._adpResolvObject.Component = this._teResolvObject;
			this._adpResolvObject.Field = "ResolvObjectReference";
			this._adpResolvObject.Label = this._lblResolvObject;
			this._adpResolvObject.ReadOnly = true;
			// 
			// _meInfo
			// 
			this._meInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._meInfo.EditValue = "Info";
			this._meInfo.Location = new System.Drawing.Point(0, 232);
			this._meInfo.Name = "_meInfo";
			this._meInfo.Size = new System.Drawing.Size(656, 264);
			this._meInfo.TabIndex = 2;
			// 
			// _adpInfo
			// 
			this._adpInfo.Component = this._meInfo;
			this._adpInfo.Field = "Info";
			this._adpInfo.Label = this._lblInfo;
			// 
			// textEditAdapter1
			// 
			this.textEditAdapter1.CommitType = Quavito.Eva.Gui.CommitType.TextChanged;
			this.textEditAdapter1.Component = this._txDate;
			this.textEditAdapter1.Field = "CreationDate";
			this.textEditAdapter1.FormatString = "G";
			this.textEditAdapter1.ReadOnly = true;
			// 
			// gridControlAdapter1
			// 
			this.gridControlAdapter1.AllowCreate = false;
			this.gridControlAdapter1.AllowDelete = false;
			this.gridControlAdapter1.AutoBestFit = true;
			this.gridControlAdapter1.Component = this._gcSourceObjects;
			this.gridControlAdapter1.Field = "SourceObjects";
			this.gridControlAdapter1.Label = this._lblSourceObject;
			// 
			// _chkNotified
			// 
			this._chkNotified.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._chkNotified.Location = new System.Drawing.Point(232, 64);
			this._chkNotified.Name = "_chkNotified";
			this._chkNotified.Properties.Caption = "NotificationSent";
			this._chkNotified.Size = new System.Drawing.Size(408, 19);
			this._chkNotified.TabIndex = 12;
			// 
			// checkEditAdapter1
			// 
			this.checkEditAdapter1.Component = this._chkNotified;
			this.checkEditAdapter1.Field = "NotificationSent";
			this.checkEditAdapter1.Label = this._chkNotified;
			// 
			// TaskViewControl
			// 
			this.Controls.Add(this._meInfo);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this._pnlTaskHeader);
			this.Name = "TaskViewControl";
			this.Size = new System.Drawing.Size(656, 496);
			((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
			this._pnlTaskHeader.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._gcSourceObjects)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._txDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._teResolvObject.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._txTaskMessage.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._meInfo.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._chkNotified.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private void view_Assigned(object sender, Quavito.Eva.Gui.ViewEventArgs e)
		{
		}

		private void _btnStartTaskWizard_Click(object sender, System.EventArgs e)
		{	
			ixneVio.GuiControls.Wizards.TaskResolverMain frmWizard = null;
			// The current global default is saved before being replaced, so the wizard created
			// next sees this control's context as the default.
			Quavito.Eva.Core.ApplicationSpace oldApplicationSpace = Quavito.Eva.Core.ApplicationSpace.DefaultApplicationSpace;
			Quavito.Eva.Core.ApplicationSpace.DefaultApplicationSpace = Context.AppSpace;
			frmWizard = new ixneVio.GuiControls.Wizards.TaskResolverMain(Context);
			// The wizard works on the same object the view is showing.
			frmWizard.DataInstance = this.view.DataInstance;
			try
			{
				// Blocks until the wizard closes; an exception raised meanwhile is shown in a stop
				// box titled with its Source rather than propagated.
				frmWizard.ShowDialog();
			}
			catch(Exception exp)
			{
				MessageBox.Show(exp.Message,"ixneVio "+exp.Source,MessageBoxButtons.OK,MessageBoxIcon.Stop);
			}
			// Puts back the saved default, whether the dialog closed normally or its exception was
			// shown.
			Quavito.Eva.Core.ApplicationSpace.DefaultApplicationSpace = oldApplicationSpace;
		}
	}
}
