/*
 * Shows a HarddiskAddress with its Directory field bound to a text box by a TextEditAdapter on the
 * inherited view. A button beside the box opens a folder browser. A chosen path is written into
 * the box and focus returns to it, while an empty result leaves the box as it was.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Quavito.Eva.Gui;
using Quavito.Eva.Gui.XtraAdapters;

using ixneVio.Data;

namespace ixneVio.GuiControls
{
	/// <summary>
	/// Summary description for HarddiskViewControl.
	/// </summary>
	public class HarddiskViewControl : ixneVio.GuiApi.ViewControl
	{
        private System.Windows.Forms.GroupBox _gbEdifactUri;
        private DevExpress.XtraEditors.TextEdit _teDirectoty;
        private System.Windows.Forms.Label _lblDirectory;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter1;
		private System.Windows.Forms.Button btnDirectory;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public HarddiskViewControl() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                if(components != null) {
                    components.Dispose();
                }
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(HarddiskViewControl));
            this._gbEdifactUri = new System.Windows.Forms.GroupBox();
            this._teDirectoty = new DevExpress.XtraEditors.TextEdit();
            this._lblDirectory = new System.Windows.Forms.Label();
            this.textEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
            this.btnDirectory = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
            this._gbEdifactUri.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._teDirectoty.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // view
            // 
            this.view.Adapters.Add(this.textEditAdapter1);
            this.view.ApplicationType = typeof(ixneVio.Data.Application);
            this.view.DataType = typeof(ixneVio.Data.HarddiskAddress);
            this.view.Description = "HarddiskAddress view";
            // 
            // _gbEdifactUri
            // 
            this._gbEdifactUri.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._gbEdifactUri.Controls.Add(this.btnDirectory);
            this._gbEdifactUri.Controls.Add(this._teDirectoty);
            this._gbEdifactUri.Controls.Add(this._lblDirectory);
            this._gbEdifactUri.Location = new System.Drawing.Point(24, 8);
            this._gbEdifactUri.Name = "_gbEdifactUri";
            this._gbEdifactUri.Size = new System.Drawing.Size(328, 176);
            this._gbEdifactUri.TabIndex = 2;
            this._gbEdifactUri.TabStop = false;
            this._gbEdifactUri.Text = "Uri";
            // 
            // _teDirectoty
            // 
            this._teDirectoty.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._teDirectoty.EditValue = "User";
            this._teDirectoty.Location = new System.Drawing.Point(120, 73);
            this._teDirectoty.Name = "_teDirectoty";
            this._teDirectoty.Size = new System.Drawing.Size(160, 22);
            this._teDirectoty.TabIndex = 6;
            // 
            // _lblDirectory
            // 
            this._lblDirectory.Location = new System.Drawing.Point(19, 73);
            this._lblDirectory.Name = "_lblDirectory";
            this._lblDirectory.Size = new System.Drawing.Size(88, 22);
            this._lblDirectory.TabIndex = 4;
            this._lblDirectory.Text = "Directory";
            // 
            // textEditAdapter1
            // 
            this.textEditAdapter1.Component = this._teDirectoty;
            this.textEditAdapter1.Field = "Directory";
            this.textEditAdapter1.Label = this._lblDirectory;
            // 
            // btnDirectory
            // 
            this.btnDirectory.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnDirectory.Image = ((System.Drawing.Image)(resources.GetObject("btnDirectory.Image")));
            this.btnDirectory.Location = new System.Drawing.Point(282, 73);
            this.btnDirectory.Name = "btnDirectory";
            this.btnDirectory.Size = new System.Drawing.Size(32, 22);
            this.btnDirectory.TabIndex = 7;
            this.btnDirectory.Click += new System.EventHandler(this.btnDirectory_Click);
            // 
            // HarddiskViewControl
            // 
            this.Controls.Add(this._gbEdifactUri);
            this.Name = "HarddiskViewControl";
            ((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
            this._gbEdifactUri.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._teDirectoty.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		private void btnDirectory_Click(object sender, System.EventArgs e)
		{
			string directory = this.GetDirectory();
			// A null or empty path counts as no choice, so the current text is kept.
			if (directory == null || directory == String.Empty) return;
			_teDirectoty.Text = directory;
			_teDirectoty.Focus();
		}

		/// <summary>
		/// Shows a modal FolderBrowserDialog and returns SelectedPath without looking at the
		/// DialogResult. The empty-string test in btnDirectory_Click is therefore what filters out
		/// a dialog closed with no path.
		/// </summary>
		private string GetDirectory() {
			FolderBrowserDialog dialog = new FolderBrowserDialog();
			dialog.Description = "Select Directory";
			dialog.ShowDialog();
			return dialog.SelectedPath.ToString();
		}


	}
}
