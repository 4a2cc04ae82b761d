/*
 * Defines a Windows Forms view control with a single text editor for the Id field of an
 * EdiIntAddress, placed with its label in a group box. InitializeComponent adds one
 * TextEditAdapter to the inherited view and ties that editor and label to the "Id" field.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quavito.Eva;
using Quavito.Eva.Gui;
using ViewControl = ixneVio.GuiApi.ViewControl;
using Quavito.Eva.Gui.XtraAdapters;
using ixneVio.Data;
using ixneVio.GuiApi;
using DevExpress.XtraEditors;

namespace ixneVio.GuiControls {
	public class EdiIntViewControl : ViewControl {
		private GroupBox _gbCIId;
		private TextEdit _teId;
		private Label _lblId;
		/// <summary>
		/// Ties _teId and _lblId to the "Id" field through its Component, Field and Label
		/// properties.
		/// </summary>
		private TextEditAdapter textEditAdapter1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Builds the group box, editor, label and adapter before the control is first shown.
		/// </summary>
		public EdiIntViewControl() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			// Runs whether or not disposing is true, so the base control still releases its own
			// resources.
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this._gbCIId = new System.Windows.Forms.GroupBox();
			this._teId = new DevExpress.XtraEditors.TextEdit();
			this._lblId = new System.Windows.Forms.Label();
			this.textEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
			this._gbCIId.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._teId.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// view
			// 
			this.view.Adapters.Add(this.textEditAdapter1);
			this.view.ApplicationType = typeof(ixneVio.Data.Application);
			this.view.DataType = typeof(ixneVio.Data.EdiIntAddress);
			this.view.Description = "EdiIntAddress view";
			// 
			// _gbCIId
			// 
			this._gbCIId.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)); 
			this._gbCIId.Controls.Add(this._teId);
			this._gbCIId.Controls.Add(this._lblId);
			this._gbCIId.Location = new System.Drawing.Point(24, 8);
			this._gbCIId.Name = "_gbCIId";
			this._gbCIId.Size = new System.Drawing.Size(328, 176);
			this._gbCIId.TabIndex = 3;
			this._gbCIId.TabStop = false;
			this._gbCIId.Text = "Id";
			// 
			// _teId
			// 
			this._teId.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this._teId.EditValue = "Url";
			this._teId.Location = new System.Drawing.Point(119, 78);
			this._teId.Name = "_teId";
			this._teId.Size = new System.Drawing.Size(184, 22);
			this._teId.TabIndex = 8;
			// 
			// _lblId
			// 
			this._lblId.Location = new System.Drawing.Point(19, 80);
			this._lblId.Name = "_lblId";
			this._lblId.Size = new System.Drawing.Size(88, 22);
			this._lblId.TabIndex = 6;
			this._lblId.Text = "Url";
			// 
			// textEditAdapter1
			// 
			this.textEditAdapter1.Component = this._teId;
			this.textEditAdapter1.Field = "Id";
			this.textEditAdapter1.Label = this._lblId;
			// 
			// EdiIntViewControl
			// 
			this.Controls.Add(this._gbCIId);
			this.Name = "EdiIntViewControl";
			((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
			this._gbCIId.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._teId.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
