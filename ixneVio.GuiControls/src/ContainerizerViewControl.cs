/*
 * Edits an EntityContainerizer through the inherited view. Binding adapters tie the name text box
 * and the scope, containerizer type and object writer combo boxes on the General tab to fields
 * with the same names. Two detail adapters pass the FilenameGenerator and SubjectGenerator fields
 * into nested views. When a nested view is assigned, its handler calls
 * InitContainerizerViewControl to put a plugin editor for that generator on the matching tab, and
 * keeps the editor in _vc1 or _vc2 so the next assignment can dispose it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Eva.Gui;
using ixneVio.Data;
using MessageBox = System.Windows.Forms.MessageBox;

namespace ixneVio.GuiControls
{
	public class ContainerizerViewControl : ixneVio.GuiApi.ViewControl
	{
		private System.Windows.Forms.TabControl _tc;
		private System.Windows.Forms.TabPage _tpGeneral;
		private System.Windows.Forms.TabPage _tpFilenameGeneration;
		private System.Windows.Forms.TabPage _tpSubjectGeneration;
		private DevExpress.XtraEditors.ComboBoxEdit _cbxContainerizerType;
		private System.Windows.Forms.Label label3;
		private DevExpress.XtraEditors.ComboBoxEdit _cbxScope;
		private System.Windows.Forms.Label label2;
		private DevExpress.XtraEditors.TextEdit _teName;
		private System.Windows.Forms.Label label1;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter1;
		private Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter comboBoxEditAdapter1;
		private Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter comboBoxEditAdapter2;
		private DevExpress.XtraEditors.ComboBoxEdit _cbxObjectWriter;
		private System.Windows.Forms.Label label4;
		private Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter comboBoxEditAdapter3;
		/// <summary>
		/// Current editor for the filename generator; null until the filename view is first
		/// assigned, then replaced on each later assignment.
		/// </summary>
		private ixneVio.GuiApi.ViewControl _vc1;
		/// <summary>
		/// Same role as _vc1, for the subject generator view.
		/// </summary>
		private ixneVio.GuiApi.ViewControl _vc2;
		private Quavito.Eva.Gui.View _vwFileNameGenerator;
		private Quavito.Eva.Gui.DetailAdapter _adpFilenameGen;
		private Quavito.Eva.Gui.DetailAdapter _adpSubjectGen;
		private Quavito.Eva.Gui.View _vwSubjectGenerator;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public ContainerizerViewControl()
		{
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components holds the two nested generator views, which were created with it.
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
			this.components = new System.ComponentModel.Container();
			this._tc = new System.Windows.Forms.TabControl();
			this._tpGeneral = new System.Windows.Forms.TabPage();
			this.label4 = new System.Windows.Forms.Label();
			this._cbxObjectWriter = new DevExpress.XtraEditors.ComboBoxEdit();
			this._cbxContainerizerType = new DevExpress.XtraEditors.ComboBoxEdit();
			this.label3 = new System.Windows.Forms.Label();
			this._cbxScope = new DevExpress.XtraEditors.ComboBoxEdit();
			this.label2 = new System.Windows.Forms.Label();
			this._teName = new DevExpress.XtraEditors.TextEdit();
			this.label1 = new System.Windows.Forms.Label();
			this._tpFilenameGeneration = new System.Windows.Forms.TabPage();
			this._tpSubjectGeneration = new System.Windows.Forms.TabPage();
			this.textEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this.comboBoxEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter();
			this.comboBoxEditAdapter2 = new Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter();
			this.comboBoxEditAdapter3 = new Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter();
			this._vwFileNameGenerator = new Quavito.Eva.Gui.View(this.components);
			this._adpFilenameGen = new Quavito.Eva.Gui.DetailAdapter();
			this._vwSubjectGenerator = new Quavito.Eva.Gui.View(this.components);
			this._adpSubjectGen = new Quavito.Eva.Gui.DetailAdapter();
			((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
			this._tc.SuspendLayout();
			this._tpGeneral.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._cbxObjectWriter.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._cbxContainerizerType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._cbxScope.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._teName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._vwFileNameGenerator)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._vwSubjectGenerator)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// view
			// 
			this.view.Adapters.AddRange(new Quavito.Eva.Gui.IBindingAdapter[] {
																			   this.textEditAdapter1,
																			   this.comboBoxEditAdapter1,
																			   this.comboBoxEditAdapter2,
																			   this.comboBoxEditAdapter3,
																			   this._adpFilenameGen,
																			   this._adpSubjectGen});
			this.view.ApplicationType = typeof(ixneVio.Data.Application);
			this.view.DataType = typeof(ixneVio.Data.EntityContainerizer);
			this.view.Description = "EntityContainerizer view";
			// 
			// _tc
			// 
			this._tc.Controls.Add(this._tpGeneral);
			this._tc.Controls.Add(this._tpFilenameGeneration);
			this._tc.Controls.Add(this._tpSubjectGeneration);
			this._tc.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tc.Location = new System.Drawing.Point(0, 0);
			this._tc.Name = "_tc";
			this._tc.SelectedIndex = 0;
			this._tc.Size = new System.Drawing.Size(364, 188);
			this._tc.TabIndex = 0;
			// 
			// _tpGeneral
			// 
			this._tpGeneral.Controls.Add(this.label4);
			this._tpGeneral.Controls.Add(this._cbxObjectWriter);
			this._tpGeneral.Controls.Add(this._cbxContainerizerType);
			this._tpGeneral.Controls.Add(this.label3);
			this._tpGeneral.Controls.Add(this._cbxScope);
			this._tpGeneral.Controls.Add(this.label2);
			this._tpGeneral.Controls.Add(this._teName);
			this._tpGeneral.Controls.Add(this.label1);
			this._tpGeneral.Location = new System.Drawing.Point(4, 22);
			this._tpGeneral.Name = "_tpGeneral";
			this._tpGeneral.Size = new System.Drawing.Size(356, 162);
			this._tpGeneral.TabIndex = 0;
			this._tpGeneral.Text = "General";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 111);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(128, 24);
			this.label4.TabIndex = 13;
			this.label4.Text = "label4";
			// 
			// _cbxObjectWriter
			// 
			this._cbxObjectWriter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._cbxObjectWriter.EditValue = "CoreObjectWriter";
			this._cbxObjectWriter.Location = new System.Drawing.Point(144, 112);
			this._cbxObjectWriter.Name = "_cbxObjectWriter";
			this._cbxObjectWriter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																													 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this._cbxObjectWriter.Properties.ImmediatePopup = true;
			this._cbxObjectWriter.Size = new System.Drawing.Size(200, 22);
			this._cbxObjectWriter.TabIndex = 12;
			// 
			// _cbxContainerizerType
			// 
			this._cbxContainerizerType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._cbxContainerizerType.EditValue = "ContainerizerTypeName";
			this._cbxContainerizerType.Location = new System.Drawing.Point(144, 80);
			this._cbxContainerizerType.Name = "_cbxContainerizerType";
			this._cbxContainerizerType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																														 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this._cbxContainerizerType.Properties.ImmediatePopup = true;
			this._cbxContainerizerType.Size = new System.Drawing.Size(200, 22);
			this._cbxContainerizerType.TabIndex = 11;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 80);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(128, 23);
			this.label3.TabIndex = 10;
			this.label3.Text = "label3";
			// 
			// _cbxScope
			// 
			this._cbxScope.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._cbxScope.EditValue = "Scope";
			this._cbxScope.Location = new System.Drawing.Point(144, 48);
			this._cbxScope.Name = "_cbxScope";
			this._cbxScope.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this._cbxScope.Properties.ImmediatePopup = true;
			this._cbxScope.Size = new System.Drawing.Size(200, 22);
			this._cbxScope.TabIndex = 9;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(128, 23);
			this.label2.TabIndex = 8;
			this.label2.Text = "label2";
			// 
			// _teName
			// 
			this._teName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._teName.EditValue = "Name";
			this._teName.Location = new System.Drawing.Point(144, 16);
			this._teName.Name = "_teName";
			this._teName.Size = new System.Drawing.Size(200, 22);
			this._teName.TabIndex = 7;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(128, 23);
			this.label1.TabIndex = 6;
			this.label1.Text = "label1";
			// 
			// _tpFilenameGeneration
			// 
			this._tpFilenameGeneration.Location = new System.Drawing.Point(4, 22);
			this._tpFilenameGeneration.Name = "_tpFilenameGeneration";
			this._tpFilenameGeneration.Size = new System.Drawing.Size(356, 162);
			this._tpFilenameGeneration.TabIndex = 1;
			this._tpFilenameGeneration.Text = "Filenames";
			// 
			// _tpSubjectGeneration
			// 
			this._tpSubjectGeneration.Location = new System.Drawing.Point(4, 22);
			this._tpSubjectGeneration.Name = "_tpSubjectGeneration";
			this._tpSubjectGeneration.Size = new System.Drawing.Size(356, 162);
			this._tpSubjectGeneration.TabIndex = 2;
			this._tpSubjectGeneration.Text = "Subject";
			// 
			// textEditAdapter1
			// 
			this.textEditAdapter1.Component = this._teName;
			this.textEditAdapter1.Field = "Name";
			this.textEditAdapter1.Label = this.label1;
			// 
			// comboBoxEditAdapter1
			// 
			this.comboBoxEditAdapter1.Component = this._cbxScope;
			this.comboBoxEditAdapter1.Field = "Scope";
			this.comboBoxEditAdapter1.Label = this.label2;
			// 
			// comboBoxEditAdapter2
			// 
			this.comboBoxEditAdapter2.Component = this._cbxContainerizerType;
			this.comboBoxEditAdapter2.Field = "ContainerizerTypeName";
			this.comboBoxEditAdapter2.Label = this.label3;
			// 
			// comboBoxEditAdapter3
			// 
			this.comboBoxEditAdapter3.Component = this._cbxObjectWriter;
			this.comboBoxEditAdapter3.Field = "CoreObjectWriter";
			this.comboBoxEditAdapter3.Label = this.label4;
			// 
			// _vwFileNameGenerator
			// 
			this._vwFileNameGenerator.ApplicationType = typeof(ixneVio.Data.Application);
			this._vwFileNameGenerator.DataType = typeof(ixneVio.Data.FilenameGenerator);
			this._vwFileNameGenerator.Description = "FilenameGenerator view";
			this._vwFileNameGenerator.HostingControl = this;
			this._vwFileNameGenerator.Assigned += new Quavito.Eva.Gui.ViewEventHandler(this._vwFileNameGenerator_Assigned);
			// 
			// _adpFilenameGen
			// 
			this._adpFilenameGen.Component = this._vwFileNameGenerator;
			this._adpFilenameGen.Field = "FilenameGenerator";
			// 
			// _vwSubjectGenerator
			// 
			this._vwSubjectGenerator.ApplicationType = typeof(ixneVio.Data.Application);
			this._vwSubjectGenerator.DataType = typeof(ixneVio.Data.SubjectGenerator);
			this._vwSubjectGenerator.Description = "SubjectGenerator view";
			this._vwSubjectGenerator.HostingControl = this;
			this._vwSubjectGenerator.Assigned += new Quavito.Eva.Gui.ViewEventHandler(this._vwSubjectGenerator_Assigned);
			// 
			// _adpSubjectGen
			// 
			this._adpSubjectGen.Component = this._vwSubjectGenerator;
			this._adpSubjectGen.Field = "SubjectGenerator";
			// 
			// ContainerizerViewControl
			// 
			this.Controls.Add(this._tc);
			this.Name = "ContainerizerViewControl";
			((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
			this._tc.ResumeLayout(false);
			this._tpGeneral.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._cbxObjectWriter.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._cbxContainerizerType.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._cbxScope.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._teName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._vwFileNameGenerator)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._vwSubjectGenerator)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void _vwFileNameGenerator_Assigned(object sender, Quavito.Eva.Gui.ViewEventArgs e)
		{
			try 
			{
				// The as cast passes null when the view holds no FilenameGenerator, which selects
				// the EmptyControl branch.
				this.InitContainerizerViewControl(_vwFileNameGenerator.DataInstance as FilenameGenerator, ref _vc1);
			} 
			catch(Exception ex) 
			{ 
				// Exceptions from plugin creation or binding end here and are shown in a dialog
				// titled with the exception source.
				MessageBox.Show(ex.Message,"ixneVio " + ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void _vwSubjectGenerator_Assigned(object sender, Quavito.Eva.Gui.ViewEventArgs e)
		{
			try 
			{
				this.InitContainerizerViewControl(_vwSubjectGenerator.DataInstance as SubjectGenerator, ref _vc2);
			} 
			catch(Exception ex) 
			{ 
				MessageBox.Show(ex.Message,"ixneVio " + ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// vc is passed by ref so the caller's field holds the new control; the type checks compare
		/// exact runtime types, so a subclass of either generator matches neither branch.
		/// </summary>
		private void InitContainerizerViewControl( object generator, ref ixneVio.GuiApi.ViewControl vc) 
		{
			// Disposing a WinForms control also removes it from its tab page.
			if(vc != null)
				vc.Dispose();

			if(generator == null)
				vc = ixneVio.BaseLib.PluginManager.CreateInstance("ixneVio.GuiControls.EmptyControl") as ixneVio.GuiApi.ViewControl;
			else if(generator.GetType() == typeof(FilenameGenerator)) 
			{
				vc = ixneVio.BaseLib.PluginManager.CreateInstance("ixneVio.GuiControls.Controls.FilenameGenerationViewControl") as ixneVio.GuiApi.ViewControl;
				this._tpFilenameGeneration.Controls.Add(vc);
				// CreateInstance is cast with as, so a result that is not a ViewControl leaves vc
				// null and skips the data assignment.
				if(vc != null) vc.DataInstance = generator as FilenameGenerator;
			} 
			else if(generator.GetType() == typeof(SubjectGenerator)) 
			{
				vc = ixneVio.BaseLib.PluginManager.CreateInstance("ixneVio.GuiControls.Controls.SubjectGenerationViewControl") as ixneVio.GuiApi.ViewControl;
				this._tpSubjectGeneration.Controls.Add(vc);
				if(vc != null) vc.DataInstance = generator as SubjectGenerator;
			}
			if(vc == null) return;
			// The child gets this control's Context, then fills its tab page, whose designer size
			// is 356 by 162.
			vc.Context = this.Context;
			
			vc.Dock = System.Windows.Forms.DockStyle.Fill;
			vc.Location = new System.Drawing.Point(0, 0);
			vc.Size = new System.Drawing.Size(356, 162);
			vc.TabIndex = 0;
		}
	}
}
