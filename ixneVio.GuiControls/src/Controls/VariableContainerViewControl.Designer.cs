using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Eva.Core;
using Quavito.Eva.Gui;
using ixneVio.Data;
using ixneVio.GuiApi;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using Quavito.Eva.Gui.XtraAdapters;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraGrid;
using Quavito.Eva.Gui.Adapters;

namespace ixneVio.GuiControls.Controls
{
    /// <summary>
    /// Container that enables the user to insert and change
    /// items within the data model inside a container.
    /// </summary>
    public class VariableContainerViewControl : ixneVio.GuiApi.ViewControl
    {
        private System.Windows.Forms.GroupBox _grpValueSet;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.GroupBox _gbVariableInstances;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraGrid.GridControl _gcVariableInstances;
        private System.Windows.Forms.GroupBox _grpVariableEditor;
        private GridControlAdapter gridControlAdapter1;
        private System.Windows.Forms.Panel panel1;
        private GridControl _gcVariableDefinitions;
        private GridView gridView1;
        private MemoEdit _memoEdit1;
        private GridControlAdapter gridControlAdapter2;
        private Quavito.Eva.Gui.View _vwVariableDefinition;
        private DetailAdapter detailAdapter1;
        private TextEditAdapter textEditAdapter1;
        private VariableInstanceViewControl _variableInstanceViewControl1;
        private DetailAdapter detailAdapter2;
        private FieldNameAdapter fieldNameAdapter1;
        private System.ComponentModel.IContainer components;

        public VariableContainerViewControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._grpValueSet = new System.Windows.Forms.GroupBox();
            this._gcVariableDefinitions = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.panel1 = new System.Windows.Forms.Panel();
            this._memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this._gbVariableInstances = new System.Windows.Forms.GroupBox();
            this._grpVariableEditor = new System.Windows.Forms.GroupBox();
            this._variableInstanceViewControl1 = new VariableInstanceViewControl();
            this._gcVariableInstances = new DevExpress.XtraGrid.GridControl();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridControlAdapter1 = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
            this.gridControlAdapter2 = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
            this._vwVariableDefinition = new Quavito.Eva.Gui.View(this.components);
            this.textEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
            this.detailAdapter1 = new Quavito.Eva.Gui.DetailAdapter();
            this.detailAdapter2 = new Quavito.Eva.Gui.DetailAdapter();
            this.fieldNameAdapter1 = new Quavito.Eva.Gui.Adapters.FieldNameAdapter();
            ((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
            this._grpValueSet.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._gcVariableDefinitions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._memoEdit1.Properties)).BeginInit();
            this._gbVariableInstances.SuspendLayout();
            this._grpVariableEditor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._variableInstanceViewControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._gcVariableInstances)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._vwVariableDefinition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // view
            // 
            this.view.Adapters.Add(this.gridControlAdapter1);
            this.view.Adapters.Add(this.gridControlAdapter2);
            this.view.Adapters.Add(this.detailAdapter1);
            this.view.Adapters.Add(this.detailAdapter2);
            this.view.Adapters.Add(this.fieldNameAdapter1);
            this.view.ApplicationType = typeof(ixneVio.Data.Application);
            this.view.DataType = typeof(ixneVio.Data.Location);
            this.view.Description = "Variables";
            // 
            // _grpValueSet
            // 
            this._grpValueSet.Controls.Add(this._gcVariableDefinitions);
            this._grpValueSet.Controls.Add(this.panel1);
            this._grpValueSet.Dock = System.Windows.Forms.DockStyle.Left;
            this._grpValueSet.Location = new System.Drawing.Point(0, 0);
            this._grpValueSet.Name = "_grpValueSet";
            this._grpValueSet.Size = new System.Drawing.Size(200, 432);
            this._grpValueSet.TabIndex = 0;
            this._grpValueSet.TabStop = false;
            this._grpValueSet.Text = "groupBox1";
            // 
            // _gcVariableDefinitions
            // 
            this._gcVariableDefinitions.Dock = System.Windows.Forms.DockStyle.Fill;
            this._gcVariableDefinitions.EmbeddedNavigator.Name = "";
            this._gcVariableDefinitions.Location = new System.Drawing.Point(3, 16);
            this._gcVariableDefinitions.MainView = this.gridView1;
            this._gcVariableDefinitions.Name = "_gcVariableDefinitions";
            this._gcVariableDefinitions.Size = new System.Drawing.Size(194, 341);
            this._gcVariableDefinitions.TabIndex = 1;
            this._gcVariableDefinitions.Text = "AvailableVariableDefinitions";
            this._gcVariableDefinitions.DoubleClick += new System.EventHandler(this._gcVariableDefinitions_DoubleClick);
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this._gcVariableDefinitions;
            this.gridView1.Name = "gridView1";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._memoEdit1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(3, 357);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(194, 72);
            this.panel1.TabIndex = 0;
            // 
            // _memoEdit1
            // 
            this._memoEdit1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._memoEdit1.EditValue = "Description";
            this._memoEdit1.Location = new System.Drawing.Point(0, 0);
            this._memoEdit1.Name = "_memoEdit1";
            this._memoEdit1.Size = new System.Drawing.Size(194, 72);
            this._memoEdit1.TabIndex = 0;
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(200, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 432);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // _gbVariableInstances
            // 
            this._gbVariableInstances.Controls.Add(this._grpVariableEditor);
            this._gbVariableInstances.Controls.Add(this._gcVariableInstances);
            this._gbVariableInstances.Dock = System.Windows.Forms.DockStyle.Fill;
            this._gbVariableInstances.Location = new System.Drawing.Point(203, 0);
            this._gbVariableInstances.Name = "_gbVariableInstances";
            this._gbVariableInstances.Size = new System.Drawing.Size(309, 432);
            this._gbVariableInstances.TabIndex = 2;
            this._gbVariableInstances.TabStop = false;
            this._gbVariableInstances.Text = "groupBox1";
            // 
            // _grpVariableEditor
            // 
            this._grpVariableEditor.Controls.Add(this._variableInstanceViewControl1);
            this._grpVariableEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this._grpVariableEditor.Location = new System.Drawing.Point(3, 288);
            this._grpVariableEditor.Name = "_grpVariableEditor";
            this._grpVariableEditor.Size = new System.Drawing.Size(303, 141);
            this._grpVariableEditor.TabIndex = 1;
            this._grpVariableEditor.TabStop = false;
            this._grpVariableEditor.Text = "VariableInstances";
            // 
            // _variableInstanceViewControl1
            // 
            this._variableInstanceViewControl1.Context = null;
            this._variableInstanceViewControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._variableInstanceViewControl1.Location = new System.Drawing.Point(3, 16);
            this._variableInstanceViewControl1.Name = "_variableInstanceViewControl1";
            this._variableInstanceViewControl1.Size = new System.Drawing.Size(297, 122);
            this._variableInstanceViewControl1.TabIndex = 0;
            // 
            // _gcVariableInstances
            // 
            this._gcVariableInstances.AllowDrop = true;
            this._gcVariableInstances.Dock = System.Windows.Forms.DockStyle.Top;
            this._gcVariableInstances.EmbeddedNavigator.Name = "";
            this._gcVariableInstances.Location = new System.Drawing.Point(3, 16);
            this._gcVariableInstances.MainView = this.gridView2;
            this._gcVariableInstances.Name = "_gcVariableInstances";
            this._gcVariableInstances.Size = new System.Drawing.Size(303, 272);
            this._gcVariableInstances.TabIndex = 0;
            this._gcVariableInstances.Text = "VariableInstances";
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this._gcVariableInstances;
            this.gridView2.Name = "gridView2";
            // 
            // gridControlAdapter1
            // 
            this.gridControlAdapter1.AllowDrop = true;
            this.gridControlAdapter1.Component = this._gcVariableInstances;
            this.gridControlAdapter1.EnableDynamicStyles = false;
            this.gridControlAdapter1.Field = "VariableInstances";
            this.gridControlAdapter1.Label = this._gbVariableInstances;
            this.gridControlAdapter1.ReadOnly = true;
            this.gridControlAdapter1.RefreshType = Quavito.Eva.Gui.RefreshType.FullRefresh;
            // 
            // gridControlAdapter2
            // 
            this.gridControlAdapter2.AllowCreate = false;
            this.gridControlAdapter2.AllowDelete = false;
            this.gridControlAdapter2.AllowDrag = true;
            this.gridControlAdapter2.Component = this._gcVariableDefinitions;
            this.gridControlAdapter2.EnableSwapping = true;
            this.gridControlAdapter2.Field = "AvailableVariableDefinitions";
            this.gridControlAdapter2.Label = this._grpValueSet;
            this.gridControlAdapter2.ReadOnly = true;
            this.gridControlAdapter2.RefreshType = Quavito.Eva.Gui.RefreshType.FullRefresh;
            this.gridControlAdapter2.Visibility = "Lookup";
            // 
            // _vwVariableDefinition
            // 
            this._vwVariableDefinition.Adapters.Add(this.textEditAdapter1);
            this._vwVariableDefinition.ApplicationType = typeof(ixneVio.Data.Application);
            this._vwVariableDefinition.DataType = typeof(ixneVio.Data.VariableDefinition);
            this._vwVariableDefinition.Description = "VariableDefinition view";
            this._vwVariableDefinition.HostingControl = this;
            this._vwVariableDefinition.ReadOnly = true;
            // 
            // textEditAdapter1
            // 
            this.textEditAdapter1.CommitType = Quavito.Eva.Gui.CommitType.ExpectingConfirmation;
            this.textEditAdapter1.Component = this._memoEdit1;
            this.textEditAdapter1.Field = "Description";
            this.textEditAdapter1.ReadOnly = true;
            // 
            // detailAdapter1
            // 
            this.detailAdapter1.Component = this._vwVariableDefinition;
            this.detailAdapter1.Field = "AvailableVariableDefinitions";
            // 
            // detailAdapter2
            // 
            this.detailAdapter2.Component = this._variableInstanceViewControl1;
            this.detailAdapter2.Field = "VariableInstances";
            // 
            // fieldNameAdapter1
            // 
            this.fieldNameAdapter1.Component = this._grpVariableEditor;
            this.fieldNameAdapter1.Field = "VariableInstances";
            // 
            // VariableContainerViewControl
            // 
            this.Controls.Add(this._gbVariableInstances);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this._grpValueSet);
            this.Name = "VariableContainerViewControl";
            this.Size = new System.Drawing.Size(512, 432);
            ((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
            this._grpValueSet.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._gcVariableDefinitions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._memoEdit1.Properties)).EndInit();
            this._gbVariableInstances.ResumeLayout(false);
            this._grpVariableEditor.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._variableInstanceViewControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._gcVariableInstances)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._vwVariableDefinition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        private void _gcVariableDefinitions_DoubleClick(object sender, EventArgs e)
        {
            int[] selectedRows = gridView1.GetSelectedRows();
            if (selectedRows == null || selectedRows.Length == 0)
            {
                return;
            }
            VariableDefinition variableDefinition = (gridView1.GetRow(selectedRows[0]) as VariableDefinition);
            if (variableDefinition != null)
            {
                (view.Application as ixneVio.Data.Application).AutoBeginChangeSet();
                using (ITransaction transaction = (view.Application as ixneVio.Data.Application).WriteTransaction())
                {
                    (view.DataInstance as ixneVio.Data.Location).CreateVariableInstance(variableDefinition);
                    transaction.Commit();
                }
            }
        }
        #endregion

    }
}
