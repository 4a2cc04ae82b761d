/*
 * Lays out a form for editing a VariableDefinition. Each editor is paired with a label and a field
 * name through an adapter, and all seven adapters are registered on the inherited view, whose
 * DataType is VariableDefinition. InitializeComponent creates every control and adapter first. It
 * then sets them up between matching BeginInit and EndInit calls, with layout suspended until the
 * end.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Quavito.Services;
using ixneVio.Data;

namespace ixneVio.GuiControls.Controls
{  
   public class VariableDefinitionViewControl :  ixneVio.GuiApi.ViewControl
   {
      private System.Windows.Forms.Label label1;
      private System.Windows.Forms.Label label2;
      private System.Windows.Forms.Label label3;
      private System.Windows.Forms.Label label4;
      private DevExpress.XtraEditors.TextEdit _txName;
      private DevExpress.XtraEditors.ComboBoxEdit _cbxType;
      private DevExpress.XtraEditors.TextEdit _txDescription;
      private DevExpress.XtraEditors.TextEdit _txDefaultValue;
      private DevExpress.XtraEditors.CheckEdit _chkIsTradingPartnerLocationBindable;
      private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter1;
      private Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter comboBoxEditAdapter1;
      private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter2;
      private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter3;
      /// <summary>
      /// Both check-edit adapters use their own check box as the Label, so those two fields have no
      /// separate Label control.
      /// </summary>
      private Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter checkEditAdapter1;
      private Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter checkEditAdapter2;
      private DevExpress.XtraEditors.CheckEdit _chkIsSystemLocationBindable;
      private System.Windows.Forms.Label label5;
      private DevExpress.XtraEditors.ButtonEdit _beLookupTableValueProvider;
      private Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter gridButtonEditAdapter1;
      private System.ComponentModel.IContainer components = null;
      
      public VariableDefinitionViewControl()
      {
         InitializeComponent();
      }

      protected override void Dispose( bool disposing )
      {
         if( disposing && components != null )
         {
            components.Dispose();
         }
         base.Dispose( disposing );
      }

      /// <summary>
      /// Each editor's EditValue string equals the Field name its adapter is given, for example
      /// "Name" for _txName and "LookupTableValueProvider" for the button edit.
      /// </summary>
      private void InitializeComponent()
      {
         this.label1 = new System.Windows.Forms.Label();
         this.label2 = new System.Windows.Forms.Label();
         this.label3 = new System.Windows.Forms.Label();
         this.label4 = new System.Windows.Forms.Label();
         this._txName = new DevExpress.XtraEditors.TextEdit();
         this._cbxType = new DevExpress.XtraEditors.ComboBoxEdit();
         this._txDescription = new DevExpress.XtraEditors.TextEdit();
         this._txDefaultValue = new DevExpress.XtraEditors.TextEdit();
         this._chkIsSystemLocationBindable = new DevExpress.XtraEditors.CheckEdit();
         this._chkIsTradingPartnerLocationBindable = new DevExpress.XtraEditors.CheckEdit();
         this.textEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
         this.comboBoxEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter();
         this.textEditAdapter2 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
         this.textEditAdapter3 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
         this.checkEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter();
         this.checkEditAdapter2 = new Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter();
         this.label5 = new System.Windows.Forms.Label();
         this._beLookupTableValueProvider = new DevExpress.XtraEditors.ButtonEdit();
         this.gridButtonEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter();
         ((System.ComponentModel.ISupportInitialize)(base.view)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this._txName.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this._cbxType.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this._txDescription.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this._txDefaultValue.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this._chkIsSystemLocationBindable.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this._chkIsTradingPartnerLocationBindable.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this._beLookupTableValueProvider.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
         this.SuspendLayout();
         // 
         // view
         // 
         base.view.Adapters.Add(this.textEditAdapter1);
         base.view.Adapters.Add(this.comboBoxEditAdapter1);
         base.view.Adapters.Add(this.textEditAdapter2);
         base.view.Adapters.Add(this.textEditAdapter3);
         base.view.Adapters.Add(this.checkEditAdapter1);
         base.view.Adapters.Add(this.checkEditAdapter2);
         base.view.Adapters.Add(this.gridButtonEditAdapter1);
         base.view.ApplicationType = typeof (ixneVio.Data.Application);
         base.view.DataType = typeof (ixneVio.Data.VariableDefinition);
         base.view.Description = "Variable Definition";
         // 
         // label1
         // 
         this.label1.Location = new System.Drawing.Point(16, 24);
         this.label1.Name = "label1";
         this.label1.TabIndex = 0;
         this.label1.Text = "label1";
         // 
         // label2
         // 
         this.label2.Location = new System.Drawing.Point(16, 48);
         this.label2.Name = "label2";
         this.label2.TabIndex = 1;
         this.label2.Text = "label2";
         // 
         // label3
         // 
         this.label3.Location = new System.Drawing.Point(16, 72);
         this.label3.Name = "label3";
         this.label3.TabIndex = 2;
         this.label3.Text = "label3";
         // 
         // label4
         // 
         this.label4.Location = new System.Drawing.Point(16, 96);
         this.label4.Name = "label4";
         this.label4.TabIndex = 3;
         this.label4.Text = "label4";
         // 
         // _txName
         // 
         this._txName.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
         this._txName.EditValue = "Name";
         this._txName.Location = new System.Drawing.Point(144, 24);
         this._txName.Name = "_txName";
         this._txName.Size = new System.Drawing.Size(264, 20);
         this._txName.TabIndex = 6;
         // 
         // _cbxType
         // 
         this._cbxType.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
         this._cbxType.EditValue = "Type";
         this._cbxType.Location = new System.Drawing.Point(144, 48);
         this._cbxType.Name = "_cbxType";
         this._cbxType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                         new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
         this._cbxType.Properties.ImmediatePopup = true;
         this._cbxType.Size = new System.Drawing.Size(264, 20);
         this._cbxType.TabIndex = 7;
         // 
         // _txDescription
         // 
         this._txDescription.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
         this._txDescription.EditValue = "Description";
         this._txDescription.Location = new System.Drawing.Point(144, 72);
         this._txDescription.Name = "_txDescription";
         this._txDescription.Size = new System.Drawing.Size(264, 20);
         this._txDescription.TabIndex = 8;
         // 
         // _txDefaultValue
         // 
         this._txDefaultValue.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
         this._txDefaultValue.EditValue = "DefaultValue";
         this._txDefaultValue.Location = new System.Drawing.Point(144, 96);
         this._txDefaultValue.Name = "_txDefaultValue";
         this._txDefaultValue.Size = new System.Drawing.Size(264, 20);
         this._txDefaultValue.TabIndex = 9;
         // 
         // _chkIsSystemLocationBindable
         // 
         this._chkIsSystemLocationBindable.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
         this._chkIsSystemLocationBindable.Location = new System.Drawing.Point(144, 128);
         this._chkIsSystemLocationBindable.Name = "_chkIsSystemLocationBindable";
         this._chkIsSystemLocationBindable.Properties.Caption = "IsSystemLocationBindable";
         this._chkIsSystemLocationBindable.Size = new System.Drawing.Size(264, 19);
         this._chkIsSystemLocationBindable.TabIndex = 10;
         // 
         // _chkIsTradingPartnerLocationBindable
         // 
         this._chkIsTradingPartnerLocationBindable.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
         this._chkIsTradingPartnerLocationBindable.Location = new System.Drawing.Point(144, 149);
         this._chkIsTradingPartnerLocationBindable.Name = "_chkIsTradingPartnerLocationBindable";
         this._chkIsTradingPartnerLocationBindable.Properties.Caption = "IsTradingPartnerLocationBindable";
         this._chkIsTradingPartnerLocationBindable.Size = new System.Drawing.Size(264, 19);
         this._chkIsTradingPartnerLocationBindable.TabIndex = 11;
         // 
         // textEditAdapter1
         // 
         this.textEditAdapter1.Component = this._txName;
         this.textEditAdapter1.Field = "Name";
         this.textEditAdapter1.Label = this.label1;
         // 
         // comboBoxEditAdapter1
         // 
         this.comboBoxEditAdapter1.Component = this._cbxType;
         this.comboBoxEditAdapter1.Field = "Type";
         this.comboBoxEditAdapter1.Label = this.label2;
         this.comboBoxEditAdapter1.SelectionChanged += new Quavito.Eva.Gui.SelectionEventHandler(this.comboBoxEditAdapter1_SelectionChanged);
         // 
         // textEditAdapter2
         // 
         this.textEditAdapter2.Component = this._txDescription;
         this.textEditAdapter2.Field = "Description";
         this.textEditAdapter2.Label = this.label3;
         // 
         // textEditAdapter3
         // 
         this.textEditAdapter3.Component = this._txDefaultValue;
         this.textEditAdapter3.Field = "DefaultValue";
         this.textEditAdapter3.Label = this.label4;
         // 
         // checkEditAdapter1
         // 
         this.checkEditAdapter1.Component = this._chkIsSystemLocationBindable;
         this.checkEditAdapter1.Field = "IsSystemLocationBindable";
         this.checkEditAdapter1.Label = this._chkIsSystemLocationBindable;
         // 
         // checkEditAdapter2
         // 
         this.checkEditAdapter2.Component = this._chkIsTradingPartnerLocationBindable;
         this.checkEditAdapter2.Field = "IsTradingPartnerLocationBindable";
         this.checkEditAdapter2.Label = this._chkIsTradingPartnerLocationBindable;
         // 
         // label5
         // 
         this.label5.Location = new System.Drawing.Point(16, 184);
         this.label5.Name = "label5";
         this.label5.TabIndex = 12;
         this.label5.Text = "label5";
         // 
         // _beLookupTableValueProvider
         // 
         this._beLookupTableValueProvider.EditValue = "LookupTableValueProvider";
         this._beLookupTableValueProvider.Location = new System.Drawing.Point(144, 184);
         this._beLookupTableValueProvider.Name = "_beLookupTableValueProvider";
         this._beLookupTableValueProvider.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                                            new DevExpress.XtraEditors.Controls.EditorButton()});
         this._beLookupTableValueProvider.Size = new System.Drawing.Size(264, 20);
         this._beLookupTableValueProvider.TabIndex = 13;
         // 
         // gridButtonEditAdapter1
         // 
         this.gridButtonEditAdapter1.Component = this._beLookupTableValueProvider;
         this.gridButtonEditAdapter1.Field = "LookupTableValueProvider";
         this.gridButtonEditAdapter1.Label = this.label5;
         // 
         // VariableDefinitionViewControl
         // 
         this.Controls.Add(this._beLookupTableValueProvider);
         this.Controls.Add(this.label5);
         this.Controls.Add(this._chkIsTradingPartnerLocationBindable);
         this.Controls.Add(this._chkIsSystemLocationBindable);
         this.Controls.Add(this._txDefaultValue);
         this.Controls.Add(this._txDescription);
         this.Controls.Add(this._cbxType);
         this.Controls.Add(this._txName);
         this.Controls.Add(this.label4);
         this.Controls.Add(this.label3);
         this.Controls.Add(this.label2);
         this.Controls.Add(this.label1);
         this.Name = "VariableDefinitionViewControl";
         this.Size = new System.Drawing.Size(424, 264);
         ((System.ComponentModel.ISupportInitialize)(base.view)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this._txName.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this._cbxType.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this._txDescription.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this._txDefaultValue.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this._chkIsSystemLocationBindable.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this._chkIsTradingPartnerLocationBindable.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this._beLookupTableValueProvider.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
         this.ResumeLayout(false);

      }

      private void comboBoxEditAdapter1_SelectionChanged(object sender, Quavito.Eva.Gui.SelectionEventArgs e)
      {
      
      }

   }
}
