/*
 * Lets the user edit a partner record, using Quavito.Eva adapters that bind editors on five tabs
 * to partner fields by field name. InitializeComponent does the wiring: field adapters go into the
 * inherited main view, and two nested views are reached through detail adapters. One nested view
 * binds the type set editors and the other binds the address detail editors. When the address view
 * is assigned an address, the code picks a view control class for its address type by name through
 * PluginManager and hosts it in the right-hand address panel, replacing the previous one. A button
 * clears the partner's template in a write transaction, and the address grid adds create-address
 * commands to its command list.
 */
#region ---------- using ----------


using ixneVio.Api;
using ixneVio.Data;
using MessageBox = System.Windows.Forms.MessageBox;


using Quavito.Eva.Gui;
using Quavito.Eva.Gui.XtraAdapters;
using Quavito.Eva.Gui.Adapters;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Eva.Core;
#endregion

namespace ixneVio.GuiControls
{
	/// <summary>
	/// Partner editor control: the main view's DataType is Partner, and the base class supplies the
	/// view, Context and SelectedField members used here.
	/// </summary>
	public class PartnerViewControl : ixneVio.GuiApi.DynamicViewControl
	{
		#region Controls and local variables

		private System.Windows.Forms.TabPage _tpGeneral;
		private System.Windows.Forms.Label _lbName;
		private DevExpress.XtraEditors.TextEdit _txName;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter _adpName;
		private Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter _adpUser;
		private Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter _adpCreateJobs;
		private Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter _adpCreateUser;
		private Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter _adpCreateNodes;
		private Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter _adpEditJobs;
		private System.Windows.Forms.TabControl _tcPartner;
		private System.Windows.Forms.TabPage _tpAddresses;
		private DevExpress.XtraEditors.TextEdit _txTNr;
		private System.Windows.Forms.Label _lbTNr;
		private DevExpress.XtraEditors.TextEdit _txGLN;
		private System.Windows.Forms.Label _lbGLN;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter _apdGLN;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter _adpTNr;
		private System.Windows.Forms.TabPage _tpLookupTableRefs;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
		private DevExpress.XtraGrid.GridControl _gcLookupTableRefs;
		private DevExpress.XtraGrid.GridControl _gcAddresses;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView4;
		private DevExpress.XtraEditors.MemoEdit _meNotes;
		private System.Windows.Forms.Label _lblNotes;
		private System.Windows.Forms.Label _lbBackendReference;
		private System.Windows.Forms.TabPage _tpTypeSets;
		private DevExpress.XtraGrid.GridControl _gcTypeSets;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView7;
		private DevExpress.XtraGrid.GridControl _gcTypeSetAddresses;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView8;
		private DevExpress.XtraGrid.GridControl _gcTypeSetAddressValueSet;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView9;
		/// <summary>
		/// Nested view for one TypeSet; _daTypeSets links it to the partner's TypeSets field, and
		/// its adapters fill the type set grids and the group box editors.
		/// </summary>
		private Quavito.Eva.Gui.View _vwTypeSet;
		private DevExpress.XtraEditors.ButtonEdit _beDefaultContainerizer;
		private DevExpress.XtraEditors.ButtonEdit _beDefaultChannel;
		private System.Windows.Forms.Label _lblDefaultContainerizer;
		private System.Windows.Forms.Label _lblDefaultChannel;
		private System.Windows.Forms.TabPage _tpCounters;
		private System.Windows.Forms.Label _lblLastSentInterchange;
		private DevExpress.XtraEditors.TextEdit _teLastSentInterchange;
		private DevExpress.XtraEditors.TextEdit _teLastSentDocument;
		private System.Windows.Forms.Label _lblLastSentDocument;
		private DevExpress.XtraEditors.TextEdit _teLastReceivedInterchange;
		private System.Windows.Forms.Label _lblLastReceiveInterchange;
		private DevExpress.XtraEditors.TextEdit _teLastReceivedDocument;
		private System.Windows.Forms.Label _lblLastReceivedDocument;
		private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter _adpLookupTables;
		private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter _adpAddresses2;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter _tadpNotes;
		private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter _adpTypeSets;
		/// <summary>
		/// Detail adapter that feeds the TypeSets collection field into _vwTypeSet.
		/// </summary>
		private Quavito.Eva.Gui.DetailAdapter _daTypeSets;
		private Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter _adpDefaultChannel;
		private Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter _adpContainerizer;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter _adpLastSentInterchangeCounter;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter _adpLastSentDocumentReference;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter _adpLastReceivedInterchangeReference;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter _adpLastReceivedDocumentReference;
		private DevExpress.XtraEditors.ButtonEdit _beBackendReference;
		private Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter _adpBackendReference;
		private DevExpress.XtraEditors.ButtonEdit _beTemplate;
		private System.Windows.Forms.Label _lblTemplate;
		private Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter gridButtonEditAdapter1;
		private Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter comboBoxEditAdapter2;
		private Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter comboBoxEditAdapter1;
		private Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter checkEditAdapter1;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter1;
		private Quavito.Eva.Gui.AspectAdapter aspectAdapter1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel _pnRight;
		private System.Windows.Forms.Splitter _spAddress;
		private System.Windows.Forms.Panel _pnAddressDetails;
		private DevExpress.XtraEditors.ComboBoxEdit _cbeComprMode;
		private DevExpress.XtraEditors.ComboBoxEdit _cbeAdrType;
		private System.Windows.Forms.Label _lblComprMode;
		private System.Windows.Forms.Label _lblAdrName;
		private System.Windows.Forms.Label _lblAdrType;
		private DevExpress.XtraEditors.CheckEdit _ceIsDefault;
		private DevExpress.XtraEditors.TextEdit _teAdrName;
		private System.Windows.Forms.Label _lblHeader;
		private System.Windows.Forms.Splitter _spAddrDetail;
		private System.Windows.Forms.Panel _pnAddrUriDetails;
		/// <summary>
		/// Nested view for one AddressBase; detailAdapter1 links it to the partner's Addresses
		/// field, and its Assigned event drives the dynamic detail panel.
		/// </summary>
		private Quavito.Eva.Gui.View _vwAddresses;
		private Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter checkEditAdapter2;
		private Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter comboBoxEditAdapter3;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter2;
		private Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter comboBoxEditAdapter4;
		/// <summary>
		/// Detail adapter that feeds the Addresses collection field into _vwAddresses.
		/// </summary>
		private Quavito.Eva.Gui.DetailAdapter detailAdapter1;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The per-address view control currently hosted in _pnAddrUriDetails; LoadView disposes it
		/// and replaces it each time, so at most one is held.
		/// </summary>
		private ixneVio.GuiApi.ViewControl _vc;
		private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter gridControlAdapter1;
		private Quavito.Eva.Gui.XtraAdapters.ValueSetGridAdapter valueSetGridAdapter1;
		private System.Windows.Forms.GroupBox _gbTypeSets;
		private System.Windows.Forms.Label _lbDirection;
		private System.Windows.Forms.Label _lbType;
		private System.Windows.Forms.Label _lbMapping;
		private System.Windows.Forms.Label _lbCoreChannel;
		private System.Windows.Forms.Label _lbContainerizer;
		private DevExpress.XtraEditors.ComboBoxEdit _cbeDirection;
		private Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter comboBoxEditAdapter5;
		private DevExpress.XtraEditors.ButtonEdit _beType;
		private DevExpress.XtraEditors.ButtonEdit _beMapping;
		private DevExpress.XtraEditors.ButtonEdit _beChannel;
		private DevExpress.XtraEditors.ButtonEdit _beContainerizer;
		private Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter _gbeEntityType;
		private Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter _gbeMapping;
		private Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter _gbeChannel;
		private Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter _gbeContainerizer;
		private DevExpress.XtraEditors.ButtonEdit _beDefaultPreislinie;
		private System.Windows.Forms.Label _lblDefaultPreislinie;
		private Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter gridButtonEditAdapter2;
		private System.Windows.Forms.Button _btnDeleteTemplate;
		private DevExpress.XtraEditors.ButtonEdit _bePartnerLanguage;
		private System.Windows.Forms.Label _lblDefaultPartnerLanguage;
		/// <summary>
		/// Binds _bePartnerLanguage to the PartnerLanguage field.
		/// </summary>
		private Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter gridButtonEditAdapter3;
		#endregion

		#region Construktor
		public PartnerViewControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		#endregion

		#region dispose

		/// <summary>
		/// components owns the two nested views (_vwTypeSet, _vwAddresses) because both were
		/// constructed with it, so they are released here; controls added to panels, including _vc,
		/// are disposed by the base Control disposal of child controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this._tcPartner = new System.Windows.Forms.TabControl();
			this._tpGeneral = new System.Windows.Forms.TabPage();
			this._bePartnerLanguage = new DevExpress.XtraEditors.ButtonEdit();
			this._lblDefaultPartnerLanguage = new System.Windows.Forms.Label();
			this._btnDeleteTemplate = new System.Windows.Forms.Button();
			this._beDefaultPreislinie = new DevExpress.XtraEditors.ButtonEdit();
			this._lblDefaultPreislinie = new System.Windows.Forms.Label();
			this._beTemplate = new DevExpress.XtraEditors.ButtonEdit();
			this._lblTemplate = new System.Windows.Forms.Label();
			this._beBackendReference = new DevExpress.XtraEditors.ButtonEdit();
			this._beDefaultContainerizer = new DevExpress.XtraEditors.ButtonEdit();
			this._beDefaultChannel = new DevExpress.XtraEditors.ButtonEdit();
			this._lblDefaultContainerizer = new System.Windows.Forms.Label();
			this._lblDefaultChannel = new System.Windows.Forms.Label();
			this._lbBackendReference = new System.Windows.Forms.Label();
			this._lblNotes = new System.Windows.Forms.Label();
			this._meNotes = new DevExpress.XtraEditors.MemoEdit();
			this._txGLN = new DevExpress.XtraEditors.TextEdit();
			this._lbGLN = new System.Windows.Forms.Label();
			this._txTNr = new DevExpress.XtraEditors.TextEdit();
			this._lbTNr = new System.Windows.Forms.Label();
			this._txName = new DevExpress.XtraEditors.TextEdit();
			this._lbName = new System.Windows.Forms.Label();
			this._tpAddresses = new System.Windows.Forms.TabPage();
			this._spAddress = new System.Windows.Forms.Splitter();
			this._pnRight = new System.Windows.Forms.Panel();
			this._pnAddrUriDetails = new System.Windows.Forms.Panel();
			this._spAddrDetail = new System.Windows.Forms.Splitter();
			this._pnAddressDetails = new System.Windows.Forms.Panel();
			this._lblHeader = new System.Windows.Forms.Label();
			this._cbeComprMode = new DevExpress.XtraEditors.ComboBoxEdit();
			this._cbeAdrType = new DevExpress.XtraEditors.ComboBoxEdit();
			this._lblComprMode = new System.Windows.Forms.Label();
			this._lblAdrName = new System.Windows.Forms.Label();
			this._lblAdrType = new System.Windows.Forms.Label();
			this._ceIsDefault = new DevExpress.XtraEditors.CheckEdit();
			this._teAdrName = new DevExpress.XtraEditors.TextEdit();
			this.panel1 = new System.Windows.Forms.Panel();
			this._gcAddresses = new DevExpress.XtraGrid.GridControl();
			this.gridView4 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this._tpTypeSets = new System.Windows.Forms.TabPage();
			this._gbTypeSets = new System.Windows.Forms.GroupBox();
			this._beContainerizer = new DevExpress.XtraEditors.ButtonEdit();
			this._beChannel = new DevExpress.XtraEditors.ButtonEdit();
			this._beMapping = new DevExpress.XtraEditors.ButtonEdit();
			this._beType = new DevExpress.XtraEditors.ButtonEdit();
			this._cbeDirection = new DevExpress.XtraEditors.ComboBoxEdit();
			this._lbContainerizer = new System.Windows.Forms.Label();
			this._lbCoreChannel = new System.Windows.Forms.Label();
			this._lbMapping = new System.Windows.Forms.Label();
			this._lbType = new System.Windows.Forms.Label();
			this._lbDirection = new System.Windows.Forms.Label();
			this._gcTypeSetAddressValueSet = new DevExpress.XtraGrid.GridControl();
			this.gridView9 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this._gcTypeSetAddresses = new DevExpress.XtraGrid.GridControl();
			this.gridView8 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this._gcTypeSets = new DevExpress.XtraGrid.GridControl();
			this.gridView7 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this._tpCounters = new System.Windows.Forms.TabPage();
			this._teLastReceivedDocument = new DevExpress.XtraEditors.TextEdit();
			this._lblLastReceivedDocument = new System.Windows.Forms.Label();
			this._teLastReceivedInterchange = new DevExpress.XtraEditors.TextEdit();
			this._lblLastReceiveInterchange = new System.Windows.Forms.Label();
			this._teLastSentDocument = new DevExpress.XtraEditors.TextEdit();
			this._lblLastSentDocument = new System.Windows.Forms.Label();
			this._teLastSentInterchange = new DevExpress.XtraEditors.TextEdit();
			this._lblLastSentInterchange = new System.Windows.Forms.Label();
			this._tpLookupTableRefs = new System.Windows.Forms.TabPage();
			this._gcLookupTableRefs = new DevExpress.XtraGrid.GridControl();
			this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this._adpName = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this._adpUser = new Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter();
			this._adpCreateJobs = new Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter();
			this._adpCreateUser = new Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter();
			this._adpCreateNodes = new Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter();
			this._adpEditJobs = new Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter();
			this._apdGLN = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this._adpTNr = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this._adpLookupTables = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
			this._adpAddresses2 = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
			this._tadpNotes = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this._adpTypeSets = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
			this._vwTypeSet = new Quavito.Eva.Gui.View(this.components);
			this.gridControlAdapter1 = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
			this.valueSetGridAdapter1 = new Quavito.Eva.Gui.XtraAdapters.ValueSetGridAdapter();
			this.comboBoxEditAdapter5 = new Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter();
			this._gbeEntityType = new Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter();
			this._gbeMapping = new Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter();
			this._gbeChannel = new Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter();
			this._gbeContainerizer = new Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter();
			this._daTypeSets = new Quavito.Eva.Gui.DetailAdapter();
			this._adpDefaultChannel = new Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter();
			this._adpContainerizer = new Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter();
			this._adpLastSentInterchangeCounter = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this._adpLastSentDocumentReference = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this._adpLastReceivedInterchangeReference = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this._adpLastReceivedDocumentReference = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this._adpBackendReference = new Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter();
			this.gridButtonEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter();
			this.comboBoxEditAdapter2 = new Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter();
			this.comboBoxEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter();
			this.checkEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter();
			this.textEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this.aspectAdapter1 = new Quavito.Eva.Gui.AspectAdapter();
			this._vwAddresses = new Quavito.Eva.Gui.View(this.components);
			this.checkEditAdapter2 = new Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter();
			this.comboBoxEditAdapter3 = new Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter();
			this.textEditAdapter2 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this.comboBoxEditAdapter4 = new Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter();
			this.detailAdapter1 = new Quavito.Eva.Gui.DetailAdapter();
			this.gridButtonEditAdapter2 = new Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter();
			this.gridButtonEditAdapter3 = new Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter();
			((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
			this._tcPartner.SuspendLayout();
			this._tpGeneral.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._bePartnerLanguage.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._beDefaultPreislinie.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._beTemplate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._beBackendReference.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._beDefaultContainerizer.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._beDefaultChannel.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._meNotes.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._txGLN.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._txTNr.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._txName.Properties)).BeginInit();
			this._tpAddresses.SuspendLayout();
			this._pnRight.SuspendLayout();
			this._pnAddressDetails.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._cbeComprMode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._cbeAdrType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._ceIsDefault.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._teAdrName.Properties)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._gcAddresses)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView4)).BeginInit();
			this._tpTypeSets.SuspendLayout();
			this._gbTypeSets.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._beContainerizer.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._beChannel.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._beMapping.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._beType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._cbeDirection.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._gcTypeSetAddressValueSet)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._gcTypeSetAddresses)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._gcTypeSets)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView7)).BeginInit();
			this._tpCounters.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._teLastReceivedDocument.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._teLastReceivedInterchange.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._teLastSentDocument.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._teLastSentInterchange.Properties)).BeginInit();
			this._tpLookupTableRefs.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._gcLookupTableRefs)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._vwTypeSet)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._vwAddresses)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// view
			// 
			this.view.Adapters.Add(this._adpName);
			this.view.Adapters.Add(this._apdGLN);
			this.view.Adapters.Add(this._adpTNr);
			this.view.Adapters.Add(this._adpLookupTables);
			this.view.Adapters.Add(this._adpAddresses2);
			this.view.Adapters.Add(this._tadpNotes);
			this.view.Adapters.Add(this._adpTypeSets);
			this.view.Adapters.Add(this._daTypeSets);
			this.view.Adapters.Add(this._adpDefaultChannel);
			this.view.Adapters.Add(this._adpContainerizer);
			this.view.Adapters.Add(this._adpLastSentInterchangeCounter);
			this.view.Adapters.Add(this._adpLastSentDocumentReference);
			this.view.Adapters.Add(this._adpLastReceivedInterchangeReference);
			this.view.Adapters.Add(this._adpLastReceivedDocumentReference);
			this.view.Adapters.Add(this._adpBackendReference);
			this.view.Adapters.Add(this.gridButtonEditAdapter1);
			this.view.Adapters.Add(this.detailAdapter1);
			this.view.Adapters.Add(this.gridButtonEditAdapter2);
			this.view.Adapters.Add(this.gridButtonEditAdapter3);
			this.view.ApplicationType = typeof(ixneVio.Data.Application);
			this.view.DataType = typeof(ixneVio.Data.Partner);
			this.view.Description = "Partner view";
			this.view.Enter += new Quavito.Eva.Gui.ViewEventHandler(this.view_Enter);
			// 
			// _tcPartner
			// 
			this._tcPartner.Controls.Add(this._tpGeneral);
			this._tcPartner.Controls.Add(this._tpAddresses);
			this._tcPartner.Controls.Add(this._tpTypeSets);
			this._tcPartner.Controls.Add(this._tpCounters);
			this._tcPartner.Controls.Add(this._tpLookupTableRefs);
			this._tcPartner.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tcPartner.Location = new System.Drawing.Point(0, 0);
			this._tcPartner.Name = "_tcPartner";
			this._tcPartner.SelectedIndex = 0;
			this._tcPartner.Size = new System.Drawing.Size(616, 432);
			this._tcPartner.TabIndex = 0;
			this._tcPartner.SelectedIndexChanged += new System.EventHandler(this._tcPartner_SelectedIndexChanged);
			// 
			// _tpGeneral
			// 
			this._tpGeneral.BackColor = System.Drawing.SystemColors.Control;
			this._tpGeneral.Controls.Add(this._bePartnerLanguage);
			this._tpGeneral.Controls.Add(this._lblDefaultPartnerLanguage);
			this._tpGeneral.Controls.Add(this._btnDeleteTemplate);
			this._tpGeneral.Controls.Add(this._beDefaultPreislinie);
			this._tpGeneral.Controls.Add(this._lblDefaultPreislinie);
			this._tpGeneral.Controls.Add(this._beTemplate);
			this._tpGeneral.Controls.Add(this._lblTemplate);
			this._tpGeneral.Controls.Add(this._beBackendReference);
			this._tpGeneral.Controls.Add(this._beDefaultContainerizer);
			this._tpGeneral.Controls.Add(this._beDefaultChannel);
			this._tpGeneral.Controls.Add(this._lblDefaultContainerizer);
			this._tpGeneral.Controls.Add(this._lblDefaultChannel);
			this._tpGeneral.Controls.Add(this._lbBackendReference);
			this._tpGeneral.Controls.Add(this._lblNotes);
			this._tpGeneral.Controls.Add(this._meNotes);
			this._tpGeneral.Controls.Add(this._txGLN);
			this._tpGeneral.Controls.Add(this._lbGLN);
			this._tpGeneral.Controls.Add(this._txTNr);
			this._tpGeneral.Controls.Add(this._lbTNr);
			this._tpGeneral.Controls.Add(this._txName);
			this._tpGeneral.Controls.Add(this._lbName);
			this._tpGeneral.Location = new System.Drawing.Point(4, 22);
			this._tpGeneral.Name = "_tpGeneral";
			this._tpGeneral.Size = new System.Drawing.Size(608, 406);
			this._tpGeneral.TabIndex = 0;
			this._tpGeneral.Text = "Allgemein";
			// 
			// _bePartnerLanguage
			// 
			this._bePartnerLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._bePartnerLanguage.EditValue = "PartnerLanguage";
			this._bePartnerLanguage.Location = new System.Drawing.Point(264, 248);
			this._bePartnerLanguage.Name = "_bePartnerLanguage";
			this._bePartnerLanguage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this._bePartnerLanguage.Size = new System.Drawing.Size(298, 20);
			this._bePartnerLanguage.TabIndex = 18;
			// 
			// _lblDefaultPartnerLanguage
			// 
			this._lblDefaultPartnerLanguage.Location = new System.Drawing.Point(16, 248);
			this._lblDefaultPartnerLanguage.Name = "_lblDefaultPartnerLanguage";
			this._lblDefaultPartnerLanguage.Size = new System.Drawing.Size(168, 23);
			this._lblDefaultPartnerLanguage.TabIndex = 19;
			this._lblDefaultPartnerLanguage.Text = "_lblDefaultPartnerLanguage";
			// 
			// _btnDeleteTemplate
			// 
			this._btnDeleteTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnDeleteTemplate.Location = new System.Drawing.Point(570, 72);
			this._btnDeleteTemplate.Name = "_btnDeleteTemplate";
			this._btnDeleteTemplate.Size = new System.Drawing.Size(22, 20);
			this._btnDeleteTemplate.TabIndex = 3;
			this._btnDeleteTemplate.Text = "X";
			this._btnDeleteTemplate.UseVisualStyleBackColor = true;
			this._btnDeleteTemplate.Click += new System.EventHandler(this._btnDeleteTemplate_Click);
			// 
			// _beDefaultPreislinie
			// 
			this._beDefaultPreislinie.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._beDefaultPreislinie.EditValue = "Preislinien";
			this._beDefaultPreislinie.Location = new System.Drawing.Point(264, 222);
			this._beDefaultPreislinie.Name = "_beDefaultPreislinie";
			this._beDefaultPreislinie.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this._beDefaultPreislinie.Size = new System.Drawing.Size(298, 20);
			this._beDefaultPreislinie.TabIndex = 8;
			// 
			// _lblDefaultPreislinie
			// 
			this._lblDefaultPreislinie.Location = new System.Drawing.Point(16, 222);
			this._lblDefaultPreislinie.Name = "_lblDefaultPreislinie";
			this._lblDefaultPreislinie.Size = new System.Drawing.Size(168, 23);
			this._lblDefaultPreislinie.TabIndex = 17;
			this._lblDefaultPreislinie.Text = "_lblDefaultPreislinie";
			// 
			// _beTemplate
			// 
			this._beTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._beTemplate.EditValue = "Template";
			this._beTemplate.Location = new System.Drawing.Point(264, 72);
			this._beTemplate.Name = "_beTemplate";
			this._beTemplate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this._beTemplate.Size = new System.Drawing.Size(298, 20);
			this._beTemplate.TabIndex = 2;
			// 
			// _lblTemplate
			// 
			this._lblTemplate.Location = new System.Drawing.Point(16, 72);
			this._lblTemplate.Name = "_lblTemplate";
			this._lblTemplate.Size = new System.Drawing.Size(192, 23);
			this._lblTemplate.TabIndex = 15;
			this._lblTemplate.Text = "_lblTemplate";
			// 
			// _beBackendReference
			// 
			this._beBackendReference.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._beBackendReference.EditValue = "BackendReference";
			this._beBackendReference.Location = new System.Drawing.Point(264, 112);
			this._beBackendReference.Name = "_beBackendReference";
			this._beBackendReference.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this._beBackendReference.Size = new System.Drawing.Size(298, 20);
			this._beBackendReference.TabIndex = 4;
			// 
			// _beDefaultContainerizer
			// 
			this._beDefaultContainerizer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._beDefaultContainerizer.EditValue = "Containerizer";
			this._beDefaultContainerizer.Location = new System.Drawing.Point(264, 196);
			this._beDefaultContainerizer.Name = "_beDefaultContainerizer";
			this._beDefaultContainerizer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this._beDefaultContainerizer.Size = new System.Drawing.Size(298, 20);
			this._beDefaultContainerizer.TabIndex = 7;
			// 
			// _beDefaultChannel
			// 
			this._beDefaultChannel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._beDefaultChannel.EditValue = "Channel";
			this._beDefaultChannel.Location = new System.Drawing.Point(264, 170);
			this._beDefaultChannel.Name = "_beDefaultChannel";
			this._beDefaultChannel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this._beDefaultChannel.Size = new System.Drawing.Size(298, 20);
			this._beDefaultChannel.TabIndex = 6;
			// 
			// _lblDefaultContainerizer
			// 
			this._lblDefaultContainerizer.Location = new System.Drawing.Point(16, 196);
			this._lblDefaultContainerizer.Name = "_lblDefaultContainerizer";
			this._lblDefaultContainerizer.Size = new System.Drawing.Size(168, 23);
			this._lblDefaultContainerizer.TabIndex = 11;
			this._lblDefaultContainerizer.Text = "_lblDefaultContainerizer";
			// 
			// _lblDefaultChannel
			// 
			this._lblDefaultChannel.Location = new System.Drawing.Point(16, 170);
			this._lblDefaultChannel.Name = "_lblDefaultChannel";
			this._lblDefaultChannel.Size = new System.Drawing.Size(168, 23);
			this._lblDefaultChannel.TabIndex = 10;
			this._lblDefaultChannel.Text = "_lblDefaultChannel";
			// 
			// _lbBackendReference
			// 
			this._lbBackendReference.Location = new System.Drawing.Point(16, 112);
			this._lbBackendReference.Name = "_lbBackendReference";
			this._lbBackendReference.Size = new System.Drawing.Size(192, 23);
			this._lbBackendReference.TabIndex = 9;
			this._lbBackendReference.Text = "_lbBackendReference";
			// 
			// _lblNotes
			// 
			this._lblNotes.Location = new System.Drawing.Point(16, 280);
			this._lblNotes.Name = "_lblNotes";
			this._lblNotes.Size = new System.Drawing.Size(128, 23);
			this._lblNotes.TabIndex = 7;
			this._lblNotes.Text = "Notes and comments";
			// 
			// _meNotes
			// 
			this._meNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._meNotes.EditValue = "Memo";
			this._meNotes.Location = new System.Drawing.Point(19, 306);
			this._meNotes.Name = "_meNotes";
			this._meNotes.Size = new System.Drawing.Size(573, 86);
			this._meNotes.TabIndex = 6;
			// 
			// _txGLN
			// 
			this._txGLN.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._txGLN.EditValue = "GLN";
			this._txGLN.Location = new System.Drawing.Point(264, 136);
			this._txGLN.Name = "_txGLN";
			this._txGLN.Size = new System.Drawing.Size(298, 20);
			this._txGLN.TabIndex = 5;
			// 
			// _lbGLN
			// 
			this._lbGLN.Location = new System.Drawing.Point(16, 136);
			this._lbGLN.Name = "_lbGLN";
			this._lbGLN.Size = new System.Drawing.Size(192, 24);
			this._lbGLN.TabIndex = 4;
			this._lbGLN.Text = "Global Location Number (GLN / ILN)";
			// 
			// _txTNr
			// 
			this._txTNr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._txTNr.EditValue = "TNr";
			this._txTNr.Location = new System.Drawing.Point(264, 16);
			this._txTNr.Name = "_txTNr";
			this._txTNr.Size = new System.Drawing.Size(298, 20);
			this._txTNr.TabIndex = 0;
			// 
			// _lbTNr
			// 
			this._lbTNr.Location = new System.Drawing.Point(16, 16);
			this._lbTNr.Name = "_lbTNr";
			this._lbTNr.Size = new System.Drawing.Size(184, 24);
			this._lbTNr.TabIndex = 2;
			this._lbTNr.Text = "Galdevik Teilnehmernummer (TNr)";
			// 
			// _txName
			// 
			this._txName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._txName.EditValue = "Name";
			this._txName.Location = new System.Drawing.Point(264, 40);
			this._txName.Name = "_txName";
			this._txName.Size = new System.Drawing.Size(298, 20);
			this._txName.TabIndex = 1;
			this._txName.EditValueChanged += new System.EventHandler(this._txName_EditValueChanged);
			// 
			// _lbName
			// 
			this._lbName.Location = new System.Drawing.Point(16, 40);
			this._lbName.Name = "_lbName";
			this._lbName.Size = new System.Drawing.Size(56, 24);
			this._lbName.TabIndex = 0;
			this._lbName.Text = "Name:";
			this._lbName.Click += new System.EventHandler(this._lbName_Click);
			// 
			// _tpAddresses
			// 
			this._tpAddresses.BackColor = System.Drawing.SystemColors.Control;
			this._tpAddresses.Controls.Add(this._spAddress);
			this._tpAddresses.Controls.Add(this._pnRight);
			this._tpAddresses.Controls.Add(this.panel1);
			this._tpAddresses.Location = new System.Drawing.Point(4, 22);
			this._tpAddresses.Name = "_tpAddresses";
			this._tpAddresses.Size = new System.Drawing.Size(608, 406);
			this._tpAddresses.TabIndex = 1;
			this._tpAddresses.Text = "Addresses";
			// 
			// _spAddress
			// 
			this._spAddress.Location = new System.Drawing.Point(232, 0);
			this._spAddress.Name = "_spAddress";
			this._spAddress.Size = new System.Drawing.Size(6, 406);
			this._spAddress.TabIndex = 1;
			this._spAddress.TabStop = false;
			// 
			// _pnRight
			// 
			this._pnRight.Controls.Add(this._pnAddrUriDetails);
			this._pnRight.Controls.Add(this._spAddrDetail);
			this._pnRight.Controls.Add(this._pnAddressDetails);
			this._pnRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this._pnRight.Location = new System.Drawing.Point(232, 0);
			this._pnRight.Name = "_pnRight";
			this._pnRight.Size = new System.Drawing.Size(376, 406);
			this._pnRight.TabIndex = 1;
			// 
			// _pnAddrUriDetails
			// 
			this._pnAddrUriDetails.Dock = System.Windows.Forms.DockStyle.Fill;
			this._pnAddrUriDetails.Location = new System.Drawing.Point(0, 134);
			this._pnAddrUriDetails.Name = "_pnAddrUriDetails";
			this._pnAddrUriDetails.Size = new System.Drawing.Size(376, 272);
			this._pnAddrUriDetails.TabIndex = 11;
			// 
			// _spAddrDetail
			// 
			this._spAddrDetail.Cursor = System.Windows.Forms.Cursors.HSplit;
			this._spAddrDetail.Dock = System.Windows.Forms.DockStyle.Top;
			this._spAddrDetail.Location = new System.Drawing.Point(0, 128);
			this._spAddrDetail.Name = "_spAddrDetail";
			this._spAddrDetail.Size = new System.Drawing.Size(376, 6);
			this._spAddrDetail.TabIndex = 3;
			this._spAddrDetail.TabStop = false;
			// 
			// _pnAddressDetails
			// 
			this._pnAddressDetails.Controls.Add(this._lblHeader);
			this._pnAddressDetails.Controls.Add(this._cbeComprMode);
			this._pnAddressDetails.Controls.Add(this._cbeAdrType);
			this._pnAddressDetails.Controls.Add(this._lblComprMode);
			this._pnAddressDetails.Controls.Add(this._lblAdrName);
			this._pnAddressDetails.Controls.Add(this._lblAdrType);
			this._pnAddressDetails.Controls.Add(this._ceIsDefault);
			this._pnAddressDetails.Controls.Add(this._teAdrName);
			this._pnAddressDetails.Dock = System.Windows.Forms.DockStyle.Top;
			this._pnAddressDetails.Location = new System.Drawing.Point(0, 0);
			this._pnAddressDetails.Name = "_pnAddressDetails";
			this._pnAddressDetails.Size = new System.Drawing.Size(376, 128);
			this._pnAddressDetails.TabIndex = 10;
			// 
			// _lblHeader
			// 
			this._lblHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblHeader.Location = new System.Drawing.Point(23, 1);
			this._lblHeader.Name = "_lblHeader";
			this._lblHeader.Size = new System.Drawing.Size(89, 18);
			this._lblHeader.TabIndex = 31;
			this._lblHeader.Text = "Address details";
			// 
			// _cbeComprMode
			// 
			this._cbeComprMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._cbeComprMode.EditValue = "CompressionMode";
			this._cbeComprMode.Location = new System.Drawing.Point(136, 77);
			this._cbeComprMode.Name = "_cbeComprMode";
			this._cbeComprMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this._cbeComprMode.Properties.ImmediatePopup = true;
			this._cbeComprMode.Size = new System.Drawing.Size(224, 23);
			this._cbeComprMode.TabIndex = 14;
			// 
			// _cbeAdrType
			// 
			this._cbeAdrType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._cbeAdrType.EditValue = "AddressType";
			this._cbeAdrType.Location = new System.Drawing.Point(136, 51);
			this._cbeAdrType.Name = "_cbeAdrType";
			this._cbeAdrType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this._cbeAdrType.Properties.ImmediatePopup = true;
			this._cbeAdrType.Size = new System.Drawing.Size(224, 23);
			this._cbeAdrType.TabIndex = 13;
			// 
			// _lblComprMode
			// 
			this._lblComprMode.Location = new System.Drawing.Point(23, 77);
			this._lblComprMode.Name = "_lblComprMode";
			this._lblComprMode.Size = new System.Drawing.Size(107, 22);
			this._lblComprMode.TabIndex = 26;
			this._lblComprMode.Text = "ComprMode";
			this._lblComprMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblAdrName
			// 
			this._lblAdrName.Location = new System.Drawing.Point(23, 25);
			this._lblAdrName.Name = "_lblAdrName";
			this._lblAdrName.Size = new System.Drawing.Size(107, 22);
			this._lblAdrName.TabIndex = 25;
			this._lblAdrName.Text = "AddrName";
			this._lblAdrName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblAdrType
			// 
			this._lblAdrType.Location = new System.Drawing.Point(23, 52);
			this._lblAdrType.Name = "_lblAdrType";
			this._lblAdrType.Size = new System.Drawing.Size(107, 22);
			this._lblAdrType.TabIndex = 24;
			this._lblAdrType.Text = "AddrType";
			this._lblAdrType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _ceIsDefault
			// 
			this._ceIsDefault.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._ceIsDefault.Location = new System.Drawing.Point(136, 103);
			this._ceIsDefault.Name = "_ceIsDefault";
			this._ceIsDefault.Properties.Caption = "IsDefault";
			this._ceIsDefault.Size = new System.Drawing.Size(222, 19);
			this._ceIsDefault.TabIndex = 15;
			// 
			// _teAdrName
			// 
			this._teAdrName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._teAdrName.EditValue = "Name";
			this._teAdrName.Location = new System.Drawing.Point(136, 25);
			this._teAdrName.Name = "_teAdrName";
			this._teAdrName.Size = new System.Drawing.Size(224, 20);
			this._teAdrName.TabIndex = 12;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this._gcAddresses);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(232, 406);
			this.panel1.TabIndex = 0;
			// 
			// _gcAddresses
			// 
			this._gcAddresses.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// _gcAddresses.EmbeddedNavigator
			// 
			this._gcAddresses.EmbeddedNavigator.Name = "";
			this._gcAddresses.Location = new System.Drawing.Point(0, 0);
			this._gcAddresses.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
			this._gcAddresses.LookAndFeel.UseDefaultLookAndFeel = false;
			this._gcAddresses.LookAndFeel.UseWindowsXPTheme = false;
			this._gcAddresses.MainView = this.gridView4;
			this._gcAddresses.Name = "_gcAddresses";
			this._gcAddresses.Size = new System.Drawing.Size(232, 406);
			this._gcAddresses.TabIndex = 9;
			this._gcAddresses.Text = "Addresses";
			// 
			// gridView4
			// 
			this.gridView4.GridControl = this._gcAddresses;
			this.gridView4.Name = "gridView4";
			// 
			// _tpTypeSets
			// 
			this._tpTypeSets.Controls.Add(this._gbTypeSets);
			this._tpTypeSets.Controls.Add(this._gcTypeSetAddressValueSet);
			this._tpTypeSets.Controls.Add(this._gcTypeSetAddresses);
			this._tpTypeSets.Controls.Add(this._gcTypeSets);
			this._tpTypeSets.Location = new System.Drawing.Point(4, 22);
			this._tpTypeSets.Name = "_tpTypeSets";
			this._tpTypeSets.Size = new System.Drawing.Size(608, 406);
			this._tpTypeSets.TabIndex = 6;
			this._tpTypeSets.Text = "TypeSets";
			// 
			// _gbTypeSets
			// 
			this._gbTypeSets.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._gbTypeSets.Controls.Add(this._beContainerizer);
			this._gbTypeSets.Controls.Add(this._beChannel);
			this._gbTypeSets.Controls.Add(this._beMapping);
			this._gbTypeSets.Controls.Add(this._beType);
			this._gbTypeSets.Controls.Add(this._cbeDirection);
			this._gbTypeSets.Controls.Add(this._lbContainerizer);
			this._gbTypeSets.Controls.Add(this._lbCoreChannel);
			this._gbTypeSets.Controls.Add(this._lbMapping);
			this._gbTypeSets.Controls.Add(this._lbType);
			this._gbTypeSets.Controls.Add(this._lbDirection);
			this._gbTypeSets.Location = new System.Drawing.Point(304, 9);
			this._gbTypeSets.Name = "_gbTypeSets";
			this._gbTypeSets.Size = new System.Drawing.Size(296, 191);
			this._gbTypeSets.TabIndex = 17;
			this._gbTypeSets.TabStop = false;
			// 
			// _beContainerizer
			// 
			this._beContainerizer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._beContainerizer.EditValue = "EntityContainerizer";
			this._beContainerizer.Location = new System.Drawing.Point(104, 152);
			this._beContainerizer.Name = "_beContainerizer";
			this._beContainerizer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this._beContainerizer.Size = new System.Drawing.Size(184, 20);
			this._beContainerizer.TabIndex = 24;
			// 
			// _beChannel
			// 
			this._beChannel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._beChannel.EditValue = "CoreChannel";
			this._beChannel.Location = new System.Drawing.Point(104, 120);
			this._beChannel.Name = "_beChannel";
			this._beChannel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this._beChannel.Size = new System.Drawing.Size(184, 20);
			this._beChannel.TabIndex = 23;
			// 
			// _beMapping
			// 
			this._beMapping.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._beMapping.EditValue = "Mapping";
			this._beMapping.Location = new System.Drawing.Point(104, 88);
			this._beMapping.Name = "_beMapping";
			this._beMapping.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this._beMapping.Size = new System.Drawing.Size(184, 20);
			this._beMapping.TabIndex = 22;
			// 
			// _beType
			// 
			this._beType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._beType.EditValue = "Type";
			this._beType.Location = new System.Drawing.Point(104, 56);
			this._beType.Name = "_beType";
			this._beType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this._beType.Size = new System.Drawing.Size(184, 20);
			this._beType.TabIndex = 21;
			// 
			// _cbeDirection
			// 
			this._cbeDirection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._cbeDirection.EditValue = "Direction";
			this._cbeDirection.Location = new System.Drawing.Point(104, 24);
			this._cbeDirection.Name = "_cbeDirection";
			this._cbeDirection.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this._cbeDirection.Properties.ImmediatePopup = true;
			this._cbeDirection.Size = new System.Drawing.Size(184, 23);
			this._cbeDirection.TabIndex = 20;
			// 
			// _lbContainerizer
			// 
			this._lbContainerizer.Location = new System.Drawing.Point(8, 153);
			this._lbContainerizer.Name = "_lbContainerizer";
			this._lbContainerizer.Size = new System.Drawing.Size(96, 16);
			this._lbContainerizer.TabIndex = 9;
			this._lbContainerizer.Text = "Containerizer";
			// 
			// _lbCoreChannel
			// 
			this._lbCoreChannel.Location = new System.Drawing.Point(8, 121);
			this._lbCoreChannel.Name = "_lbCoreChannel";
			this._lbCoreChannel.Size = new System.Drawing.Size(96, 16);
			this._lbCoreChannel.TabIndex = 8;
			this._lbCoreChannel.Text = "CoreChannel";
			// 
			// _lbMapping
			// 
			this._lbMapping.Location = new System.Drawing.Point(8, 89);
			this._lbMapping.Name = "_lbMapping";
			this._lbMapping.Size = new System.Drawing.Size(96, 16);
			this._lbMapping.TabIndex = 7;
			this._lbMapping.Text = "Mapping";
			// 
			// _lbType
			// 
			this._lbType.Location = new System.Drawing.Point(8, 57);
			this._lbType.Name = "_lbType";
			this._lbType.Size = new System.Drawing.Size(96, 16);
			this._lbType.TabIndex = 6;
			this._lbType.Text = "Type";
			// 
			// _lbDirection
			// 
			this._lbDirection.Location = new System.Drawing.Point(8, 25);
			this._lbDirection.Name = "_lbDirection";
			this._lbDirection.Size = new System.Drawing.Size(96, 16);
			this._lbDirection.TabIndex = 5;
			this._lbDirection.Text = "Direction";
			// 
			// _gcTypeSetAddressValueSet
			// 
			this._gcTypeSetAddressValueSet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			// 
			// _gcTypeSetAddressValueSet.EmbeddedNavigator
			// 
			this._gcTypeSetAddressValueSet.EmbeddedNavigator.Name = "";
			this._gcTypeSetAddressValueSet.Location = new System.Drawing.Point(368, 224);
			this._gcTypeSetAddressValueSet.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
			this._gcTypeSetAddressValueSet.LookAndFeel.UseDefaultLookAndFeel = false;
			this._gcTypeSetAddressValueSet.LookAndFeel.UseWindowsXPTheme = false;
			this._gcTypeSetAddressValueSet.MainView = this.gridView9;
			this._gcTypeSetAddressValueSet.Name = "_gcTypeSetAddressValueSet";
			this._gcTypeSetAddressValueSet.Size = new System.Drawing.Size(232, 160);
			this._gcTypeSetAddressValueSet.TabIndex = 19;
			this._gcTypeSetAddressValueSet.Text = "Addresses";
			// 
			// gridView9
			// 
			this.gridView9.GridControl = this._gcTypeSetAddressValueSet;
			this.gridView9.Name = "gridView9";
			this.gridView9.OptionsView.ShowGroupPanel = false;
			// 
			// _gcTypeSetAddresses
			// 
			this._gcTypeSetAddresses.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			// 
			// _gcTypeSetAddresses.EmbeddedNavigator
			// 
			this._gcTypeSetAddresses.EmbeddedNavigator.Name = "";
			this._gcTypeSetAddresses.Location = new System.Drawing.Point(16, 224);
			this._gcTypeSetAddresses.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
			this._gcTypeSetAddresses.LookAndFeel.UseDefaultLookAndFeel = false;
			this._gcTypeSetAddresses.LookAndFeel.UseWindowsXPTheme = false;
			this._gcTypeSetAddresses.MainView = this.gridView8;
			this._gcTypeSetAddresses.Name = "_gcTypeSetAddresses";
			this._gcTypeSetAddresses.Size = new System.Drawing.Size(344, 160);
			this._gcTypeSetAddresses.TabIndex = 18;
			this._gcTypeSetAddresses.Text = "Addresses";
			// 
			// gridView8
			// 
			this.gridView8.GridControl = this._gcTypeSetAddresses;
			this.gridView8.Name = "gridView8";
			this.gridView8.OptionsView.ShowGroupPanel = false;
			// 
			// _gcTypeSets
			// 
			this._gcTypeSets.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			// 
			// _gcTypeSets.EmbeddedNavigator
			// 
			this._gcTypeSets.EmbeddedNavigator.Name = "";
			this._gcTypeSets.Location = new System.Drawing.Point(16, 14);
			this._gcTypeSets.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
			this._gcTypeSets.LookAndFeel.UseDefaultLookAndFeel = false;
			this._gcTypeSets.LookAndFeel.UseWindowsXPTheme = false;
			this._gcTypeSets.MainView = this.gridView7;
			this._gcTypeSets.Name = "_gcTypeSets";
			this._gcTypeSets.Size = new System.Drawing.Size(280, 186);
			this._gcTypeSets.TabIndex = 16;
			this._gcTypeSets.Text = "TypeSets";
			// 
			// gridView7
			// 
			this.gridView7.GridControl = this._gcTypeSets;
			this.gridView7.Name = "gridView7";
			// 
			// _tpCounters
			// 
			this._tpCounters.Controls.Add(this._teLastReceivedDocument);
			this._tpCounters.Controls.Add(this._lblLastReceivedDocument);
			this._tpCounters.Controls.Add(this._teLastReceivedInterchange);
			this._tpCounters.Controls.Add(this._lblLastReceiveInterchange);
			this._tpCounters.Controls.Add(this._teLastSentDocument);
			this._tpCounters.Controls.Add(this._lblLastSentDocument);
			this._tpCounters.Controls.Add(this._teLastSentInterchange);
			this._tpCounters.Controls.Add(this._lblLastSentInterchange);
			this._tpCounters.Location = new System.Drawing.Point(4, 22);
			this._tpCounters.Name = "_tpCounters";
			this._tpCounters.Size = new System.Drawing.Size(608, 406);
			this._tpCounters.TabIndex = 7;
			this._tpCounters.Text = "Counters";
			// 
			// _teLastReceivedDocument
			// 
			this._teLastReceivedDocument.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._teLastReceivedDocument.EditValue = "LastReceivedDocumentReference";
			this._teLastReceivedDocument.Location = new System.Drawing.Point(240, 136);
			this._teLastReceivedDocument.Name = "_teLastReceivedDocument";
			this._teLastReceivedDocument.Size = new System.Drawing.Size(352, 20);
			this._teLastReceivedDocument.TabIndex = 28;
			// 
			// _lblLastReceivedDocument
			// 
			this._lblLastReceivedDocument.Location = new System.Drawing.Point(16, 136);
			this._lblLastReceivedDocument.Name = "_lblLastReceivedDocument";
			this._lblLastReceivedDocument.Size = new System.Drawing.Size(208, 22);
			this._lblLastReceivedDocument.TabIndex = 9;
			this._lblLastReceivedDocument.Text = "_lblLastReceivedDocument";
			this._lblLastReceivedDocument.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _teLastReceivedInterchange
			// 
			this._teLastReceivedInterchange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._teLastReceivedInterchange.EditValue = "LastReceivedInterchangeReference";
			this._teLastReceivedInterchange.Location = new System.Drawing.Point(240, 104);
			this._teLastReceivedInterchange.Name = "_teLastReceivedInterchange";
			this._teLastReceivedInterchange.Size = new System.Drawing.Size(352, 20);
			this._teLastReceivedInterchange.TabIndex = 27;
			// 
			// _lblLastReceiveInterchange
			// 
			this._lblLastReceiveInterchange.Location = new System.Drawing.Point(16, 104);
			this._lblLastReceiveInterchange.Name = "_lblLastReceiveInterchange";
			this._lblLastReceiveInterchange.Size = new System.Drawing.Size(208, 22);
			this._lblLastReceiveInterchange.TabIndex = 7;
			this._lblLastReceiveInterchange.Text = "_lblLastReceiveInterchange";
			this._lblLastReceiveInterchange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _teLastSentDocument
			// 
			this._teLastSentDocument.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._teLastSentDocument.EditValue = "LastSentDocumentReference";
			this._teLastSentDocument.Location = new System.Drawing.Point(240, 72);
			this._teLastSentDocument.Name = "_teLastSentDocument";
			this._teLastSentDocument.Size = new System.Drawing.Size(352, 20);
			this._teLastSentDocument.TabIndex = 26;
			// 
			// _lblLastSentDocument
			// 
			this._lblLastSentDocument.Location = new System.Drawing.Point(16, 72);
			this._lblLastSentDocument.Name = "_lblLastSentDocument";
			this._lblLastSentDocument.Size = new System.Drawing.Size(208, 22);
			this._lblLastSentDocument.TabIndex = 5;
			this._lblLastSentDocument.Text = "_lblLastSentDocument";
			this._lblLastSentDocument.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _teLastSentInterchange
			// 
			this._teLastSentInterchange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._teLastSentInterchange.EditValue = "LastSentInterchangeReference";
			this._teLastSentInterchange.Location = new System.Drawing.Point(240, 40);
			this._teLastSentInterchange.Name = "_teLastSentInterchange";
			this._teLastSentInterchange.Size = new System.Drawing.Size(352, 20);
			this._teLastSentInterchange.TabIndex = 25;
			// 
			// _lblLastSentInterchange
			// 
			this._lblLastSentInterchange.Location = new System.Drawing.Point(16, 42);
			this._lblLastSentInterchange.Name = "_lblLastSentInterchange";
			this._lblLastSentInterchange.Size = new System.Drawing.Size(208, 22);
			this._lblLastSentInterchange.TabIndex = 0;
			this._lblLastSentInterchange.Text = "_lblLastSentInterchange";
			this._lblLastSentInterchange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tpLookupTableRefs
			// 
			this._tpLookupTableRefs.Controls.Add(this._gcLookupTableRefs);
			this._tpLookupTableRefs.Location = new System.Drawing.Point(4, 22);
			this._tpLookupTableRefs.Name = "_tpLookupTableRefs";
			this._tpLookupTableRefs.Size = new System.Drawing.Size(608, 406);
			this._tpLookupTableRefs.TabIndex = 4;
			this._tpLookupTableRefs.Text = "LookupTables";
			// 
			// _gcLookupTableRefs
			// 
			this._gcLookupTableRefs.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// _gcLookupTableRefs.EmbeddedNavigator
			// 
			this._gcLookupTableRefs.EmbeddedNavigator.Name = "";
			this._gcLookupTableRefs.Location = new System.Drawing.Point(0, 0);
			this._gcLookupTableRefs.MainView = this.gridView3;
			this._gcLookupTableRefs.Name = "_gcLookupTableRefs";
			this._gcLookupTableRefs.Size = new System.Drawing.Size(608, 406);
			this._gcLookupTableRefs.TabIndex = 29;
			this._gcLookupTableRefs.Text = "LocationLookups";
			// 
			// gridView3
			// 
			this.gridView3.GridControl = this._gcLookupTableRefs;
			this.gridView3.Name = "gridView3";
			// 
			// _adpName
			// 
			this._adpName.Component = this._txName;
			this._adpName.Field = "Name";
			this._adpName.Label = this._lbName;
			// 
			// _adpUser
			// 
			this._adpUser.Field = "User";
			// 
			// _adpCreateJobs
			// 
			this._adpCreateJobs.Field = "CanCreateJobs";
			// 
			// _adpCreateUser
			// 
			this._adpCreateUser.Field = "CanCreateUsers";
			// 
			// _adpCreateNodes
			// 
			this._adpCreateNodes.Field = "CanCreateNodes";
			// 
			// _adpEditJobs
			// 
			this._adpEditJobs.Field = "CanEditJobs";
			// 
			// _apdGLN
			// 
			this._apdGLN.Component = this._txGLN;
			this._apdGLN.Field = "GLN";
			this._apdGLN.Label = this._lbGLN;
			// 
			// _adpTNr
			// 
			this._adpTNr.Component = this._txTNr;
			this._adpTNr.Field = "TNr";
			this._adpTNr.Label = this._lbTNr;
			// 
			// _adpLookupTables
			// 
			this._adpLookupTables.AutoBestFit = true;
			this._adpLookupTables.Component = this._gcLookupTableRefs;
			this._adpLookupTables.Field = "LocationLookups";
			// 
			// _adpAddresses2
			// 
			this._adpAddresses2.AutoBestFit = true;
			this._adpAddresses2.Component = this._gcAddresses;
			this._adpAddresses2.Field = "Addresses";
			this._adpAddresses2.CommandCollection += new Quavito.Eva.Gui.CommandCollectionEventHandler(this._adpAddresses2_CommandCollection);
			// 
			// _tadpNotes
			// 
			this._tadpNotes.Component = this._meNotes;
			this._tadpNotes.Field = "Memo";
			this._tadpNotes.Label = this._lblNotes;
			// 
			// _adpTypeSets
			// 
			this._adpTypeSets.Component = this._gcTypeSets;
			this._adpTypeSets.Field = "TypeSets";
			this._adpTypeSets.Label = this._gcTypeSets;
			this._adpTypeSets.ReadOnly = true;
			this._adpTypeSets.Visibility = "Lookup";
			// 
			// _vwTypeSet
			// 
			this._vwTypeSet.Adapters.Add(this.gridControlAdapter1);
			this._vwTypeSet.Adapters.Add(this.valueSetGridAdapter1);
			this._vwTypeSet.Adapters.Add(this.comboBoxEditAdapter5);
			this._vwTypeSet.Adapters.Add(this._gbeEntityType);
			this._vwTypeSet.Adapters.Add(this._gbeMapping);
			this._vwTypeSet.Adapters.Add(this._gbeChannel);
			this._vwTypeSet.Adapters.Add(this._gbeContainerizer);
			this._vwTypeSet.ApplicationType = typeof(ixneVio.Data.Application);
			this._vwTypeSet.DataType = typeof(ixneVio.Data.TypeSet);
			this._vwTypeSet.Description = "TypeSet view";
			this._vwTypeSet.HostingControl = this;
			// 
			// gridControlAdapter1
			// 
			this.gridControlAdapter1.Component = this._gcTypeSetAddresses;
			this.gridControlAdapter1.Field = "Addresses";
			// 
			// valueSetGridAdapter1
			// 
			this.valueSetGridAdapter1.Component = this._gcTypeSetAddressValueSet;
			this.valueSetGridAdapter1.Field = "Addresses";
			// 
			// comboBoxEditAdapter5
			// 
			this.comboBoxEditAdapter5.Component = this._cbeDirection;
			this.comboBoxEditAdapter5.Field = "Direction";
			this.comboBoxEditAdapter5.Label = this._lbDirection;
			// 
			// _gbeEntityType
			// 
			this._gbeEntityType.Component = this._beType;
			this._gbeEntityType.Field = "Type";
			this._gbeEntityType.Label = this._lbType;
			this._gbeEntityType.Visibility = "Lookup";
			// 
			// _gbeMapping
			// 
			this._gbeMapping.Component = this._beMapping;
			this._gbeMapping.Field = "Mapping";
			this._gbeMapping.Label = this._lbMapping;
			this._gbeMapping.Visibility = "Lookup";
			// 
			// _gbeChannel
			// 
			this._gbeChannel.Component = this._beChannel;
			this._gbeChannel.Field = "CoreChannel";
			this._gbeChannel.Label = this._lbCoreChannel;
			this._gbeChannel.Visibility = "Lookup";
			// 
			// _gbeContainerizer
			// 
			this._gbeContainerizer.Component = this._beContainerizer;
			this._gbeContainerizer.Field = "EntityContainerizer";
			this._gbeContainerizer.Label = this._lbContainerizer;
			this._gbeContainerizer.Visibility = "Lookup";
			// 
			// _daTypeSets
			// 
			this._daTypeSets.Component = this._vwTypeSet;
			this._daTypeSets.Field = "TypeSets";
			// 
			// _adpDefaultChannel
			// 
			this._adpDefaultChannel.Component = this._beDefaultChannel;
			this._adpDefaultChannel.Field = "Channel";
			this._adpDefaultChannel.Label = this._lblDefaultChannel;
			// 
			// _adpContainerizer
			// 
			this._adpContainerizer.Component = this._beDefaultContainerizer;
			this._adpContainerizer.Field = "Containerizer";
			this._adpContainerizer.Label = this._lblDefaultContainerizer;
			// 
			// _adpLastSentInterchangeCounter
			// 
			this._adpLastSentInterchangeCounter.Component = this._teLastSentInterchange;
			this._adpLastSentInterchangeCounter.Field = "LastSentInterchangeReference";
			this._adpLastSentInterchangeCounter.Label = this._lblLastSentInterchange;
			// 
			// _adpLastSentDocumentReference
			// 
			this._adpLastSentDocumentReference.Component = this._teLastSentDocument;
			this._adpLastSentDocumentReference.Field = "LastSentDocumentReference";
			this._adpLastSentDocumentReference.Label = this._lblLastSentDocument;
			// 
			// _adpLastReceivedInterchangeReference
			// 
			this._adpLastReceivedInterchangeReference.Component = this._teLastReceivedInterchange;
			this._adpLastReceivedInterchangeReference.Field = "LastReceivedInterchangeReference";
			this._adpLastReceivedInterchangeReference.Label = this._lblLastReceiveInterchange;
			// 
			// _adpLastReceivedDocumentReference
			// 
			this._adpLastReceivedDocumentReference.Component = this._teLastReceivedDocument;
			this._adpLastReceivedDocumentReference.Field = "LastReceivedDocumentReference";
			this._adpLastReceivedDocumentReference.Label = this._lblLastReceivedDocument;
			// 
			// _adpBackendReference
			// 
			this._adpBackendReference.Component = this._beBackendReference;
			this._adpBackendReference.Field = "BackendReference";
			this._adpBackendReference.Label = this._lbBackendReference;
			// 
			// gridButtonEditAdapter1
			// 
			this.gridButtonEditAdapter1.Component = this._beTemplate;
			this.gridButtonEditAdapter1.Field = "Template";
			this.gridButtonEditAdapter1.Label = this._lblTemplate;
			// 
			// comboBoxEditAdapter2
			// 
			this.comboBoxEditAdapter2.Field = "CompressionMode";
			// 
			// comboBoxEditAdapter1
			// 
			this.comboBoxEditAdapter1.Field = "AddressType";
			// 
			// checkEditAdapter1
			// 
			this.checkEditAdapter1.Field = "IsDefault";
			// 
			// textEditAdapter1
			// 
			this.textEditAdapter1.Field = "Name";
			// 
			// _vwAddresses
			// 
			this._vwAddresses.Adapters.Add(this.checkEditAdapter2);
			this._vwAddresses.Adapters.Add(this.comboBoxEditAdapter3);
			this._vwAddresses.Adapters.Add(this.textEditAdapter2);
			this._vwAddresses.Adapters.Add(this.comboBoxEditAdapter4);
			this._vwAddresses.ApplicationType = typeof(ixneVio.Data.Application);
			this._vwAddresses.DataType = typeof(ixneVio.Data.AddressBase);
			this._vwAddresses.Description = "AddressBase view";
			this._vwAddresses.HostingControl = this;
			this._vwAddresses.Assigned += new Quavito.Eva.Gui.ViewEventHandler(this._vwAddresses_Assigned);
			// 
			// checkEditAdapter2
			// 
			this.checkEditAdapter2.Component = this._ceIsDefault;
			this.checkEditAdapter2.Field = "IsDefault";
			this.checkEditAdapter2.Label = this._ceIsDefault;
			// 
			// comboBoxEditAdapter3
			// 
			this.comboBoxEditAdapter3.CommitType = Quavito.Eva.Gui.CommitType.Explicit;
			this.comboBoxEditAdapter3.Component = this._cbeAdrType;
			this.comboBoxEditAdapter3.Field = "AddressType";
			this.comboBoxEditAdapter3.Label = this._lblAdrType;
			this.comboBoxEditAdapter3.ReadOnly = true;
			// 
			// textEditAdapter2
			// 
			this.textEditAdapter2.Component = this._teAdrName;
			this.textEditAdapter2.Field = "Name";
			this.textEditAdapter2.Label = this._lblAdrName;
			// 
			// comboBoxEditAdapter4
			// 
			this.comboBoxEditAdapter4.Component = this._cbeComprMode;
			this.comboBoxEditAdapter4.Field = "CompressionMode";
			this.comboBoxEditAdapter4.Label = this._lblComprMode;
			// 
			// detailAdapter1
			// 
			this.detailAdapter1.Component = this._vwAddresses;
			this.detailAdapter1.Field = "Addresses";
			// 
			// gridButtonEditAdapter2
			// 
			this.gridButtonEditAdapter2.Component = this._beDefaultPreislinie;
			this.gridButtonEditAdapter2.Field = "Preislinien";
			this.gridButtonEditAdapter2.Label = this._lblDefaultPreislinie;
			// 
			// gridButtonEditAdapter3
			// 
			this.gridButtonEditAdapter3.Component = this._bePartnerLanguage;
			this.gridButtonEditAdapter3.Field = "PartnerLanguage";
			this.gridButtonEditAdapter3.Label = this._lblDefaultPartnerLanguage;
			// 
			// PartnerViewControl
			// 
			this.Controls.Add(this._tcPartner);
			this.Name = "PartnerViewControl";
			this.Size = new System.Drawing.Size(616, 432);
			((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
			this._tcPartner.ResumeLayout(false);
			this._tpGeneral.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._bePartnerLanguage.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._beDefaultPreislinie.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._beTemplate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._beBackendReference.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._beDefaultContainerizer.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._beDefaultChannel.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._meNotes.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._txGLN.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._txTNr.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._txName.Properties)).EndInit();
			this._tpAddresses.ResumeLayout(false);
			this._pnRight.ResumeLayout(false);
			this._pnAddressDetails.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._cbeComprMode.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._cbeAdrType.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._ceIsDefault.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._teAdrName.Properties)).EndInit();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._gcAddresses)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView4)).EndInit();
			this._tpTypeSets.ResumeLayout(false);
			this._gbTypeSets.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._beContainerizer.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._beChannel.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._beMapping.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._beType.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._cbeDirection.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._gcTypeSetAddressValueSet)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._gcTypeSetAddresses)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._gcTypeSets)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView7)).EndInit();
			this._tpCounters.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._teLastReceivedDocument.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._teLastReceivedInterchange.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._teLastSentDocument.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._teLastSentInterchange.Properties)).EndInit();
			this._tpLookupTableRefs.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._gcLookupTableRefs)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._vwTypeSet)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._vwAddresses)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region frei
		private void _tcPartner_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}
		#endregion

		#region _txName_EditValueChanged
		private void _txName_EditValueChanged(object sender, System.EventArgs e)
		{
		
		}
		#endregion

		#region _lbName_Click
		private void _lbName_Click(object sender, System.EventArgs e)
		{
		
		}
		#endregion

		#region _vwAddresses_Assigned(object sender, ViewEventArgs e) {
		/// <summary>
		/// Runs each time _vwAddresses receives a data instance and rebuilds the lower right panel
		/// to match that address's type. Any exception is shown to the user instead of propagating
		/// into the view framework.
		/// </summary>
		private void _vwAddresses_Assigned(object sender, ViewEventArgs e) {
			try
			{
				// get address instance
				ixneVio.Data.AddressBase addr = _vwAddresses.DataInstance as ixneVio.Data.AddressBase;

				// A null or non-AddressBase instance gets the EmptyControl, and LoadView is passed
				// null, which is allowed because EmptyControl never reads the address.
				if (addr == null) {
					// empty address, so load the empty view
					LoadView(typeof(EmptyControl), null);
					return;
				}

				AddressType adrType = addr.AddressType;

				System.Type tc = null;
				// some address types start with 'Custom' and share one view control
				// named by that prefix, so they are resolved separately here.
				Console.WriteLine();
				Console.WriteLine(addr.Uri);

				// For both of these values, such as CustomInterchange, the first six characters
				// are "Custom", so both resolve to the same control class name.
				if (adrType == AddressType.CustomInterchange || adrType == AddressType.CustomCommunication)
				{
					string cust= "Custom";  // := custom prefix is 'Custom'
					// This takes the first cust.Length (6) characters of the type name. For
					// example, CustomHttpAddress gives "Custom" and looks up
					// "ixneVio.GuiControls.CustomViewControl".
					string adrTypeString = adrType.ToString().Substring(0, cust.Length);
					tc = ixneVio.BaseLib.PluginManager.GetTypeByName("ixneVio.GuiControls." + adrTypeString + "ViewControl");
				}
				else 
				{
					// Lookup by convention: an address type named X needs a control class
					// "ixneVio.GuiControls.XViewControl". Renaming either side silently breaks the
					// match.
					tc = ixneVio.BaseLib.PluginManager.GetTypeByName("ixneVio.GuiControls." + adrType.ToString() + "ViewControl");
				}//end if

				// No control class with the built name: fall back to EmptyControl rather than
				// failing, so an unknown address type just shows an empty panel.
				if (tc == null) {
					tc = typeof(EmptyControl);
				}

				if (tc != null) {
					// create the control instance
					LoadView(tc, addr);
				}
			}
			catch (Exception ex)
			{
				// The caption is "ixneVio " followed by the exception's Source.
				MessageBox.Show( ex.Message, "ixneVio " + ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		#endregion

		#region private void LoadView(System.Type tc, AddressBase ab) {
		/// <summary>
		/// Replaces the hosted address control with a new instance of tc. The old one must be
		/// disposed first, or each assignment would leave another control stacked in the panel. The
		/// new control gets this control's Context before its DataInstance, and it fills the panel.
		/// </summary>
		private void LoadView(System.Type tc, ixneVio.Data.AddressBase ab) {
			// if a control is already in the panel, lets dispose (remove) it first
			if (_vc != null)
			{
				_vc.Dispose();
			}//end if

			// create the dynamic loaded view control
			_vc = ixneVio.BaseLib.PluginManager.CreateInstance(tc) as ixneVio.GuiApi.ViewControl;

			// add the control to the panel
			_pnAddrUriDetails.Controls.Add(_vc);
			// Passes the host's Context on before any data is assigned below.
			_vc.Context = Context;

			_vc.Dock = DockStyle.Fill;

			// Only a real address control receives data; for EmptyControl, ab may be null and is
			// never dereferenced. The control is bound to ab.AddressView, not to the address
			// itself.
			if (tc != typeof(EmptyControl)) {
				_vc.DataInstance = ab.AddressView;
			}//end if
		}//end void LoadView
		#endregion

		/// <summary>
		/// Adds the address-creation commands to the Addresses grid. sender is taken to be a
		/// FieldAdapter, and the commands are built from the MetaClass of that adapter's metadata
		/// field.
		/// </summary>
		private void _adpAddresses2_CommandCollection(object sender, Quavito.Eva.Gui.CommandCollectionEventArgs e)
		{
			FieldAdapter  fa = sender as FieldAdapter;
			Quavito.Eva.Core.IMetaField mf = fa.MetaField;

			e.Commands.Add(new ixneVio.GuiControls.Commands.CreateAddressCommands(mf.MetaClass));
		}

		public override string SelectedField
		{
			get
			{
				return base.SelectedField;
			}
			set
			{
				base.SelectedField = value;
			}
		}
		private string _addressURL;

		public string AddressURL
		{
			get
			{
				return _addressURL;
			}
			set
			{
				_addressURL = value;
			}
		}

		/// <summary>
		/// Clears the Partner's Template reference, the field bound to _beTemplate through
		/// gridButtonEditAdapter1. The change is written inside a write transaction on the view's
		/// Application, and any failure shows up in a message box.
		/// </summary>
		private void _btnDeleteTemplate_Click(object sender, System.EventArgs e)
		{
			try
			{
				Quavito.Eva.Core.Application app = view.Application as ixneVio.Data.Application;
				// Opens a change set only when none is active, so an edit already in progress is
				// joined instead of a new one being started.
				if(app.IsChangeSetActive == false) app.BeginChangeSet();
				// The using block disposes the transaction whether or not Commit is reached.
				using(Quavito.Eva.Core.ITransaction transaction = app.WriteTransaction())
				{
					Partner p = view.DataInstance as Partner;
					// A missing Partner is turned into an exception so that it reaches the same
					// message box path as other failures.
					if(p == null) throw new Exception("Could not get Partner Object in PartnerViewControl._btnDeleteTemplate_Click");
					p.Template = null;
					// Commit runs only after the Template has been set to null; an exception
					// before this point skips the commit.
					transaction.Commit();
				}
			}
			catch(Exception exception)
			{
				MessageBox.Show(exception.Message, "ixneVio " + exception.Source, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}


		private void view_Enter(object sender, Quavito.Eva.Gui.ViewEventArgs e)
		{

		}
	}
}
