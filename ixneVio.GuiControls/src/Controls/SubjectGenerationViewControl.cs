/*
 * Binds two editors of a SubjectGenerator through adapters on the inherited view: a combo box to
 * SubjectGeneration and a text box to SubjectMask.
 */
namespace ixneVio.GuiControls.Controls
{
	/// <summary>
	/// Editor of a SubjectGenerator: how the subject is made and its mask, as
	/// FilenameGenerationViewControl does for file names.
	/// </summary>
	public class SubjectGenerationViewControl : ixneVio.GuiApi.ViewControl
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter comboBoxEditAdapter1;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter1;
		private DevExpress.XtraEditors.ComboBoxEdit _cbxSubjectGeneration;
		private DevExpress.XtraEditors.TextEdit _teSubjectMask;

		public SubjectGenerationViewControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Each adapter ties a Component to a Field of the view's DataType and to a Label.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.comboBoxEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter();
			this.textEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this._cbxSubjectGeneration = new DevExpress.XtraEditors.ComboBoxEdit();
			this._teSubjectMask = new DevExpress.XtraEditors.TextEdit();
			((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			this.view.Adapters.Add(this.comboBoxEditAdapter1);
			this.view.Adapters.Add(this.textEditAdapter1);
			this.view.ApplicationType = typeof(ixneVio.Data.Application);
			this.view.DataType = typeof(ixneVio.Data.SubjectGenerator);
			this.view.Description = "SubjectGenerator view";
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Size = new System.Drawing.Size(152, 23);
			this.label2.Location = new System.Drawing.Point(8, 48);
			this.label2.Size = new System.Drawing.Size(152, 23);
			this.comboBoxEditAdapter1.Component = this._cbxSubjectGeneration;
			this.comboBoxEditAdapter1.Field = "SubjectGeneration";
			this.comboBoxEditAdapter1.Label = this.label1;
			this.textEditAdapter1.Component = this._teSubjectMask;
			this.textEditAdapter1.Field = "SubjectMask";
			this.textEditAdapter1.Label = this.label2;
			this._cbxSubjectGeneration.Location = new System.Drawing.Point(168, 8);
			this._cbxSubjectGeneration.Size = new System.Drawing.Size(192, 23);
			this._cbxSubjectGeneration.TabIndex = 0;
			this._teSubjectMask.Location = new System.Drawing.Point(168, 48);
			this._teSubjectMask.Size = new System.Drawing.Size(192, 20);
			this._teSubjectMask.TabIndex = 1;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this._cbxSubjectGeneration);
			this.Controls.Add(this._teSubjectMask);
			this.Name = "SubjectGenerationViewControl";
			this.Size = new System.Drawing.Size(364, 80);
			((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
