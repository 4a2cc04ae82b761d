/*
 * A ViewControl that shows one ProcessInstance on three tabs: General, Messages and Tasks.
 * InitializeComponent adds one adapter per editor to the inherited view and sets view.DataType and
 * view.ApplicationType. Each adapter pairs an editor with a field name through Field, and most
 * also name a caption control through Label. The registration happens inside the BeginInit/EndInit
 * bracket on view.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ixneVio.GuiApi;
using ixneVio.Api;
using ixneVio.Data;

using DevExpress.XtraEditors;
using Quavito.Eva;
using Quavito.Eva.Gui;

namespace ixneVio.GuiControls
{
	/// <summary>
	/// Shows one ixneVio.Data.ProcessInstance. Each editor is tied to a data field by an adapter
	/// added to view.Adapters, so a new control also needs its own adapter with Field set and
	/// registered there, or it stays unbound.
	/// </summary>
	public class ProcessInstanceViewControl : ixneVio.GuiApi.ViewControl
	{
		#region Fields

		private System.Windows.Forms.TabControl _tc;
		private System.Windows.Forms.TabPage _tpGeneral;
		private DevExpress.XtraEditors.TextEdit _teName;
		private System.Windows.Forms.Label _lblName;
		/// <summary>
		/// Binds _teName to the Name field, with _lblName as its caption.
		/// </summary>
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter1;
		private System.Windows.Forms.Label _lblState;
		private DevExpress.XtraEditors.TextEdit _teState;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter2;
		private System.Windows.Forms.Label _lblStartDate;
		private DevExpress.XtraEditors.DateEdit _deStartDate;
		private DevExpress.XtraEditors.DateEdit _deEndDate;
		private System.Windows.Forms.Label _lblEndDate;
		private DevExpress.XtraEditors.ButtonEdit _beRuntimeSession;
		private System.Windows.Forms.Label _lblRuntimeSession;
		private Quavito.Eva.Gui.XtraAdapters.DateEditAdapter dateEditAdapter1;
		private Quavito.Eva.Gui.XtraAdapters.DateEditAdapter dateEditAdapter2;
		/// <summary>
		/// Binds the button editor _beRuntimeSession to the RuntimeSession field.
		/// </summary>
		private Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter gridButtonEditAdapter1;
		private System.Windows.Forms.TabPage _tpMessages;
		private DevExpress.XtraGrid.GridControl _gcMessages;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private System.Windows.Forms.TabPage _tpTasks;
		private DevExpress.XtraGrid.GridControl _gcTasks;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
		/// <summary>
		/// Binds the Messages grid, and its Label is the _tpMessages tab page rather than a Label
		/// control; gridControlAdapter2 does the same for Tasks.
		/// </summary>
		private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter gridControlAdapter1;
		private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter gridControlAdapter2;
		private DevExpress.XtraEditors.PictureEdit _peState;
		/// <summary>
		/// Binds the picture editor _peState to StateIconLarge with no caption. It is the only
		/// adapter given CommitType.ByDemand, while the others keep their default.
		/// </summary>
		private Quavito.Eva.Gui.XtraAdapters.PictureEditAdapter pictureEditAdapter1;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#endregion

		//********************************************************************************
		#region Methods

		public ProcessInstanceViewControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container is disposed only on an explicit dispose, while base.Dispose
			// runs in both cases.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._tc = new System.Windows.Forms.TabControl();
			this._tpGeneral = new System.Windows.Forms.TabPage();
			this._lblRuntimeSession = new System.Windows.Forms.Label();
			this._beRuntimeSession = new DevExpress.XtraEditors.ButtonEdit();
			this._lblStartDate = new System.Windows.Forms.Label();
			this._lblEndDate = new System.Windows.Forms.Label();
			this._deEndDate = new DevExpress.XtraEditors.DateEdit();
			this._deStartDate = new DevExpress.XtraEditors.DateEdit();
			this._lblState = new System.Windows.Forms.Label();
			this._teState = new DevExpress.XtraEditors.TextEdit();
			this._lblName = new System.Windows.Forms.Label();
			this._teName = new DevExpress.XtraEditors.TextEdit();
			this._tpMessages = new System.Windows.Forms.TabPage();
			this._gcMessages = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this._tpTasks = new System.Windows.Forms.TabPage();
			this._gcTasks = new DevExpress.XtraGrid.GridControl();
			this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.textEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this.textEditAdapter2 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this.dateEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.DateEditAdapter();
			this.dateEditAdapter2 = new Quavito.Eva.Gui.XtraAdapters.DateEditAdapter();
			this.gridButtonEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter();
			this.gridControlAdapter1 = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
			this.gridControlAdapter2 = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
			this._peState = new DevExpress.XtraEditors.PictureEdit();
			this.pictureEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.PictureEditAdapter();
			((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
			this._tc.SuspendLayout();
			this._tpGeneral.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._beRuntimeSession.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._deEndDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._deStartDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._teState.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._teName.Properties)).BeginInit();
			this._tpMessages.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._gcMessages)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this._tpTasks.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._gcTasks)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._peState.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// view
			// 
			this.view.Adapters.Add(this.textEditAdapter1);
			this.view.Adapters.Add(this.textEditAdapter2);
			this.view.Adapters.Add(this.dateEditAdapter1);
			this.view.Adapters.Add(this.dateEditAdapter2);
			this.view.Adapters.Add(this.gridButtonEditAdapter1);
			this.view.Adapters.Add(this.gridControlAdapter1);
			this.view.Adapters.Add(this.gridControlAdapter2);
			this.view.Adapters.Add(this.pictureEditAdapter1);
			this.view.ApplicationType = typeof(ixneVio.Data.Application);
			this.view.DataType = typeof(ixneVio.Data.ProcessInstance);
			this.view.Description = "ProcessInstance view";
			// 
			// _tc
			// 
			this._tc.Controls.Add(this._tpGeneral);
			this._tc.Controls.Add(this._tpMessages);
			this._tc.Controls.Add(this._tpTasks);
			this._tc.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tc.Location = new System.Drawing.Point(0, 0);
			this._tc.Name = "_tc";
			this._tc.SelectedIndex = 0;
			this._tc.Size = new System.Drawing.Size(504, 312);
			this._tc.TabIndex = 0;
			// 
			// _tpGeneral
			// 
			this._tpGeneral.Controls.Add(this._peState);
			this._tpGeneral.Controls.Add(this._lblRuntimeSession);
			this._tpGeneral.Controls.Add(this._beRuntimeSession);
			this._tpGeneral.Controls.Add(this._lblStartDate);
			this._tpGeneral.Controls.Add(this._lblEndDate);
			this._tpGeneral.Controls.Add(this._deEndDate);
			this._tpGeneral.Controls.Add(this._deStartDate);
			this._tpGeneral.Controls.Add(this._lblState);
			this._tpGeneral.Controls.Add(this._teState);
			this._tpGeneral.Controls.Add(this._lblName);
			this._tpGeneral.Controls.Add(this._teName);
			this._tpGeneral.Location = new System.Drawing.Point(4, 22);
			this._tpGeneral.Name = "_tpGeneral";
			this._tpGeneral.Size = new System.Drawing.Size(496, 286);
			this._tpGeneral.TabIndex = 0;
			this._tpGeneral.Text = "General";
			// 
			// _lblRuntimeSession
			// 
			this._lblRuntimeSession.Location = new System.Drawing.Point(16, 216);
			this._lblRuntimeSession.Name = "_lblRuntimeSession";
			this._lblRuntimeSession.TabIndex = 10;
			this._lblRuntimeSession.Text = "RuntimeSession";
			// 
			// _beRuntimeSession
			// 
			this._beRuntimeSession.EditValue = "buttonEdit1";
			this._beRuntimeSession.Location = new System.Drawing.Point(160, 216);
			this._beRuntimeSession.Name = "_beRuntimeSession";
			this._beRuntimeSession.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																													   new DevExpress.XtraEditors.Controls.EditorButton()});
			this._beRuntimeSession.Size = new System.Drawing.Size(328, 20);
			this._beRuntimeSession.TabIndex = 9;
			// 
			// _lblStartDate
			// 
			this._lblStartDate.Location = new System.Drawing.Point(16, 136);
			this._lblStartDate.Name = "_lblStartDate";
			this._lblStartDate.TabIndex = 8;
			this._lblStartDate.Text = "StartDate";
			// 
			// _lblEndDate
			// 
			this._lblEndDate.Location = new System.Drawing.Point(16, 168);
			this._lblEndDate.Name = "_lblEndDate";
			this._lblEndDate.TabIndex = 7;
			this._lblEndDate.Text = "EndDate";
			this._lblEndDate.Click += new System.EventHandler(this.label1_Click);
			// 
			// _deEndDate
			// 
			this._deEndDate.EditValue = new System.DateTime(2005, 1, 20, 0, 0, 0, 0);
			this._deEndDate.Location = new System.Drawing.Point(160, 168);
			this._deEndDate.Name = "_deEndDate";
			this._deEndDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this._deEndDate.Size = new System.Drawing.Size(152, 20);
			this._deEndDate.TabIndex = 6;
			// 
			// _deStartDate
			// 
			this._deStartDate.EditValue = new System.DateTime(2005, 1, 20, 0, 0, 0, 0);
			this._deStartDate.Location = new System.Drawing.Point(160, 136);
			this._deStartDate.Name = "_deStartDate";
			this._deStartDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												  new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this._deStartDate.Size = new System.Drawing.Size(152, 20);
			this._deStartDate.TabIndex = 5;
			// 
			// _lblState
			// 
			this._lblState.Location = new System.Drawing.Point(16, 72);
			this._lblState.Name = "_lblState";
			this._lblState.TabIndex = 3;
			this._lblState.Text = "State";
			// 
			// _teState
			// 
			this._teState.EditValue = "textEdit1";
			this._teState.Location = new System.Drawing.Point(248, 64);
			this._teState.Name = "_teState";
			this._teState.Size = new System.Drawing.Size(232, 20);
			this._teState.TabIndex = 2;
			// 
			// _lblName
			// 
			this._lblName.Location = new System.Drawing.Point(16, 16);
			this._lblName.Name = "_lblName";
			this._lblName.TabIndex = 1;
			this._lblName.Text = "Name";
			// 
			// _teName
			// 
			this._teName.EditValue = "textEdit1";
			this._teName.Location = new System.Drawing.Point(152, 16);
			this._teName.Name = "_teName";
			this._teName.Size = new System.Drawing.Size(328, 20);
			this._teName.TabIndex = 0;
			// 
			// _tpMessages
			// 
			this._tpMessages.Controls.Add(this._gcMessages);
			this._tpMessages.Location = new System.Drawing.Point(4, 22);
			this._tpMessages.Name = "_tpMessages";
			this._tpMessages.Size = new System.Drawing.Size(496, 286);
			this._tpMessages.TabIndex = 1;
			this._tpMessages.Text = "Messages";
			// 
			// _gcMessages
			// 
			this._gcMessages.Dock = System.Windows.Forms.DockStyle.Fill;
			this._gcMessages.EmbeddedNavigator.Name = "";
			this._gcMessages.Location = new System.Drawing.Point(0, 0);
			this._gcMessages.MainView = this.gridView1;
			this._gcMessages.Name = "_gcMessages";
			this._gcMessages.Size = new System.Drawing.Size(496, 286);
			this._gcMessages.TabIndex = 0;
			this._gcMessages.Text = "gridControl1";
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this._gcMessages;
			this.gridView1.Name = "gridView1";
			// 
			// _tpTasks
			// 
			this._tpTasks.Controls.Add(this._gcTasks);
			this._tpTasks.Location = new System.Drawing.Point(4, 22);
			this._tpTasks.Name = "_tpTasks";
			this._tpTasks.Size = new System.Drawing.Size(496, 286);
			this._tpTasks.TabIndex = 2;
			this._tpTasks.Text = "Tasks";
			// 
			// _gcTasks
			// 
			this._gcTasks.Dock = System.Windows.Forms.DockStyle.Fill;
			this._gcTasks.EmbeddedNavigator.Name = "";
			this._gcTasks.Location = new System.Drawing.Point(0, 0);
			this._gcTasks.MainView = this.gridView2;
			this._gcTasks.Name = "_gcTasks";
			this._gcTasks.Size = new System.Drawing.Size(496, 286);
			this._gcTasks.TabIndex = 0;
			this._gcTasks.Text = "gridControl1";
			// 
			// gridView2
			// 
			this.gridView2.GridControl = this._gcTasks;
			this.gridView2.Name = "gridView2";
			// 
			// textEditAdapter1
			// 
			this.textEditAdapter1.Component = this._teName;
			this.textEditAdapter1.Field = "Name";
			this.textEditAdapter1.Label = this._lblName;
			// 
			// textEditAdapter2
			// 
			this.textEditAdapter2.Component = this._teState;
			this.textEditAdapter2.Field = "State";
			this.textEditAdapter2.Label = this._lblState;
			// 
			// dateEditAdapter1
			// 
			this.dateEditAdapter1.Component = this._deStartDate;
			this.dateEditAdapter1.Field = "StartDate";
			this.dateEditAdapter1.Label = this._lblStartDate;
			// 
			// dateEditAdapter2
			// 
			this.dateEditAdapter2.Component = this._deEndDate;
			this.dateEditAdapter2.Field = "EndDate";
			this.dateEditAdapter2.Label = this._lblEndDate;
			// 
			// gridButtonEditAdapter1
			// 
			this.gridButtonEditAdapter1.Component = this._beRuntimeSession;
			this.gridButtonEditAdapter1.Field = "RuntimeSession";
			this.gridButtonEditAdapter1.Label = this._lblRuntimeSession;
			// 
			// gridControlAdapter1
			// 
			this.gridControlAdapter1.Component = this._gcMessages;
			this.gridControlAdapter1.Field = "Messages";
			this.gridControlAdapter1.Label = this._tpMessages;
			// 
			// gridControlAdapter2
			// 
			this.gridControlAdapter2.Component = this._gcTasks;
			this.gridControlAdapter2.Field = "Tasks";
			this.gridControlAdapter2.Label = this._tpTasks;
			// 
			// _peState
			// 
			this._peState.Location = new System.Drawing.Point(152, 48);
			this._peState.Name = "_peState";
			this._peState.Size = new System.Drawing.Size(80, 64);
			this._peState.TabIndex = 11;
			// 
			// pictureEditAdapter1
			// 
			this.pictureEditAdapter1.CommitType = Quavito.Eva.Gui.CommitType.ByDemand;
			this.pictureEditAdapter1.Component = this._peState;
			this.pictureEditAdapter1.Field = "StateIconLarge";
			// 
			// ProcessInstanceViewControl
			// 
			this.Controls.Add(this._tc);
			this.Name = "ProcessInstanceViewControl";
			this.Size = new System.Drawing.Size(504, 312);
			this._tc.ResumeLayout(false);
			this._tpGeneral.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._beRuntimeSession.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._deEndDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._deStartDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._teState.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._teName.Properties)).EndInit();
			this._tpMessages.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._gcMessages)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this._tpTasks.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._gcTasks)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._peState.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#endregion

		#region Event handlers.

		private void label1_Click(object sender, System.EventArgs e)
		{
		
		}

		#endregion
	}
}
