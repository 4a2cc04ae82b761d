/*
 * Builds a tabbed editor for a Node: general fields, an access-rights grid with a detail panel,
 * and a job-definitions grid. Each editor is linked to a data field by an adapter, and the
 * Node-level adapters are registered on the inherited view. The access-right editors belong to a
 * second view typed to AccessRight, which a DetailAdapter attaches to the Node's AccessRights
 * field. All behaviour comes from these adapter bindings set up in InitializeComponent.
 */
#region Using directives

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quavito.Eva;

using ixneVio.Data;
using ixneVio.ClassLib;

using Quavito.Eva.Gui;
using Quavito.Eva.Gui.XtraAdapters;

#endregion
	
namespace ixneVio.GuiControls
{
	/// <summary>
	/// Erzeugt ein Steuerelement zum Anzeigen/Bearbeiten eines Knotens.
	/// </summary>
	public class NodeViewControl : ixneVio.GuiApi.ViewControl
	{
		/// <summary>
		/// Docked to fill the control and holds the General, Access Rights and Job Definitions
		/// pages.
		/// </summary>
		private System.Windows.Forms.TabControl _tcNode;
		private System.Windows.Forms.TabPage _tpGeneral;
		
		private System.Windows.Forms.Label _lbName;
		private DevExpress.XtraEditors.TextEdit _txName;
		
		/// <summary>
		/// Binds _txName to the Node's Name field and uses _lbName as its label.
		/// </summary>
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter _adpName;
		private System.Windows.Forms.TabPage _tpAccessRights;
		private DevExpress.XtraGrid.GridControl _grdAccessRights;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private System.Windows.Forms.Splitter _splSplitter;
		private System.Windows.Forms.Panel _pnAccessRight;
		private System.Windows.Forms.Panel _pnAccessDetail;
		private DevExpress.XtraEditors.CheckEdit _chkEditJobs;
		private DevExpress.XtraEditors.CheckEdit _chkCreateUser;
		private DevExpress.XtraEditors.CheckEdit _chkCreateNodes;
		private DevExpress.XtraEditors.CheckEdit _chkCreateJobs;
		private System.Windows.Forms.Label _lbUser;
		private DevExpress.XtraEditors.ButtonEdit _beUser;
		private System.Windows.Forms.TabPage _tpJobDefs;
		private DevExpress.XtraGrid.GridControl _grdJobDefs;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
		private System.Windows.Forms.Splitter _splJobSplitter;
		private System.Windows.Forms.Panel _pnJobDefs;
		/// <summary>
		/// Feeds the Node's AccessRights collection into _grdAccessRights.
		/// </summary>
		private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter _adpAccessRights;
		private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter _adpJobDefs;
		/// <summary>
		/// Holds the user and four permission adapters, which stay off the main view, so they reach
		/// data only through _adpAccessRightDetail.
		/// </summary>
		private Quavito.Eva.Gui.View _vwAccessRight;
		private Quavito.Eva.Gui.DetailAdapter _adpAccessRightDetail;
		private Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter _adpUser;
		/// <summary>
		/// The check box serves as its own label because its caption is on the box.
		/// </summary>
		private Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter _adpCreateJobs;
		private Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter _adpCreateUser;
		private Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter _adpCreateNodes;
		private Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter _adpEditJobs;
		private System.Windows.Forms.Label _lblDefaultSystemPartner;
		private DevExpress.XtraEditors.ButtonEdit _beDefaultSystemPartner;
		/// <summary>
		/// Binds DefaultSystemPartner; gridButtonEditAdapter2 binds DefaultTemplatePartner.
		/// </summary>
		private Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter gridButtonEditAdapter1;
		private DevExpress.XtraEditors.ButtonEdit _beDefaultPartnerTemplate;
		private System.Windows.Forms.Label _lblDefaultPartnerTemplate;
		private Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter gridButtonEditAdapter2;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Konstruktor
		/// </summary>
		public NodeViewControl()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// _vwAccessRight was created with the components container, so disposing the container
			// releases it too.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Runs whether or not disposing is true.
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._tcNode = new System.Windows.Forms.TabControl();
			this._tpGeneral = new System.Windows.Forms.TabPage();
			this._beDefaultPartnerTemplate = new DevExpress.XtraEditors.ButtonEdit();
			this._lblDefaultPartnerTemplate = new System.Windows.Forms.Label();
			this._beDefaultSystemPartner = new DevExpress.XtraEditors.ButtonEdit();
			this._lblDefaultSystemPartner = new System.Windows.Forms.Label();
			this._txName = new DevExpress.XtraEditors.TextEdit();
			this._lbName = new System.Windows.Forms.Label();
			this._tpAccessRights = new System.Windows.Forms.TabPage();
			this._pnAccessRight = new System.Windows.Forms.Panel();
			this._pnAccessDetail = new System.Windows.Forms.Panel();
			this._chkEditJobs = new DevExpress.XtraEditors.CheckEdit();
			this._chkCreateUser = new DevExpress.XtraEditors.CheckEdit();
			this._chkCreateNodes = new DevExpress.XtraEditors.CheckEdit();
			this._chkCreateJobs = new DevExpress.XtraEditors.CheckEdit();
			this._lbUser = new System.Windows.Forms.Label();
			this._beUser = new DevExpress.XtraEditors.ButtonEdit();
			this._splSplitter = new System.Windows.Forms.Splitter();
			this._grdAccessRights = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this._tpJobDefs = new System.Windows.Forms.TabPage();
			this._pnJobDefs = new System.Windows.Forms.Panel();
			this._splJobSplitter = new System.Windows.Forms.Splitter();
			this._grdJobDefs = new DevExpress.XtraGrid.GridControl();
			this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this._adpName = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this._adpAccessRights = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
			this._adpJobDefs = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
			this._vwAccessRight = new Quavito.Eva.Gui.View(this.components);
			this._adpUser = new Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter();
			this._adpCreateJobs = new Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter();
			this._adpCreateUser = new Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter();
			this._adpCreateNodes = new Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter();
			this._adpEditJobs = new Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter();
			this._adpAccessRightDetail = new Quavito.Eva.Gui.DetailAdapter();
			this.gridButtonEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter();
			this.gridButtonEditAdapter2 = new Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter();
			((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
			this._tcNode.SuspendLayout();
			this._tpGeneral.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._beDefaultPartnerTemplate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._beDefaultSystemPartner.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._txName.Properties)).BeginInit();
			this._tpAccessRights.SuspendLayout();
			this._pnAccessRight.SuspendLayout();
			this._pnAccessDetail.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._chkEditJobs.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._chkCreateUser.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._chkCreateNodes.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._chkCreateJobs.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._beUser.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._grdAccessRights)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this._tpJobDefs.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._grdJobDefs)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._vwAccessRight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// view
			// 
			this.view.Adapters.Add(this._adpName);
			this.view.Adapters.Add(this._adpJobDefs);
			this.view.Adapters.Add(this._adpAccessRights);
			this.view.Adapters.Add(this._adpAccessRightDetail);
			this.view.Adapters.Add(this.gridButtonEditAdapter1);
			this.view.Adapters.Add(this.gridButtonEditAdapter2);
			this.view.ApplicationType = typeof(ixneVio.Data.Application);
			this.view.DataType = typeof(ixneVio.Data.Node);
			this.view.Description = "Node view";
			// 
			// _tcNode
			// 
			this._tcNode.Controls.Add(this._tpGeneral);
			this._tcNode.Controls.Add(this._tpAccessRights);
			this._tcNode.Controls.Add(this._tpJobDefs);
			this._tcNode.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tcNode.Location = new System.Drawing.Point(0, 0);
			this._tcNode.Name = "_tcNode";
			this._tcNode.SelectedIndex = 0;
			this._tcNode.Size = new System.Drawing.Size(496, 408);
			this._tcNode.TabIndex = 0;
			// 
			// _tpGeneral
			// 
			this._tpGeneral.BackColor = System.Drawing.SystemColors.Control;
			this._tpGeneral.Controls.Add(this._beDefaultPartnerTemplate);
			this._tpGeneral.Controls.Add(this._lblDefaultPartnerTemplate);
			this._tpGeneral.Controls.Add(this._beDefaultSystemPartner);
			this._tpGeneral.Controls.Add(this._lblDefaultSystemPartner);
			this._tpGeneral.Controls.Add(this._txName);
			this._tpGeneral.Controls.Add(this._lbName);
			this._tpGeneral.Location = new System.Drawing.Point(4, 22);
			this._tpGeneral.Name = "_tpGeneral";
			this._tpGeneral.Size = new System.Drawing.Size(488, 382);
			this._tpGeneral.TabIndex = 0;
			this._tpGeneral.Text = "Allgemein";
			// 
			// _beDefaultPartnerTemplate
			// 
			this._beDefaultPartnerTemplate.EditValue = "DefaultTemplatePartner";
			this._beDefaultPartnerTemplate.Location = new System.Drawing.Point(192, 120);
			this._beDefaultPartnerTemplate.Name = "_beDefaultPartnerTemplate";
			this._beDefaultPartnerTemplate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this._beDefaultPartnerTemplate.Size = new System.Drawing.Size(280, 22);
			this._beDefaultPartnerTemplate.TabIndex = 5;
			// 
			// _lblDefaultPartnerTemplate
			// 
			this._lblDefaultPartnerTemplate.Location = new System.Drawing.Point(8, 120);
			this._lblDefaultPartnerTemplate.Name = "_lblDefaultPartnerTemplate";
			this._lblDefaultPartnerTemplate.Size = new System.Drawing.Size(176, 24);
			this._lblDefaultPartnerTemplate.TabIndex = 4;
			this._lblDefaultPartnerTemplate.Text = "_lblDefaultPartnerTemplate";
			// 
			// _beDefaultSystemPartner
			// 
			this._beDefaultSystemPartner.EditValue = "DefaultSystemPartner";
			this._beDefaultSystemPartner.Location = new System.Drawing.Point(192, 88);
			this._beDefaultSystemPartner.Name = "_beDefaultSystemPartner";
			this._beDefaultSystemPartner.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this._beDefaultSystemPartner.Size = new System.Drawing.Size(280, 22);
			this._beDefaultSystemPartner.TabIndex = 3;
			// 
			// _lblDefaultSystemPartner
			// 
			this._lblDefaultSystemPartner.Location = new System.Drawing.Point(8, 88);
			this._lblDefaultSystemPartner.Name = "_lblDefaultSystemPartner";
			this._lblDefaultSystemPartner.Size = new System.Drawing.Size(176, 24);
			this._lblDefaultSystemPartner.TabIndex = 2;
			this._lblDefaultSystemPartner.Text = "_lblDefaultSystemPartner";
			// 
			// _txName
			// 
			this._txName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this._txName.EditValue = "Name";
			this._txName.Location = new System.Drawing.Point(152, 32);
			this._txName.Name = "_txName";
			this._txName.Size = new System.Drawing.Size(320, 22);
			this._txName.TabIndex = 1;
			// 
			// _lbName
			// 
			this._lbName.Location = new System.Drawing.Point(8, 32);
			this._lbName.Name = "_lbName";
			this._lbName.Size = new System.Drawing.Size(136, 32);
			this._lbName.TabIndex = 0;
			this._lbName.Text = "Name:";
			// 
			// _tpAccessRights
			// 
			this._tpAccessRights.BackColor = System.Drawing.SystemColors.Window;
			this._tpAccessRights.Controls.Add(this._pnAccessRight);
			this._tpAccessRights.Controls.Add(this._splSplitter);
			this._tpAccessRights.Controls.Add(this._grdAccessRights);
			this._tpAccessRights.Location = new System.Drawing.Point(4, 22);
			this._tpAccessRights.Name = "_tpAccessRights";
			this._tpAccessRights.Size = new System.Drawing.Size(488, 382);
			this._tpAccessRights.TabIndex = 1;
			this._tpAccessRights.Text = "Zugriffsrechte";
			// 
			// _pnAccessRight
			// 
			this._pnAccessRight.Controls.Add(this._pnAccessDetail);
			this._pnAccessRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this._pnAccessRight.Location = new System.Drawing.Point(224, 0);
			this._pnAccessRight.Name = "_pnAccessRight";
			this._pnAccessRight.Size = new System.Drawing.Size(264, 382);
			this._pnAccessRight.TabIndex = 2;
			// 
			// _pnAccessDetail
			// 
			this._pnAccessDetail.BackColor = System.Drawing.SystemColors.Control;
			this._pnAccessDetail.Controls.Add(this._chkEditJobs);
			this._pnAccessDetail.Controls.Add(this._chkCreateUser);
			this._pnAccessDetail.Controls.Add(this._chkCreateNodes);
			this._pnAccessDetail.Controls.Add(this._chkCreateJobs);
			this._pnAccessDetail.Controls.Add(this._lbUser);
			this._pnAccessDetail.Controls.Add(this._beUser);
			this._pnAccessDetail.Dock = System.Windows.Forms.DockStyle.Fill;
			this._pnAccessDetail.Location = new System.Drawing.Point(0, 0);
			this._pnAccessDetail.Name = "_pnAccessDetail";
			this._pnAccessDetail.Size = new System.Drawing.Size(264, 382);
			this._pnAccessDetail.TabIndex = 3;
			// 
			// _chkEditJobs
			// 
			this._chkEditJobs.Location = new System.Drawing.Point(80, 88);
			this._chkEditJobs.Name = "_chkEditJobs";
			this._chkEditJobs.Properties.Caption = "CanEditJobs";
			this._chkEditJobs.Properties.Style = new DevExpress.Utils.ViewStyle("ControlStyle", null, new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))), "", DevExpress.Utils.StyleOptions.StyleEnabled, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.ControlText);
			this._chkEditJobs.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._chkEditJobs.Size = new System.Drawing.Size(120, 19);
			this._chkEditJobs.TabIndex = 5;
			// 
			// _chkCreateUser
			// 
			this._chkCreateUser.Location = new System.Drawing.Point(80, 152);
			this._chkCreateUser.Name = "_chkCreateUser";
			this._chkCreateUser.Properties.Caption = "CanCreateUsers";
			this._chkCreateUser.Properties.Style = new DevExpress.Utils.ViewStyle("ControlStyle", null, new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))), "", DevExpress.Utils.StyleOptions.StyleEnabled, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.ControlText);
			this._chkCreateUser.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._chkCreateUser.Size = new System.Drawing.Size(120, 19);
			this._chkCreateUser.TabIndex = 4;
			// 
			// _chkCreateNodes
			// 
			this._chkCreateNodes.Location = new System.Drawing.Point(80, 128);
			this._chkCreateNodes.Name = "_chkCreateNodes";
			this._chkCreateNodes.Properties.Caption = "CanCreateNodes";
			this._chkCreateNodes.Properties.Style = new DevExpress.Utils.ViewStyle("ControlStyle", null, new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))), "", DevExpress.Utils.StyleOptions.StyleEnabled, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.ControlText);
			this._chkCreateNodes.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._chkCreateNodes.Size = new System.Drawing.Size(120, 19);
			this._chkCreateNodes.TabIndex = 3;
			// 
			// _chkCreateJobs
			// 
			this._chkCreateJobs.Location = new System.Drawing.Point(80, 64);
			this._chkCreateJobs.Name = "_chkCreateJobs";
			this._chkCreateJobs.Properties.Caption = "CanCreateJobs";
			this._chkCreateJobs.Properties.Style = new DevExpress.Utils.ViewStyle("ControlStyle", null, new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))), "", DevExpress.Utils.StyleOptions.StyleEnabled, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.ControlText);
			this._chkCreateJobs.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._chkCreateJobs.Size = new System.Drawing.Size(120, 19);
			this._chkCreateJobs.TabIndex = 2;
			// 
			// _lbUser
			// 
			this._lbUser.Location = new System.Drawing.Point(8, 16);
			this._lbUser.Name = "_lbUser";
			this._lbUser.Size = new System.Drawing.Size(64, 16);
			this._lbUser.TabIndex = 1;
			this._lbUser.Text = "Benutzer:";
			// 
			// _beUser
			// 
			this._beUser.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this._beUser.EditValue = "User";
			this._beUser.Location = new System.Drawing.Point(80, 16);
			this._beUser.Name = "_beUser";
			this._beUser.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this._beUser.Size = new System.Drawing.Size(176, 22);
			this._beUser.TabIndex = 0;
			// 
			// _splSplitter
			// 
			this._splSplitter.Location = new System.Drawing.Point(216, 0);
			this._splSplitter.Name = "_splSplitter";
			this._splSplitter.Size = new System.Drawing.Size(8, 382);
			this._splSplitter.TabIndex = 1;
			this._splSplitter.TabStop = false;
			// 
			// _grdAccessRights
			// 
			this._grdAccessRights.Dock = System.Windows.Forms.DockStyle.Left;
			// 
			// _grdAccessRights.EmbeddedNavigator
			// 
			this._grdAccessRights.EmbeddedNavigator.Name = "";
			this._grdAccessRights.Location = new System.Drawing.Point(0, 0);
			this._grdAccessRights.MainView = this.gridView1;
			this._grdAccessRights.Name = "_grdAccessRights";
			this._grdAccessRights.Size = new System.Drawing.Size(216, 382);
			this._grdAccessRights.TabIndex = 0;
			this._grdAccessRights.Text = "AccessRights";
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this._grdAccessRights;
			this.gridView1.Name = "gridView1";
			// 
			// _tpJobDefs
			// 
			this._tpJobDefs.BackColor = System.Drawing.SystemColors.Window;
			this._tpJobDefs.Controls.Add(this._pnJobDefs);
			this._tpJobDefs.Controls.Add(this._splJobSplitter);
			this._tpJobDefs.Controls.Add(this._grdJobDefs);
			this._tpJobDefs.Location = new System.Drawing.Point(4, 22);
			this._tpJobDefs.Name = "_tpJobDefs";
			this._tpJobDefs.Size = new System.Drawing.Size(488, 382);
			this._tpJobDefs.TabIndex = 2;
			this._tpJobDefs.Text = "Job Definitionen";
			// 
			// _pnJobDefs
			// 
			this._pnJobDefs.BackColor = System.Drawing.SystemColors.Control;
			this._pnJobDefs.Dock = System.Windows.Forms.DockStyle.Fill;
			this._pnJobDefs.Location = new System.Drawing.Point(248, 0);
			this._pnJobDefs.Name = "_pnJobDefs";
			this._pnJobDefs.Size = new System.Drawing.Size(240, 382);
			this._pnJobDefs.TabIndex = 2;
			// 
			// _splJobSplitter
			// 
			this._splJobSplitter.Location = new System.Drawing.Point(240, 0);
			this._splJobSplitter.Name = "_splJobSplitter";
			this._splJobSplitter.Size = new System.Drawing.Size(8, 382);
			this._splJobSplitter.TabIndex = 1;
			this._splJobSplitter.TabStop = false;
			// 
			// _grdJobDefs
			// 
			this._grdJobDefs.Dock = System.Windows.Forms.DockStyle.Left;
			// 
			// _grdJobDefs.EmbeddedNavigator
			// 
			this._grdJobDefs.EmbeddedNavigator.Name = "";
			this._grdJobDefs.Location = new System.Drawing.Point(0, 0);
			this._grdJobDefs.MainView = this.gridView2;
			this._grdJobDefs.Name = "_grdJobDefs";
			this._grdJobDefs.Size = new System.Drawing.Size(240, 382);
			this._grdJobDefs.TabIndex = 0;
			this._grdJobDefs.Text = "Jobs";
			// 
			// gridView2
			// 
			this.gridView2.GridControl = this._grdJobDefs;
			this.gridView2.Name = "gridView2";
			// 
			// _adpName
			// 
			this._adpName.Component = this._txName;
			this._adpName.Field = "Name";
			this._adpName.Label = this._lbName;
			// 
			// _adpAccessRights
			// 
			this._adpAccessRights.Component = this._grdAccessRights;
			this._adpAccessRights.Field = "AccessRights";
			// 
			// _adpJobDefs
			// 
			this._adpJobDefs.Component = this._grdJobDefs;
			this._adpJobDefs.Field = "Jobs";
			// 
			// _vwAccessRight
			// 
			this._vwAccessRight.Adapters.Add(this._adpUser);
			this._vwAccessRight.Adapters.Add(this._adpCreateJobs);
			this._vwAccessRight.Adapters.Add(this._adpCreateUser);
			this._vwAccessRight.Adapters.Add(this._adpCreateNodes);
			this._vwAccessRight.Adapters.Add(this._adpEditJobs);
			this._vwAccessRight.ApplicationType = typeof(ixneVio.Data.Application);
			this._vwAccessRight.DataType = typeof(ixneVio.Data.AccessRight);
			this._vwAccessRight.Description = "AccessRight view";
			this._vwAccessRight.HostingControl = this;
			// 
			// _adpUser
			// 
			this._adpUser.Component = this._beUser;
			this._adpUser.Field = "User";
			this._adpUser.Label = this._lbUser;
			// 
			// _adpCreateJobs
			// 
			this._adpCreateJobs.Component = this._chkCreateJobs;
			this._adpCreateJobs.Field = "CanCreateJobs";
			this._adpCreateJobs.Label = this._chkCreateJobs;
			// 
			// _adpCreateUser
			// 
			this._adpCreateUser.Component = this._chkCreateUser;
			this._adpCreateUser.Field = "CanCreateUsers";
			this._adpCreateUser.Label = this._chkCreateUser;
			// 
			// _adpCreateNodes
			// 
			this._adpCreateNodes.Component = this._chkCreateNodes;
			this._adpCreateNodes.Field = "CanCreateNodes";
			this._adpCreateNodes.Label = this._chkCreateNodes;
			// 
			// _adpEditJobs
			// 
			this._adpEditJobs.Component = this._chkEditJobs;
			this._adpEditJobs.Field = "CanEditJobs";
			this._adpEditJobs.Label = this._chkEditJobs;
			// 
			// _adpAccessRightDetail
			// 
			this._adpAccessRightDetail.Component = this._vwAccessRight;
			this._adpAccessRightDetail.Field = "AccessRights";
			// 
			// gridButtonEditAdapter1
			// 
			this.gridButtonEditAdapter1.Component = this._beDefaultSystemPartner;
			this.gridButtonEditAdapter1.Field = "DefaultSystemPartner";
			this.gridButtonEditAdapter1.Label = this._lblDefaultSystemPartner;
			// 
			// gridButtonEditAdapter2
			// 
			this.gridButtonEditAdapter2.Component = this._beDefaultPartnerTemplate;
			this.gridButtonEditAdapter2.Field = "DefaultTemplatePartner";
			this.gridButtonEditAdapter2.Label = this._lblDefaultPartnerTemplate;
			// 
			// NodeViewControl
			// 
			this.Controls.Add(this._tcNode);
			this.Name = "NodeViewControl";
			this.Size = new System.Drawing.Size(496, 408);
			((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
			this._tcNode.ResumeLayout(false);
			this._tpGeneral.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._beDefaultPartnerTemplate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._beDefaultSystemPartner.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._txName.Properties)).EndInit();
			this._tpAccessRights.ResumeLayout(false);
			this._pnAccessRight.ResumeLayout(false);
			this._pnAccessDetail.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._chkEditJobs.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._chkCreateUser.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._chkCreateNodes.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._chkCreateJobs.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._beUser.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._grdAccessRights)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this._tpJobDefs.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._grdJobDefs)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._vwAccessRight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
