using System;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Eva.Gui;

namespace ixneVio.GuiControls
{
	public class  ChannelViewControl : ixneVio.GuiApi.ViewControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public ChannelViewControl()
		{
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

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      this._beMessageBox = new DevExpress.XtraEditors.ButtonEdit();
      this._lblMessageBox = new System.Windows.Forms.Label();
      this.gridButtonEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter();
      this.dateEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.DateEditAdapter();
      this._channelBox = new System.Windows.Forms.GroupBox();
      this._lblName = new System.Windows.Forms.Label();
      this._teName = new DevExpress.XtraEditors.TextEdit();
      this.textEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
      this._lblDirection = new System.Windows.Forms.Label();
      this._cbDirection = new DevExpress.XtraEditors.ComboBoxEdit();
      this.comboBoxEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter();
      this._cbMessageDirection = new DevExpress.XtraEditors.ComboBoxEdit();
      this._lblMessageDirection = new System.Windows.Forms.Label();
      this.comboBoxEditAdapter2 = new Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter();
      this._beDefaultSender = new DevExpress.XtraEditors.ButtonEdit();
      this._beDefaultRecipient = new DevExpress.XtraEditors.ButtonEdit();
      this._lblSender = new System.Windows.Forms.Label();
      this._lblRecipient = new System.Windows.Forms.Label();
      this.gridButtonEditAdapter3 = new Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter();
      this.gridButtonEditAdapter5 = new Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter();
      this._cbSenderValidation = new DevExpress.XtraEditors.ComboBoxEdit();
      this._cbRecipientValidation = new DevExpress.XtraEditors.ComboBoxEdit();
      this.comboBoxEditAdapter3 = new Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter();
      this.comboBoxEditAdapter4 = new Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter();
      this._lblAutoUncompress = new System.Windows.Forms.Label();
      this._cbxAutoUncompress = new DevExpress.XtraEditors.ComboBoxEdit();
      this.comboBoxEditAdapter5 = new Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter();
      this._chkPublic = new DevExpress.XtraEditors.CheckEdit();
      this.checkEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter();
      ((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._beMessageBox.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._teName.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._cbDirection.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._cbMessageDirection.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._beDefaultSender.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._beDefaultRecipient.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._cbSenderValidation.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._cbRecipientValidation.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._cbxAutoUncompress.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._chkPublic.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // view
      // 
      this.view.Adapters.Add(this.gridButtonEditAdapter1);
      this.view.Adapters.Add(this.textEditAdapter1);
      this.view.Adapters.Add(this.comboBoxEditAdapter1);
      this.view.Adapters.Add(this.comboBoxEditAdapter2);
      this.view.Adapters.Add(this.gridButtonEditAdapter3);
      this.view.Adapters.Add(this.gridButtonEditAdapter5);
      this.view.Adapters.Add(this.comboBoxEditAdapter3);
      this.view.Adapters.Add(this.comboBoxEditAdapter4);
      this.view.Adapters.Add(this.comboBoxEditAdapter5);
      this.view.Adapters.Add(this.checkEditAdapter1);
      this.view.ApplicationType = typeof(ixneVio.Data.Application);
      this.view.DataType = typeof(ixneVio.Data.CoreChannel);
      this.view.Description = "Channel view";
      this.view.Assigned += new Quavito.Eva.Gui.ViewEventHandler(this.view_Assigned);
      // 
      // _beMessageBox
      // 
      this._beMessageBox.EditValue = "MessageBox";
      this._beMessageBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._beMessageBox.Location = new System.Drawing.Point(208, 72);
      this._beMessageBox.Name = "_beMessageBox";
      this._beMessageBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                               new DevExpress.XtraEditors.Controls.EditorButton()});
      this._beMessageBox.Size = new System.Drawing.Size(408, 20);
      this._beMessageBox.TabIndex = 1;
      // 
      // _lblMessageBox
      // 
      this._lblMessageBox.Location = new System.Drawing.Point(24, 72);
      this._lblMessageBox.Name = "_lblMessageBox";
      this._lblMessageBox.Size = new System.Drawing.Size(160, 23);
      this._lblMessageBox.TabIndex = 5;
      this._lblMessageBox.Text = "_lblMessageBox";
      // 
      // gridButtonEditAdapter1
      // 
      this.gridButtonEditAdapter1.Component = this._beMessageBox;
      this.gridButtonEditAdapter1.Field = "MessageBox";
      this.gridButtonEditAdapter1.Label = this._lblMessageBox;
      this.gridButtonEditAdapter1.Visibility = "Lookup";
      // 
      // dateEditAdapter1
      // 
      this.dateEditAdapter1.Field = "LastTime";
      // 
      // _channelBox
      // 
      this._channelBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._channelBox.Location = new System.Drawing.Point(8, 248);
      this._channelBox.Name = "_channelBox";
      this._channelBox.Size = new System.Drawing.Size(616, 224);
      this._channelBox.TabIndex = 9;
      this._channelBox.TabStop = false;
      this._channelBox.Text = "ChannelDetails";
      // 
      // _lblName
      // 
      this._lblName.Location = new System.Drawing.Point(24, 40);
      this._lblName.Name = "_lblName";
      this._lblName.Size = new System.Drawing.Size(160, 23);
      this._lblName.TabIndex = 11;
      this._lblName.Text = "_lblName";
      // 
      // _teName
      // 
      this._teName.EditValue = "Name";
      this._teName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._teName.Location = new System.Drawing.Point(208, 40);
      this._teName.Name = "_teName";
      this._teName.Size = new System.Drawing.Size(408, 20);
      this._teName.TabIndex = 12;
      // 
      // textEditAdapter1
      // 
      this.textEditAdapter1.Component = this._teName;
      this.textEditAdapter1.Field = "Name";
      this.textEditAdapter1.Label = this._lblName;
      // 
      // _lblDirection
      // 
      this._lblDirection.Location = new System.Drawing.Point(24, 8);
      this._lblDirection.Name = "_lblDirection";
      this._lblDirection.Size = new System.Drawing.Size(160, 23);
      this._lblDirection.TabIndex = 13;
      this._lblDirection.Text = "_lblDirection";
      // 
      // _cbDirection
      // 
      this._cbDirection.EditValue = "ChannelDirection";
      this._cbDirection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._cbDirection.Location = new System.Drawing.Point(208, 8);
      this._cbDirection.Name = "_cbDirection";
      this._cbDirection.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                           new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this._cbDirection.Properties.ImmediatePopup = true;
      this._cbDirection.Size = new System.Drawing.Size(408, 20);
      this._cbDirection.TabIndex = 14;
      // 
      // comboBoxEditAdapter1
      // 
      this.comboBoxEditAdapter1.Component = this._cbDirection;
      this.comboBoxEditAdapter1.Field = "ChannelDirection";
      this.comboBoxEditAdapter1.Label = this._lblDirection;
      // 
      // _cbMessageDirection
      // 
      this._cbMessageDirection.EditValue = "MessageDirection";
      this._cbMessageDirection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._cbMessageDirection.Location = new System.Drawing.Point(208, 104);
      this._cbMessageDirection.Name = "_cbMessageDirection";
      this._cbMessageDirection.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                                 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this._cbMessageDirection.Properties.ImmediatePopup = true;
      this._cbMessageDirection.Size = new System.Drawing.Size(408, 20);
      this._cbMessageDirection.TabIndex = 16;
      // 
      // _lblMessageDirection
      // 
      this._lblMessageDirection.Location = new System.Drawing.Point(24, 104);
      this._lblMessageDirection.Name = "_lblMessageDirection";
      this._lblMessageDirection.Size = new System.Drawing.Size(160, 23);
      this._lblMessageDirection.TabIndex = 15;
      this._lblMessageDirection.Text = "_lblMessageDirection";
      // 
      // comboBoxEditAdapter2
      // 
      this.comboBoxEditAdapter2.Component = this._cbMessageDirection;
      this.comboBoxEditAdapter2.Field = "MessageDirection";
      this.comboBoxEditAdapter2.Label = this._lblMessageDirection;
      // 
      // _beDefaultSender
      // 
      this._beDefaultSender.EditValue = "DefaultSender";
      this._beDefaultSender.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._beDefaultSender.Location = new System.Drawing.Point(352, 144);
      this._beDefaultSender.Name = "_beDefaultSender";
      this._beDefaultSender.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                               new DevExpress.XtraEditors.Controls.EditorButton()});
      this._beDefaultSender.Size = new System.Drawing.Size(264, 20);
      this._beDefaultSender.TabIndex = 18;
      // 
      // _beDefaultRecipient
      // 
      this._beDefaultRecipient.EditValue = "DefaultRecipient";
      this._beDefaultRecipient.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._beDefaultRecipient.Location = new System.Drawing.Point(352, 176);
      this._beDefaultRecipient.Name = "_beDefaultRecipient";
      this._beDefaultRecipient.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                                 new DevExpress.XtraEditors.Controls.EditorButton()});
      this._beDefaultRecipient.Size = new System.Drawing.Size(264, 20);
      this._beDefaultRecipient.TabIndex = 20;
      // 
      // _lblSender
      // 
      this._lblSender.Location = new System.Drawing.Point(24, 144);
      this._lblSender.Name = "_lblSender";
      this._lblSender.Size = new System.Drawing.Size(160, 23);
      this._lblSender.TabIndex = 21;
      this._lblSender.Text = "_lblSender";
      // 
      // _lblRecipient
      // 
      this._lblRecipient.Location = new System.Drawing.Point(24, 176);
      this._lblRecipient.Name = "_lblRecipient";
      this._lblRecipient.Size = new System.Drawing.Size(160, 23);
      this._lblRecipient.TabIndex = 22;
      this._lblRecipient.Text = "_lblRecipient";
      // 
      // gridButtonEditAdapter3
      // 
      this.gridButtonEditAdapter3.Component = this._beDefaultSender;
      this.gridButtonEditAdapter3.Field = "DefaultSender";
      // 
      // gridButtonEditAdapter5
      // 
      this.gridButtonEditAdapter5.Component = this._beDefaultRecipient;
      this.gridButtonEditAdapter5.Field = "DefaultRecipient";
      // 
      // _cbSenderValidation
      // 
      this._cbSenderValidation.EditValue = "SenderValidation";
      this._cbSenderValidation.Location = new System.Drawing.Point(208, 144);
      this._cbSenderValidation.Name = "_cbSenderValidation";
      this._cbSenderValidation.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                                 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this._cbSenderValidation.Properties.ImmediatePopup = true;
      this._cbSenderValidation.Size = new System.Drawing.Size(120, 20);
      this._cbSenderValidation.TabIndex = 23;
      // 
      // _cbRecipientValidation
      // 
      this._cbRecipientValidation.EditValue = "RecipientValidation";
      this._cbRecipientValidation.Location = new System.Drawing.Point(208, 176);
      this._cbRecipientValidation.Name = "_cbRecipientValidation";
      this._cbRecipientValidation.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                                   new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this._cbRecipientValidation.Properties.ImmediatePopup = true;
      this._cbRecipientValidation.Size = new System.Drawing.Size(120, 20);
      this._cbRecipientValidation.TabIndex = 24;
      // 
      // comboBoxEditAdapter3
      // 
      this.comboBoxEditAdapter3.Component = this._cbSenderValidation;
      this.comboBoxEditAdapter3.Field = "SenderValidation";
      this.comboBoxEditAdapter3.Label = this._lblSender;
      // 
      // comboBoxEditAdapter4
      // 
      this.comboBoxEditAdapter4.Component = this._cbRecipientValidation;
      this.comboBoxEditAdapter4.Field = "RecipientValidation";
      this.comboBoxEditAdapter4.Label = this._lblRecipient;
      // 
      // _lblAutoUncompress
      // 
      this._lblAutoUncompress.Location = new System.Drawing.Point(24, 208);
      this._lblAutoUncompress.Name = "_lblAutoUncompress";
      this._lblAutoUncompress.Size = new System.Drawing.Size(160, 23);
      this._lblAutoUncompress.TabIndex = 25;
      this._lblAutoUncompress.Text = "_lblAutoUncompress";
      // 
      // _cbxAutoUncompress
      // 
      this._cbxAutoUncompress.EditValue = "AutoUncompress";
      this._cbxAutoUncompress.Location = new System.Drawing.Point(208, 208);
      this._cbxAutoUncompress.Name = "_cbxAutoUncompress";
      this._cbxAutoUncompress.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                                 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this._cbxAutoUncompress.Properties.ImmediatePopup = true;
      this._cbxAutoUncompress.Size = new System.Drawing.Size(208, 20);
      this._cbxAutoUncompress.TabIndex = 26;
      // 
      // comboBoxEditAdapter5
      // 
      this.comboBoxEditAdapter5.Component = this._cbxAutoUncompress;
      this.comboBoxEditAdapter5.Field = "AutoUncompress";
      this.comboBoxEditAdapter5.Label = this._lblAutoUncompress;
      // 
      // _chkPublic
      // 
      this._chkPublic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this._chkPublic.Location = new System.Drawing.Point(448, 208);
      this._chkPublic.Name = "_chkPublic";
      this._chkPublic.Properties.Caption = "checkEdit1";
      this._chkPublic.Size = new System.Drawing.Size(168, 19);
      this._chkPublic.TabIndex = 27;
      // 
      // checkEditAdapter1
      // 
      this.checkEditAdapter1.Component = this._chkPublic;
      this.checkEditAdapter1.Field = "Public";
      this.checkEditAdapter1.Label = this._chkPublic;
      // 
      // ChannelViewControl
      // 
      this.Controls.Add(this._chkPublic);
      this.Controls.Add(this._cbxAutoUncompress);
      this.Controls.Add(this._lblAutoUncompress);
      this.Controls.Add(this._cbRecipientValidation);
      this.Controls.Add(this._cbSenderValidation);
      this.Controls.Add(this._lblRecipient);
      this.Controls.Add(this._lblSender);
      this.Controls.Add(this._beDefaultRecipient);
      this.Controls.Add(this._beDefaultSender);
      this.Controls.Add(this._cbMessageDirection);
      this.Controls.Add(this._lblMessageDirection);
      this.Controls.Add(this._cbDirection);
      this.Controls.Add(this._lblDirection);
      this.Controls.Add(this._teName);
      this.Controls.Add(this._lblName);
      this.Controls.Add(this._channelBox);
      this.Controls.Add(this._lblMessageBox);
      this.Controls.Add(this._beMessageBox);
      this.Name = "ChannelViewControl";
      this.Size = new System.Drawing.Size(632, 480);
      ((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._beMessageBox.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._teName.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._cbDirection.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._cbMessageDirection.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._beDefaultSender.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._beDefaultRecipient.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._cbSenderValidation.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._cbRecipientValidation.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._cbxAutoUncompress.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._chkPublic.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);

		}

		#region Event handlers
		private void view_Assigned(object sender, Quavito.Eva.Gui.ViewEventArgs e)
		{
			if ( DataInstance == null ) return;
			ixneVio.Data.CoreChannel  cc   = this.DataInstance as ixneVio.Data.CoreChannel;

			_channelBox.Controls.Clear();

			if ( cc == null ) return;


			Type controlType = cc.ChannelSystemType;

			// Tries to find specialized UI for this type
			Type ViewControlType = ixneVio.BaseLib.PluginManager.GetTypeByName("ixneVio.GuiControls."+controlType.Name+"ViewControl");

			// UI not found, load generic view
			if ( ViewControlType == null ) ViewControlType = typeof(DefaultClassViewControl);

			ixneVio.GuiApi.ViewControl control = ixneVio.BaseLib.PluginManager.CreateInstance(ViewControlType, new object[0]) as ixneVio.GuiApi.ViewControl;

			control.Context    = this.Context;

			this._channelBox.Controls.Add(control);

			control.Dock        = DockStyle.Fill;

			
			// Channel object belongs to the channel-parent class, assign that.
			control.DataInstance = cc.Channel;

		  AddView(control.MainView);
		}
		#endregion


    private DevExpress.XtraEditors.ButtonEdit  _beMessageBox;
    private System.Windows.Forms.Label     _lblMessageBox;
    private Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter  gridButtonEditAdapter1;
    private Quavito.Eva.Gui.XtraAdapters.DateEditAdapter dateEditAdapter1;
    private System.Windows.Forms.GroupBox _channelBox;
    private System.Windows.Forms.Label _lblName;
    private DevExpress.XtraEditors.TextEdit _teName;
    private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter1;
    private System.Windows.Forms.Label _lblDirection;
    private DevExpress.XtraEditors.ComboBoxEdit _cbDirection;
    private Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter comboBoxEditAdapter1;
    private DevExpress.XtraEditors.ComboBoxEdit _cbMessageDirection;
    private System.Windows.Forms.Label _lblMessageDirection;
    private Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter comboBoxEditAdapter2;
    private DevExpress.XtraEditors.ButtonEdit _beDefaultSender;
    private DevExpress.XtraEditors.ButtonEdit _beDefaultRecipient;
    private System.Windows.Forms.Label _lblSender;
    private System.Windows.Forms.Label _lblRecipient;
    private Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter gridButtonEditAdapter3;
    private Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter gridButtonEditAdapter5;
    private DevExpress.XtraEditors.ComboBoxEdit _cbSenderValidation;
    private DevExpress.XtraEditors.ComboBoxEdit _cbRecipientValidation;
    private Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter comboBoxEditAdapter3;
    private Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter comboBoxEditAdapter4;
    private System.Windows.Forms.Label _lblAutoUncompress;
    private DevExpress.XtraEditors.ComboBoxEdit _cbxAutoUncompress;
    private Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter comboBoxEditAdapter5;
    private DevExpress.XtraEditors.CheckEdit _chkPublic;
    private Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter checkEditAdapter1;
	}
}
