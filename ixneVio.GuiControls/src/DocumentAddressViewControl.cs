/*
 * Defines a view control for DocumentAddress data within the Application type. Two text editors
 * sit in a group box, each bound by its own adapter, one to the Key field and one to the Value
 * field. Both adapters are registered on the inherited view, which also carries the data type and
 * description.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quavito.Eva.Gui;
using Quavito.Eva.Gui.XtraAdapters;

using DevExpress.XtraBars;

using ixneVio.Data;
using ixneVio.GuiApi;



namespace ixneVio.GuiControls
{
	public class DocumentAddressViewControl : ixneVio.GuiApi.ViewControl 
	{
        private System.Windows.Forms.GroupBox _gbEdifactUri;
        private DevExpress.XtraEditors.TextEdit _teValue;
        private DevExpress.XtraEditors.TextEdit _teKey;
        private System.Windows.Forms.Label _lblKey;
        private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter1;
        private System.Windows.Forms.Label _lblValue;
        private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter2;
		private System.ComponentModel.IContainer components;

        public DocumentAddressViewControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Only the components container is released here, and only when disposing is true; the
		/// base Dispose handles the rest.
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

		private void InitializeComponent()
		{
            this._gbEdifactUri = new System.Windows.Forms.GroupBox();
            this._teValue = new DevExpress.XtraEditors.TextEdit();
            this._teKey = new DevExpress.XtraEditors.TextEdit();
            this._lblValue = new System.Windows.Forms.Label();
            this._lblKey = new System.Windows.Forms.Label();
            this.textEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
            this.textEditAdapter2 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
            ((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
            this._gbEdifactUri.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._teValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._teKey.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // view
            // 
            this.view.Adapters.Add(this.textEditAdapter1);
            this.view.Adapters.Add(this.textEditAdapter2);
            this.view.ApplicationType = typeof(ixneVio.Data.Application);
            this.view.DataType = typeof(ixneVio.Data.DocumentAddress);
            this.view.Description = "DocumentAddress view";
            // 
            // _gbEdifactUri
            // 
            this._gbEdifactUri.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this._gbEdifactUri.Controls.Add(this._teValue);
            this._gbEdifactUri.Controls.Add(this._teKey);
            this._gbEdifactUri.Controls.Add(this._lblValue);
            this._gbEdifactUri.Controls.Add(this._lblKey);
            this._gbEdifactUri.Location = new System.Drawing.Point(24, 8);
            this._gbEdifactUri.Name = "_gbEdifactUri";
            this._gbEdifactUri.Size = new System.Drawing.Size(328, 176);
            this._gbEdifactUri.TabIndex = 2;
            this._gbEdifactUri.TabStop = false;
            this._gbEdifactUri.Text = "Uri";
            // 
            // _teValue
            // 
            this._teValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this._teValue.EditValue = "Value";
            this._teValue.Location = new System.Drawing.Point(120, 91);
            this._teValue.Name = "_teValue";
            this._teValue.Size = new System.Drawing.Size(184, 22);
            this._teValue.TabIndex = 7;
            // 
            // _teKey
            // 
            this._teKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this._teKey.EditValue = "Key";
            this._teKey.Location = new System.Drawing.Point(120, 64);
            this._teKey.Name = "_teKey";
            this._teKey.Size = new System.Drawing.Size(184, 22);
            this._teKey.TabIndex = 6;
            // 
            // _lblValue
            // 
            this._lblValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblValue.Location = new System.Drawing.Point(19, 94);
            this._lblValue.Name = "_lblValue";
            this._lblValue.Size = new System.Drawing.Size(88, 22);
            this._lblValue.TabIndex = 5;
            this._lblValue.Text = "=";
            // 
            // _lblKey
            // 
            this._lblKey.Location = new System.Drawing.Point(19, 64);
            this._lblKey.Name = "_lblKey";
            this._lblKey.Size = new System.Drawing.Size(88, 22);
            this._lblKey.TabIndex = 4;
            this._lblKey.Text = "Key";
            // 
            // textEditAdapter1
            // 
            this.textEditAdapter1.Component = this._teKey;
            this.textEditAdapter1.Field = "Key";
            this.textEditAdapter1.Label = this._lblKey;
            // 
            // textEditAdapter2
            // 
            this.textEditAdapter2.Component = this._teValue;
            this.textEditAdapter2.Field = "Value";
            this.textEditAdapter2.Label = this._lblValue;
            // 
            // DocumentAddressViewControl
            // 
            this.Controls.Add(this._gbEdifactUri);
            this.Name = "DocumentAddressViewControl";
            ((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
            this._gbEdifactUri.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._teValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._teKey.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

		}
	}
}
