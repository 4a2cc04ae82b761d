/*
 * A WinForms view control that edits a LookupTableValueProvider: one tab binds the name, backend
 * provider type and reference fields through adapters, and another shows the Entries grid. The
 * toolbar's Fetch Values button is enabled by UpdateButtons, which runs whenever the type adapter,
 * the reference adapter or the view reports a change. Clicking the button checks the data again,
 * then refreshes the backend values inside a write transaction and shows how many were fetched.
 */
#region

using System;
using System.Windows.Forms;
using ixneVio.Data;
using MessageBox = System.Windows.Forms.MessageBox;
using ixneVio.GuiApi;
using Quavito.Eva.Core;
using Quavito.Eva.Gui;
using DevExpress.XtraBars;

#endregion

namespace ixneVio.GuiControls
{
	/// <summary>
	/// Summary description for LookupTableValueProviderViewControl.
	/// </summary>
    public class LookupTableValueProviderViewControl : ixneVio.GuiApi.ViewControl
    {
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.Label _lbReference;
        private System.Windows.Forms.Label _lbType;
        private System.Windows.Forms.Label _lbName;
        private DevExpress.XtraEditors.ComboBoxEdit _cbReference;
        private DevExpress.XtraEditors.ComboBoxEdit _cbType;
        private DevExpress.XtraEditors.TextEdit _txName;
        private System.Windows.Forms.TabPage _tpValueProvider;
        private System.Windows.Forms.TabPage _tpEntries;
        private DevExpress.XtraGrid.GridControl _gcEntries;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        /// <summary>
        /// Each adapter ties an editor, and optionally its label, to a named field of the view's
        /// data type; all four are registered with view in InitializeComponent.
        /// </summary>
        private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter   textEditAdapter1;
        private Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter comboBoxEditAdapter2;
        private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter gridControlAdapter1;
        private DevExpress.XtraBars.BarManager _barMan;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.Bar _toolBar;
        private Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter _adpType;
        private DevExpress.XtraBars.BarButtonItem biFetchValues;        
        private System.ComponentModel.IContainer components;

		public LookupTableValueProviderViewControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit Dispose releases the designer's component container; finalizer
			// calls skip straight to the base.
			if( disposing )
			{
				if(components != null)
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
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this._tpValueProvider = new System.Windows.Forms.TabPage();
            this._lbReference = new System.Windows.Forms.Label();
            this._lbType = new System.Windows.Forms.Label();
            this._lbName = new System.Windows.Forms.Label();
            this._cbReference = new DevExpress.XtraEditors.ComboBoxEdit();
            this._cbType = new DevExpress.XtraEditors.ComboBoxEdit();
            this._txName = new DevExpress.XtraEditors.TextEdit();
            this._tpEntries = new System.Windows.Forms.TabPage();
            this._gcEntries = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.textEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
            this._adpType = new Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter();
            this.comboBoxEditAdapter2 = new Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter();
            this.gridControlAdapter1 = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
            this._barMan = new DevExpress.XtraBars.BarManager();
            this._toolBar = new DevExpress.XtraBars.Bar();
            this.biFetchValues = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
            this.tabControl1.SuspendLayout();
            this._tpValueProvider.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._cbReference.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._cbType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txName.Properties)).BeginInit();
            this._tpEntries.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._gcEntries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._barMan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // view
            // 
            this.view.Adapters.Add(this.textEditAdapter1);
            this.view.Adapters.Add(this._adpType);
            this.view.Adapters.Add(this.comboBoxEditAdapter2);
            this.view.Adapters.Add(this.gridControlAdapter1);
            this.view.ApplicationType = typeof(ixneVio.Data.Application);
            this.view.DataType = typeof(ixneVio.Data.LookupTableValueProvider);
            this.view.Description = "LookupTableValueProvider view";
            this.view.Changed += new Quavito.Eva.Gui.ViewEventHandler(this.view_Changed);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this._tpValueProvider);
            this.tabControl1.Controls.Add(this._tpEntries);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 23);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(624, 361);
            this.tabControl1.TabIndex = 1;
            // 
            // _tpValueProvider
            // 
            this._tpValueProvider.Controls.Add(this._lbReference);
            this._tpValueProvider.Controls.Add(this._lbType);
            this._tpValueProvider.Controls.Add(this._lbName);
            this._tpValueProvider.Controls.Add(this._cbReference);
            this._tpValueProvider.Controls.Add(this._cbType);
            this._tpValueProvider.Controls.Add(this._txName);
            this._tpValueProvider.Location = new System.Drawing.Point(4, 22);
            this._tpValueProvider.Name = "_tpValueProvider";
            this._tpValueProvider.Size = new System.Drawing.Size(616, 335);
            this._tpValueProvider.TabIndex = 0;
            this._tpValueProvider.Text = "ValueProvider";
            // 
            // _lbReference
            // 
            this._lbReference.Location = new System.Drawing.Point(16, 112);
            this._lbReference.Name = "_lbReference";
            this._lbReference.Size = new System.Drawing.Size(216, 23);
            this._lbReference.TabIndex = 11;
            this._lbReference.Text = "_lbReference";
            // 
            // _lbType
            // 
            this._lbType.Location = new System.Drawing.Point(16, 72);
            this._lbType.Name = "_lbType";
            this._lbType.Size = new System.Drawing.Size(216, 23);
            this._lbType.TabIndex = 10;
            this._lbType.Text = "_lbType";
            // 
            // _lbName
            // 
            this._lbName.Location = new System.Drawing.Point(16, 32);
            this._lbName.Name = "_lbName";
            this._lbName.Size = new System.Drawing.Size(216, 23);
            this._lbName.TabIndex = 9;
            this._lbName.Text = "_lbName";
            // 
            // _cbReference
            // 
            this._cbReference.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cbReference.EditValue = "_cbReference";
            this._cbReference.Location = new System.Drawing.Point(256, 112);
            this._cbReference.Name = "_cbReference";
            this._cbReference.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._cbReference.Properties.ImmediatePopup = true;
            this._cbReference.Size = new System.Drawing.Size(336, 20);
            this._cbReference.TabIndex = 8;
            // 
            // _cbType
            // 
            this._cbType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cbType.EditValue = "_cbType";
            this._cbType.Location = new System.Drawing.Point(256, 72);
            this._cbType.Name = "_cbType";
            this._cbType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._cbType.Properties.ImmediatePopup = true;
            this._cbType.Size = new System.Drawing.Size(336, 20);
            this._cbType.TabIndex = 7;
            // 
            // _txName
            // 
            this._txName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._txName.EditValue = "_txName";
            this._txName.Location = new System.Drawing.Point(256, 32);
            this._txName.Name = "_txName";
            this._txName.Size = new System.Drawing.Size(336, 20);
            this._txName.TabIndex = 6;
            // 
            // _tpEntries
            // 
            this._tpEntries.Controls.Add(this._gcEntries);
            this._tpEntries.Location = new System.Drawing.Point(4, 22);
            this._tpEntries.Name = "_tpEntries";
            this._tpEntries.Size = new System.Drawing.Size(616, 335);
            this._tpEntries.TabIndex = 1;
            this._tpEntries.Text = "Entries";
            // 
            // _gcEntries
            // 
            this._gcEntries.Dock = System.Windows.Forms.DockStyle.Fill;
            this._gcEntries.EmbeddedNavigator.Name = "";
            this._gcEntries.Location = new System.Drawing.Point(0, 0);
            this._gcEntries.MainView = this.gridView1;
            this._gcEntries.Name = "_gcEntries";
            this._gcEntries.Size = new System.Drawing.Size(616, 335);
            this._gcEntries.TabIndex = 0;
            this._gcEntries.Text = "gridControl1";
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this._gcEntries;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.UseNewCustomFilterDialog = true;
            // 
            // textEditAdapter1
            // 
            this.textEditAdapter1.Component = this._txName;
            this.textEditAdapter1.Field = "Name";
            this.textEditAdapter1.Label = this._lbName;
            // 
            // _adpType
            // 
            this._adpType.Component = this._cbType;
            this._adpType.Field = "BackendLookupProviderTypeName";
            this._adpType.Label = this._lbType;
            this._adpType.DataChanged += new Quavito.Eva.Gui.DataAdapterEventHandler(this._adpType_DataChanged);
            // 
            // comboBoxEditAdapter2
            // 
            this.comboBoxEditAdapter2.Component = this._cbReference;
            this.comboBoxEditAdapter2.Field = "BackendLookupProviderReference";
            this.comboBoxEditAdapter2.Label = this._lbReference;
            this.comboBoxEditAdapter2.DataChanged += new Quavito.Eva.Gui.DataAdapterEventHandler(this.comboBoxEditAdapter2_DataChanged);
            // 
            // gridControlAdapter1
            // 
            this.gridControlAdapter1.Component = this._gcEntries;
            this.gridControlAdapter1.Field = "Entries";
            // 
            // _barMan
            // 
            this._barMan.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this._toolBar});
            this._barMan.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            new DevExpress.XtraBars.BarManagerCategory("ToolBar", new System.Guid("52b9b3aa-38b9-4297-b6de-a6c00288cd73"))});
            this._barMan.DockControls.Add(this.barDockControlTop);
            this._barMan.DockControls.Add(this.barDockControlBottom);
            this._barMan.DockControls.Add(this.barDockControlLeft);
            this._barMan.DockControls.Add(this.barDockControlRight);
            this._barMan.Form = this;
            this._barMan.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.biFetchValues});
            this._barMan.MaxItemId = 1;
            // 
            // _toolBar
            // 
            this._toolBar.BarName = "ToolBar";
            this._toolBar.DockCol = 0;
            this._toolBar.DockRow = 0;
            this._toolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this._toolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.biFetchValues)});
            this._toolBar.Text = "ToolBar";
            // 
            // biFetchValues
            // 
            this.biFetchValues.Caption = "Fetch Values";
            this.biFetchValues.CategoryGuid = new System.Guid("52b9b3aa-38b9-4297-b6de-a6c00288cd73");
            this.biFetchValues.Id = 0;
            this.biFetchValues.Name = "biFetchValues";
            this.biFetchValues.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biUpdateValues_ItemClick);
            // 
            // LookupTableValueProviderViewControl
            // 
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "LookupTableValueProviderViewControl";
            this.Size = new System.Drawing.Size(624, 384);
            ((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this._tpValueProvider.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._cbReference.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._cbType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txName.Properties)).EndInit();
            this._tpEntries.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._gcEntries)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._barMan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// A new provider type can change whether a backend provider instance exists, so the button
        /// state is re-evaluated.
        /// </summary>
        private void _adpType_DataChanged(object sender, Quavito.Eva.Gui.DataAdapterEventArgs e)
        {
            UpdateButtons();
        }

        private void comboBoxEditAdapter2_DataChanged(object sender, Quavito.Eva.Gui.DataAdapterEventArgs e)
        {
            UpdateButtons();
        }

        private void view_Changed(object sender, ViewEventArgs e)
        {
            UpdateButtons();
        }

        public override Bar MergeToolBar
        {
            get
            {
                return _toolBar;
            }
        }

        private void UpdateButtons()
        {
            bool enabled = false;

            // The data instance is read only while the view application's read transaction is
            // open.
            using (view.Application.ReadTransaction())
            {
                LookupTableValueProvider lvp = DataInstance as LookupTableValueProvider;
                if (lvp != null && lvp.BackendProviderInstance != null)
                {
                    enabled = true;
                }
            }

            // The button is updated after the transaction is disposed and falls back to disabled
            // if there is no instance or no backend provider.
            biFetchValues.Enabled = enabled;
        }

        private void biUpdateValues_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            LookupTableValueProvider lvp = DataInstance as LookupTableValueProvider;

            // The button may still be clicked on stale state, so the check is repeated and the
            // handler returns quietly if no backend provider exists.
            using (view.Application.ReadTransaction())
            {
                if (lvp == null || lvp.BackendProviderInstance == null) return;
            }
            
            lvp.Application.AutoBeginChangeSet();

            int result = 0;
            // If RefreshBackendValuesUnCached throws, Commit is skipped and no message is shown.
            using (ITransaction t = lvp.Application.WriteTransaction())
            {
                result = lvp.RefreshBackendValuesUnCached();
                t.Commit();
            }
            // For example, a result of 12 shows "12 Values fetched from Backend".
            MessageBox.Show(this, result + " Values fetched from Backend");

        }

    }
}
