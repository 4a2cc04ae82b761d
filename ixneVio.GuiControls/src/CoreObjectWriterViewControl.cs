/*
 * Edits a CoreObjectWriter object. The designer code binds its Name and CharacterEncoding fields
 * to a text box and a combo box through adapters registered on the view. When the view receives a
 * data instance, view_Assigned fills the Writer Details group box with a second view control. That
 * control is chosen from the writer's config type and bound to the writer's WriterConfig object,
 * so the detail editor follows the kind of writer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace ixneVio.GuiControls
{
	/// <summary>
	/// CoreObjectWriterViewControl
	/// </summary>
	public class CoreObjectWriterViewControl : ixneVio.GuiApi.ViewControl
	{
		private Quavito.Eva.Gui.XtraAdapters.DateEditAdapter dateEditAdapter1;
		private Label _lblName;
		private DevExpress.XtraEditors.TextEdit _teName;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter1;
		/// <summary>
		/// Holds only the detail control that view_Assigned creates; the designer adds no children
		/// to it.
		/// </summary>
		private GroupBox _channelBox;
		private Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter comboBoxEditAdapter2;
		private DevExpress.XtraEditors.ComboBoxEdit _cbCharacterEncoding;
		private Label _lblCharacterEncoding;
		private System.ComponentModel.IContainer components = null;

		public CoreObjectWriterViewControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		// Clean up any resources being used.
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Forms Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.dateEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.DateEditAdapter();
			this._channelBox = new System.Windows.Forms.GroupBox();
			this._lblName = new System.Windows.Forms.Label();
			this._teName = new DevExpress.XtraEditors.TextEdit();
			this.textEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this._cbCharacterEncoding = new DevExpress.XtraEditors.ComboBoxEdit();
			this._lblCharacterEncoding = new System.Windows.Forms.Label();
			this.comboBoxEditAdapter2 = new Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter();
			((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._teName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._cbCharacterEncoding.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// view
			// 
			this.view.Adapters.Add(this.textEditAdapter1);
			this.view.Adapters.Add(this.comboBoxEditAdapter2);
			this.view.ApplicationType = typeof(ixneVio.Data.Application);
			this.view.DataType = typeof(ixneVio.Data.CoreObjectWriter);
			this.view.Description = "CoreObjectWriter view";
			this.view.Assigned += new Quavito.Eva.Gui.ViewEventHandler(this.view_Assigned);
			// 
			// dateEditAdapter1
			// 
			this.dateEditAdapter1.Field = "LastTime";
			// 
			// _channelBox
			// 
			this._channelBox.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)
						);
			this._channelBox.Location = new System.Drawing.Point(8, 80);
			this._channelBox.Name = "_channelBox";
			this._channelBox.Size = new System.Drawing.Size(592, 216);
			this._channelBox.TabIndex = 9;
			this._channelBox.TabStop = false;
			this._channelBox.Text = "Writer Details";
			// 
			// _lblName
			// 
			this._lblName.Location = new System.Drawing.Point(24, 11);
			this._lblName.Name = "_lblName";
			this._lblName.Size = new System.Drawing.Size(160, 23);
			this._lblName.TabIndex = 11;
			this._lblName.Text = "_lblName";
			// 
			// _teName
			// 
			this._teName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
											| System.Windows.Forms.AnchorStyles.Right)));
			this._teName.EditValue = "_teName";
			this._teName.Location = new System.Drawing.Point(208, 11);
			this._teName.Name = "_teName";
			this._teName.Size = new System.Drawing.Size(384, 20);
			this._teName.TabIndex = 12;
			this.textEditAdapter1.Component = this._teName;
			this.textEditAdapter1.Field = "Name";
			this.textEditAdapter1.Label = this._lblName;
			// 
			// _cbCharacterEncoding
			// 
			this._cbCharacterEncoding.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
											| System.Windows.Forms.AnchorStyles.Right)));
			this._cbCharacterEncoding.EditValue = "_cbCharacterEncoding";
			this._cbCharacterEncoding.Location = new System.Drawing.Point(208, 40);
			this._cbCharacterEncoding.Name = "_cbCharacterEncoding";
			this._cbCharacterEncoding.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this._cbCharacterEncoding.Properties.ImmediatePopup = true;
			this._cbCharacterEncoding.Size = new System.Drawing.Size(384, 20);
			this._cbCharacterEncoding.TabIndex = 16;
			// 
			// _lblCharacterEncoding
			// 
			this._lblCharacterEncoding.Location = new System.Drawing.Point(24, 40);
			this._lblCharacterEncoding.Name = "_lblCharacterEncoding";
			this._lblCharacterEncoding.Size = new System.Drawing.Size(160, 23);
			this._lblCharacterEncoding.TabIndex = 15;
			this._lblCharacterEncoding.Text = "_lblCharacterEncoding";
			// 
			// comboBoxEditAdapter2
			// 
			this.comboBoxEditAdapter2.Component = this._cbCharacterEncoding;
			this.comboBoxEditAdapter2.Field = "CharacterEncoding";
			this.comboBoxEditAdapter2.Label = this._lblCharacterEncoding;
			// 
			// CoreObjectWriterViewControl
			// 
			this.Controls.Add(this._cbCharacterEncoding);
			this.Controls.Add(this._lblCharacterEncoding);
			this.Controls.Add(this._teName);
			this.Controls.Add(this._lblName);
			this.Controls.Add(this._channelBox);
			this.Name = "CoreObjectWriterViewControl";
			this.Size = new System.Drawing.Size(608, 304);
			((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._teName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._cbCharacterEncoding.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#region Basic events

		private void view_Assigned(object sender, Quavito.Eva.Gui.ViewEventArgs e)
		{
			ixneVio.Data.CoreObjectWriter writer = this.DataInstance as ixneVio.Data.CoreObjectWriter;
			// Removes the detail control of a previously assigned writer, so a reassigned view
			// hosts only the new one.
			this._channelBox.Controls.Clear();
			Type wt = writer.WriterConfigSystemType;
			// The detail control is found by naming convention: a config type named FooConfig maps
			// to ixneVio.GuiControls.FooConfigViewControl.
			Type vt = ixneVio.BaseLib.PluginManager.GetTypeByName("ixneVio.GuiControls." + wt.Name
			                                                   + "ViewControl");
			// Config types without a matching control fall back to the generic
			// DefaultClassViewControl.
			if( vt == null )
				vt = typeof(DefaultClassViewControl);
			ixneVio.GuiApi.ViewControl vc =
				ixneVio.BaseLib.PluginManager.CreateInstance(vt, new object[0]) as ixneVio.GuiApi.ViewControl;
			// The child gets this control's Context before its DataInstance is set.
			vc.Context = this.Context;
			this._channelBox.Controls.Add(vc);
			vc.Dock = DockStyle.Fill;
			vc.DataInstance = writer.WriterConfig;
			// Registers the child's MainView with this control through AddView.
			this.AddView(vc.MainView);
		}
		#endregion

	}
}
