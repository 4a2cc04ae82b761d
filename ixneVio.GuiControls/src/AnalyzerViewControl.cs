/*
 * Shows an EntityAnalyzer for editing in a WinForms view built from DevExpress editors.
 * InitializeComponent creates each label and editor, then pairs it through an adapter with a named
 * field of the bound object, and registers that adapter on the inherited view. The view's data
 * type and application type are also set there. The field "Types" is shown by two grids. The
 * "Assigned Items" grid allows drag, drop and Shift-swapping, while the "Possible Items" grid only
 * allows dragging. Both event handlers have empty bodies.
 */
#region Using directives
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Quavito.Eva.Gui;
using Quavito.Eva.Gui.XtraAdapters;
using ixneVio.Data;
using Quavito.Eva;
#endregion

namespace ixneVio.GuiControls {
    /// <summary>
    /// Represents a EntityAnalyzer view control.
    /// </summary>
    public class AnalyzerViewControl : ixneVio.GuiApi.ViewControl {
        #region Adapters
        /// <summary>
        /// Editors, labels and adapters. An adapter ties one editor, plus its label where one is
        /// set, to a field name of the bound object.
        /// </summary>
        GridButtonEditAdapter gridButtonEditAdapter1;
        DateEditAdapter dateEditAdapter1;
        Label _lblName;
        TextEdit _teName;
        TextEditAdapter textEditAdapter1;
        GroupBox _channelBox;
        ButtonEdit _beRecognizer;
        Label _lblRecognizer;
        Label _lblCoreObjectReader;
        ButtonEdit _beCoreObjectReader;
        ComboBoxEdit _cbAnalyzerTypeName;
        Label _lblAnalyzerTypeName;
        DevExpress.XtraGrid.GridControl _gcTypes;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private ComboBoxEditAdapter comboBoxEditAdapter1;
        private GridButtonEditAdapter gridButtonEditAdapter2;
        private GridControlAdapter gridControlAdapter1;
        private ValueSetGridAdapter valueSetGridAdapter1;
        private Label _lblPartnerIdentification;
        private ComboBoxEdit _cbxPartnerIdentification;
        private ComboBoxEditAdapter comboBoxEditAdapter2;
        private CheckEdit _chkUseDefferentSystemPartnerIdentification;
        private Label _lblOwnIdentification;
        private ComboBoxEdit _cbxOwnIdentification;
        private CheckEditAdapter checkEditAdapter1;
        private ComboBoxEditAdapter comboBoxEditAdapter3;
        private System.ComponentModel.IContainer components;
        #endregion
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the AnalyzerViewControl class.
        /// </summary>
        public AnalyzerViewControl() {
            // All controls are built and all adapters are registered here, before the view is
            // used.
            InitializeComponent();
        }
        #endregion
        #region Methods
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // Child components are released only on explicit disposal. The base class is disposed
            // in both cases.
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
        private void InitializeComponent() {
            this._beRecognizer = new DevExpress.XtraEditors.ButtonEdit();
            this._lblRecognizer = new System.Windows.Forms.Label();
            this.gridButtonEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter();
            this.dateEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.DateEditAdapter();
            this._channelBox = new System.Windows.Forms.GroupBox();
            this._lblName = new System.Windows.Forms.Label();
            this._teName = new DevExpress.XtraEditors.TextEdit();
            this.textEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
            this._lblCoreObjectReader = new System.Windows.Forms.Label();
            this._beCoreObjectReader = new DevExpress.XtraEditors.ButtonEdit();
            this._cbAnalyzerTypeName = new DevExpress.XtraEditors.ComboBoxEdit();
            this._lblAnalyzerTypeName = new System.Windows.Forms.Label();
            this._gcTypes = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.comboBoxEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter();
            this.gridButtonEditAdapter2 = new Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter();
            this.gridControlAdapter1 = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
            this.valueSetGridAdapter1 = new Quavito.Eva.Gui.XtraAdapters.ValueSetGridAdapter();
            this._lblPartnerIdentification = new System.Windows.Forms.Label();
            this._cbxPartnerIdentification = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEditAdapter2 = new Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter();
            this._chkUseDefferentSystemPartnerIdentification = new DevExpress.XtraEditors.CheckEdit();
            this._lblOwnIdentification = new System.Windows.Forms.Label();
            this._cbxOwnIdentification = new DevExpress.XtraEditors.ComboBoxEdit();
            this.checkEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter();
            this.comboBoxEditAdapter3 = new Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter();
            ((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._beRecognizer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._teName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._beCoreObjectReader.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._cbAnalyzerTypeName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._gcTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._cbxPartnerIdentification.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._chkUseDefferentSystemPartnerIdentification.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._cbxOwnIdentification.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // view
            // 
            this.view.Adapters.Add(this.gridButtonEditAdapter1);
            this.view.Adapters.Add(this.textEditAdapter1);
            this.view.Adapters.Add(this.comboBoxEditAdapter1);
            this.view.Adapters.Add(this.gridButtonEditAdapter2);
            this.view.Adapters.Add(this.gridControlAdapter1);
            this.view.Adapters.Add(this.valueSetGridAdapter1);
            this.view.Adapters.Add(this.comboBoxEditAdapter2);
            this.view.Adapters.Add(this.checkEditAdapter1);
            this.view.Adapters.Add(this.comboBoxEditAdapter3);
            this.view.ApplicationType = typeof(ixneVio.Data.Application);
            this.view.DataType = typeof(ixneVio.Data.EntityAnalyzer);
            this.view.Description = "EntityAnalyzer view";
            this.view.Assigned += new Quavito.Eva.Gui.ViewEventHandler(this.view_Assigned);
            // 
            // _beRecognizer
            // 
            this._beRecognizer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._beRecognizer.EditValue = "Recognizer";
            this._beRecognizer.Location = new System.Drawing.Point(208, 69);
            this._beRecognizer.Name = "_beRecognizer";
            this._beRecognizer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this._beRecognizer.Size = new System.Drawing.Size(408, 20);
            this._beRecognizer.TabIndex = 1;
            // 
            // _lblRecognizer
            // 
            this._lblRecognizer.Location = new System.Drawing.Point(24, 72);
            this._lblRecognizer.Name = "_lblRecognizer";
            this._lblRecognizer.Size = new System.Drawing.Size(160, 23);
            this._lblRecognizer.TabIndex = 5;
            this._lblRecognizer.Text = "_lblRecognizer";
            // 
            // gridButtonEditAdapter1
            // 
            this.gridButtonEditAdapter1.Component = this._beRecognizer;
            this.gridButtonEditAdapter1.Field = "Recognizer";
            this.gridButtonEditAdapter1.Label = this._lblRecognizer;
            // 
            // dateEditAdapter1
            // 
            this.dateEditAdapter1.Column = "StatisticTime";
            this.dateEditAdapter1.Field = "LastTime";
            // 
            // _channelBox
            // 
            this._channelBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._channelBox.Location = new System.Drawing.Point(8, 424);
            this._channelBox.Name = "_channelBox";
            this._channelBox.Size = new System.Drawing.Size(616, 88);
            this._channelBox.TabIndex = 9;
            this._channelBox.TabStop = false;
            this._channelBox.Text = "Analyzer Details";
            // 
            // _lblName
            // 
            this._lblName.Location = new System.Drawing.Point(24, 8);
            this._lblName.Name = "_lblName";
            this._lblName.Size = new System.Drawing.Size(160, 23);
            this._lblName.TabIndex = 11;
            this._lblName.Text = "_lblName";
            // 
            // _teName
            // 
            this._teName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._teName.EditValue = "Name";
            this._teName.Location = new System.Drawing.Point(208, 8);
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
            // _lblCoreObjectReader
            // 
            this._lblCoreObjectReader.Location = new System.Drawing.Point(24, 104);
            this._lblCoreObjectReader.Name = "_lblCoreObjectReader";
            this._lblCoreObjectReader.Size = new System.Drawing.Size(160, 23);
            this._lblCoreObjectReader.TabIndex = 26;
            this._lblCoreObjectReader.Text = "_lblCoreObjectReader";
            // 
            // _beCoreObjectReader
            // 
            this._beCoreObjectReader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._beCoreObjectReader.EditValue = "CoreObjectReader";
            this._beCoreObjectReader.Location = new System.Drawing.Point(208, 103);
            this._beCoreObjectReader.Name = "_beCoreObjectReader";
            this._beCoreObjectReader.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this._beCoreObjectReader.Size = new System.Drawing.Size(408, 20);
            this._beCoreObjectReader.TabIndex = 25;
            // 
            // _cbAnalyzerTypeName
            // 
            this._cbAnalyzerTypeName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cbAnalyzerTypeName.EditValue = "AnalyzerTypeName";
            this._cbAnalyzerTypeName.Location = new System.Drawing.Point(208, 37);
            this._cbAnalyzerTypeName.Name = "_cbAnalyzerTypeName";
            this._cbAnalyzerTypeName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._cbAnalyzerTypeName.Properties.ImmediatePopup = true;
            this._cbAnalyzerTypeName.Size = new System.Drawing.Size(408, 20);
            this._cbAnalyzerTypeName.TabIndex = 27;
            // 
            // _lblAnalyzerTypeName
            // 
            this._lblAnalyzerTypeName.Location = new System.Drawing.Point(24, 40);
            this._lblAnalyzerTypeName.Name = "_lblAnalyzerTypeName";
            this._lblAnalyzerTypeName.Size = new System.Drawing.Size(160, 23);
            this._lblAnalyzerTypeName.TabIndex = 28;
            this._lblAnalyzerTypeName.Text = "_lblAnalyzerTypeName";
            // 
            // _gcTypes
            // 
            this._gcTypes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._gcTypes.EmbeddedNavigator.Name = "";
            this._gcTypes.Location = new System.Drawing.Point(8, 232);
            this._gcTypes.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
            this._gcTypes.LookAndFeel.UseDefaultLookAndFeel = false;
            this._gcTypes.LookAndFeel.UseWindowsXPTheme = false;
            this._gcTypes.MainView = this.gridView1;
            this._gcTypes.Name = "_gcTypes";
            this._gcTypes.Size = new System.Drawing.Size(296, 176);
            this._gcTypes.TabIndex = 29;
            this._gcTypes.Text = "Types";
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this._gcTypes;
            this.gridView1.GroupPanelText = "Assigned Items";
            this.gridView1.Name = "gridView1";
            // 
            // gridControl1
            // 
            this.gridControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.Location = new System.Drawing.Point(320, 232);
            this.gridControl1.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
            this.gridControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.gridControl1.LookAndFeel.UseWindowsXPTheme = false;
            this.gridControl1.MainView = this.gridView2;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(296, 176);
            this.gridControl1.TabIndex = 30;
            this.gridControl1.Text = "Types";
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.gridControl1;
            this.gridView2.GroupPanelText = "Possible Items";
            this.gridView2.Name = "gridView2";
            // 
            // comboBoxEditAdapter1
            // 
            this.comboBoxEditAdapter1.Cast = null;
            this.comboBoxEditAdapter1.Column = "Name";
            this.comboBoxEditAdapter1.Component = this._cbAnalyzerTypeName;
            this.comboBoxEditAdapter1.Field = "AnalyzerTypeName";
            this.comboBoxEditAdapter1.Label = this._lblAnalyzerTypeName;
            // 
            // gridButtonEditAdapter2
            // 
            this.gridButtonEditAdapter2.Component = this._beCoreObjectReader;
            this.gridButtonEditAdapter2.Field = "CoreObjectReader";
            this.gridButtonEditAdapter2.Label = this._lblCoreObjectReader;
            // 
            // gridControlAdapter1
            // 
            this.gridControlAdapter1.AllowCreate = false;
            this.gridControlAdapter1.AllowDrag = true;
            this.gridControlAdapter1.AllowDrop = true;
            this.gridControlAdapter1.Component = this._gcTypes;
            this.gridControlAdapter1.EnableSwapping = true;
            this.gridControlAdapter1.Field = "Types";
            this.gridControlAdapter1.SwapKey = Quavito.Eva.Gui.XtraAdapters.SwapKey.Shift;
            this.gridControlAdapter1.Visibility = "Lookup";
            // 
            // valueSetGridAdapter1
            // 
            this.valueSetGridAdapter1.AllowCreate = false;
            this.valueSetGridAdapter1.AllowDelete = false;
            this.valueSetGridAdapter1.AllowDrag = true;
            this.valueSetGridAdapter1.AutoBestFit = true;
            this.valueSetGridAdapter1.Component = this.gridControl1;
            this.valueSetGridAdapter1.EnableSwapping = false;
            this.valueSetGridAdapter1.Field = "Types";
            this.valueSetGridAdapter1.SwapKey = Quavito.Eva.Gui.XtraAdapters.SwapKey.Shift;
            this.valueSetGridAdapter1.Visibility = "Lookup";
            // 
            // _lblPartnerIdentification
            // 
            this._lblPartnerIdentification.Location = new System.Drawing.Point(24, 136);
            this._lblPartnerIdentification.Name = "_lblPartnerIdentification";
            this._lblPartnerIdentification.Size = new System.Drawing.Size(160, 23);
            this._lblPartnerIdentification.TabIndex = 32;
            this._lblPartnerIdentification.Text = "_lblPartnerIdentification";
            // 
            // _cbxPartnerIdentification
            // 
            this._cbxPartnerIdentification.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cbxPartnerIdentification.EditValue = "PartnerIdentification";
            this._cbxPartnerIdentification.Location = new System.Drawing.Point(208, 136);
            this._cbxPartnerIdentification.Name = "_cbxPartnerIdentification";
            this._cbxPartnerIdentification.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._cbxPartnerIdentification.Properties.ImmediatePopup = true;
            this._cbxPartnerIdentification.Size = new System.Drawing.Size(408, 20);
            this._cbxPartnerIdentification.TabIndex = 31;
            this._cbxPartnerIdentification.SelectedIndexChanged += new System.EventHandler(this.comboBoxEdit1_SelectedIndexChanged);
            // 
            // comboBoxEditAdapter2
            // 
            this.comboBoxEditAdapter2.Cast = null;
            this.comboBoxEditAdapter2.Column = "Identification";
            this.comboBoxEditAdapter2.Component = this._cbxPartnerIdentification;
            this.comboBoxEditAdapter2.Field = "PartnerIdentification";
            this.comboBoxEditAdapter2.Label = this._lblPartnerIdentification;
            // 
            // _chkUseDefferentSystemPartnerIdentification
            // 
            this._chkUseDefferentSystemPartnerIdentification.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._chkUseDefferentSystemPartnerIdentification.Location = new System.Drawing.Point(208, 168);
            this._chkUseDefferentSystemPartnerIdentification.Name = "_chkUseDefferentSystemPartnerIdentification";
            this._chkUseDefferentSystemPartnerIdentification.Properties.Caption = "UseDifferentIdentificationForSystemPartner";
            this._chkUseDefferentSystemPartnerIdentification.Size = new System.Drawing.Size(400, 19);
            this._chkUseDefferentSystemPartnerIdentification.TabIndex = 33;
            // 
            // _lblOwnIdentification
            // 
            this._lblOwnIdentification.Location = new System.Drawing.Point(24, 192);
            this._lblOwnIdentification.Name = "_lblOwnIdentification";
            this._lblOwnIdentification.Size = new System.Drawing.Size(160, 23);
            this._lblOwnIdentification.TabIndex = 35;
            this._lblOwnIdentification.Text = "label1";
            // 
            // _cbxOwnIdentification
            // 
            this._cbxOwnIdentification.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cbxOwnIdentification.EditValue = "SystemPartnerIdentification";
            this._cbxOwnIdentification.Location = new System.Drawing.Point(208, 192);
            this._cbxOwnIdentification.Name = "_cbxOwnIdentification";
            this._cbxOwnIdentification.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._cbxOwnIdentification.Properties.ImmediatePopup = true;
            this._cbxOwnIdentification.Size = new System.Drawing.Size(408, 20);
            this._cbxOwnIdentification.TabIndex = 34;
            // 
            // checkEditAdapter1
            // 
            this.checkEditAdapter1.Component = this._chkUseDefferentSystemPartnerIdentification;
            this.checkEditAdapter1.Field = "UseDifferentIdentificationForSystemPartner";
            this.checkEditAdapter1.Label = this._chkUseDefferentSystemPartnerIdentification;
            // 
            // comboBoxEditAdapter3
            // 
            this.comboBoxEditAdapter3.Cast = null;
            this.comboBoxEditAdapter3.Column = "Identification";
            this.comboBoxEditAdapter3.Component = this._cbxOwnIdentification;
            this.comboBoxEditAdapter3.Field = "SystemPartnerIdentification";
            this.comboBoxEditAdapter3.Label = this._lblOwnIdentification;
            // 
            // AnalyzerViewControl
            // 
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this._lblOwnIdentification);
            this.Controls.Add(this._cbxOwnIdentification);
            this.Controls.Add(this._chkUseDefferentSystemPartnerIdentification);
            this.Controls.Add(this._lblPartnerIdentification);
            this.Controls.Add(this._cbxPartnerIdentification);
            this.Controls.Add(this._gcTypes);
            this.Controls.Add(this._lblAnalyzerTypeName);
            this.Controls.Add(this._cbAnalyzerTypeName);
            this.Controls.Add(this._lblCoreObjectReader);
            this.Controls.Add(this._beCoreObjectReader);
            this.Controls.Add(this._teName);
            this.Controls.Add(this._lblName);
            this.Controls.Add(this._channelBox);
            this.Controls.Add(this._lblRecognizer);
            this.Controls.Add(this._beRecognizer);
            this.Name = "AnalyzerViewControl";
            this.Size = new System.Drawing.Size(632, 520);
            ((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._beRecognizer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._teName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._beCoreObjectReader.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._cbAnalyzerTypeName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._gcTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._cbxPartnerIdentification.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._chkUseDefferentSystemPartnerIdentification.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._cbxOwnIdentification.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
        #region Event handling methods
        /// <summary>
        /// This handler is subscribed to view.Assigned. Its body is empty, so assigning an object
        /// runs no extra code here.
        /// </summary>
        private void view_Assigned(object sender, ViewEventArgs e) {
          
        }        
        #endregion

        /// <summary>
        /// This handler is attached to the partner identification combo box's SelectedIndexChanged
        /// event. Its body is empty, so a selection change runs no code here.
        /// </summary>
        private void comboBoxEdit1_SelectedIndexChanged(object sender, EventArgs e) {
      
        }     
    }
}
