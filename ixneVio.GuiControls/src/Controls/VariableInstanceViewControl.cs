/*
 * Shows one VariableInstance. The inherited view binds the description editor and the "Value"
 * label, and a nested view of type VariableInstanceView, attached through an aspect view adapter,
 * binds the text, flag and bound-value editors. Each time the inherited view raises Changed,
 * view_Changed hides all three value editors and moves them to one spot. It then shows the single
 * editor that matches the type of the instance's definition.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Quavito.Services;
using ixneVio.Data;

namespace ixneVio.GuiControls.Controls
{
	public class VariableInstanceViewControl : ixneVio.GuiApi.ViewControl
	{
      private DevExpress.XtraEditors.TextEdit _txDescription;
      private System.Windows.Forms.Label label3;
      private System.Windows.Forms.Label label2;
      private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter1;
      private DevExpress.XtraEditors.TextEdit _txTextValue;
      /// <summary>
      /// Created with the components container, so Dispose releases it along with that container.
      /// </summary>
      private Quavito.Eva.Gui.View _vwVariableInstanceView;
      private Quavito.Eva.Gui.AspectViewAdapter aspectViewAdapter1;
      private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter2;
      private DevExpress.XtraEditors.CheckEdit _chkFlagValue;
      private DevExpress.XtraEditors.ButtonEdit _beBoundValue;
      private Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter checkEditAdapter1;
      private Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter gridButtonEditAdapter1;
      /// <summary>
      /// Binds label3 to the field name "Value", in place of the literal text set in the designer.
      /// </summary>
      private Quavito.Eva.Gui.Adapters.FieldNameAdapter fieldNameAdapter1;
      private System.ComponentModel.IContainer components = null;

      public VariableInstanceViewControl()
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

      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         this._txTextValue = new DevExpress.XtraEditors.TextEdit();
         this._txDescription = new DevExpress.XtraEditors.TextEdit();
         this.label3 = new System.Windows.Forms.Label();
         this.label2 = new System.Windows.Forms.Label();
         this.textEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
         this._vwVariableInstanceView = new Quavito.Eva.Gui.View(this.components);
         this.textEditAdapter2 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
         this.checkEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter();
         this._chkFlagValue = new DevExpress.XtraEditors.CheckEdit();
         this.gridButtonEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter();
         this._beBoundValue = new DevExpress.XtraEditors.ButtonEdit();
         this.aspectViewAdapter1 = new Quavito.Eva.Gui.AspectViewAdapter();
         this.fieldNameAdapter1 = new Quavito.Eva.Gui.Adapters.FieldNameAdapter();
         ((System.ComponentModel.ISupportInitialize)(base.view)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this._txTextValue.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this._txDescription.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this._vwVariableInstanceView)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this._chkFlagValue.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this._beBoundValue.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
         this.SuspendLayout();
         // 
         // view
         // 
         base.view.Adapters.Add(this.textEditAdapter1);
         base.view.Adapters.Add(this.aspectViewAdapter1);
         base.view.Adapters.Add(this.fieldNameAdapter1);
         base.view.ApplicationType = typeof (ixneVio.Data.Application);
         base.view.DataType = typeof (ixneVio.Data.VariableInstance);
         base.view.Description = "VariableInstance view";
         base.view.Assigned += new Quavito.Eva.Gui.ViewEventHandler(this.view_Assigned);
         base.view.Changed += new Quavito.Eva.Gui.ViewEventHandler(this.view_Changed);
         // 
         // _txTextValue
         // 
         this._txTextValue.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
         this._txTextValue.EditValue = "TextValue";
         this._txTextValue.Location = new System.Drawing.Point(176, 48);
         this._txTextValue.Name = "_txTextValue";
         this._txTextValue.Size = new System.Drawing.Size(360, 20);
         this._txTextValue.TabIndex = 11;
         // 
         // _txDescription
         // 
         this._txDescription.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
         this._txDescription.EditValue = "VariableDescription";
         this._txDescription.Location = new System.Drawing.Point(176, 16);
         this._txDescription.Name = "_txDescription";
         this._txDescription.Size = new System.Drawing.Size(360, 20);
         this._txDescription.TabIndex = 10;
         // 
         // label3
         // 
         this.label3.Location = new System.Drawing.Point(16, 48);
         this.label3.Name = "label3";
         this.label3.Size = new System.Drawing.Size(152, 23);
         this.label3.TabIndex = 9;
         this.label3.Text = "Value";
         // 
         // label2
         // 
         this.label2.Location = new System.Drawing.Point(16, 16);
         this.label2.Name = "label2";
         this.label2.Size = new System.Drawing.Size(152, 23);
         this.label2.TabIndex = 8;
         this.label2.Text = "label2";
         // 
         // textEditAdapter1
         // 
         this.textEditAdapter1.Component = this._txDescription;
         this.textEditAdapter1.Field = "VariableDescription";
         this.textEditAdapter1.Label = this.label2;
         // 
         // _vwVariableInstanceView
         // 
         this._vwVariableInstanceView.Adapters.Add(this.textEditAdapter2);
         this._vwVariableInstanceView.Adapters.Add(this.checkEditAdapter1);
         this._vwVariableInstanceView.Adapters.Add(this.gridButtonEditAdapter1);
         this._vwVariableInstanceView.ApplicationType = typeof (ixneVio.Data.Application);
         this._vwVariableInstanceView.DataType = typeof (ixneVio.Data.VariableInstanceView);
         this._vwVariableInstanceView.Description = "VariableInstanceView view";
         this._vwVariableInstanceView.HostingControl = this;
         // 
         // textEditAdapter2
         // 
         this.textEditAdapter2.Component = this._txTextValue;
         this.textEditAdapter2.Field = "TextValue";
         // 
         // checkEditAdapter1
         // 
         this.checkEditAdapter1.Component = this._chkFlagValue;
         this.checkEditAdapter1.Field = "FlagValue";
         this.checkEditAdapter1.Label = this._chkFlagValue;
         // 
         // _chkFlagValue
         // 
         this._chkFlagValue.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
         this._chkFlagValue.Location = new System.Drawing.Point(176, 80);
         this._chkFlagValue.Name = "_chkFlagValue";
         this._chkFlagValue.Properties.Caption = "FlagValue";
         this._chkFlagValue.Size = new System.Drawing.Size(360, 19);
         this._chkFlagValue.TabIndex = 12;
         // 
         // gridButtonEditAdapter1
         // 
         this.gridButtonEditAdapter1.Component = this._beBoundValue;
         this.gridButtonEditAdapter1.Field = "BoundValue";
         // 
         // _beBoundValue
         // 
         this._beBoundValue.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
         this._beBoundValue.EditValue = "BoundValue";
         this._beBoundValue.Location = new System.Drawing.Point(176, 104);
         this._beBoundValue.Name = "_beBoundValue";
         this._beBoundValue.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                             new DevExpress.XtraEditors.Controls.EditorButton()});
         this._beBoundValue.Size = new System.Drawing.Size(360, 20);
         this._beBoundValue.TabIndex = 13;
         // 
         // aspectViewAdapter1
         // 
         this.aspectViewAdapter1.Component = this._vwVariableInstanceView;
         // 
         // fieldNameAdapter1
         // 
         this.fieldNameAdapter1.Component = this.label3;
         this.fieldNameAdapter1.Field = "Value";
         // 
         // VariableInstanceViewControl
         // 
         this.Controls.Add(this._beBoundValue);
         this.Controls.Add(this._chkFlagValue);
         this.Controls.Add(this._txTextValue);
         this.Controls.Add(this._txDescription);
         this.Controls.Add(this.label3);
         this.Controls.Add(this.label2);
         this.Name = "VariableInstanceViewControl";
         this.Size = new System.Drawing.Size(552, 144);
         ((System.ComponentModel.ISupportInitialize)(base.view)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this._txTextValue.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this._txDescription.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this._vwVariableInstanceView)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this._chkFlagValue.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this._beBoundValue.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
         this.ResumeLayout(false);
      }

      private void view_Assigned(object sender, Quavito.Eva.Gui.ViewEventArgs e)
      {  
      }

      private void view_Changed(object sender, Quavito.Eva.Gui.ViewEventArgs e)
      {
         _txTextValue.Hide();
         _beBoundValue.Hide();
         _chkFlagValue.Hide();
         // Stacking the button edit and check box on the text editor's position makes whichever
         // editor is shown appear in the same place. The designer positions at y 80 and 104 last
         // only until the first Changed event.
         _beBoundValue.Left = _txTextValue.Left;
         _beBoundValue.Top = _txTextValue.Top;
         _chkFlagValue.Left = _txTextValue.Left;
         _chkFlagValue.Top = _txTextValue.Top;
         // With no instance assigned, all three value editors stay hidden.
         if( view.DataInstance == null )
            return;
         VariableInstance varInstance = view.DataInstance as VariableInstance;
         // A type other than the three listed leaves every value editor hidden.
         switch( varInstance.VariableDefinition.Type )
         {
            case VariableDefinition.VarType.Text:
            _txTextValue.Show();
            break;
            case VariableDefinition.VarType.Flag:
            _chkFlagValue.Show();
            break;
            case VariableDefinition.VarType.BoundValue:
            _beBoundValue.Show();
            break;
         }
      }
	}
}
