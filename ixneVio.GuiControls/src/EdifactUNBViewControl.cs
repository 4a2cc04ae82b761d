/*
 * Defines a view control for an EdifactUNBAddress with three text editors, for Id, Type and Route,
 * in one group box. Each editor and its label are tied to one field by a separate TextEditAdapter,
 * and all three adapters are registered with the inherited view.
 */
using System;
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
	public class EdifactUNBViewControl : ViewControl {
		private GroupBox _gbEdifactUri;
		/// <summary>
		/// Ties _teEdifactId and _lblID to the "Id" field.
		/// </summary>
		private TextEditAdapter textEditAdapter1;
		/// <summary>
		/// Ties _teIlnType and _lblType to the "Type" field.
		/// </summary>
		private TextEditAdapter textEditAdapter2;
		private Label _lblType;
		private Label _lblID;
		private TextEdit _teEdifactId;
		/// <summary>
		/// This 32-pixel editor is not anchored right, so it keeps its width when the control
		/// grows, while the Id and Route editors stretch.
		/// </summary>
		private TextEdit _teIlnType;
		private TextEdit _teRoute;
		private Label _lblRoute;
		/// <summary>
		/// Ties _teRoute and _lblRoute to the "Route" field.
		/// </summary>
		private TextEditAdapter textEditAdapter3;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public EdifactUNBViewControl() {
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
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this._gbEdifactUri = new System.Windows.Forms.GroupBox();
			this._lblRoute = new System.Windows.Forms.Label();
			this._teRoute = new DevExpress.XtraEditors.TextEdit();
			this._teIlnType = new DevExpress.XtraEditors.TextEdit();
			this._teEdifactId = new DevExpress.XtraEditors.TextEdit();
			this._lblType = new System.Windows.Forms.Label();
			this._lblID = new System.Windows.Forms.Label();
			this.textEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this.textEditAdapter2 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this.textEditAdapter3 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
			this._gbEdifactUri.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._teRoute.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._teIlnType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._teEdifactId.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// view
			// 
			this.view.Adapters.Add(this.textEditAdapter1);
			this.view.Adapters.Add(this.textEditAdapter2);
			this.view.Adapters.Add(this.textEditAdapter3);
			this.view.ApplicationType = typeof(ixneVio.Data.Application);
			this.view.DataType = typeof(ixneVio.Data.EdifactUNBAddress);
			this.view.Description = "EdifactUNBAddress view";
			// 
			// _gbEdifactUri
			// 
			this._gbEdifactUri.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)); 
			this._gbEdifactUri.Controls.Add(this._lblRoute);
			this._gbEdifactUri.Controls.Add(this._teRoute);
			this._gbEdifactUri.Controls.Add(this._teIlnType);
			this._gbEdifactUri.Controls.Add(this._teEdifactId);
			this._gbEdifactUri.Controls.Add(this._lblType);
			this._gbEdifactUri.Controls.Add(this._lblID);
			this._gbEdifactUri.Location = new System.Drawing.Point(24, 8);
			this._gbEdifactUri.Name = "_gbEdifactUri";
			this._gbEdifactUri.Size = new System.Drawing.Size(328, 176);
			this._gbEdifactUri.TabIndex = 0;
			this._gbEdifactUri.TabStop = false;
			this._gbEdifactUri.Text = "Uri";
			// 
			// _lblRoute
			// 
			this._lblRoute.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblRoute.Location = new System.Drawing.Point(20, 120);
			this._lblRoute.Name = "_lblRoute";
			this._lblRoute.Size = new System.Drawing.Size(88, 22);
			this._lblRoute.TabIndex = 9;
			this._lblRoute.Text = ":";
			this._lblRoute.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _teRoute
			// 
			this._teRoute.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this._teRoute.EditValue = "Route";
			this._teRoute.Location = new System.Drawing.Point(120, 120);
			this._teRoute.Name = "_teRoute";
			this._teRoute.Size = new System.Drawing.Size(184, 22);
			this._teRoute.TabIndex = 8;
			// 
			// _teIlnType
			// 
			this._teIlnType.EditValue = "Type";
			this._teIlnType.Location = new System.Drawing.Point(120, 91);
			this._teIlnType.Name = "_teIlnType";
			this._teIlnType.Size = new System.Drawing.Size(32, 22);
			this._teIlnType.TabIndex = 7;
			// 
			// _teEdifactId
			// 
			this._teEdifactId.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this._teEdifactId.EditValue = "Id";
			this._teEdifactId.Location = new System.Drawing.Point(120, 64);
			this._teEdifactId.Name = "_teEdifactId";
			this._teEdifactId.Size = new System.Drawing.Size(184, 22);
			this._teEdifactId.TabIndex = 6;
			// 
			// _lblType
			// 
			this._lblType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblType.Location = new System.Drawing.Point(20, 94);
			this._lblType.Name = "_lblType";
			this._lblType.Size = new System.Drawing.Size(88, 22);
			this._lblType.TabIndex = 5;
			this._lblType.Text = ":";
			// 
			// _lblID
			// 
			this._lblID.Location = new System.Drawing.Point(20, 64);
			this._lblID.Name = "_lblID";
			this._lblID.Size = new System.Drawing.Size(88, 22);
			this._lblID.TabIndex = 4;
			this._lblID.Text = "Edifact Address";
			// 
			// textEditAdapter1
			// 
			this.textEditAdapter1.Component = this._teEdifactId;
			this.textEditAdapter1.Field = "Id";
			this.textEditAdapter1.Label = this._lblID;
			// 
			// textEditAdapter2
			// 
			this.textEditAdapter2.Component = this._teIlnType;
			this.textEditAdapter2.Field = "Type";
			this.textEditAdapter2.Label = this._lblType;
			// 
			// textEditAdapter3
			// 
			this.textEditAdapter3.Component = this._teRoute;
			this.textEditAdapter3.Field = "Route";
			this.textEditAdapter3.Label = this._lblRoute;
			// 
			// EdifactUNBViewControl
			// 
			this.Controls.Add(this._gbEdifactUri);
			this.Name = "EdifactUNBViewControl";
			((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
			this._gbEdifactUri.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._teRoute.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._teIlnType.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._teEdifactId.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
