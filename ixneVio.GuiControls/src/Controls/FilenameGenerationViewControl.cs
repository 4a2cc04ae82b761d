/*
 * Edits a FilenameGenerator object by binding its fields to editors through adapters registered on
 * the inherited view. The FilenameGeneration field goes to a combo box, FilenameMask to a button
 * edit, UseBadCharReplacing to a check box and BadCharReplacingMethod to a second combo box. Each
 * adapter pairs an editor with a field name and a caption control.
 */
namespace ixneVio.GuiControls.Controls
{
	/// <summary>
	/// Summary description for FilenameGenerationViewControl.
	/// </summary>
	public class FilenameGenerationViewControl : ixneVio.GuiApi.ViewControl
	{
		#region Designer Fields

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter comboBoxEditAdapter1;
		/// <summary>
		/// Binds _cbxBadCharHandlingMethod to BadCharReplacingMethod and takes label3 as its
		/// caption.
		/// </summary>
		private Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter comboBoxEditAdapter2;
		/// <summary>
		/// The check edit serves as its own label, so no separate caption label exists for it.
		/// </summary>
		private Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter CheckEditAdapter1;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter1;
		private System.Windows.Forms.Label label3;
		private DevExpress.XtraEditors.CheckEdit _ceUseBadCharHandling;
		private DevExpress.XtraEditors.ComboBoxEdit _cbxBadCharHandlingMethod;
		private DevExpress.XtraEditors.ButtonEdit _beFilenameMask;
		private DevExpress.XtraEditors.ComboBoxEdit _cbxFilenameGeneration;
		/// <summary>
		/// InitializeComponent never assigns this container, so it stays null and the null check in
		/// Dispose skips it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		#endregion Designer Fields

		#region Constructors and Destructors

		public FilenameGenerationViewControl()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion  Constructors and Destructors

		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.comboBoxEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter();
			this.comboBoxEditAdapter2 = new Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter();
			this.label3 = new System.Windows.Forms.Label();
			this.CheckEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter();
			this._ceUseBadCharHandling = new DevExpress.XtraEditors.CheckEdit();
			this.textEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this._cbxBadCharHandlingMethod = new DevExpress.XtraEditors.ComboBoxEdit();
			this._beFilenameMask = new DevExpress.XtraEditors.ButtonEdit();
			this._cbxFilenameGeneration = new DevExpress.XtraEditors.ComboBoxEdit();
			((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._ceUseBadCharHandling.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._cbxBadCharHandlingMethod.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._beFilenameMask.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._cbxFilenameGeneration.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// view
			// 
			this.view.Adapters.Add(this.comboBoxEditAdapter1);
			this.view.Adapters.Add(this.comboBoxEditAdapter2);
			this.view.Adapters.Add(this.textEditAdapter1);
			this.view.Adapters.Add(this.CheckEditAdapter1);
			this.view.ApplicationType = typeof(ixneVio.Data.Application);
			this.view.DataType = typeof(ixneVio.Data.FilenameGenerator);
			this.view.Description = "FilenameGenerator view";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(152, 23);
			this.label1.TabIndex = 2;
			this.label1.Text = "label1";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(152, 23);
			this.label2.TabIndex = 3;
			this.label2.Text = "label2";
			// 
			// comboBoxEditAdapter1
			// 
			this.comboBoxEditAdapter1.Component = this._cbxFilenameGeneration;
			this.comboBoxEditAdapter1.Field = "FilenameGeneration";
			this.comboBoxEditAdapter1.Label = this.label1;
			// 
			// comboBoxEditAdapter2
			// 
			this.comboBoxEditAdapter2.Component = this._cbxBadCharHandlingMethod;
			this.comboBoxEditAdapter2.Field = "BadCharReplacingMethod";
			this.comboBoxEditAdapter2.Label = this.label3;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(10, 125);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(152, 23);
			this.label3.TabIndex = 5;
			this.label3.Text = "label3";
			// 
			// CheckEditAdapter1
			// 
			this.CheckEditAdapter1.Component = this._ceUseBadCharHandling;
			this.CheckEditAdapter1.Field = "UseBadCharReplacing";
			this.CheckEditAdapter1.Label = this._ceUseBadCharHandling;
			// 
			// _ceUseBadCharHandling
			// 
			this._ceUseBadCharHandling.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this._ceUseBadCharHandling.Location = new System.Drawing.Point(168, 90);
			this._ceUseBadCharHandling.Name = "_ceUseBadCharHandling";
			this._ceUseBadCharHandling.Properties.Caption = "RemoveBadCharacters";
			this._ceUseBadCharHandling.Size = new System.Drawing.Size(192, 19);
			this._ceUseBadCharHandling.TabIndex = 2;
			// 
			// textEditAdapter1
			// 
			this.textEditAdapter1.Component = this._beFilenameMask;
			this.textEditAdapter1.Field = "FilenameMask";
			this.textEditAdapter1.Label = this.label2;
			// 
			// _cbxBadCharHandlingMethod
			// 
			this._cbxBadCharHandlingMethod.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this._cbxBadCharHandlingMethod.Location = new System.Drawing.Point(168, 125);
			this._cbxBadCharHandlingMethod.Name = "_cbxBadCharHandlingMethod";
			this._cbxBadCharHandlingMethod.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this._cbxBadCharHandlingMethod.Properties.ImmediatePopup = true;
			this._cbxBadCharHandlingMethod.Size = new System.Drawing.Size(192, 23);
			this._cbxBadCharHandlingMethod.TabIndex = 3;
			// 
			// _beFilenameMask
			// 
			this._beFilenameMask.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this._beFilenameMask.Location = new System.Drawing.Point(168, 48);
			this._beFilenameMask.Name = "_beFilenameMask";
			this._beFilenameMask.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)});
			this._beFilenameMask.Size = new System.Drawing.Size(192, 20);
			this._beFilenameMask.TabIndex = 1;
			// 
			// _cbxFilenameGeneration
			// 
			this._cbxFilenameGeneration.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this._cbxFilenameGeneration.Location = new System.Drawing.Point(168, 8);
			this._cbxFilenameGeneration.Name = "_cbxFilenameGeneration";
			this._cbxFilenameGeneration.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this._cbxFilenameGeneration.Properties.ImmediatePopup = true;
			this._cbxFilenameGeneration.Size = new System.Drawing.Size(192, 23);
			this._cbxFilenameGeneration.TabIndex = 0;
			// 
			// FilenameGenerationViewControl
			// 
			this.Controls.Add(this._ceUseBadCharHandling);
			this.Controls.Add(this.label3);
			this.Controls.Add(this._cbxBadCharHandlingMethod);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this._beFilenameMask);
			this.Controls.Add(this._cbxFilenameGeneration);
			this.Name = "FilenameGenerationViewControl";
			this.Size = new System.Drawing.Size(364, 157);
			((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._ceUseBadCharHandling.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._cbxBadCharHandlingMethod.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._beFilenameMask.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._cbxFilenameGeneration.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

	}
}
