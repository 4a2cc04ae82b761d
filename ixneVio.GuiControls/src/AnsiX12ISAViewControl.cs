/*
 * Builds a WinForms view that shows the Type and Url fields of an AnsiX12ISAAddress in two
 * DevExpress text boxes. All wiring happens in InitializeComponent. Each TextEditAdapter pairs one
 * text box with its label and a field name. Both adapters are registered on the inherited view,
 * which binds them to the data instance. Apart from construction and disposal there is no logic or
 * event handling.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quavito.Eva.Gui;
using Quavito.Eva.Gui.XtraAdapters;

using DevExpress.XtraEditors;

namespace ixneVio.GuiControls
{
	/// <summary>
	/// View for an ANSI X12 ISA address.
	/// </summary>
	public	class AnsiX12ISAViewControl : ixneVio.GuiApi.ViewControl
	{
		private System.Windows.Forms.GroupBox _gbEdifactUri;
		private System.Windows.Forms.Label _lblType;
		private System.Windows.Forms.Label _lblAddress;
		private DevExpress.XtraEditors.TextEdit _teType;
		private DevExpress.XtraEditors.TextEdit _teAddress;

		#region Adapters/Data

		/// <summary>
		/// The field names are plain strings set in InitializeComponent, so the compiler will not
		/// flag them if the data type's members are renamed.
		/// </summary>
		private TextEditAdapter _teAddressAdapter;
		private TextEditAdapter _teTypeAdapter;

		#endregion

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AnsiX12ISAViewControl()
		{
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
				if (components != null) 
				{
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
		private void InitializeComponent()
		{
			this._gbEdifactUri = new System.Windows.Forms.GroupBox();
			this._teType = new DevExpress.XtraEditors.TextEdit();
			this._teAddress = new DevExpress.XtraEditors.TextEdit();
			this._lblType = new System.Windows.Forms.Label();
			this._lblAddress = new System.Windows.Forms.Label();
			this._teAddressAdapter = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this._teTypeAdapter = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
			this._gbEdifactUri.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._teType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._teAddress.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// view
			// 
			this.view.Adapters.AddRange(new Quavito.Eva.Gui.IBindingAdapter[] {
																			   this._teAddressAdapter,
																			   this._teTypeAdapter});
			this.view.ApplicationType = typeof(ixneVio.Data.Application);
			this.view.DataType = typeof(ixneVio.Data.AnsiX12ISAAddress);
			this.view.Description = "AnsiX12ISAAddress view";
			// 
			// _gbEdifactUri
			// 
			this._gbEdifactUri.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._gbEdifactUri.Controls.Add(this._teType);
			this._gbEdifactUri.Controls.Add(this._teAddress);
			this._gbEdifactUri.Controls.Add(this._lblType);
			this._gbEdifactUri.Controls.Add(this._lblAddress);
			this._gbEdifactUri.Location = new System.Drawing.Point(24, 8);
			this._gbEdifactUri.Name = "_gbEdifactUri";
			this._gbEdifactUri.Size = new System.Drawing.Size(328, 176);
			this._gbEdifactUri.TabIndex = 0;
			this._gbEdifactUri.TabStop = false;
			this._gbEdifactUri.Text = "Uri";
			// 
			// _teType
			// 
			this._teType.EditValue = "unbound";
			this._teType.Location = new System.Drawing.Point(120, 63);
			this._teType.Name = "_teType";
			this._teType.Size = new System.Drawing.Size(32, 22);
			this._teType.TabIndex = 0;
			// 
			// _teAddress
			// 
			this._teAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._teAddress.EditValue = "unbound";
			this._teAddress.Location = new System.Drawing.Point(120, 89);
			this._teAddress.Name = "_teAddress";
			this._teAddress.Size = new System.Drawing.Size(184, 22);
			this._teAddress.TabIndex = 1;
			// 
			// _lblType
			// 
			this._lblType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblType.Location = new System.Drawing.Point(20, 66);
			this._lblType.Name = "_lblType";
			this._lblType.Size = new System.Drawing.Size(88, 22);
			this._lblType.TabIndex = 5;
			this._lblType.Text = "Type";
			// 
			// _lblAddress
			// 
			this._lblAddress.Location = new System.Drawing.Point(20, 92);
			this._lblAddress.Name = "_lblAddress";
			this._lblAddress.Size = new System.Drawing.Size(92, 22);
			this._lblAddress.TabIndex = 4;
			this._lblAddress.Text = "AnsiX12 Address";
			// 
			// _teAddressAdapter
			// 
			this._teAddressAdapter.Component = this._teAddress;
			this._teAddressAdapter.Field = "Url";
			this._teAddressAdapter.Label = this._lblAddress;
			// 
			// _teTypeAdapter
			// 
			this._teTypeAdapter.Component = this._teType;
			this._teTypeAdapter.Field = "Type";
			this._teTypeAdapter.Label = this._lblType;
			// 
			// AnsiX12ISAViewControl
			// 
			this.Controls.Add(this._gbEdifactUri);
			this.Name = "AnsiX12ISAViewControl";
			((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
			this._gbEdifactUri.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._teType.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._teAddress.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
    }
}
