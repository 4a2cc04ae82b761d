/*
 * Shows an FtpAddress in a view control. A group box holds a label and a DevExpress text box, and
 * one TextEditAdapter links that box and label to the Url field of the inherited view, whose data
 * type is set to FtpAddress.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Quavito.Eva.Gui;
using Quavito.Eva.Gui.XtraAdapters;

using ixneVio.Data;

namespace ixneVio.GuiControls
{
	/// <summary>
	/// Summary description for FtpViewControl.
	/// </summary>
	public class FtpViewControl : ixneVio.GuiApi.ViewControl
	{
        private System.Windows.Forms.GroupBox _gbCIUrl;
        private DevExpress.XtraEditors.TextEdit _teUrl;
        private System.Windows.Forms.Label _lblUrl;
		/// <summary>
		/// Added to the inherited view's Adapters list, with _teUrl as its editing component and
		/// _lblUrl as its label, for the field named "Url".
		/// </summary>
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FtpViewControl() {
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
			// The base disposal runs whether disposing is true or false, after the component
			// container has been released.
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this._gbCIUrl = new System.Windows.Forms.GroupBox();
            this._teUrl = new DevExpress.XtraEditors.TextEdit();
            this._lblUrl = new System.Windows.Forms.Label();
            this.textEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
            ((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
            this._gbCIUrl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._teUrl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // view
            // 
            this.view.Adapters.Add(this.textEditAdapter1);
            this.view.ApplicationType = typeof(ixneVio.Data.Application);
            this.view.DataType = typeof(ixneVio.Data.FtpAddress);
            this.view.Description = "FtpAddress view";
            // 
            // _gbCIUrl
            // 
            this._gbCIUrl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._gbCIUrl.Controls.Add(this._teUrl);
            this._gbCIUrl.Controls.Add(this._lblUrl);
            this._gbCIUrl.Location = new System.Drawing.Point(24, 8);
            this._gbCIUrl.Name = "_gbCIUrl";
            this._gbCIUrl.Size = new System.Drawing.Size(328, 176);
            this._gbCIUrl.TabIndex = 2;
            this._gbCIUrl.TabStop = false;
            this._gbCIUrl.Text = "Url";
            // 
            // _teUrl
            // 
            this._teUrl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._teUrl.EditValue = "Url";
            this._teUrl.Location = new System.Drawing.Point(119, 78);
            this._teUrl.Name = "_teUrl";
            this._teUrl.Size = new System.Drawing.Size(184, 22);
            this._teUrl.TabIndex = 8;
            // 
            // _lblUrl
            // 
            this._lblUrl.Location = new System.Drawing.Point(19, 80);
            this._lblUrl.Name = "_lblUrl";
            this._lblUrl.Size = new System.Drawing.Size(88, 22);
            this._lblUrl.TabIndex = 6;
            this._lblUrl.Text = "Url";
            // 
            // textEditAdapter1
            // 
            this.textEditAdapter1.Component = this._teUrl;
            this.textEditAdapter1.Field = "Url";
            this.textEditAdapter1.Label = this._lblUrl;
            // 
            // FtpViewControl
            // 
            this.Controls.Add(this._gbCIUrl);
            this.Name = "FtpViewControl";
            ((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
            this._gbCIUrl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._teUrl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
