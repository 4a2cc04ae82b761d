/*
 * Edits a LookupTable: the main view binds its Name, Public and AutoAddKeys fields and shows its
 * Entries in a grid. A nested view follows the selected entry into the detail panel, and a second
 * chain of views reaches LookupTableType, then ValueProvider, to list the provider's entries in
 * the lower grid. Dropping drag data whose first value is a LookupTableValueProviderEntry onto an
 * entry row assigns it as that row's ValueEntry in a write transaction. The toolbar holds one
 * quick-search editor per grid and is handed to the host through MergeToolBar.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quavito.Eva.Core;
using Data=ixneVio.Data;
using GuiApi=ixneVio.GuiApi;
using BaseLib=ixneVio.BaseLib;
using Quavito.Eva.Gui;
using XtraAdapters = Quavito.Eva.Gui.XtraAdapters;
using Eva=Quavito.Eva;

namespace ixneVio.GuiControls
{
	public class LookupTableEntryGrid : GuiApi.ViewControl 
	{
		#region UI Elements
		/// <summary>
		/// Nested view fed by detailAdapter1 from the main view's Entries field, so its key,
		/// description, value and value-description editors follow the current LookupTableEntry.
		/// </summary>
		Quavito.Eva.Gui.View _vwDetail;
		Quavito.Eva.Gui.DetailAdapter detailAdapter1;
		Quavito.Eva.Gui.View _vwTableType;
		Quavito.Eva.Gui.DetailAdapter detailAdapter2;
		/// <summary>
		/// Reached through _vwTableType via the ValueProvider field; its grid is the drag source of
		/// values for the entries grid.
		/// </summary>
		Quavito.Eva.Gui.View _vwLookupProvider;
		Quavito.Eva.Gui.DetailAdapter detailAdapter3;
		DevExpress.XtraBars.BarManager _bm;
		DevExpress.XtraBars.BarDockControl barDockControlTop;
		DevExpress.XtraBars.BarDockControl barDockControlBottom;
		DevExpress.XtraBars.BarDockControl barDockControlLeft;
		DevExpress.XtraBars.BarDockControl barDockControlRight;
		DevExpress.XtraBars.BarEditItem _beKeyQuickSearch;
		DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit _riKeyQuickSearch;
		DevExpress.XtraBars.BarEditItem _beValQuickSearch;
		DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit _riValQuickSearch;
		DevExpress.XtraBars.Bar _toolBar;
		private System.Windows.Forms.ImageList imageList1;
		#endregion
		private System.Windows.Forms.Panel _pnLookupTable;
		private DevExpress.XtraEditors.CheckEdit _chePublic;
		private DevExpress.XtraEditors.CheckEdit _cheAutoAddKeys;
		private DevExpress.XtraEditors.TextEdit _teName;
		private System.Windows.Forms.Label _lblName;
		private DevExpress.XtraGrid.GridControl _grdTableEntries;
		private DevExpress.XtraGrid.Views.Grid.GridView _entriesView;
		private System.Windows.Forms.Panel _plnBottom;
		private System.Windows.Forms.Panel _pnDetail;
		private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit1;
		private System.Windows.Forms.Label _lbValue;
		private DevExpress.XtraEditors.TextEdit _teValDesc;
		private System.Windows.Forms.Label _lbValDesc;
		private DevExpress.XtraEditors.TextEdit _teDescription;
		private System.Windows.Forms.Label _lbDescription;
		private DevExpress.XtraEditors.TextEdit _txKey;
		private System.Windows.Forms.Label _lbKey;
		private System.Windows.Forms.Splitter _spBottomLeft;
		private DevExpress.XtraGrid.GridControl _gcValues;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        /// <summary>
        /// Binds the entries grid to the LookupTable's Entries and is the search target of the key
        /// quick-search editor.
        /// </summary>
        private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter _adpEntries;
        private Quavito.Eva.Gui.XtraAdapters.XtraQuickSearchAdapter xtraQuickSearchAdapter1;
        private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter gridControlAdapter1;
        private Quavito.Eva.Gui.XtraAdapters.XtraQuickSearchAdapter xtraQuickSearchAdapter2;
        private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter _adpDescription;
        private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter _adpValDesc;
        private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter _adpKey;
        private Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter _adpValue;
        private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter _adpName;
        private Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter _adpPublic;
        private Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter _adpAddAutoKeys;
		private System.Windows.Forms.Label _lblPublic;
		private System.Windows.Forms.Label _lblAutoAddKeys;
		private System.Windows.Forms.Splitter spBottom;
		private System.ComponentModel.IContainer components;

		public LookupTableEntryGrid()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The DragOver and DragDrop handlers wired in InitializeComponent fire only while
			// dropping is enabled on this grid.
			_grdTableEntries.AllowDrop = true;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LookupTableEntryGrid));
            this._vwDetail = new Quavito.Eva.Gui.View(this.components);
            this._adpDescription = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
            this._teDescription = new DevExpress.XtraEditors.TextEdit();
            this._lbDescription = new System.Windows.Forms.Label();
            this._adpValDesc = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
            this._teValDesc = new DevExpress.XtraEditors.TextEdit();
            this._lbValDesc = new System.Windows.Forms.Label();
            this._adpKey = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
            this._txKey = new DevExpress.XtraEditors.TextEdit();
            this._lbKey = new System.Windows.Forms.Label();
            this._adpValue = new Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter();
            this.comboBoxEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this._lbValue = new System.Windows.Forms.Label();
            this.detailAdapter1 = new Quavito.Eva.Gui.DetailAdapter();
            this._vwTableType = new Quavito.Eva.Gui.View(this.components);
            this.detailAdapter3 = new Quavito.Eva.Gui.DetailAdapter();
            this._vwLookupProvider = new Quavito.Eva.Gui.View(this.components);
            this.gridControlAdapter1 = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
            this._gcValues = new DevExpress.XtraGrid.GridControl();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.xtraQuickSearchAdapter2 = new Quavito.Eva.Gui.XtraAdapters.XtraQuickSearchAdapter();
            this._riValQuickSearch = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
            this.detailAdapter2 = new Quavito.Eva.Gui.DetailAdapter();
            this._bm = new DevExpress.XtraBars.BarManager();
            this._toolBar = new DevExpress.XtraBars.Bar();
            this._beKeyQuickSearch = new DevExpress.XtraBars.BarEditItem();
            this._riKeyQuickSearch = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
            this._beValQuickSearch = new DevExpress.XtraBars.BarEditItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this._pnLookupTable = new System.Windows.Forms.Panel();
            this._lblAutoAddKeys = new System.Windows.Forms.Label();
            this._lblPublic = new System.Windows.Forms.Label();
            this._chePublic = new DevExpress.XtraEditors.CheckEdit();
            this._cheAutoAddKeys = new DevExpress.XtraEditors.CheckEdit();
            this._teName = new DevExpress.XtraEditors.TextEdit();
            this._lblName = new System.Windows.Forms.Label();
            this._grdTableEntries = new DevExpress.XtraGrid.GridControl();
            this._entriesView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._plnBottom = new System.Windows.Forms.Panel();
            this._spBottomLeft = new System.Windows.Forms.Splitter();
            this._pnDetail = new System.Windows.Forms.Panel();
            this._adpEntries = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
            this.xtraQuickSearchAdapter1 = new Quavito.Eva.Gui.XtraAdapters.XtraQuickSearchAdapter();
            this._adpName = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
            this._adpPublic = new Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter();
            this._adpAddAutoKeys = new Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter();
            this.spBottom = new System.Windows.Forms.Splitter();
            ((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._vwDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._teDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._teValDesc.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txKey.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._vwTableType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._vwLookupProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._gcValues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._riValQuickSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._bm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._riKeyQuickSearch)).BeginInit();
            this._pnLookupTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._chePublic.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._cheAutoAddKeys.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._teName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._grdTableEntries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._entriesView)).BeginInit();
            this._plnBottom.SuspendLayout();
            this._pnDetail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // view
            // 
            this.view.Adapters.Add(this.detailAdapter1);
            this.view.Adapters.Add(this.detailAdapter2);
            this.view.Adapters.Add(this._adpEntries);
            this.view.Adapters.Add(this.xtraQuickSearchAdapter1);
            this.view.Adapters.Add(this._adpName);
            this.view.Adapters.Add(this._adpPublic);
            this.view.Adapters.Add(this._adpAddAutoKeys);
            this.view.ApplicationType = typeof(ixneVio.Data.Application);
            this.view.DataType = typeof(ixneVio.Data.LookupTable);
            this.view.Description = "LookupTable view";
            // 
            // _vwDetail
            // 
            this._vwDetail.Adapters.Add(this._adpDescription);
            this._vwDetail.Adapters.Add(this._adpValDesc);
            this._vwDetail.Adapters.Add(this._adpKey);
            this._vwDetail.Adapters.Add(this._adpValue);
            this._vwDetail.ApplicationType = typeof(ixneVio.Data.Application);
            this._vwDetail.DataType = typeof(ixneVio.Data.LookupTableEntry);
            this._vwDetail.Description = "LookupTableEntry view";
            this._vwDetail.HostingControl = this;
            // 
            // _adpDescription
            // 
            this._adpDescription.Component = this._teDescription;
            this._adpDescription.Field = "Description";
            this._adpDescription.Label = this._lbDescription;
            // 
            // _teDescription
            // 
            this._teDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._teDescription.EditValue = "Description";
            this._teDescription.Location = new System.Drawing.Point(96, 40);
            this._teDescription.Name = "_teDescription";
            this._teDescription.Size = new System.Drawing.Size(224, 22);
            this._teDescription.TabIndex = 2;
            // 
            // _lbDescription
            // 
            this._lbDescription.Location = new System.Drawing.Point(16, 40);
            this._lbDescription.Name = "_lbDescription";
            this._lbDescription.Size = new System.Drawing.Size(72, 16);
            this._lbDescription.TabIndex = 2;
            this._lbDescription.Text = "Description:";
            // 
            // _adpValDesc
            // 
            this._adpValDesc.Component = this._teValDesc;
            this._adpValDesc.Field = "ValDescription";
            this._adpValDesc.Label = this._lbValDesc;
            // 
            // _teValDesc
            // 
            this._teValDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._teValDesc.EditValue = "ValDescription";
            this._teValDesc.Location = new System.Drawing.Point(96, 88);
            this._teValDesc.Name = "_teValDesc";
            this._teValDesc.Size = new System.Drawing.Size(224, 22);
            this._teValDesc.TabIndex = 4;
            // 
            // _lbValDesc
            // 
            this._lbValDesc.Location = new System.Drawing.Point(16, 88);
            this._lbValDesc.Name = "_lbValDesc";
            this._lbValDesc.Size = new System.Drawing.Size(72, 16);
            this._lbValDesc.TabIndex = 4;
            this._lbValDesc.Text = "ValDescription:";
            // 
            // _adpKey
            // 
            this._adpKey.Component = this._txKey;
            this._adpKey.Field = "Key";
            this._adpKey.Label = this._lbKey;
            // 
            // _txKey
            // 
            this._txKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._txKey.EditValue = "Key";
            this._txKey.Location = new System.Drawing.Point(96, 16);
            this._txKey.Name = "_txKey";
            this._txKey.Size = new System.Drawing.Size(224, 22);
            this._txKey.TabIndex = 1;
            // 
            // _lbKey
            // 
            this._lbKey.Location = new System.Drawing.Point(16, 16);
            this._lbKey.Name = "_lbKey";
            this._lbKey.Size = new System.Drawing.Size(72, 16);
            this._lbKey.TabIndex = 0;
            this._lbKey.Text = "Key:";
            // 
            // _adpValue
            // 
            this._adpValue.Component = this.comboBoxEdit1;
            this._adpValue.Field = "Val";
            this._adpValue.Label = this._lbValue;
            // 
            // comboBoxEdit1
            // 
            this.comboBoxEdit1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxEdit1.EditValue = "Val";
            this.comboBoxEdit1.Location = new System.Drawing.Point(96, 64);
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                                   new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit1.Properties.ImmediatePopup = true;
            this.comboBoxEdit1.Size = new System.Drawing.Size(224, 22);
            this.comboBoxEdit1.TabIndex = 3;
            // 
            // _lbValue
            // 
            this._lbValue.Location = new System.Drawing.Point(16, 64);
            this._lbValue.Name = "_lbValue";
            this._lbValue.Size = new System.Drawing.Size(64, 16);
            this._lbValue.TabIndex = 6;
            this._lbValue.Text = "Value";
            // 
            // detailAdapter1
            // 
            this.detailAdapter1.Component = this._vwDetail;
            this.detailAdapter1.Field = "Entries";
            // 
            // _vwTableType
            // 
            this._vwTableType.Adapters.Add(this.detailAdapter3);
            this._vwTableType.ApplicationType = typeof(ixneVio.Data.Application);
            this._vwTableType.DataType = typeof(ixneVio.Data.LookupTableType);
            this._vwTableType.Description = "LookupTableType view";
            this._vwTableType.HostingControl = this;
            // 
            // detailAdapter3
            // 
            this.detailAdapter3.Component = this._vwLookupProvider;
            this.detailAdapter3.Field = "ValueProvider";
            // 
            // _vwLookupProvider
            // 
            this._vwLookupProvider.Adapters.Add(this.gridControlAdapter1);
            this._vwLookupProvider.Adapters.Add(this.xtraQuickSearchAdapter2);
            this._vwLookupProvider.ApplicationType = typeof(ixneVio.Data.Application);
            this._vwLookupProvider.DataType = typeof(ixneVio.Data.LookupTableValueProvider);
            this._vwLookupProvider.Description = "LookupTableValueProvider view";
            this._vwLookupProvider.HostingControl = this;
            // 
            // gridControlAdapter1
            // 
            this.gridControlAdapter1.AllowDrag = true;
            this.gridControlAdapter1.Component = this._gcValues;
            this.gridControlAdapter1.Field = "Entries";
            this.gridControlAdapter1.CommandCollection += new Quavito.Eva.Gui.CommandCollectionEventHandler(this.gridControlAdapter1_CommandCollection);
            // 
            // _gcValues
            // 
            this._gcValues.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // _gcValues.EmbeddedNavigator
            // 
            this._gcValues.EmbeddedNavigator.Name = "";
            this._gcValues.Location = new System.Drawing.Point(339, 0);
            this._gcValues.MainView = this.gridView2;
            this._gcValues.Name = "_gcValues";
            this._gcValues.Size = new System.Drawing.Size(413, 144);
            this._gcValues.TabIndex = 7;
            this._gcValues.Text = "Entries";
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this._gcValues;
            this.gridView2.Name = "gridView2";
            // 
            // xtraQuickSearchAdapter2
            // 
            this.xtraQuickSearchAdapter2.Component = this._riValQuickSearch;
            this.xtraQuickSearchAdapter2.SearchAdapter = this.gridControlAdapter1;
            // 
            // _riValQuickSearch
            // 
            this._riValQuickSearch.AutoHeight = false;
            this._riValQuickSearch.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                           new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._riValQuickSearch.Name = "_riValQuickSearch";
            // 
            // detailAdapter2
            // 
            this.detailAdapter2.Component = this._vwTableType;
            this.detailAdapter2.Field = "LookupTableType";
            // 
            // _bm
            // 
            this._bm.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
                                                                     this._toolBar});
            this._bm.DockControls.Add(this.barDockControlTop);
            this._bm.DockControls.Add(this.barDockControlBottom);
            this._bm.DockControls.Add(this.barDockControlLeft);
            this._bm.DockControls.Add(this.barDockControlRight);
            this._bm.Form = this;
            this._bm.Images = this.imageList1;
            this._bm.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
                                                                          this._beKeyQuickSearch,
                                                                          this._beValQuickSearch});
            this._bm.MaxItemId = 2;
            this._bm.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
                                                                                                          this._riKeyQuickSearch,
                                                                                                          this._riValQuickSearch});
            // 
            // _toolBar
            // 
            this._toolBar.BarName = "_toolBar";
            this._toolBar.DockCol = 0;
            this._toolBar.DockRow = 0;
            this._toolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this._toolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                                                                                                  new DevExpress.XtraBars.LinkPersistInfo(((DevExpress.XtraBars.BarLinkUserDefines)((DevExpress.XtraBars.BarLinkUserDefines.PaintStyle | DevExpress.XtraBars.BarLinkUserDefines.Width))), this._beKeyQuickSearch, "", false, true, true, 154, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
                                                                                                  new DevExpress.XtraBars.LinkPersistInfo(((DevExpress.XtraBars.BarLinkUserDefines)((DevExpress.XtraBars.BarLinkUserDefines.PaintStyle | DevExpress.XtraBars.BarLinkUserDefines.Width))), this._beValQuickSearch, "", true, true, true, 126, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph)});
            this._toolBar.Text = "_toolBar";
            // 
            // _beKeyQuickSearch
            // 
            this._beKeyQuickSearch.Caption = "Filter Keys";
            this._beKeyQuickSearch.Edit = this._riKeyQuickSearch;
            this._beKeyQuickSearch.Id = 0;
            this._beKeyQuickSearch.ImageIndex = 0;
            this._beKeyQuickSearch.Name = "_beKeyQuickSearch";
            // 
            // _riKeyQuickSearch
            // 
            this._riKeyQuickSearch.AutoHeight = false;
            this._riKeyQuickSearch.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                           new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._riKeyQuickSearch.Name = "_riKeyQuickSearch";
            // 
            // _beValQuickSearch
            // 
            this._beValQuickSearch.Caption = "Filter Values";
            this._beValQuickSearch.Edit = this._riValQuickSearch;
            this._beValQuickSearch.Id = 1;
            this._beValQuickSearch.ImageIndex = 0;
            this._beValQuickSearch.Name = "_beValQuickSearch";
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // _pnLookupTable
            // 
            this._pnLookupTable.Controls.Add(this._lblAutoAddKeys);
            this._pnLookupTable.Controls.Add(this._lblPublic);
            this._pnLookupTable.Controls.Add(this._chePublic);
            this._pnLookupTable.Controls.Add(this._cheAutoAddKeys);
            this._pnLookupTable.Controls.Add(this._teName);
            this._pnLookupTable.Controls.Add(this._lblName);
            this._pnLookupTable.Controls.Add(this._grdTableEntries);
            this._pnLookupTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this._pnLookupTable.Location = new System.Drawing.Point(0, 26);
            this._pnLookupTable.Name = "_pnLookupTable";
            this._pnLookupTable.Size = new System.Drawing.Size(752, 342);
            this._pnLookupTable.TabIndex = 100;
            // 
            // _lblAutoAddKeys
            // 
            this._lblAutoAddKeys.Location = new System.Drawing.Point(16, 53);
            this._lblAutoAddKeys.Name = "_lblAutoAddKeys";
            this._lblAutoAddKeys.Size = new System.Drawing.Size(80, 22);
            this._lblAutoAddKeys.TabIndex = 5;
            this._lblAutoAddKeys.Text = "AutoAddKeys";
            this._lblAutoAddKeys.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblPublic
            // 
            this._lblPublic.Location = new System.Drawing.Point(16, 30);
            this._lblPublic.Name = "_lblPublic";
            this._lblPublic.Size = new System.Drawing.Size(80, 22);
            this._lblPublic.TabIndex = 4;
            this._lblPublic.Text = "Public";
            this._lblPublic.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _chePublic
            // 
            this._chePublic.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._chePublic.Location = new System.Drawing.Point(104, 32);
            this._chePublic.Name = "_chePublic";
            this._chePublic.Properties.Caption = "Public";
            this._chePublic.Size = new System.Drawing.Size(640, 19);
            this._chePublic.TabIndex = 2;
            // 
            // _cheAutoAddKeys
            // 
            this._cheAutoAddKeys.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cheAutoAddKeys.Location = new System.Drawing.Point(104, 56);
            this._cheAutoAddKeys.Name = "_cheAutoAddKeys";
            this._cheAutoAddKeys.Properties.Caption = "AutoAddKeys";
            this._cheAutoAddKeys.Size = new System.Drawing.Size(640, 19);
            this._cheAutoAddKeys.TabIndex = 3;
            // 
            // _teName
            // 
            this._teName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._teName.EditValue = "Name";
            this._teName.Location = new System.Drawing.Point(104, 7);
            this._teName.Name = "_teName";
            this._teName.Size = new System.Drawing.Size(640, 22);
            this._teName.TabIndex = 1;
            // 
            // _lblName
            // 
            this._lblName.Location = new System.Drawing.Point(16, 7);
            this._lblName.Name = "_lblName";
            this._lblName.Size = new System.Drawing.Size(80, 22);
            this._lblName.TabIndex = 0;
            this._lblName.Text = "Name";
            this._lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _grdTableEntries
            // 
            this._grdTableEntries.AllowDrop = true;
            this._grdTableEntries.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // _grdTableEntries.EmbeddedNavigator
            // 
            this._grdTableEntries.EmbeddedNavigator.Name = "";
            this._grdTableEntries.Location = new System.Drawing.Point(0, 87);
            this._grdTableEntries.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
            this._grdTableEntries.LookAndFeel.UseDefaultLookAndFeel = false;
            this._grdTableEntries.LookAndFeel.UseWindowsXPTheme = false;
            this._grdTableEntries.MainView = this._entriesView;
            this._grdTableEntries.Name = "_grdTableEntries";
            this._grdTableEntries.Size = new System.Drawing.Size(751, 249);
            this._grdTableEntries.Styles.AddReplace("RequestedLineActual", new DevExpress.Utils.ViewStyleEx("RequestedLineActual", "", System.Drawing.Color.Tomato, System.Drawing.SystemColors.WindowText, System.Drawing.Color.LightCoral, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
            this._grdTableEntries.Styles.AddReplace("RequestedLineOld", new DevExpress.Utils.ViewStyleEx("RequestedLineOld", "", System.Drawing.Color.PeachPuff, System.Drawing.SystemColors.WindowText, System.Drawing.Color.White, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
            this._grdTableEntries.TabIndex = 30;
            this._grdTableEntries.Text = "Entries";
            this._grdTableEntries.DragOver += new System.Windows.Forms.DragEventHandler(this._grdTableEntries_DragOver);
            this._grdTableEntries.DragDrop += new System.Windows.Forms.DragEventHandler(this._grdTableEntries_DragDrop);
            // 
            // _entriesView
            // 
            this._entriesView.GridControl = this._grdTableEntries;
            this._entriesView.Name = "_entriesView";
            this._entriesView.OptionsSelection.MultiSelect = true;
            // 
            // _plnBottom
            // 
            this._plnBottom.Controls.Add(this._gcValues);
            this._plnBottom.Controls.Add(this._spBottomLeft);
            this._plnBottom.Controls.Add(this._pnDetail);
            this._plnBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._plnBottom.Location = new System.Drawing.Point(0, 368);
            this._plnBottom.Name = "_plnBottom";
            this._plnBottom.Size = new System.Drawing.Size(752, 144);
            this._plnBottom.TabIndex = 13;
            // 
            // _spBottomLeft
            // 
            this._spBottomLeft.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._spBottomLeft.Location = new System.Drawing.Point(336, 0);
            this._spBottomLeft.Name = "_spBottomLeft";
            this._spBottomLeft.Size = new System.Drawing.Size(3, 144);
            this._spBottomLeft.TabIndex = 6;
            this._spBottomLeft.TabStop = false;
            // 
            // _pnDetail
            // 
            this._pnDetail.Controls.Add(this.comboBoxEdit1);
            this._pnDetail.Controls.Add(this._lbValue);
            this._pnDetail.Controls.Add(this._teValDesc);
            this._pnDetail.Controls.Add(this._lbValDesc);
            this._pnDetail.Controls.Add(this._teDescription);
            this._pnDetail.Controls.Add(this._lbDescription);
            this._pnDetail.Controls.Add(this._txKey);
            this._pnDetail.Controls.Add(this._lbKey);
            this._pnDetail.Dock = System.Windows.Forms.DockStyle.Left;
            this._pnDetail.Location = new System.Drawing.Point(0, 0);
            this._pnDetail.Name = "_pnDetail";
            this._pnDetail.Size = new System.Drawing.Size(336, 144);
            this._pnDetail.TabIndex = 5;
            // 
            // _adpEntries
            // 
            this._adpEntries.Component = this._grdTableEntries;
            this._adpEntries.Field = "Entries";
            this._adpEntries.CommandCollection += new Quavito.Eva.Gui.CommandCollectionEventHandler(this._adpEntries_CommandCollection);
            // 
            // xtraQuickSearchAdapter1
            // 
            this.xtraQuickSearchAdapter1.Component = this._riKeyQuickSearch;
            this.xtraQuickSearchAdapter1.SearchAdapter = this._adpEntries;
            // 
            // _adpName
            // 
            this._adpName.Component = this._teName;
            this._adpName.Field = "Name";
            this._adpName.Label = this._lblName;
            // 
            // _adpPublic
            // 
            this._adpPublic.Component = this._chePublic;
            this._adpPublic.Field = "Public";
            this._adpPublic.Label = this._lblPublic;
            // 
            // _adpAddAutoKeys
            // 
            this._adpAddAutoKeys.Component = this._cheAutoAddKeys;
            this._adpAddAutoKeys.Field = "AutoAddKeys";
            this._adpAddAutoKeys.Label = this._lblAutoAddKeys;
            // 
            // spBottom
            // 
            this.spBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.spBottom.Location = new System.Drawing.Point(0, 362);
            this.spBottom.Name = "spBottom";
            this.spBottom.Size = new System.Drawing.Size(752, 6);
            this.spBottom.TabIndex = 14;
            this.spBottom.TabStop = false;
            // 
            // LookupTableEntryGrid
            // 
            this.Controls.Add(this.spBottom);
            this.Controls.Add(this._pnLookupTable);
            this.Controls.Add(this._plnBottom);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "LookupTableEntryGrid";
            this.Size = new System.Drawing.Size(752, 512);
            ((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._vwDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._teDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._teValDesc.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txKey.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._vwTableType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._vwLookupProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._gcValues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._riValQuickSearch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._bm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._riKeyQuickSearch)).EndInit();
            this._pnLookupTable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._chePublic.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._cheAutoAddKeys.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._teName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._grdTableEntries)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._entriesView)).EndInit();
            this._plnBottom.ResumeLayout(false);
            this._pnDetail.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

		/// <summary>
		/// Drag event coordinates are in screen space, so they are converted to grid client space
		/// before hit testing; null means the point is not on a data row, which makes both drag
		/// handlers refuse the drop.
		/// </summary>
		private DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo GetHitInfo(int x, int y)
		{
			Point point = new Point(x,y);
			point = _grdTableEntries.PointToClient(point);
			DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo	hitinfo = _entriesView.CalcHitInfo(point);
			if (!hitinfo.InRow) return null;
			return hitinfo;
		}

		/// <summary>
		/// Shows the Link effect only over a row with a payload carrying at least one value; with
		/// None the drop is not delivered.
		/// </summary>
		private void _grdTableEntries_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			Quavito.Eva.Gui.DragDrop.IDragDropData ddd = e.Data.GetData("Quavito.Eva.Gui.DragDrop.DragDropData") as Quavito.Eva.Gui.DragDrop.IDragDropData;
			DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitinfo = GetHitInfo(e.X, e.Y);

			e.Effect = DragDropEffects.None;
			if( hitinfo != null && ddd != null && ddd.Values.Count > 0) {
				e.Effect = DragDropEffects.Link;
			}
		}

		private void _grdTableEntries_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			Quavito.Eva.Gui.DragDrop.IDragDropData ddd = e.Data.GetData("Quavito.Eva.Gui.DragDrop.DragDropData") as Quavito.Eva.Gui.DragDrop.IDragDropData;
			DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitinfo = GetHitInfo(e.X, e.Y);

			e.Effect = DragDropEffects.None;
			if( hitinfo != null && ddd != null) {
				// Only the first dragged value is used; any further values are ignored, and a
				// value of another type ends the drop with no change.
				Data.LookupTableValueProviderEntry val = ddd.Values[0] as Data.LookupTableValueProviderEntry;

				if( val != null ) {
					//We are about to drop a LookupTableValueProviderEntry!
						
					//See if we have multiple rows selected -- if so, confirm that the user wants to drop
					//all rows.

					ArrayList	handles = new ArrayList();

					//Several rows are selected, and if we dropped outside
					//of that selection -- confirm multi-drop operation!
					if( _entriesView.SelectedRowsCount > 1 ) {
						// With several rows selected the value goes to every selected row. For
						// example, rows 2, 5 and 7 selected and a drop on row 9 prompts; Yes
						// assigns rows 2, 5 and 7 but not 9, No changes nothing.
						handles.AddRange(_entriesView.GetSelectedRows());
						DialogResult res;
						if( handles.IndexOf(hitinfo.RowHandle) == -1 ) {
							res = System.Windows.Forms.MessageBox.Show("You have an active Selection, but dropped the value outside the scope of this Selection.\nWould you like to assign all selected keys to this new value?",
								"Drop Operation",
								MessageBoxButtons.YesNo);
							//No == drop failed!
							if( res == DialogResult.No ) return;
						}
					} else {
						// With zero or one row selected, only the row under the cursor is
						// assigned, whatever the selection.
						handles.Add(hitinfo.RowHandle);
					}

					foreach ( int hnd in handles ) {

						// Handles that do not resolve to a LookupTableEntry are skipped.
						Data.LookupTableEntry row = _entriesView.GetRow(hnd) as Data.LookupTableEntry;

						if( row != null ) {
							//Start a change set, since we are dropping a LookupTableValueProviderEntry
							//onto the LookupTableEntry row!
							base.Context.App.AutoBeginChangeSet();
							// Each row gets its own change-set start and transaction, so rows
							// commit one at a time; an exception stops the loop with earlier rows
							// already committed.
							ITransaction transaction = this.Context.App.WriteTransaction();
							try {
								row.ValueEntry = val;
								transaction.Commit();
							} finally {
								if( transaction != null ) transaction.Dispose();
							}
						}

					}
				}
			}
		}

		private void _entriesView_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
		{
			// Only the LastRequested and ValueEntry cells are restyled; other columns keep the
			// default style.
			if( e.Column.FieldName != "LastRequested" && e.Column.FieldName != "ValueEntry") return;
			DevExpress.XtraGrid.Views.Grid.GridView view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
			Data.LookupTableEntry val = view.GetRow(e.RowHandle) as Data.LookupTableEntry;

			using ( this.view.Application.ReadTransaction() ) {
				// Highlights entries that were requested but have no value; LastRequested equal to
				// MinValue means never requested. Requested 10 days ago gives RequestedLineActual,
				// 45 days ago gives RequestedLineOld, the cutoff being 30 days before now.
				if( val.ValueEntry == null && val.LastRequested > DateTime.MinValue ) {
					if( val.LastRequested > DateTime.Now.Subtract(new TimeSpan(30,0,0,0)) ) 
						e.CellStyle = _grdTableEntries.Styles["RequestedLineActual"];
					else e.CellStyle = _grdTableEntries.Styles["RequestedLineOld"];
				}
			}
		}

		/// <summary>
		/// When the provider grid offers LoadLookupValues, that command and Dump ValueProvider are
		/// both removed from its commands.
		/// </summary>
		private void gridControlAdapter1_CommandCollection(object sender, CommandCollectionEventArgs e)
		{
			if( e.Commands["LoadLookupValues"] != null) {
				e.Commands.Remove("LoadLookupValues");
				e.Commands.Remove("Dump ValueProvider");
			}
		}

		/// <summary>
		/// Removes LoadLookupTableValues from the entries grid's commands whenever it is offered.
		/// </summary>
		private void _adpEntries_CommandCollection(object sender, CommandCollectionEventArgs e)
		{
			if( e.Commands["LoadLookupTableValues"] != null) {
				e.Commands.Remove("LoadLookupTableValues");
			}
		}

		/// <summary>
		/// Gives the host the bar with both quick-search editors so it can be merged into the
		/// host's own toolbar.
		/// </summary>
		public override DevExpress.XtraBars.Bar MergeToolBar
		{
			get { 
				return _toolBar;
			}
		}

	}
}
