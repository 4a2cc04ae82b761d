/*
 * Defines a view control for CustomAddress data within the Application type. Four text editors and
 * their labels sit in one group box. Each editor-and-label pair is linked, through its own
 * adapter, to one of the fields Id, Id2, Id3 and Id4. The adapters are registered on the inherited
 * view, which also records the data type, application type and description, so this control holds
 * no data logic of its own.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Principal;
using System.Resources;

using Quavito.Eva.Gui;
using Quavito.Eva.Gui.XtraAdapters;

using DevExpress.XtraBars;

using ixneVio.Data;
using ixneVio.GuiApi;



namespace ixneVio.GuiControls
{
	public class CustomViewControl : ixneVio.GuiApi.ViewControl 
	{
        private System.Windows.Forms.GroupBox _gbCIUri;
        private System.Windows.Forms.Label _lblID;
        private System.Windows.Forms.Label _lblID2;
        private DevExpress.XtraEditors.TextEdit _teCAId2;
        private DevExpress.XtraEditors.TextEdit _teCAId;
        private DevExpress.XtraEditors.TextEdit _teCAId3;
        private DevExpress.XtraEditors.TextEdit _teCAId4;
        private System.Windows.Forms.Label _lblID4;
        private System.Windows.Forms.Label _lblID3;
        private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter1;
        private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter2;
        private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter3;
        private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter4;
		private System.ComponentModel.IContainer components;

        public CustomViewControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The components container is disposed only when disposing is true, that is, when called
		/// through Dispose rather than a finalizer; the base class then releases the rest.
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
            this._gbCIUri = new System.Windows.Forms.GroupBox();
            this._teCAId4 = new DevExpress.XtraEditors.TextEdit();
            this._lblID4 = new System.Windows.Forms.Label();
            this._teCAId3 = new DevExpress.XtraEditors.TextEdit();
            this._lblID3 = new System.Windows.Forms.Label();
            this._teCAId2 = new DevExpress.XtraEditors.TextEdit();
            this._teCAId = new DevExpress.XtraEditors.TextEdit();
            this._lblID2 = new System.Windows.Forms.Label();
            this._lblID = new System.Windows.Forms.Label();
            this.textEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
            this.textEditAdapter2 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
            this.textEditAdapter3 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
            this.textEditAdapter4 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
            ((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
            this._gbCIUri.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._teCAId4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._teCAId3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._teCAId2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._teCAId.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // view
            // 
            this.view.Adapters.Add(this.textEditAdapter1);
            this.view.Adapters.Add(this.textEditAdapter2);
            this.view.Adapters.Add(this.textEditAdapter3);
            this.view.Adapters.Add(this.textEditAdapter4);
            this.view.ApplicationType = typeof(ixneVio.Data.Application);
            this.view.DataType = typeof(ixneVio.Data.CustomAddress);
            this.view.Description = "CustomAddress view";
            // 
            // _gbCIUri
            // 
            this._gbCIUri.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this._gbCIUri.Controls.Add(this._teCAId4);
            this._gbCIUri.Controls.Add(this._lblID4);
            this._gbCIUri.Controls.Add(this._teCAId3);
            this._gbCIUri.Controls.Add(this._lblID3);
            this._gbCIUri.Controls.Add(this._teCAId2);
            this._gbCIUri.Controls.Add(this._teCAId);
            this._gbCIUri.Controls.Add(this._lblID2);
            this._gbCIUri.Controls.Add(this._lblID);
            this._gbCIUri.Location = new System.Drawing.Point(24, 8);
            this._gbCIUri.Name = "_gbCIUri";
            this._gbCIUri.Size = new System.Drawing.Size(328, 176);
            this._gbCIUri.TabIndex = 0;
            this._gbCIUri.TabStop = false;
            this._gbCIUri.Text = "Uri";
            // 
            // _teCAId4
            // 
            this._teCAId4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this._teCAId4.EditValue = "unbound";
            this._teCAId4.Location = new System.Drawing.Point(119, 118);
            this._teCAId4.Name = "_teCAId4";
            this._teCAId4.Size = new System.Drawing.Size(184, 22);
            this._teCAId4.TabIndex = 4;
            // 
            // _lblID4
            // 
            this._lblID4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblID4.Location = new System.Drawing.Point(19, 117);
            this._lblID4.Name = "_lblID4";
            this._lblID4.Size = new System.Drawing.Size(88, 22);
            this._lblID4.TabIndex = 12;
            this._lblID4.Text = "-";
            this._lblID4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _teCAId3
            // 
            this._teCAId3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this._teCAId3.EditValue = "unbound";
            this._teCAId3.Location = new System.Drawing.Point(119, 87);
            this._teCAId3.Name = "_teCAId3";
            this._teCAId3.Size = new System.Drawing.Size(184, 22);
            this._teCAId3.TabIndex = 3;
            // 
            // _lblID3
            // 
            this._lblID3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblID3.Location = new System.Drawing.Point(19, 86);
            this._lblID3.Name = "_lblID3";
            this._lblID3.Size = new System.Drawing.Size(88, 22);
            this._lblID3.TabIndex = 10;
            this._lblID3.Text = "-";
            this._lblID3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _teCAId2
            // 
            this._teCAId2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this._teCAId2.EditValue = "unbound";
            this._teCAId2.Location = new System.Drawing.Point(119, 56);
            this._teCAId2.Name = "_teCAId2";
            this._teCAId2.Size = new System.Drawing.Size(184, 22);
            this._teCAId2.TabIndex = 2;
            // 
            // _teCAId
            // 
            this._teCAId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this._teCAId.EditValue = "unbound";
            this._teCAId.Location = new System.Drawing.Point(119, 25);
            this._teCAId.Name = "_teCAId";
            this._teCAId.Size = new System.Drawing.Size(184, 22);
            this._teCAId.TabIndex = 1;
            // 
            // _lblID2
            // 
            this._lblID2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblID2.Location = new System.Drawing.Point(19, 55);
            this._lblID2.Name = "_lblID2";
            this._lblID2.Size = new System.Drawing.Size(88, 22);
            this._lblID2.TabIndex = 7;
            this._lblID2.Text = "-";
            this._lblID2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblID
            // 
            this._lblID.Location = new System.Drawing.Point(19, 24);
            this._lblID.Name = "_lblID";
            this._lblID.Size = new System.Drawing.Size(88, 22);
            this._lblID.TabIndex = 6;
            this._lblID.Text = "-";
            this._lblID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textEditAdapter1
            // 
            this.textEditAdapter1.Component = this._teCAId;
            this.textEditAdapter1.Field = "Id";
            this.textEditAdapter1.Label = this._lblID;
            // 
            // textEditAdapter2
            // 
            this.textEditAdapter2.Component = this._teCAId2;
            this.textEditAdapter2.Field = "Id2";
            this.textEditAdapter2.Label = this._lblID2;
            // 
            // textEditAdapter3
            // 
            this.textEditAdapter3.Component = this._teCAId3;
            this.textEditAdapter3.Field = "Id3";
            this.textEditAdapter3.Label = this._lblID3;
            // 
            // textEditAdapter4
            // 
            this.textEditAdapter4.Component = this._teCAId4;
            this.textEditAdapter4.Field = "Id4";
            this.textEditAdapter4.Label = this._lblID4;
            // 
            // CustomViewControl
            // 
            this.Controls.Add(this._gbCIUri);
            this.Name = "CustomViewControl";
            ((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
            this._gbCIUri.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._teCAId4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._teCAId3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._teCAId2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._teCAId.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

		}


	}
}
