/*
 * Edits a Mapping held by a MapDef data object. A tree list shows its rule sets, rules and
 * selectors, and two meta browsers show the source and target object types; items dragged from
 * them create rules whose paths RelPath makes relative. Each model object and its tree row point
 * at each other through their Tag properties, so handlers change the model first and then rebuild
 * or update rows from it. Edits go through SetChanged, which copies the mapping into the MapDef
 * once per dirty period; SaveAdditionalChanges stores it later. The debugger and the clipboard
 * paste work on XML-serialized clones.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Reflection;
using Quavito.Eva.Gui;
using Quavito.Eva.Core;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using ixneVio.ClassLib.Maps;
using ixneVio.GuiApi;

namespace ixneVio.GuiControls
{
	/// <summary>
	/// A view control whose data type is MapDef. Its view_Changed handler receives the MapDef and
	/// loads its Mapping into the tree and both meta browsers.
	/// </summary>
	public class MapEditorControl : ixneVio.GuiApi.ViewControl
	{
		#region Designer Controls
		
		private DevExpress.XtraBars.BarManager bm;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.Bar ToolBar;
		private DevExpress.XtraTreeList.TreeList tlMapping;
		private DevExpress.XtraBars.BarButtonItem biSetSourceObject;
		private DevExpress.XtraBars.BarButtonItem biSetTargetObject;
		private System.Windows.Forms.ImageList imlToolBar;
		private System.Windows.Forms.ImageList imlObjects;
		private DevExpress.XtraBars.BarButtonItem biSave;
		private DevExpress.XtraBars.BarButtonItem biSOExportAssembly;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcMName;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcMSelection;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcMTarget;
		private DevExpress.XtraBars.BarSubItem bsiMapping;
		private DevExpress.XtraBars.BarButtonItem biMAddRuleSet;
		private DevExpress.XtraBars.BarButtonItem biMAddRuls;
		private DevExpress.XtraBars.BarButtonItem biMAddSelector;
		private DevExpress.XtraBars.BarButtonItem biMDeleteObject;
		private DevExpress.XtraBars.PopupMenu popupMapping;
		private DevExpress.XtraBars.BarButtonItem biDebug;
		private DevExpress.XtraBars.BarSubItem biImExport;
		private DevExpress.XtraBars.BarSubItem biObjectMenu;
		private System.Windows.Forms.SaveFileDialog sfdExport;
		private System.Windows.Forms.OpenFileDialog ofdImport;
		private System.Windows.Forms.PropertyGrid pg;
		private System.Windows.Forms.Label lblMapping;
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit1;
		private DevExpress.XtraBars.BarButtonItem biExport;
		private DevExpress.XtraBars.BarButtonItem biImport;
		private DevExpress.XtraBars.BarToolbarsListItem biWindowList;
		private DevExpress.XtraBars.Docking.DockManager dockManager1;
		private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
		private DevExpress.XtraBars.Docking.ControlContainer dockPanel2_Container;
		private DevExpress.XtraBars.Docking.ControlContainer dockPanel3_Container;
		private DevExpress.XtraBars.Docking.DockPanel _dpProperties;
		private DevExpress.XtraBars.Docking.DockPanel _dpTargetObject;
		private DevExpress.XtraBars.Docking.DockPanel _dpSourceObject;
		private DevExpress.XtraBars.Docking.AutoHideContainer hideContainerBottom;
		private ixneVio.GuiControls.Common.MapObjectMetaBrowser _sourceMetaBrowser;
		private ixneVio.GuiControls.Common.MapObjectMetaBrowser _targetMetaBrowser;
		private DevExpress.XtraBars.BarButtonItem biCut;
		private DevExpress.XtraBars.BarButtonItem biCopy;
		private DevExpress.XtraBars.BarButtonItem biPaste;
		private DevExpress.XtraBars.BarButtonItem _biEnableIRule;
		private DevExpress.XtraBars.BarButtonItem _biDisableIRule;
		private DevExpress.XtraBars.BarButtonItem biCreateAssembly;
		private DevExpress.XtraBars.BarButtonItem biCreateAssemblyFromXsd;
		private System.ComponentModel.IContainer components;

		#endregion

		#region private variables

		/// <summary>
		/// True from the first Change after a load or save until SaveChanges succeeds or a new
		/// MapDef is assigned; while true, SetChanged does nothing.
		/// </summary>
		private bool _mapDefIsChanged = false;
		/// <summary>
		/// The persisted data object that Change and SaveChanges write the mapping's name,
		/// description, type names and Mapping into.
		/// </summary>
		private ixneVio.Data.MapDef _MapDef = null; 
		/// <summary>
		/// The mapping being edited; it is replaced only through the Map property, whose setter
		/// rebuilds the whole tree.
		/// </summary>
		private Mapping _Map = null;
		/// <summary>
		/// Created on the first debug click and reused while its hosting form is alive.
		/// </summary>
		private MapDebugger _debugger = null;
		/// <summary>
		/// Set to null together with _debugger once the user has closed and disposed this form, so
		/// the next debug click builds both anew.
		/// </summary>
		private Form _debuggerForm = null;
		/// <summary>
		/// Holds the generator from the last "Create Assembly from XmlFile" run; it is replaced on
		/// each run.
		/// </summary>
		private XmlMapObjectGenerator _xMog = null;
		/// <summary>
		/// Holds the generator from the last "Create Assembly from XsdFile" run; it is replaced on
		/// each run.
		/// </summary>
		private XsdMapObjectGenerator _xsdMog = null;

		#endregion

		#region Constructors/Destructors

		/// <summary>
		/// Initializes a new instance of the MapEditorControl class.
		/// </summary>
		public MapEditorControl()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is false when called from a finalizer, and then only the base class cleans
			// up.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Designer generated code

		/// <summary>
		/// Method required for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MapEditorControl));
			this.bm = new DevExpress.XtraBars.BarManager();
			this.ToolBar = new DevExpress.XtraBars.Bar();
			this.biObjectMenu = new DevExpress.XtraBars.BarSubItem();
			this.biSetSourceObject = new DevExpress.XtraBars.BarButtonItem();
			this.biSetTargetObject = new DevExpress.XtraBars.BarButtonItem();
			this.biSOExportAssembly = new DevExpress.XtraBars.BarButtonItem();
			this.biCreateAssembly = new DevExpress.XtraBars.BarButtonItem();
			this.biCreateAssemblyFromXsd = new DevExpress.XtraBars.BarButtonItem();
			this.bsiMapping = new DevExpress.XtraBars.BarSubItem();
			this.biMAddRuleSet = new DevExpress.XtraBars.BarButtonItem();
			this.biMAddRuls = new DevExpress.XtraBars.BarButtonItem();
			this.biMAddSelector = new DevExpress.XtraBars.BarButtonItem();
			this.biMDeleteObject = new DevExpress.XtraBars.BarButtonItem();
			this.biImExport = new DevExpress.XtraBars.BarSubItem();
			this.biExport = new DevExpress.XtraBars.BarButtonItem();
			this.biImport = new DevExpress.XtraBars.BarButtonItem();
			this.biWindowList = new DevExpress.XtraBars.BarToolbarsListItem();
			this.biDebug = new DevExpress.XtraBars.BarButtonItem();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager();
			this.hideContainerBottom = new DevExpress.XtraBars.Docking.AutoHideContainer();
			this._dpProperties = new DevExpress.XtraBars.Docking.DockPanel();
			this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
			this.pg = new System.Windows.Forms.PropertyGrid();
			this.imlToolBar = new System.Windows.Forms.ImageList(this.components);
			this._dpTargetObject = new DevExpress.XtraBars.Docking.DockPanel();
			this.dockPanel2_Container = new DevExpress.XtraBars.Docking.ControlContainer();
			this._targetMetaBrowser = new ixneVio.GuiControls.Common.MapObjectMetaBrowser();
			this._dpSourceObject = new DevExpress.XtraBars.Docking.DockPanel();
			this.dockPanel3_Container = new DevExpress.XtraBars.Docking.ControlContainer();
			this._sourceMetaBrowser = new ixneVio.GuiControls.Common.MapObjectMetaBrowser();
			this.biSave = new DevExpress.XtraBars.BarButtonItem();
			this.biCut = new DevExpress.XtraBars.BarButtonItem();
			this.biCopy = new DevExpress.XtraBars.BarButtonItem();
			this.biPaste = new DevExpress.XtraBars.BarButtonItem();
			this._biEnableIRule = new DevExpress.XtraBars.BarButtonItem();
			this._biDisableIRule = new DevExpress.XtraBars.BarButtonItem();
			this.tlMapping = new DevExpress.XtraTreeList.TreeList();
			this.tlcMName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcMSelection = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcMTarget = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.repositoryItemLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this.imlObjects = new System.Windows.Forms.ImageList(this.components);
			this.popupMapping = new DevExpress.XtraBars.PopupMenu();
			this.lblMapping = new System.Windows.Forms.Label();
			this.sfdExport = new System.Windows.Forms.SaveFileDialog();
			this.ofdImport = new System.Windows.Forms.OpenFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bm)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
			this.hideContainerBottom.SuspendLayout();
			this._dpProperties.SuspendLayout();
			this.dockPanel1_Container.SuspendLayout();
			this._dpTargetObject.SuspendLayout();
			this.dockPanel2_Container.SuspendLayout();
			this._dpSourceObject.SuspendLayout();
			this.dockPanel3_Container.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tlMapping)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMapping)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// view
			// 
			this.view.ApplicationType = typeof(ixneVio.Data.Application);
			this.view.DataType = typeof(ixneVio.Data.MapDef);
			this.view.Description = "MapDef view";
			this.view.Changed += new Quavito.Eva.Gui.ViewEventHandler(this.view_Changed);
			// 
			// bm
			// 
			this.bm.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
																	this.ToolBar});
			this.bm.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
																						 new DevExpress.XtraBars.BarManagerCategory("ToolBar", new System.Guid("35a7d8d7-0c8a-434a-83be-99f08101f801")),
																						 new DevExpress.XtraBars.BarManagerCategory("ImExport", new System.Guid("b80c9d17-da97-4437-b062-e5c30c841dc4")),
																						 new DevExpress.XtraBars.BarManagerCategory("Objects", new System.Guid("7de20f28-dc5a-42eb-beec-6312c7c4e44c"))});
			this.bm.DockControls.Add(this.barDockControlTop);
			this.bm.DockControls.Add(this.barDockControlBottom);
			this.bm.DockControls.Add(this.barDockControlLeft);
			this.bm.DockControls.Add(this.barDockControlRight);
			this.bm.DockManager = this.dockManager1;
			this.bm.Form = this;
			this.bm.Images = this.imlToolBar;
			this.bm.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
																		 this.biSetSourceObject,
																		 this.biSetTargetObject,
																		 this.biSave,
																		 this.biObjectMenu,
																		 this.biSOExportAssembly,
																		 this.bsiMapping,
																		 this.biMAddRuleSet,
																		 this.biMAddRuls,
																		 this.biMAddSelector,
																		 this.biMDeleteObject,
																		 this.biDebug,
																		 this.biExport,
																		 this.biImport,
																		 this.biImExport,
																		 this.biWindowList,
																		 this.biCut,
																		 this.biCopy,
																		 this.biPaste,
																		 this._biEnableIRule,
																		 this._biDisableIRule,
																		 this.biCreateAssembly,
																		 this.biCreateAssemblyFromXsd});
			this.bm.MaxItemId = 22;
			// 
			// ToolBar
			// 
			this.ToolBar.BarName = "ToolBar";
			this.ToolBar.DockCol = 0;
			this.ToolBar.DockRow = 0;
			this.ToolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.ToolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																								 new DevExpress.XtraBars.LinkPersistInfo(this.biObjectMenu, true),
																								 new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.bsiMapping, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
																								 new DevExpress.XtraBars.LinkPersistInfo(this.biImExport, true),
																								 new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.biWindowList, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
																								 new DevExpress.XtraBars.LinkPersistInfo(this.biDebug)});
			this.ToolBar.Text = "ToolBar";
			// 
			// biObjectMenu
			// 
			this.biObjectMenu.Caption = "Objects";
			this.biObjectMenu.CategoryGuid = new System.Guid("7de20f28-dc5a-42eb-beec-6312c7c4e44c");
			this.biObjectMenu.Id = 3;
			this.biObjectMenu.ImageIndex = 7;
			this.biObjectMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																									  new DevExpress.XtraBars.LinkPersistInfo(this.biSetSourceObject),
																									  new DevExpress.XtraBars.LinkPersistInfo(this.biSetTargetObject),
																									  new DevExpress.XtraBars.LinkPersistInfo(this.biSOExportAssembly),
																									  new DevExpress.XtraBars.LinkPersistInfo(this.biCreateAssembly),
																									  new DevExpress.XtraBars.LinkPersistInfo(this.biCreateAssemblyFromXsd)});
			this.biObjectMenu.Name = "biObjectMenu";
			this.biObjectMenu.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			// 
			// biSetSourceObject
			// 
			this.biSetSourceObject.Caption = "Set Source Object";
			this.biSetSourceObject.CategoryGuid = new System.Guid("7de20f28-dc5a-42eb-beec-6312c7c4e44c");
			this.biSetSourceObject.Id = 0;
			this.biSetSourceObject.ImageIndex = 0;
			this.biSetSourceObject.Name = "biSetSourceObject";
			this.biSetSourceObject.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.biSetSourceObject.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biSetSourceObject_ItemClick);
			// 
			// biSetTargetObject
			// 
			this.biSetTargetObject.Caption = "Set Target Object";
			this.biSetTargetObject.CategoryGuid = new System.Guid("7de20f28-dc5a-42eb-beec-6312c7c4e44c");
			this.biSetTargetObject.Id = 1;
			this.biSetTargetObject.ImageIndex = 0;
			this.biSetTargetObject.Name = "biSetTargetObject";
			this.biSetTargetObject.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.biSetTargetObject.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biSetTargetObject_ItemClick);
			// 
			// biSOExportAssembly
			// 
			this.biSOExportAssembly.Caption = "Export Assembly";
			this.biSOExportAssembly.CategoryGuid = new System.Guid("7de20f28-dc5a-42eb-beec-6312c7c4e44c");
			this.biSOExportAssembly.Enabled = false;
			this.biSOExportAssembly.Id = 4;
			this.biSOExportAssembly.ImageIndex = 5;
			this.biSOExportAssembly.Name = "biSOExportAssembly";
			this.biSOExportAssembly.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.biSOExportAssembly.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biSOExportAssembly_ItemClick);
			// 
			// biCreateAssembly
			// 
			this.biCreateAssembly.Caption = "Create Assembly from XmlFile";
			this.biCreateAssembly.Id = 20;
			this.biCreateAssembly.ImageIndex = 5;
			this.biCreateAssembly.Name = "biCreateAssembly";
			this.biCreateAssembly.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biCreateAssembly_ItemClick);
			// 
			// biCreateAssemblyFromXsd
			// 
			this.biCreateAssemblyFromXsd.Caption = "Create Assembly from XsdFile";
			this.biCreateAssemblyFromXsd.Id = 21;
			this.biCreateAssemblyFromXsd.ImageIndex = 5;
			this.biCreateAssemblyFromXsd.Name = "biCreateAssemblyFromXsd";
			this.biCreateAssemblyFromXsd.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biCreateAssemblyFromXsd_ItemClick);
			// 
			// bsiMapping
			// 
			this.bsiMapping.Caption = "Mapping";
			this.bsiMapping.CategoryGuid = new System.Guid("35a7d8d7-0c8a-434a-83be-99f08101f801");
			this.bsiMapping.Id = 5;
			this.bsiMapping.ImageIndex = 5;
			this.bsiMapping.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																									new DevExpress.XtraBars.LinkPersistInfo(this.biMAddRuleSet),
																									new DevExpress.XtraBars.LinkPersistInfo(this.biMAddRuls),
																									new DevExpress.XtraBars.LinkPersistInfo(this.biMAddSelector),
																									new DevExpress.XtraBars.LinkPersistInfo(this.biMDeleteObject)});
			this.bsiMapping.Name = "bsiMapping";
			this.bsiMapping.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			// 
			// biMAddRuleSet
			// 
			this.biMAddRuleSet.Caption = "Add RuleSet";
			this.biMAddRuleSet.CategoryGuid = new System.Guid("35a7d8d7-0c8a-434a-83be-99f08101f801");
			this.biMAddRuleSet.Id = 6;
			this.biMAddRuleSet.ImageIndex = 13;
			this.biMAddRuleSet.Name = "biMAddRuleSet";
			this.biMAddRuleSet.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biMAddRuleSet_ItemClick);
			// 
			// biMAddRuls
			// 
			this.biMAddRuls.Caption = "Add Rule";
			this.biMAddRuls.CategoryGuid = new System.Guid("35a7d8d7-0c8a-434a-83be-99f08101f801");
			this.biMAddRuls.Id = 7;
			this.biMAddRuls.ImageIndex = 15;
			this.biMAddRuls.Name = "biMAddRuls";
			this.biMAddRuls.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biMAddRuls_ItemClick);
			// 
			// biMAddSelector
			// 
			this.biMAddSelector.Caption = "Add Selector";
			this.biMAddSelector.CategoryGuid = new System.Guid("35a7d8d7-0c8a-434a-83be-99f08101f801");
			this.biMAddSelector.Id = 8;
			this.biMAddSelector.ImageIndex = 16;
			this.biMAddSelector.Name = "biMAddSelector";
			this.biMAddSelector.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biMAddSelector_ItemClick);
			// 
			// biMDeleteObject
			// 
			this.biMDeleteObject.Caption = "Delete marked Object(s)";
			this.biMDeleteObject.CategoryGuid = new System.Guid("35a7d8d7-0c8a-434a-83be-99f08101f801");
			this.biMDeleteObject.Id = 9;
			this.biMDeleteObject.ImageIndex = 14;
			this.biMDeleteObject.Name = "biMDeleteObject";
			this.biMDeleteObject.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biMDeleteObject_ItemClick);
			// 
			// biImExport
			// 
			this.biImExport.Caption = "Import / Export";
			this.biImExport.CategoryGuid = new System.Guid("b80c9d17-da97-4437-b062-e5c30c841dc4");
			this.biImExport.Id = 13;
			this.biImExport.ImageIndex = 1;
			this.biImExport.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																									new DevExpress.XtraBars.LinkPersistInfo(this.biExport),
																									new DevExpress.XtraBars.LinkPersistInfo(this.biImport)});
			this.biImExport.Name = "biImExport";
			this.biImExport.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.biImExport.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			// 
			// biExport
			// 
			this.biExport.Caption = "Export Mapping";
			this.biExport.CategoryGuid = new System.Guid("b80c9d17-da97-4437-b062-e5c30c841dc4");
			this.biExport.Id = 11;
			this.biExport.Name = "biExport";
			this.biExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biExport_ItemClick);
			// 
			// biImport
			// 
			this.biImport.Caption = "Import Mapping";
			this.biImport.CategoryGuid = new System.Guid("b80c9d17-da97-4437-b062-e5c30c841dc4");
			this.biImport.Id = 12;
			this.biImport.Name = "biImport";
			this.biImport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biImport_ItemClick);
			// 
			// biWindowList
			// 
			this.biWindowList.Caption = "WindowList";
			this.biWindowList.CategoryGuid = new System.Guid("35a7d8d7-0c8a-434a-83be-99f08101f801");
			this.biWindowList.Id = 14;
			this.biWindowList.ImageIndex = 8;
			this.biWindowList.Name = "biWindowList";
			this.biWindowList.ShowDockWindows = true;
			this.biWindowList.ShowToolbars = false;
			// 
			// biDebug
			// 
			this.biDebug.Caption = "Debug Mapping";
			this.biDebug.CategoryGuid = new System.Guid("35a7d8d7-0c8a-434a-83be-99f08101f801");
			this.biDebug.Id = 10;
			this.biDebug.ImageIndex = 9;
			this.biDebug.Name = "biDebug";
			this.biDebug.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.biDebug.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biDebug_ItemClick);
			// 
			// dockManager1
			// 
			this.dockManager1.AutoHideContainers.AddRange(new DevExpress.XtraBars.Docking.AutoHideContainer[] {
																												  this.hideContainerBottom});
			this.dockManager1.Form = this;
			this.dockManager1.Images = this.imlToolBar;
			this.dockManager1.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
																								  this._dpTargetObject,
																								  this._dpSourceObject});
			this.dockManager1.TopZIndexControls.AddRange(new string[] {
																		  "DevExpress.XtraBars.BarDockControl",
																		  "System.Windows.Forms.StatusBar"});
			// 
			// hideContainerBottom
			// 
			this.hideContainerBottom.Controls.Add(this._dpProperties);
			this.hideContainerBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.hideContainerBottom.Location = new System.Drawing.Point(0, 482);
			this.hideContainerBottom.Name = "hideContainerBottom";
			this.hideContainerBottom.Size = new System.Drawing.Size(736, 22);
			// 
			// _dpProperties
			// 
			this._dpProperties.Controls.Add(this.dockPanel1_Container);
			this._dpProperties.Dock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
			this._dpProperties.FloatVertical = true;
			this._dpProperties.ID = new System.Guid("a771d84c-2647-4e1e-a739-ddd42389693e");
			this._dpProperties.Location = new System.Drawing.Point(0, 0);
			this._dpProperties.Name = "_dpProperties";
			this._dpProperties.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
			this._dpProperties.SavedIndex = 0;
			this._dpProperties.Size = new System.Drawing.Size(736, 149);
			this._dpProperties.Text = "Properties";
			this._dpProperties.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
			// 
			// dockPanel1_Container
			// 
			this.dockPanel1_Container.Controls.Add(this.pg);
			this.dockPanel1_Container.Location = new System.Drawing.Point(3, 22);
			this.dockPanel1_Container.Name = "dockPanel1_Container";
			this.dockPanel1_Container.Size = new System.Drawing.Size(730, 124);
			this.dockPanel1_Container.TabIndex = 0;
			// 
			// pg
			// 
			this.pg.CommandsVisibleIfAvailable = true;
			this.pg.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pg.HelpVisible = false;
			this.pg.LargeButtons = false;
			this.pg.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.pg.Location = new System.Drawing.Point(0, 0);
			this.pg.Name = "pg";
			this.pg.PropertySort = System.Windows.Forms.PropertySort.NoSort;
			this.pg.Size = new System.Drawing.Size(730, 124);
			this.pg.TabIndex = 0;
			this.pg.Text = "propertyGrid1";
			this.pg.ToolbarVisible = false;
			this.pg.ViewBackColor = System.Drawing.SystemColors.Window;
			this.pg.ViewForeColor = System.Drawing.SystemColors.WindowText;
			this.pg.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pg_PropertyValueChanged);
			// 
			// imlToolBar
			// 
			this.imlToolBar.ImageSize = new System.Drawing.Size(16, 16);
			this.imlToolBar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlToolBar.ImageStream")));
			this.imlToolBar.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// _dpTargetObject
			// 
			this._dpTargetObject.Controls.Add(this.dockPanel2_Container);
			this._dpTargetObject.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
			this._dpTargetObject.ID = new System.Guid("077a4b96-07fb-461b-93f9-a559d5538460");
			this._dpTargetObject.Location = new System.Drawing.Point(541, 26);
			this._dpTargetObject.Name = "_dpTargetObject";
			this._dpTargetObject.Size = new System.Drawing.Size(195, 456);
			this._dpTargetObject.Text = "Target Object";
			// 
			// dockPanel2_Container
			// 
			this.dockPanel2_Container.Controls.Add(this._targetMetaBrowser);
			this.dockPanel2_Container.Location = new System.Drawing.Point(3, 22);
			this.dockPanel2_Container.Name = "dockPanel2_Container";
			this.dockPanel2_Container.Size = new System.Drawing.Size(189, 431);
			this.dockPanel2_Container.TabIndex = 0;
			// 
			// _targetMetaBrowser
			// 
			this._targetMetaBrowser.AllowMetaItemDrop = true;
			this._targetMetaBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this._targetMetaBrowser.FocusedMetaItem = null;
			this._targetMetaBrowser.Location = new System.Drawing.Point(0, 0);
			this._targetMetaBrowser.Name = "_targetMetaBrowser";
			this._targetMetaBrowser.ObjectMeta = null;
			this._targetMetaBrowser.Size = new System.Drawing.Size(189, 431);
			this._targetMetaBrowser.TabIndex = 0;
			this._targetMetaBrowser.OnMetaItemDropped += new ixneVio.GuiControls.Common.MetaItemDroppedHandler(this._targetMetaBrowser_OnMetaItemDropped);
			// 
			// _dpSourceObject
			// 
			this._dpSourceObject.Controls.Add(this.dockPanel3_Container);
			this._dpSourceObject.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
			this._dpSourceObject.ID = new System.Guid("0914c65c-f9ce-4ce3-b2bd-903a3958a2b8");
			this._dpSourceObject.Location = new System.Drawing.Point(0, 26);
			this._dpSourceObject.Name = "_dpSourceObject";
			this._dpSourceObject.Size = new System.Drawing.Size(195, 456);
			this._dpSourceObject.Text = "Source Object";
			// 
			// dockPanel3_Container
			// 
			this.dockPanel3_Container.Controls.Add(this._sourceMetaBrowser);
			this.dockPanel3_Container.Location = new System.Drawing.Point(3, 22);
			this.dockPanel3_Container.Name = "dockPanel3_Container";
			this.dockPanel3_Container.Size = new System.Drawing.Size(189, 431);
			this.dockPanel3_Container.TabIndex = 0;
			// 
			// _sourceMetaBrowser
			// 
			this._sourceMetaBrowser.AllowMetaItemDrop = false;
			this._sourceMetaBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this._sourceMetaBrowser.FocusedMetaItem = null;
			this._sourceMetaBrowser.Location = new System.Drawing.Point(0, 0);
			this._sourceMetaBrowser.Name = "_sourceMetaBrowser";
			this._sourceMetaBrowser.ObjectMeta = null;
			this._sourceMetaBrowser.Size = new System.Drawing.Size(189, 431);
			this._sourceMetaBrowser.TabIndex = 0;
			// 
			// biSave
			// 
			this.biSave.Caption = "Save";
			this.biSave.CategoryGuid = new System.Guid("35a7d8d7-0c8a-434a-83be-99f08101f801");
			this.biSave.Id = 2;
			this.biSave.ImageIndex = 3;
			this.biSave.Name = "biSave";
			this.biSave.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			// 
			// biCut
			// 
			this.biCut.Caption = "&Cut";
			this.biCut.CategoryGuid = new System.Guid("35a7d8d7-0c8a-434a-83be-99f08101f801");
			this.biCut.Id = 15;
			this.biCut.ImageIndex = 11;
			this.biCut.Name = "biCut";
			this.biCut.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biCut_ItemClick);
			// 
			// biCopy
			// 
			this.biCopy.Caption = "Copy";
			this.biCopy.CategoryGuid = new System.Guid("35a7d8d7-0c8a-434a-83be-99f08101f801");
			this.biCopy.Id = 16;
			this.biCopy.ImageIndex = 10;
			this.biCopy.Name = "biCopy";
			this.biCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biCopy_ItemClick);
			// 
			// biPaste
			// 
			this.biPaste.Caption = "Paste";
			this.biPaste.CategoryGuid = new System.Guid("35a7d8d7-0c8a-434a-83be-99f08101f801");
			this.biPaste.Id = 17;
			this.biPaste.ImageIndex = 12;
			this.biPaste.Name = "biPaste";
			this.biPaste.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biPaste_ItemClick);
			// 
			// _biEnableIRule
			// 
			this._biEnableIRule.Caption = "Enable";
			this._biEnableIRule.Id = 18;
			this._biEnableIRule.ImageIndex = 17;
			this._biEnableIRule.Name = "_biEnableIRule";
			this._biEnableIRule.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this._biEnableIRule_ItemClick);
			// 
			// _biDisableIRule
			// 
			this._biDisableIRule.Caption = "Disable";
			this._biDisableIRule.Id = 19;
			this._biDisableIRule.ImageIndex = 18;
			this._biDisableIRule.Name = "_biDisableIRule";
			this._biDisableIRule.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this._biDisableIRule_ItemClick);
			// 
			// tlMapping
			// 
			this.tlMapping.AllowDrop = true;
			this.tlMapping.BehaviorOptions = ((DevExpress.XtraTreeList.BehaviorOptionsFlags)((((((DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowRecursiveNodeChecking | DevExpress.XtraTreeList.BehaviorOptionsFlags.CheckNodesOnClick) 
				| DevExpress.XtraTreeList.BehaviorOptionsFlags.CopyToClipboardWithFieldName) 
				| DevExpress.XtraTreeList.BehaviorOptionsFlags.ExpandNodesOnIncrementalSearch) 
				| DevExpress.XtraTreeList.BehaviorOptionsFlags.CompleteDragging) 
				| DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowNodeMoving)));
			this.tlMapping.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
																									 this.tlcMName,
																									 this.tlcMSelection,
																									 this.tlcMTarget});
			this.tlMapping.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlMapping.Location = new System.Drawing.Point(195, 49);
			this.tlMapping.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
			this.tlMapping.LookAndFeel.UseDefaultLookAndFeel = false;
			this.tlMapping.LookAndFeel.UseWindowsXPTheme = false;
			this.tlMapping.MenuManager = this.bm;
			this.tlMapping.Name = "tlMapping";
			this.bm.SetPopupContextMenu(this.tlMapping, this.popupMapping);
			this.tlMapping.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
																											  this.repositoryItemLookUpEdit1});
			this.tlMapping.SelectImageList = this.imlObjects;
			this.tlMapping.Size = new System.Drawing.Size(346, 433);
			this.tlMapping.Styles.AddReplace("DisabledSubRule", new DevExpress.Utils.ViewStyle("DisabledSubRule", "", new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))), "", ((DevExpress.Utils.StyleOptions)(DevExpress.Utils.StyleOptions.StyleName | DevExpress.Utils.StyleOptions.UseForeColor | DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseBorderColor | DevExpress.Utils.StyleOptions.UseDrawFocusRectangle | DevExpress.Utils.StyleOptions.UseBackColor | DevExpress.Utils.StyleOptions.UseImage)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.InactiveBorder, System.Drawing.SystemColors.WindowText));
			this.tlMapping.Styles.AddReplace("Preview", new DevExpress.Utils.ViewStyle("Preview", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleName, true, true, false, DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255))), System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(128)))));
			this.tlMapping.Styles.AddReplace("FooterPanel", new DevExpress.Utils.ViewStyle("FooterPanel", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleName, true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(192))), System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)))));
			this.tlMapping.Styles.AddReplace("GroupButton", new DevExpress.Utils.ViewStyle("GroupButton", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleName, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255))), System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)))));
			this.tlMapping.Styles.AddReplace("EvenRow", new DevExpress.Utils.ViewStyle("EvenRow", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleName, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.FromArgb(((System.Byte)(223)), ((System.Byte)(223)), ((System.Byte)(223))), System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)))));
			this.tlMapping.Styles.AddReplace("TreeLine", new DevExpress.Utils.ViewStyle("TreeLine", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleName, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255))), System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128)))));
			this.tlMapping.Styles.AddReplace("DisabledRule", new DevExpress.Utils.ViewStyle("DisabledRule", "", new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))), "", ((DevExpress.Utils.StyleOptions)(DevExpress.Utils.StyleOptions.StyleName | DevExpress.Utils.StyleOptions.UseForeColor | DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseBorderColor | DevExpress.Utils.StyleOptions.UseDrawFocusRectangle | DevExpress.Utils.StyleOptions.UseBackColor | DevExpress.Utils.StyleOptions.UseImage)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.InactiveBorder, System.Drawing.SystemColors.InactiveCaption));
			this.tlMapping.Styles.AddReplace("PressedColumn", new DevExpress.Utils.ViewStyle("PressedColumn", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold), "HeaderPanel", ((DevExpress.Utils.StyleOptions)((DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseBackColor) 
				| DevExpress.Utils.StyleOptions.UseForeColor)), true, false, false, DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(128))), System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)))));
			this.tlMapping.Styles.AddReplace("HideSelectionRow", new DevExpress.Utils.ViewStyle("HideSelectionRow", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(((DevExpress.Utils.StyleOptions.StyleName | DevExpress.Utils.StyleOptions.UseFont) 
				| DevExpress.Utils.StyleOptions.UseBackColor) 
				| DevExpress.Utils.StyleOptions.UseForeColor)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128))), System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(208)), ((System.Byte)(200)))));
			this.tlMapping.Styles.AddReplace("GroupFooter", new DevExpress.Utils.ViewStyle("GroupFooter", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleName, true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(202)), ((System.Byte)(202))), System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)))));
			this.tlMapping.Styles.AddReplace("HorzLine", new DevExpress.Utils.ViewStyle("HorzLine", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleName, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(192))), System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128)))));
			this.tlMapping.Styles.AddReplace("HeaderPanel", new DevExpress.Utils.ViewStyle("HeaderPanel", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold), "", DevExpress.Utils.StyleOptions.StyleName, true, false, false, DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(192))), System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)))));
			this.tlMapping.Styles.AddReplace("Empty", new DevExpress.Utils.ViewStyle("Empty", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleName, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.FromArgb(((System.Byte)(243)), ((System.Byte)(243)), ((System.Byte)(243))), System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)))));
			this.tlMapping.Styles.AddReplace("VertLine", new DevExpress.Utils.ViewStyle("VertLine", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleName, true, false, false, DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(192))), System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128)))));
			this.tlMapping.Styles.AddReplace("FocusedCell", new DevExpress.Utils.ViewStyle("FocusedCell", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(((DevExpress.Utils.StyleOptions.StyleName | DevExpress.Utils.StyleOptions.UseFont) 
				| DevExpress.Utils.StyleOptions.UseBackColor) 
				| DevExpress.Utils.StyleOptions.UseForeColor)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(225))), System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)))));
			this.tlMapping.Styles.AddReplace("OddRow", new DevExpress.Utils.ViewStyle("OddRow", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleName, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255))), System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)))));
			this.tlMapping.Styles.AddReplace("SelectedRow", new DevExpress.Utils.ViewStyle("SelectedRow", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(((DevExpress.Utils.StyleOptions.StyleName | DevExpress.Utils.StyleOptions.UseFont) 
				| DevExpress.Utils.StyleOptions.UseBackColor) 
				| DevExpress.Utils.StyleOptions.UseForeColor)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.FromArgb(((System.Byte)(10)), ((System.Byte)(10)), ((System.Byte)(138))), System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)))));
			this.tlMapping.Styles.AddReplace("FocusedRow", new DevExpress.Utils.ViewStyle("FocusedRow", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(((DevExpress.Utils.StyleOptions.StyleName | DevExpress.Utils.StyleOptions.UseFont) 
				| DevExpress.Utils.StyleOptions.UseBackColor) 
				| DevExpress.Utils.StyleOptions.UseForeColor)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(128))), System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)))));
			this.tlMapping.Styles.AddReplace("Row", new DevExpress.Utils.ViewStyle("Row", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleName, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255))), System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)))));
			this.tlMapping.TabIndex = 6;
			this.tlMapping.Text = "tlMapping";
			this.tlMapping.ViewOptions = ((DevExpress.XtraTreeList.ViewOptionsFlags)(((((DevExpress.XtraTreeList.ViewOptionsFlags.UseStyleFormatMask | DevExpress.XtraTreeList.ViewOptionsFlags.UseFilterSeparatorLine) 
				| DevExpress.XtraTreeList.ViewOptionsFlags.AutoWidth) 
				| DevExpress.XtraTreeList.ViewOptionsFlags.ShowVertLines) 
				| DevExpress.XtraTreeList.ViewOptionsFlags.UseScrollTip)));
			this.tlMapping.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.tlMapping_FocusedNodeChanged);
			this.tlMapping.DragDrop += new System.Windows.Forms.DragEventHandler(this.tlMapping_DragDrop);
			this.tlMapping.NodeChanged += new DevExpress.XtraTreeList.NodeChangedEventHandler(this.tlMapping_NodeChanged);
			this.tlMapping.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.tlMapping_ShowingEditor);
			this.tlMapping.DragOver += new System.Windows.Forms.DragEventHandler(this.tlMapping_DragOver);
			this.tlMapping.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.tlMapping_ValidatingEditor);
			this.tlMapping.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.tlMapping_CustomDrawNodeCell);
			// 
			// tlcMName
			// 
			this.tlcMName.Caption = "Name";
			this.tlcMName.FieldName = "treeListColumn1";
			this.tlcMName.Name = "tlcMName";
			this.tlcMName.VisibleIndex = 0;
			// 
			// tlcMSelection
			// 
			this.tlcMSelection.Caption = "Selection";
			this.tlcMSelection.FieldName = "treeListColumn1";
			this.tlcMSelection.Name = "tlcMSelection";
			this.tlcMSelection.VisibleIndex = 1;
			// 
			// tlcMTarget
			// 
			this.tlcMTarget.Caption = "Target";
			this.tlcMTarget.FieldName = "treeListColumn1";
			this.tlcMTarget.Name = "tlcMTarget";
			this.tlcMTarget.VisibleIndex = 2;
			// 
			// repositoryItemLookUpEdit1
			// 
			this.repositoryItemLookUpEdit1.AutoHeight = false;
			this.repositoryItemLookUpEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												   new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.repositoryItemLookUpEdit1.Name = "repositoryItemLookUpEdit1";
			this.repositoryItemLookUpEdit1.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
			// 
			// imlObjects
			// 
			this.imlObjects.ImageSize = new System.Drawing.Size(16, 16);
			this.imlObjects.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlObjects.ImageStream")));
			this.imlObjects.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// popupMapping
			// 
			this.popupMapping.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																									  new DevExpress.XtraBars.LinkPersistInfo(this._biEnableIRule),
																									  new DevExpress.XtraBars.LinkPersistInfo(this._biDisableIRule),
																									  new DevExpress.XtraBars.LinkPersistInfo(this.biMAddRuleSet, true),
																									  new DevExpress.XtraBars.LinkPersistInfo(this.biMAddRuls),
																									  new DevExpress.XtraBars.LinkPersistInfo(this.biMAddSelector),
																									  new DevExpress.XtraBars.LinkPersistInfo(this.biCut, true),
																									  new DevExpress.XtraBars.LinkPersistInfo(this.biCopy),
																									  new DevExpress.XtraBars.LinkPersistInfo(this.biPaste),
																									  new DevExpress.XtraBars.LinkPersistInfo(this.biMDeleteObject, true)});
			this.popupMapping.Manager = this.bm;
			this.popupMapping.MenuAppearance.SideStrip.BackColor2 = System.Drawing.Color.LightGray;
			this.popupMapping.Name = "popupMapping";
			// 
			// lblMapping
			// 
			this.lblMapping.BackColor = System.Drawing.SystemColors.ControlDark;
			this.lblMapping.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblMapping.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.lblMapping.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblMapping.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblMapping.ImageIndex = 5;
			this.lblMapping.ImageList = this.imlToolBar;
			this.lblMapping.Location = new System.Drawing.Point(195, 26);
			this.lblMapping.Name = "lblMapping";
			this.lblMapping.Size = new System.Drawing.Size(346, 23);
			this.lblMapping.TabIndex = 5;
			this.lblMapping.Text = "Mapping: <Mapping Name>";
			this.lblMapping.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblMapping.Click += new System.EventHandler(this.lblMapping_Click);
			// 
			// sfdExport
			// 
			this.sfdExport.DefaultExt = "emap";
			this.sfdExport.InitialDirectory = "./MapTemplates";
			this.sfdExport.RestoreDirectory = true;
			// 
			// ofdImport
			// 
			this.ofdImport.DefaultExt = "emap";
			this.ofdImport.InitialDirectory = "./MapTemplates";
			this.ofdImport.RestoreDirectory = true;
			// 
			// MapEditorControl
			// 
			this.Controls.Add(this.tlMapping);
			this.Controls.Add(this.lblMapping);
			this.Controls.Add(this._dpSourceObject);
			this.Controls.Add(this._dpTargetObject);
			this.Controls.Add(this.hideContainerBottom);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "MapEditorControl";
			this.Size = new System.Drawing.Size(736, 504);
			((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bm)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
			this.hideContainerBottom.ResumeLayout(false);
			this._dpProperties.ResumeLayout(false);
			this.dockPanel1_Container.ResumeLayout(false);
			this._dpTargetObject.ResumeLayout(false);
			this.dockPanel2_Container.ResumeLayout(false);
			this._dpSourceObject.ResumeLayout(false);
			this.dockPanel3_Container.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tlMapping)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMapping)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		#region Object meneu

		/// <summary>
		/// Lets the user pick one plugin type that implements IMapObjectRoot as the mapping's
		/// source. Picking a type rebuilds the tree and browsers, and gives the root rule set a
		/// default selection if it has none.
		/// </summary>
		private void biSetSourceObject_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{			
			// SelectorForm lists the types by FullName, and a null result is treated as a
			// cancelled choice.
			Type actType = (Type)SelectorForm.Select(ixneVio.BaseLib.PluginManager.GetTypesByInterface("IMapObjectRoot"), "FullName");
            if (actType != null)
			{
				Map.SourceObjectType = actType;
				// Rebuilds the tree and points the source browser at the new type's meta before
				// the root selection is checked.
				UpdateUI_Mapping();

                  // Check if Map.RuleSet.Selection is set
                  if ((Map.RuleSet.Selection == null) || (Map.RuleSet.Selection.Length == 0))
                  {
                        // The root selection becomes the absolute type name; for a type named
                        // Order it is "/Order". UpdateMappingNode then rewrites only the root
                        // row's cells.
                        Map.RuleSet.Selection = "/" + actType.Name;
                        UpdateMappingNode(Map.RuleSet);
                  }

				// Marks the MapDef changed even when the root selection was already set.
				SetChanged();  						
			}
        }
		
		/// <summary>
		/// Mirrors the source handler for the target side: sets TargetObjectType, rebuilds the
		/// view, and defaults an empty root Target to "/" plus the type name.
		/// </summary>
		private void biSetTargetObject_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{			
			Type actType = (Type)SelectorForm.Select(ixneVio.BaseLib.PluginManager.GetTypesByInterface("IMapObjectRoot"), "FullName");
			if ( actType != null )
			{
				Map.TargetObjectType = actType;
				UpdateUI_Mapping();

				// Check if Map.RuleSet.Target is set
				if ( ( Map.RuleSet.Target == null ) || ( Map.RuleSet.Target.Length == 0 ) )
				{
					Map.RuleSet.Target = "/" + actType.Name;
					UpdateMappingNode( Map.RuleSet );
				}				

				SetChanged();  						
			}
		}

		private void biSOExportAssembly_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
        }

		#endregion

		#region private & internal methods

        /// <summary>
        /// Drag event coordinates are screen points, so they are converted to tree client
        /// coordinates first. A null result means there is no row, or a row without a model object,
        /// under the pointer, and callers then ignore the drop.
        /// </summary>
        private DevExpress.XtraTreeList.TreeListHitInfo GetHitInfo( int x, int y ) {
		
            Point pt = new Point(x, y);
            pt = tlMapping.PointToClient(pt);
            TreeListHitInfo hi = tlMapping.GetHitInfo(pt);
            if ( hi.Node == null || hi.Node.Tag == null ) return null;
            return hi;
        }

		/// <summary>
		/// Decides the cursor effect while something is dragged over the mapping tree. Meta items
		/// over a Selection or Target cell get Link, meta items over other cells get Copy, and
		/// anything else gets None.
		/// </summary>
		private void tlMapping_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
            // a treenode (MapObject) cannot be dropped
            TreeListNode nodeSrc = (TreeListNode)e.Data.GetData(typeof(TreeListNode));
            // Rows dragged inside this same tree return before e.Effect is touched, so whatever
            // effect was set for them stays in place.
            if ( nodeSrc != null && nodeSrc.TreeList == tlMapping ) return;

            // a metaitem from the treeview can only be dropped
			MetaItem misSrc = (MetaItem)e.Data.GetData(typeof(MetaItem));

            // if neither a MOMeta or TreeNode, we don't know what to do ...
			e.Effect = DragDropEffects.None;
			// Effect is set to None before this check, so every early return below rejects the
			// drop.
			if ( misSrc == null ) return;
		
            // get targetinfo
            TreeListHitInfo hi = GetHitInfo( e.X, e.Y );
            if ( hi == null ) return;

            // Only cell hits can accept a meta item; headers, indents or empty space keep the None
            // effect.
            if ( hi.HitInfoType == HitInfoType.Cell )
            {
                if ( hi.Column == tlcMSelection || hi.Column == tlcMTarget ) 
				{
                    // Link means the dropped path will be written into an existing row's Selection
                    // or Target value by SetRuleValue.
                    e.Effect = DragDropEffects.Link;
                    return;
                }
                    // Copy means a new selector, rule or rule set will be created from the dropped
                    // item.
                    e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// Routes a drop onto the tree: a tree row is moved with HandleTreeNodeDrop, and a meta
        /// item from a browser goes to HandleMetaItemDrop. Drops where GetHitInfo finds no linked
        /// row are ignored.
        /// </summary>
        private void tlMapping_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
			// handle a treenode (RuleType) drop
			TreeListNode nodeSrc = (TreeListNode)e.Data.GetData(typeof(TreeListNode));

			// handle a metaitem drop
			MetaItem misSrc = (MetaItem)e.Data.GetData(typeof(MetaItem));

            // get targetinfo (common problem for both handlers)
            TreeListHitInfo hi = GetHitInfo( e.X, e.Y );
			// Both kinds of drop need a target row with a model object, so this check comes before
			// either handler runs.
			if ( hi == null ) return;

			// check for treenode drop
			if ( nodeSrc != null )
			{
				// The effect is cleared before the move, as the model change and tree rebuild
				// below place the row themselves.
				e.Effect = DragDropEffects.None;
				HandleTreeNodeDrop( nodeSrc, hi, e.KeyState );
				return;
			}

			// check for metaitem drop
			if ( misSrc != null ) 
				HandleMetaItemDrop( misSrc, hi, e.KeyState );
        }

		/// <summary>
		/// Turns a dropped meta item into model changes on the row hit by the drop. A Selection or
		/// Target cell hit sets that value. A leaf item creates a selector or a rule, and an item
		/// with sub-items creates a rule set with one rule per sub-item. In every case the model is
		/// changed first and the rows are then rebuilt.
		/// </summary>
		private void HandleMetaItemDrop( MetaItem miSource, TreeListHitInfo hi, int keyState )
		{
			// Get the targetnode
			TreeListNode targetNode = hi.Node;
			if ( targetNode == null ) return;

			// Get the 'intended' rule
			IRuleExec tir = targetNode.Tag as IRuleExec;
			// Selector rows carry a MapSelector, not an IRuleExec, so drops onto them are ignored.
			if ( tir == null ) return;

			// Are we still talking about a selektor or destination drop?
			if ( ( hi.HitInfoType == HitInfoType.Cell && hi.Column == tlcMSelection ) || hi.Column == tlcMTarget ) 
			{
				// Set the column data
				SetRuleValue( tir, hi.Column, miSource );
				
				// Update tree node
				UpdateMappingNode( tir );

				// Set the object to be changed
				SetChanged( tir );
				// Returning here keeps a value drop from also creating a new rule below.
				return;
			}

			// Drop a new object on another
			if ( miSource.HasSubItems == false )
			{
				// interpret the targetnode
				MappingRuleSet mrsi = tir as MappingRuleSet;
				// If the target is a rule, mrsi becomes the rule's own set. If the target is a
				// rule set and the KeyState bit with value 4 is set (Windows Forms uses it for the
				// SHIFT key), mrsi becomes that set's parent, which is null on the root set.
				MappingRule mri = tir as MappingRule;  
				if ( mri != null ) mrsi = mri.RuleSet;
				// with CTRL pressed on a ruleset, the rule goes into its parent
				else if ( ( keyState & 4 ) != 0 ) mrsi = mrsi.Parent;

				// Why should we add to a strange item
				if ( mrsi == null ) return;

				// When dropping a meta-item on a Rule, we may want to add a selector
				if ( mri != null && ( keyState & 4 ) == 0 )
				{
					// Create a new selector
					MapSelector ms = new MapSelector();
					// The query is relative to the rule set's Selection. For the item path
					// "Order/Items" and the Selection "/Order", RelPath returns "Items".
					ms.Query = RelPath( miSource.GetPathString(), mri.RuleSet.Selection ); 

					// Add selector to rule
					mri.Selectors.Add( ms );
				}
				else
				{
					// Create a new rule
					MappingRule mr = new MappingRule();
					// The new rule is named after the meta item; an item "Price" gives "r_Price".
					mr.Name = "r_" + miSource.Name;

					// Only the side the item came from is filled in. A source item sets Selection
					// and a target item sets Target; an item from neither browser leaves both
					// empty.
					if ( miSource.MOMeta == Map.SourceObjectMeta )
						mr.Selection = RelPath( miSource.GetPathString(), mrsi.Selection );
					else if ( miSource.MOMeta == Map.TargetObjectMeta )
						mr.Target = RelPath( miSource.GetPathString(), mrsi.Target );
					// The rule is linked to its set only through the Parent assignment; the
					// refresh below rebuilds the rows from mrsi's Rules.
					mr.Parent = mrsi;

					// if CTRL pressed, add before the selected item
                    if ( (keyState & 4) != 0 ) 
						mrsi.MoveItemBefore( mr, tir );

					// Store the created rule for selection
					mri = mr;
				}

				// Update the tree
				TreeListNode nodes = RefreshMappingTree( mrsi );
				// RefreshMappingTree rebuilds mrsi's child rows and returns mrsi's own row, which
				// is then expanded completely.
				tlMapping.FullExpandNode( nodes );

				// Select the new item
				SelectedIRule = mri;

				// Set the object to be changed
				SetChanged( mrsi );

				// Returns so the list-drop branch below does not run as well.
				return;
			}
			else
			// Special case: a list is dropped			
			{
				// we can only drop on a ruleset
				MappingRuleSet mrsi = tir as MappingRuleSet;
				if ( mrsi == null ) return;

				// Create a new ruleset
				MappingRuleSet mrsn = new MappingRuleSet( Map );
				mrsn.Name = "rs_" + miSource.Name;
				
				// The new set's path is relative to its parent's path. For example, a source list
				// "Order/Lines" under Selection "/Order" gives the Selection "Lines".
				if ( miSource.MOMeta == Map.SourceObjectMeta )
					mrsn.Selection = RelPath( miSource.GetPathString(), mrsi.Selection );
				else if ( miSource.MOMeta == Map.TargetObjectMeta )
					mrsn.Target = RelPath( miSource.GetPathString(), mrsi.Target );
				mrsn.Parent = mrsi;

				// create rules for all the sub-items
				foreach ( MetaItem mii in miSource.SubItems )
				{
					// Each sub-item becomes a rule named "r_" plus its name. Its path is relative
					// to the new set's path just computed, so "Order/Lines/Qty" under "Lines"
					// gives "Qty".
					MappingRule mr = new MappingRule();
					mr.Name = "r_" + mii.Name;

					if ( miSource.MOMeta == Map.SourceObjectMeta )
						mr.Selection = RelPath( mii.GetPathString(), mrsn.Selection );
					else if ( miSource.MOMeta == Map.TargetObjectMeta )
						mr.Target = RelPath( mii.GetPathString(), mrsn.Target );
					mr.Parent = mrsn;
				}

				// Update the tree
				TreeListNode nodes = RefreshMappingTree( mrsi );
				// Only the parent row is expanded here, not its whole subtree.
				nodes.Expanded = true;

				// Select the new ruleset
				SelectedIRule = mrsn;

				// Set the object to be changed
				SetChanged( mrsi );

				// The list branch ends the handler; no further drop handling follows it.
				return;
			}
		}

		/// <summary>
		/// Writes a dropped meta item's path into the Selection or Target of a rule set or rule.
		/// The path is made relative to the parent's matching value. Exact type checks are used, so
		/// other IRuleExec types and other columns are left unchanged.
		/// </summary>
		private void SetRuleValue( IRuleExec i_dst, TreeListColumn tlc, MetaItem miSource )
		{
			Type i_type = i_dst.GetType();
			string oldVal = string.Empty;
			
			// who we're dealing with
			if ( i_type == typeof( MappingRuleSet ) )
			{
				if ( tlc == tlcMSelection )
				{
					// The path is made relative to the parent's Selection, not the node's own. The
					// root rule set has no parent and takes the absolute path.
					if ( i_dst.Parent == null )
					{
						( i_dst as MappingRuleSet ).Selection = "/" + miSource.GetPathString();
						return;
					}
					// For a non-root rule set, the base is the parent's Selection. A set under
					// "/Order" that receives "Order/Lines" gets "Lines".
					oldVal = i_dst.Parent.Selection;
					( i_dst as MappingRuleSet ).Selection = RelPath( miSource.GetPathString(), oldVal );
					return;
				}
				if ( tlc == tlcMTarget )
				{
					// The root set takes the absolute path with a leading slash, as it has no
					// parent to be relative to.
					if ( i_dst.Parent == null )
					{
						( i_dst as MappingRuleSet ).Target = "/" + miSource.GetPathString();
						return;
					}
					oldVal = i_dst.Parent.Target;
					( i_dst as MappingRuleSet ).Target = RelPath( miSource.GetPathString(), oldVal );
					return;
				}
			}	
			else if ( i_type == typeof( MappingRule ) ) 
			{
				if ( tlc == tlcMSelection )
				{
					// Rules read the parent's Selection without a null check, so a rule is
					// expected to be inside a rule set here.
					oldVal = i_dst.Parent.Selection;
					( i_dst as MappingRule ).Selection = RelPath( miSource.GetPathString(), oldVal );
					return;
				}
				if ( tlc == tlcMTarget )
				{
					oldVal = i_dst.Parent.Target;
					( i_dst as MappingRule ).Target = RelPath( miSource.GetPathString(), oldVal );
					return;
				}	
			}	
		}

        /// <summary>
        /// Moves a rule or rule set row to a new place in the model and then rebuilds the affected
        /// rows. The dragged row is deleted from the view first; the model object is re-parented
        /// and placed before or after the drop target, depending on the KeyState bit with value 4.
        /// </summary>
        private void HandleTreeNodeDrop( TreeListNode n_src, TreeListHitInfo hi, int keyState )
        {
            // get the source ruleType
            IRuleExec ire_src = (n_src.Tag as IRuleExec);
            // Only rows that carry an IRuleExec can be moved; selector rows stop here.
            if ( ire_src == null ) return;
        
            // get the targetnode
            TreeListNode targetNode = hi.Node;
            if ( targetNode == null ) return;
            IRuleExec ire_dst = targetNode.Tag as IRuleExec;
            // The drop target must also be a rule or rule set, otherwise nothing changes.
            if ( ire_dst == null ) return;

            // remove source
			tlMapping.DeleteNode( n_src );

            // get the target info
            MappingRuleSet mrs_tgt = ire_dst as MappingRuleSet;
            if ( mrs_tgt != null )
            {
                // On a non-root rule set with the key bit set, the moved item becomes a sibling
                // placed before that set. ire_dst then becomes the parent so the refresh covers
                // both.
                if ((( keyState & 4 ) != 0) && mrs_tgt.Parent != null ) 
                {
                    mrs_tgt = mrs_tgt.Parent;
                    ire_src.Parent = mrs_tgt;
                    mrs_tgt.MoveItemBefore( ire_src, ire_dst );
					ire_dst = mrs_tgt;
                }
                else ire_src.Parent = mrs_tgt;
            }
            else 
            {
                // Any target that is not a rule set is cast to MappingRule, and the moved item
                // joins that rule's set.
                mrs_tgt = (ire_dst as MappingRule).RuleSet;
                ire_src.Parent = mrs_tgt;
                // With the key bit set the item goes before the target rule, otherwise after it.
                if ((keyState & 4) != 0 ) mrs_tgt.MoveItemBefore( ire_src, ire_dst );
                else mrs_tgt.MoveItemAfter( ire_src, ire_dst );
            }
			
			// ready to push the items
			tlMapping.BeginUpdate();

            // let the view refresh reorginize the tree for us
            TreeListNode res = RefreshMappingTree( ire_dst );
            // The rebuild has re-linked ire_src.Tag to a new row, so it can be focused now.
            SelectedIRule = ire_src;

			// inform the table about it
			tlMapping.EndUpdate();

            // ensure expand
            tlMapping.FullExpandNode( res );

			// set the data dirty
			SetChanged();
		}

		/// <summary>
		/// Runs when a source meta item is dropped on an item in the target browser. It creates one
		/// rule or rule set in the focused rule set that maps the source path to the target path,
		/// each relative to the set's own paths, and then focuses it.
		/// </summary>
		private void _targetMetaBrowser_OnMetaItemDropped(object sender, ixneVio.GuiControls.Common.MetaItemDroppedEventArgs args)
        {
            // get our source we're mapping from
            MetaItem sourcemi = args.SourceMetaItem;
            if ( sourcemi == null ) return;

            // get target
            MetaItem targetmi = args.TargetMetaItem;
            if ( targetmi == null ) return;

            // get current active rule
            TreeListNode nodeRS = GetFocusedNodeRuleSet();
            // GetFocusedNodeRuleSet falls back to the first top-level row, so with nothing focused
            // the new rule goes into the root set.
            MappingRuleSet mrs = nodeRS.Tag as MappingRuleSet;
            if ( mrs == null ) return;
		
            // create the rule
            IRuleExec ire = null;

            // if the source has no subitems, we're handling with a map item
            if ( sourcemi.HasSubItems == false )
            {
                // create a new rule
                MappingRule mr = new MappingRule();
                // Leaf sources create a rule named after the target item, so a target "Total"
                // gives "r_Total".
                mr.Name = "r_" + targetmi.Name;
                mr.Selection = RelPath( sourcemi.GetPathString(), mrs.Selection);
                mr.Target = RelPath( targetmi.GetPathString(), mrs.Target );
                mrs.AddRule( mr );
                ire = mr;
            }
            // if source has subitems, we're handling a list
            else
            {
                // List sources create a rule set with both paths set but without child rules.
                MappingRuleSet mrsn = new MappingRuleSet();
                mrsn.Name = "rs_" + targetmi.Name;
                mrsn.Selection = RelPath( sourcemi.GetPathString(), mrs.Selection);
                mrsn.Target = RelPath( targetmi.GetPathString(), mrs.Target );
                mrs.AddRuleSet( mrsn );
                ire = mrsn;
            }

            // update tree and activate new rule
            RefreshMappingTree( mrs );
            // RefreshMappingTree has linked ire to its new row, so selecting it focuses that row.
            SelectedIRule = ire;
            SetChanged( mrs );
		}                   
        
        /// <summary>
        /// Makes pth relative to pth_base by dropping everything up to and including the first
        /// occurrence of the base. Equal paths give an empty string, except attribute paths
        /// starting with '@', which are returned whole. Paths that do not contain the base come
        /// back absolute with a leading slash; for example "Customer/Name" under "/Order" gives
        /// "/Customer/Name".
        /// </summary>
        private string RelPath( string pth, string pth_base )
        {
		    // If target is the same as base, return empty path
            if ( pth == pth_base )
            {
				// Exception: attribute nodes are selected by name
                if ( (pth.Length > 0 ) && (pth[0] == '@')  )
                    return pth;
                return string.Empty;
            }
			
			// Fix base path
			string pthB = pth_base;
			// The leading slash is removed for the search only, since meta paths have no leading
			// slash.
			if ( (pthB.Length > 0 ) && (pthB[0] == '/')  )
                pthB = pthB.Substring( 1 );
			
			// Otherwise find position of base in given path
			int idx = pth.IndexOf( pthB );
            // The search can match anywhere, not only at the start; "Shop/Order/Id" under "/Order"
            // finds the base at index 5.
            if ( idx == -1 ) 
            {
                if ( (pth.Length > 0 ) && (pth[0] != '/')  )
                    pth = "/" + pth;
                return pth;
            }
			
			// and remove stuff in front of it
            pth = pth.Substring( idx + pth_base.Length );

            // remove first / 
            if ( (pth.Length > 0 ) && (pth[0] == '/')  )
                pth = pth.Substring( 1 );
            return pth;
        } 

		private void tlMapping_NodeChanged(object sender, DevExpress.XtraTreeList.NodeChangedEventArgs e)
		{
		
		}

        /// <summary>
        /// Keeps selector rows editable only in the Selection column; rule and rule set rows can be
        /// edited in every column.
        /// </summary>
        private void tlMapping_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = false;
            // Reads the focused row's model object, so a focused row is expected when an editor
            // opens.
            object o = tlMapping.FocusedNode.Tag;

            if ( o is MappingRuleSet )
            {
                e.Cancel = false;
            }
            else if ( o is MappingRule )
            {
                e.Cancel = false;
            }
            else if ( o is MapSelector )
            {
                if ( tlMapping.FocusedColumn != tlcMSelection ) e.Cancel = true;
            }
        }
        
		/// <summary>
		/// Finds the nearest rule set at or above the focused row, for example the rule set
		/// containing a focused selector's rule. If nothing matches, it uses the first top-level
		/// row, which UpdateMappingTree fills with the root rule set.
		/// </summary>
		private TreeListNode GetFocusedNodeRuleSet()
		{
			// Find current ruleset
			TreeListNode ti = tlMapping.FocusedNode;
			while ( ti != null && ( ! (ti.Tag is MappingRuleSet) ) )
				ti = ti.ParentNode;

			// If nothing is selected, select hompage ruleset
			if ( ti == null ) 
				ti = tlMapping.Nodes[ 0 ];

			return ti;
		}

		/// <summary>
		/// Adds an empty rule set under the nearest rule set, creates its row, focuses it and marks
		/// the MapDef changed.
		/// </summary>
		private void biMAddRuleSet_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Get focused ruleset item multple times as the tree changes when adding a new rule
			TreeListNode i = GetFocusedNodeRuleSet();

			// Create a new rule set
			MappingRuleSet mrs = new MappingRuleSet();
	
			// Add rule to selected rule set
			object ruleSet = i.Tag;
			// The model is changed first; InsertMappingNode below only mirrors it in the tree.
			if ( ruleSet is MappingRuleSet ) ( ruleSet as MappingRuleSet ).AddRuleSet( mrs );
			else 
			{
				System.Windows.Forms.MessageBox.Show( "Unknown object to add to" );
				return;
			}

			// Memorize selected node position
			int idx = tlMapping.GetNodeIndex( tlMapping.FocusedNode );

			// Create new TreeListNode and move the selection to it				
			tlMapping.FocusedNode = InsertMappingNode( i, mrs );
			// SetChanged runs before the row is moved, but it works on the model only, so the
			// order of these steps does not affect it.
			SetChanged();

			// Update node index to the same place as before
			tlMapping.SetNodeIndex( tlMapping.FocusedNode, ( idx + 1 ) );

		}

		/// <summary>
		/// Adds a new rule to the nearest rule set and puts its row right after the focused row. It
		/// then selects the Name cell and opens the editor so the name can be typed at once.
		/// </summary>
		private void biMAddRuls_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{

			// Get focused ruleset item multple times as the tree changes when adding a new rule
			TreeListNode i = GetFocusedNodeRuleSet();

			// Only continue if the selected is a ruleset
			if ( i == null ) 
			{
				System.Windows.Forms.MessageBox.Show( "A rule can only be added to a RuleSet" );
				return;
			}

			// Create a new rule
			MappingRule mr = new MappingRule();
	
			
			// Add rule to selected rule set
			object ruleSet = i.Tag;
			// Add the rule to the model first, then the row is built from it below.
			if ( ruleSet is MappingRuleSet ) ( ruleSet as MappingRuleSet ).AddRule( mr );
			else 
			{
				System.Windows.Forms.MessageBox.Show( "Unknown object to add to" );
				return;
			}

			// Make sure the selected ruleset is notified about the change
			SetChanged();

			// Memorize selected node position
			int idx = tlMapping.GetNodeIndex( tlMapping.FocusedNode );

			// Create new TreeListNode and move the selection to it
			tlMapping.FocusedNode = InsertMappingNode( i, mr );
			// Name column focus and a single-row selection set up the editor opened at the end of
			// the method.
			tlMapping.FocusedColumn = tlcMName;
			tlMapping.Selection.Clear();
			tlMapping.Selection.Add( tlMapping.FocusedNode );

			// Update node index to the same place as before
			tlMapping.SetNodeIndex( tlMapping.FocusedNode, ( idx + 1 ) );

			// Let the user modify the rule name
			tlMapping.ShowEditor();
        }

		/// <summary>
		/// Adds an empty selector to the rule at or above the focused row, so a focused selector
		/// row adds a sibling selector.
		/// </summary>
		private void biMAddSelector_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Get currently selected rule
			TreeListNode i = tlMapping.FocusedNode;

			// Get current rule
			while ( i != null && ( !( i.Tag is MappingRule ) ) )
				i = i.ParentNode;

			// Only continue if the selected is a rule
			if ( i == null ) 
			{
				System.Windows.Forms.MessageBox.Show( "A Selection can only be added to a Rule" );
				return;
			}

			// Create a new Selector
			MapSelector ms = new MapSelector();
	
			// Add selector to selected Rule
			object rule = i.Tag;
			if ( rule is MappingRule )
			{
				InsertSelector( rule as MappingRule, ms );
			}
		}

		/// <summary>
		/// Adds the selector to the rule's Selectors and appends a selector row under the rule's
		/// row, with both linked through Tag. Returns the new row, or null when the rule has no
		/// row.
		/// </summary>
		private TreeListNode InsertSelector( MappingRule mr, MapSelector ms )
		{
			// Get targetnode that holds the MappingRule for this Selector
			TreeListNode tn = mr.Tag as TreeListNode;
			if ( tn == null ) 
			{
				System.Windows.Forms.MessageBox.Show( "A Selection can only be added to a Rule" );
				return null;
			}

			// Add rule to selected rule set
			object rule = tn.Tag;
			if ( rule is MappingRule ) 
				( rule as MappingRule ).Selectors.Add( ms );
			else 
			{
				System.Windows.Forms.MessageBox.Show( "Unknown object to add to" );
				return null;
			}

			// Create new TreeListNode and move the selection to it
			TreeListNode new_tn = tlMapping.AppendNode( new object[] { null, ms.Query, null }, tn );
			new_tn.Tag = ms;
			ms.Tag = new_tn;
			// Image 3 marks selector rows, the same index InsertMappingNode uses for them.
			new_tn.SelectImageIndex = new_tn.ImageIndex = 3;
			tlMapping.FocusedNode = new_tn;

			SetChanged();

			return new_tn;
		}

		/// <summary>
		/// Deletes every selected row's model object; DeleteObjects skips the Mapping and the root
		/// rule set.
		/// </summary>
		private void biMDeleteObject_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			ArrayList nodes = GetSelection();
			DeleteObjects( nodes );
		}

		/// <summary>
		/// Commits an edited cell straight into the focused row's model object. The edit is
		/// accepted only for rule sets, rules, and the Selection column of selectors; any other
		/// edit is rejected with the error text set up front.
		/// </summary>
		private void tlMapping_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
		{	
			// Valid starts false so unhandled row types keep the error.
			e.Valid = false;
			e.ErrorText = "Cannot update value";

			object o = tlMapping.FocusedNode.Tag;

			if ( o is MappingRuleSet )
			{
				MappingRuleSet mrs = o as MappingRuleSet;
				if ( tlMapping.FocusedColumn == tlcMName )
					mrs.Name = e.Value.ToString();
				else if ( tlMapping.FocusedColumn == tlcMSelection )
					mrs.Selection = e.Value.ToString();
				else if ( tlMapping.FocusedColumn == tlcMTarget )
					mrs.Target = e.Value.ToString();
				// The edit is accepted even when the focused column is none of the three, in which
				// case nothing is written.
				e.Valid = true;
			}
			else if ( o is MappingRule )
			{
				MappingRule mr = o as MappingRule;
				if ( tlMapping.FocusedColumn == tlcMName )
					mr.Name = e.Value.ToString();
				else if ( tlMapping.FocusedColumn == tlcMSelection )
					mr.Selector.Query = e.Value.ToString();
				else if ( tlMapping.FocusedColumn == tlcMTarget )
					mr.Target = e.Value.ToString();
				e.Valid = true;
			}
			else if ( o is MapSelector )
			{
				MapSelector s = o as MapSelector;
				if ( tlMapping.FocusedColumn == tlcMSelection )
				{
					s.Query = e.Value.ToString();
					e.Valid = true;
				}
			}

			// Only accepted edits mark the MapDef changed.
			if ( e.Valid ) SetChanged();
		}

		private void tlSourceObject_GetCustomNodeCellStyle(object sender, DevExpress.XtraTreeList.GetCustomNodeCellStyleEventArgs e)
		{
		
		}

		/// <summary>
		/// Exports the mapping to a file the user picks. The suggested name is the map name, a
		/// space and the version if one is set, plus ".emap"; for example Map "Orders" with version
		/// 1.2 suggests "Orders 1.2.emap".
		/// </summary>
		private void biExport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			sfdExport.FileName = Map.Name; 
			if ( Map.Version != null ) sfdExport.FileName += " " + Map.Version.ToString();

			sfdExport.FileName += ".emap";
			if ( sfdExport.ShowDialog( this ) != DialogResult.OK )
				return;

			// LazySerializer writes the whole Mapping object to the chosen file.
			ixneVio.BaseLib.LazySerializer.Serialize( sfdExport.FileName, Map );
		}

		/// <summary>
		/// Replaces the edited mapping with one read from a chosen file. Read errors and files
		/// without a Mapping show a message and leave the current map unchanged.
		/// </summary>
		private void biImport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if ( ofdImport.ShowDialog( this ) != DialogResult.OK )
				return;

			Mapping map = null;

			try
			{
				// A file that deserializes to something other than a Mapping gives null and is
				// not loaded.
				map = ixneVio.BaseLib.LazySerializer.Deserialize( ofdImport.FileName ) as Mapping;
			}
			catch ( Exception ex )
			{
				MessageBox.Show( ex.Message, "Unable to load mapping" );
				return;
			}

			if ( map == null )
			{
				MessageBox.Show( "The file does not contain a mapping", "Unable to load mapping" );
				return;
			}

			// The Map setter rebuilds the tree and browsers when the instance differs. SetChanged
			// then copies the new mapping into the MapDef.
			Map = map;
			SetChanged();
		}

		/// <summary>
		/// Shows the model object of the newly focused row in the property grid; losing focus keeps
		/// the previous object shown.
		/// </summary>
		private void tlMapping_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
		{
			// Send focused node via selected object to property grid
			if ( tlMapping.FocusedNode != null && tlMapping.FocusedNode.Tag != null )			
				pg.SelectedObject = tlMapping.FocusedNode.Tag;
		}

		/// <summary>
		/// Clicking the header label shows the Mapping itself in the property grid, which is the
		/// way to edit its name and description.
		/// </summary>
		private void lblMapping_Click(object sender, System.EventArgs e)
		{
			if ( Map != null ) 
			{
				pg.SelectedObject = Map;
			}
		}

		/// <summary>
		/// Keeps the tree and header in step with property grid edits. Rule and rule set edits
		/// rewrite their row's cells and a Mapping edit rewrites the label; both mark the MapDef
		/// changed. Edits to other objects, such as selectors, are not marked changed here.
		/// </summary>
		private void pg_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e)
		{
			if ( pg.SelectedObject is MappingRule 
			|| ( pg.SelectedObject is MappingRuleSet ) )
			{
				// Object has been updated, update the synced treeview view
				UpdateMappingNode( pg.SelectedObject );

				// Inform system aboutt this change
				SetChanged();
			}
			else if ( pg.SelectedObject is Mapping )
			{
				// Update the map name
				lblMapping.Text = "Mapping: " + Map.Name;

				// Inform system aboutt this change
				SetChanged();
			}
		}

		/// <summary>
		/// The hosting view calls this with its data instance; only a MapDef is loaded, and
		/// anything else is ignored.
		/// </summary>
		private void view_Changed(object sender, Quavito.Eva.Gui.ViewEventArgs e)
		{
			// get our own map_def
			ixneVio.Data.MapDef md = e.View.DataInstance as ixneVio.Data.MapDef;
            if ( md == null ) return;

			// initialize
			this.MapDef = md;
		}

		#endregion

		#region MapDebugger

		/// <summary>
		/// Opens one reusable debugger window for this mapping. Each click hands it a fresh clone
		/// of Map, so the debugger never shares the editor's instance and sees the latest edits.
		/// </summary>
		private void biDebug_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// someone may closed the window ...
			if ( _debuggerForm != null && _debuggerForm.IsDisposed == true )
			{
				_debugger = null;
				_debuggerForm = null;
			}

			// Create MapDebugger if not available
			if ( _debugger == null )
			{
				// Create the debugger
				_debugger = new MapDebugger();
				// The debugger receives the same context and MapDef as this control.
				_debugger.Context = Context;
				_debugger.MapDef = _MapDef;
				
				// Host the mapdebugger
				_debugger.Dock = DockStyle.Fill;
				_debuggerForm = new Form(); 
				// The window starts at the editor's size.
				_debuggerForm.Size = this.Size;

				// Create a debugger form to host the debugger
				_debuggerForm.Controls.Add( _debugger );
				// The title is set only when the window is created, so it keeps the map name from
				// that moment.
				_debuggerForm.Text = Map.Name + " [MapDebugger]";
				// Closing is routed to the debugger's own OnClose handler.
				_debuggerForm.Closing += new CancelEventHandler( _debugger.OnClose );
				
				// Owning the form to this control's window keeps the debugger above it.
				_debuggerForm.Owner = FindForm();
			}

			// Serialize and deserailize the mapping to prevent to work on the same instance
			_debugger.Map = CloneObject( Map ) as Mapping;

			// Show the mapdebugger and ensure toolbars available
			_debuggerForm.Show(); 
		    // BringToFront raises the window when it already exists.
		    _debuggerForm.BringToFront();
		}

		private void dwSourceObject_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{

		}

		private void tlSourceObject_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
		{
		
		}

		#endregion

		#region Cut Copy Paste

		/// <summary>
		/// Cut puts the selected model objects on the clipboard and then deletes them from the
		/// mapping and the tree.
		/// </summary>
		private void biCut_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			ArrayList nodes = GetSelection();
			// The clipboard holds the live model objects. Cut then detaches them, and a later paste
			// adds copies of them.
			System.Windows.Forms.Clipboard.SetDataObject( nodes );
			DeleteObjects( nodes );
		}

		private void biCopy_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// The clipboard receives an ArrayList of the selected rows' Tag objects, which paste
			// reads back by that type.
			System.Windows.Forms.Clipboard.SetDataObject( GetSelection() );
		}

		/// <summary>
		/// Pastes clipboard rule sets and rules as XML clones into the nearest rule set, skipping
		/// selectors and other types. It rebuilds that set's rows and focuses the last pasted item.
		/// </summary>
		private void biPaste_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			IDataObject dataobject = Clipboard.GetDataObject();
			ArrayList nodes = dataobject.GetData( typeof ( ArrayList ) ) as ArrayList;
			// A clipboard without an ArrayList of this kind pastes nothing.
			if ( nodes == null ) return;

			TreeListNode n_target = GetFocusedNodeRuleSet();
			MappingRuleSet mrs = n_target.Tag as MappingRuleSet;
			if ( mrs == null ) return;

			IRuleExec ire = null;
			foreach( object o in nodes )
			{
				IRuleExec copy;
				if ( o is MappingRuleSet ) 
				{
					// Cloning gives each paste new instances, so pasting twice adds two
					// independent copies.
					copy = CloneObject( o ) as MappingRuleSet;
					mrs.AddRuleSet( copy as MappingRuleSet );
				}
				else if ( o is MappingRule )
				{
					copy = CloneObject( o ) as MappingRule;
					mrs.AddRule( copy as MappingRule );
				}
				else
					continue;
				
				// Select the last object
				ire = copy;
			}

			RefreshMappingTree( mrs );
			// If nothing was pasted, ire stays null and the SelectedIRule setter ignores it.
			SelectedIRule = ire;
			SetChanged( mrs );
		}

		/// <summary>
		/// Deep-copies an object by writing it with the project's XmlSerializer into memory and
		/// reading it back.
		/// </summary>
		private object CloneObject( object o )
		{
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			ixneVio.BaseLib.XmlSerializer serializer = new ixneVio.BaseLib.XmlSerializer();
			serializer.Serialize( ms, o );
			// Serializing leaves the stream at its end, so it is rewound before Deserialize reads
			// it.
			ms.Seek( 0, System.IO.SeekOrigin.Begin );
			return serializer.Deserialize( ms );
		}

		#endregion

		#region Internals

		/// <summary>
		/// Enables the set-source and set-target buttons only while a mapping is loaded.
		/// </summary>
		private void UpdateUI()
		{
			if ( _Map == null ) 
			{
				biSetSourceObject.Enabled = false;
				biSetTargetObject.Enabled = false;
				return;
			}

			biSetSourceObject.Enabled = true;
			biSetTargetObject.Enabled = true;
		}
		
		/// <summary>
		/// Rebuilds the tree from Map, gives both browsers the meta of the mapping's source and
		/// target types, updates the buttons, and expands every row. Map must be non-null here.
		/// </summary>
		private void UpdateUI_Mapping()
		{
			// Update the tree
			UpdateMappingTree();
			_targetMetaBrowser.ObjectMeta = Map.TargetObjectMeta;
			_sourceMetaBrowser.ObjectMeta = Map.SourceObjectMeta;

			UpdateUI();

			// Make sure the current mapping is fully expanded
			if ( tlMapping.Nodes.Count > 0 )
			{
				tlMapping.FullExpand();
			}
		}

		/// <summary>
		/// Removes each given model object from the mapping and its row from the tree inside one
		/// update. The Mapping and the root rule set are never deleted.
		/// </summary>
		private void DeleteObjects( ArrayList objects )
		{
			tlMapping.BeginUpdate();
			foreach ( object o in objects )
			{
				// cannot delete the top items, so prevent it
				if ( o is Mapping ) continue;
				// The root set is compared by reference against the current map's RuleSet.
				if ( o == _Map.RuleSet ) continue;

				// check whether or not we're dealing with a rule
				if ( o is MappingRuleSet || o is MappingRule )
				{
					( o as IRuleExec ).Parent = null;
					// Rules and rule sets are detached by clearing Parent; deleting the row also
					// removes its child rows.
					TreeListNode tn = ( o as IRuleExec ).Tag as TreeListNode;
					tlMapping.DeleteNode( tn );
				}
				else if ( o is MapSelector ) 
				{
					TreeListNode tn = ( o as MapSelector ).Tag as TreeListNode;
					// A selector is removed through the rule on its parent row, so selectors
					// without a parent row stay in place.
					TreeListNode tnParent = tn.ParentNode;
					if ( tnParent != null )
					{
						( tnParent.Tag as MappingRule ).Selectors.Remove( o );
						tlMapping.DeleteNode( tn );
					}
				}
			}
			tlMapping.EndUpdate();
			// The MapDef is marked changed even when every object was skipped.
			SetChanged();
		}

		/// <summary>
		/// Clears the tree and rebuilds it from Map: the root rule set becomes the single top-level
		/// row with image 2, and AppendMapChilds adds everything below it.
		/// </summary>
		private void UpdateMappingTree()
		{
			// Update Mapping Label
			lblMapping.Text = "Mapping: " + Map.Name;

			// BeginUpdate with BeginUnboundLoad keeps the tree from repainting and recalculating
			// while all rows are recreated.
			tlMapping.BeginUpdate();
			tlMapping.ClearNodes();
			tlMapping.BeginUnboundLoad();

			// Add homepage ruleset to tree
			TreeListNode tn = tlMapping.AppendNode( 
                new object[] { Map.RuleSet.Name, Map.RuleSet.Selection, Map.RuleSet.Target }
              , -1 );
			// The root row and the root RuleSet are linked in both directions, which
			// GetFocusedNodeRuleSet and RefreshMappingTree depend on.
			tn.Tag = Map.RuleSet;
			tn.ImageIndex = tn.SelectImageIndex = 2;
			Map.RuleSet.Tag = tn;
			
			// Add mapped objects if any available
			AppendMapChilds( tn, Map.RuleSet );
						
			tlMapping.EndUnboundLoad();
			tlMapping.EndUpdate();
		}
		
		/// <summary>
		/// Adds a row for each entry of the set's Rules in order; nested sets recurse through
		/// InsertMappingNode.
		/// </summary>
		private void AppendMapChilds( TreeListNode tnParent, MappingRuleSet ruleSet )
		{
			foreach ( IRuleExec re in ruleSet.Rules )
			{			
				InsertMappingNode( tnParent, re );
			}
		}

		/// <summary>
		/// Creates the row for one rule or rule set under tnParent and links them through Tag. A
		/// rule set gets image 1 and its children recursively; a rule gets image 0 and one row with
		/// image 3 per selector. Other types add nothing and return null.
		/// </summary>
		private TreeListNode InsertMappingNode( TreeListNode tnParent, IRuleExec ire )
		{
			TreeListNode tnChild = null;

			if ( ire is MappingRuleSet )
			{
				MappingRuleSet mrs = ire as MappingRuleSet;
				tnChild = tnParent.TreeList.AppendNode( 
                    new object[] { mrs.Name, mrs.Selection, mrs.Target }
                  , tnParent );
				tnChild.ImageIndex = tnChild.SelectImageIndex = 1;
				tnChild.Tag = mrs;
				mrs.Tag = tnChild;
				
				// Add child rules
				AppendMapChilds( tnChild, mrs );
			}
			else if ( ire is MappingRule )
			{
				MappingRule mr = ire as MappingRule;
				tnChild = tnParent.TreeList.AppendNode( 
                    new object[] { mr.Name, mr.Selector.Query, mr.Target }
                  , tnParent );
				tnChild.ImageIndex = tnChild.SelectImageIndex = 0;
				tnChild.Tag = mr;
				mr.Tag = tnChild;
				
				// Add Selectors
				foreach( MapSelector s in mr.Selectors )
				{
					TreeListNode new_tn = tlMapping.AppendNode( new object[] { null, s.Query, null }, tnChild );
					new_tn.ImageIndex = new_tn.SelectImageIndex = 3;
					new_tn.Tag = s;
					s.Tag = new_tn;
				}
			}

			return tnChild;
		}
		
        /// <summary>
        /// Rebuilds the child rows of the rule set that contains re, or of re itself when it is a
        /// set, keeping expanded rows expanded. For a rule it walks up Parent until it reaches a
        /// set. Returns that set's row, or null when the set has no row.
        /// </summary>
        private TreeListNode RefreshMappingTree( IRuleExec re )
        {
            if ( !(re is MappingRuleSet) ) 
            {
                return RefreshMappingTree( re.Parent );
            }
            
            TreeListNode tnChild = re.Tag as TreeListNode;
	        if ( tnChild == null ) return null;
		
            // push the whole thing
            tlMapping.BeginUnboundLoad();
            
            // memorize the current expansion state
            Hashtable ht = new Hashtable();
            // The expansion state is read before clearing, while Tags still point at the old rows.
            // It is keyed by model object, as the rows themselves are replaced.
            RememberViewState( ht, re as MappingRuleSet );

            // recreate the nodes
            tnChild.Nodes.Clear();
			// The set's own row keeps its cells; only its children are recreated from the model.
			AppendMapChilds( tnChild, re as MappingRuleSet );
            
            // unload, and restore the viewstate
            tlMapping.EndUnboundLoad();
            UpdateViewState( ht );

            return tnChild;
        }

        /// <summary>
        /// Records every expanded descendant row of mrs in ht, recursing into every nested set
        /// whether or not it is expanded.
        /// </summary>
        private void RememberViewState( Hashtable ht, MappingRuleSet mrs )
        {
            // run thru all rules to store expandstate
            foreach ( IRuleExec i in mrs.Rules )
            {
                // find the viewitem associated through the datamodel
                TreeListNode tn = i.Tag as TreeListNode;
            
                // store the current node expanded state
                if ( tn != null && tn.Expanded ) ht[i] = true;
            
                // find all child settings
                if ( i is MappingRuleSet ) RememberViewState( ht, i as MappingRuleSet );
            }
        }

        /// <summary>
        /// Expands again each recorded object's row. After the rebuild, each object's Tag points at
        /// its new row, so the lookup finds the new rows.
        /// </summary>
        private void UpdateViewState( Hashtable ht )
        {
            // run thru all rules to restore expandstate
            foreach ( IRuleExec i in ht.Keys )
            {
                // find the viewitem associated through the datamodel
                TreeListNode tn = i.Tag as TreeListNode;
            
                // restore the current node expanded state
                if ( tn != null && !tn.Expanded ) tn.Expanded = true;
            }
        }

		/// <summary>
		/// Rewrites the Name, Selection and Target cells of an existing row from its rule or rule
		/// set; other types are ignored. The object must already be linked to a row through Tag.
		/// </summary>
		private void UpdateMappingNode( object o )
		{
			if ( o is MappingRuleSet ) 
			{
				MappingRuleSet mrs = o as MappingRuleSet;
				// implicitly handles the RuleSet
				TreeListNode tn = mrs.Tag as TreeListNode;
					
				tn.SetValue( tlcMName, mrs.Name );
				tn.SetValue( tlcMSelection, mrs.Selection );
				tn.SetValue( tlcMTarget, mrs.Target );
			}
			else if (  o is MappingRule ) 
			{
				MappingRule mr = o as MappingRule;
				TreeListNode tn = mr.Tag as TreeListNode;
							
				tn.SetValue( tlcMName, mr.Name );
				// For rules the Selection cell is taken from mr.Selection here.
				tn.SetValue( tlcMSelection, mr.Selection );
				tn.SetValue( tlcMTarget, mr.Target );
			}
		}

		/// <summary>
		/// Returns the model objects of the selected rows, not the rows: rule sets, rules or
		/// selectors.
		/// </summary>
		private ArrayList GetSelection()
		{
			// Create target
			ArrayList l = new ArrayList();

			// Store all TreeListNodes
			foreach ( TreeListNode ti in this.tlMapping.Selection )
			{
				l.Add( ti.Tag );
			}
			return l;
		}

		#endregion
		#region Status

        // SetChanged for mapping rules of a rule
		private void SetChanged( IRuleExec re )
		{
			// Forwards to SetChanged(), so every change marks the whole MapDef rather than a
			// single rule.
			SetChanged();
		}

		private void SetChanged()
		{
			// Only the first change after a load or save runs Change; later edits just change Map
			// until SaveChanges clears the flag.
			if ( _mapDefIsChanged )	return;
			Change();
		}

		/// <summary>
		/// Copies the mapping's name, description and type names, plus the current time, into the
		/// MapDef inside a write transaction. It then sets the dirty flag.
		/// </summary>
		private void Change()
		{
			ixneVio.Data.Application a = _MapDef.Application;
			// A change set is opened on the application before Map.SetChanged and the transaction.
			a.AutoBeginChangeSet();
			Map.SetChanged();
            using ( ITransaction t = a.WriteTransaction() )
            {
                // do the real update
                _MapDef.LastModified = System.DateTime.Now;
                _MapDef.Mapping = _Map;
                _MapDef.Name = _Map.Name;
                _MapDef.Description = _Map.Description;
				_MapDef.SourceTypeName = _Map.SourceTypeName;
				_MapDef.TargetTypeName = _Map.TargetTypeName;
                t.Commit();
            }
			// The flag is set only after the commit, so an exception above leaves it false and the
			// next edit tries again.
			_mapDefIsChanged = true;
		}

		/// <summary>
		/// The host calls this when saving; it writes only if something changed since the last load
		/// or save.
		/// </summary>
		public override void SaveAdditionalChanges()
		{
			if ( _mapDefIsChanged ) SaveChanges();	
		}

		/// <summary>
		/// Writes the mapping into the MapDef again and calls SaveMapping inside a write
		/// transaction. The dirty flag is cleared only on success; on an exception a message is
		/// shown and the flag stays set for the next save.
		/// </summary>
		private void SaveChanges()
		{
			if ( MapDef == null ) return;
            try
            {
                // Make sure we're storing in a transaction
                MapDef.Application.AutoBeginChangeSet();
                using ( ITransaction t = MapDef.Application.WriteTransaction() )
                {
	    			MapDef.Name = Map.Name;
                    MapDef.Description = Map.Description;
                    MapDef.Mapping = Map;
		    		MapDef.SourceTypeName = Map.SourceTypeName;
			    	MapDef.TargetTypeName = Map.TargetTypeName;
				    MapDef.SaveMapping();
                    t.Commit();
                }
    			_mapDefIsChanged = false;
            }
            catch( Exception e )
            {
                MessageBox.Show( this, e.Message, "Unable to save the mapping", MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
		}

		#endregion
		
		#region Public interface
		
		/// <summary>
		/// Gives the host this control's toolbar to merge into its own bars.
		/// </summary>
		public override DevExpress.XtraBars.Bar MergeToolBar
        {
            get
            {
                return ToolBar;
            }
        }

		/// <summary>
		/// Reads or sets the focused rule or rule set. The getter returns null for selector rows or
		/// no focus. The setter ignores null, and for an object linked to a row it focuses and
		/// selects only that row and scrolls it into view.
		/// </summary>
		public IRuleExec SelectedIRule
		{
			get
			{
				if ( tlMapping.FocusedNode != null )
					return tlMapping.FocusedNode.Tag as IRuleExec;
				return null;
			}
			set
			{
				if ( value == null ) return;
				tlMapping.BeginUpdate();
				TreeListNode tn;
				if ( (tn = value.Tag as TreeListNode ) != null )
				{
					tlMapping.FocusedNode = tn;
					tlMapping.Selection.Clear();
					tlMapping.Selection.Add( tn );
				}
				tlMapping.EndUpdate();
				tlMapping.MakeNodeVisible( tn );
			}
		}

		/// <summary>
		/// Loads a MapDef. It clears the dirty flag and creates an empty Mapping from the MapDef's
		/// name, description and version when there is none, then hands the mapping to Map, which
		/// rebuilds the view.
		/// </summary>
		public ixneVio.Data.MapDef MapDef
		{
			get
			{
				return _MapDef;
			}
			set
			{
				// Check for a new mapdef object
				_MapDef = value;
				_mapDefIsChanged = false;

				// Initialize a new map if none is available
				if ( _MapDef.Mapping == null )
				{
					Mapping m = new Mapping( _MapDef.Name );
					m.Description = _MapDef.Description;
					m.Version = _MapDef.Version;
					_MapDef.Mapping = m;
				}

				// Initialize our mapping			
				Map = _MapDef.Mapping as Mapping;
			}
		}

		/// <summary>
		/// Assigning a different instance rebuilds the tree and browsers; assigning the same
		/// instance does nothing.
		/// </summary>
		internal Mapping Map
		{
			get
			{
				return _Map;
			}
			set
			{
				if (_Map != value)
				{
					_Map = value;
					UpdateUI_Mapping();
				}
			}
		}

		#endregion

		#region Custom Drawing of Nodes

		/// <summary>
		/// Draws disabled rules and rule sets in the "DisabledRule" style, and enabled rows whose
		/// direct parent is disabled in "DisabledSubRule". Rows further down below a disabled set
		/// use the normal style.
		/// </summary>
		private void tlMapping_CustomDrawNodeCell(object sender, DevExpress.XtraTreeList.CustomDrawNodeCellEventArgs e)
		{

			// apply different drawstyles for the ruleitems
			IRuleExec node = e.Node.Tag as IRuleExec;
			if ( node == null ) return;

			// current node is disabled			
			if ( node.IsDisabled )
			{
				e.Style = tlMapping.GetStyleByName( "DisabledRule" );
			}
			// current node is enabled, but parent node is disabled
			else if ( e.Node.ParentNode != null 
				   && e.Node.ParentNode.Tag is IRuleExec 
				   && ( e.Node.ParentNode.Tag as IRuleExec ).IsDisabled )
			{
				e.Style = tlMapping.GetStyleByName( "DisabledSubRule" );
			}
		}

		#endregion
		#region enable / disable IRuleExec's

		/// <summary>
		/// Enables every selected rule or rule set, skipping selector rows. It then marks the
		/// change and repaints, so the custom drawing drops the disabled styles.
		/// </summary>
		private void _biEnableIRule_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Loop thru selection
			foreach( TreeListNode tn in tlMapping.Selection )
				// make sure it's a IRuleExec
				if ( tn != null && tn.Tag is IRuleExec  )
					// enable it
					(tn.Tag as IRuleExec).IsDisabled = false;

			// migh that the tree is dirty
			SetChanged();
		
			// repaint the tree
			tlMapping.Refresh();
		}

		/// <summary>
		/// Disables every selected rule or rule set, skipping selector rows. It then marks the
		/// change and repaints, so the custom drawing applies the disabled styles.
		/// </summary>
		private void _biDisableIRule_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Loop thru selection
			foreach( TreeListNode tn in tlMapping.Selection )
				// make sure it's a IRuleExec
				if ( tn != null && tn.Tag is IRuleExec  )
					// disable it
					(tn.Tag as IRuleExec).IsDisabled = true;
			
			// migh that the tree is dirty
			SetChanged();
			
			// repaint the tree
			tlMapping.Refresh();
		}
		#endregion
		#region XmlMapObjectGenerator


        /// <summary>
        /// Builds a new source type from a chosen XML file: the generator reads it into object
        /// meta, CreateAssembly writes the type, and LoadMapSourceObject makes it the mapping's
        /// source. Any exception on the way is shown in the message box instead of the success
        /// text.
        /// </summary>
        private void biCreateAssembly_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string sReturn = null;

            string TempPath = "./temp/";
            string suffix = ".dll";

            string FilePath = ixneVio.GuiApi.FileTools.GetReadFileName("*.xml", "Select path to the Xml-Files");
            // A null file name means the dialog was cancelled, so nothing is generated.
            if (FilePath == null) { return; }

            try
            {
                _xMog = new XmlMapObjectGenerator(FilePath);
                ixneVio.ClassLib.Maps.MapObjectMeta mom = _xMog.ReadMessage();

                string sCSFile = CreateAssembly(ref sReturn, TempPath, suffix, mom);
                // The type is looked up by namespace and name, for example "Orders.Invoice", which
                // must be resolvable through PluginManager after generation.
                LoadMapSourceObject(mom.NameSpace + "." + mom.Name);
                sReturn = "CSFile  " + sCSFile + " in folder  " + TempPath + "  created";

            }
            catch (Exception ex)
            {
                sReturn = "Assembly generation faild./n/r" + ex.Message;
            }

            MessageBox.Show(sReturn, "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        #endregion
		#region XsdMapObjectGenerator
        
         
        /// <summary>
        /// Same steps as the XML handler, but reads an XSD schema through XsdMapObjectGenerator.
        /// </summary>
        private void biCreateAssemblyFromXsd_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string sReturn = null; 

            string TempPath = "./temp/";
            string suffix = ".dll";

			string FilePath = ixneVio.GuiApi.FileTools.GetReadFileName("*.xsd", "Select path to the Xsd-Files");
            if (FilePath == null) { return; }

            try
			{
				_xsdMog = new XsdMapObjectGenerator(FilePath);
				ixneVio.ClassLib.Maps.MapObjectMeta mom = _xsdMog.ReadMessage();
                
                string sCSFile = CreateAssembly( ref sReturn, TempPath, suffix, mom);
                LoadMapSourceObject(mom.NameSpace + "." + mom.Name);
                sReturn = "CSFile  " + sCSFile + " in folder  " + TempPath + "  created";
                
            }
            catch(Exception ex)
            {
                sReturn = "Assembly generation faild./n/r" + ex.Message;
            }

            MessageBox.Show(sReturn, "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        
        #endregion
		#region Make Assemblys
        
		// create asssembly
        private string CreateAssembly( ref string action, string tempPath, string suffix, ixneVio.ClassLib.Maps.MapObjectMeta mom )
        {
            //Generate a new filename. 
            int i = 0;
            // Starts from "NewSourceObject" and lets GenerateNewFileName pick a name whose file
            // does not exist in the temp folder yet.
            string sFileName = GenerateNewFileName(tempPath, "NewSourceObject", suffix, i);

            //Generate meta assemblies on inMessage out of the newer schema files 
            MetaTypeGenerator metaTypeGenerator = new MetaTypeGenerator(sFileName, tempPath, "1.6.0.0", null);
            
            if (metaTypeGenerator == null) 
            {
                action = "could not create MetaTypeGenerator-Object in MapEditorControl.biCreateAssembly_ItemClick. "; 
            }


            bool GenerateAsAssembly  = false;

            // GenerateType is called with GenerateAsAssembly false, and the result is saved under
            // the chosen name plus the suffix.
            metaTypeGenerator.GenerateType(mom, GenerateAsAssembly );
            metaTypeGenerator.Save(sFileName + suffix);
            
            // Returns the name without folder or suffix; the callers report it together with the
            // temp folder.
            return sFileName;
        }
		
		
		// load source control
		private void LoadMapSourceObject(string NameSpace)
        {
             // Throws when the type cannot be found, and both callers turn that into their failure
             // message.
             Type NewMessageType = ixneVio.BaseLib.PluginManager.GetTypeByName(NameSpace);
             if (NewMessageType == null) { throw new System.Exception("Could not Create Type in MapEditorControl.LoadMapSourceObject. "); }

			// From here on, the same steps as choosing a source type from the Objects menu:
			// rebuild, default the root selection, and mark changed.
			Map.SourceObjectType = NewMessageType;
			UpdateUI_Mapping();
			// Check if Map.RuleSet.Selection is set
			if ((Map.RuleSet.Selection == null) || (Map.RuleSet.Selection.Length == 0))
			{
				Map.RuleSet.Selection = "/" + NewMessageType.Name;
				UpdateMappingNode(Map.RuleSet);
			}

			SetChanged();  						

        }
		
		// create file name
		private string GenerateNewFileName(string TempPath, string Name, string Suffix, int i)
        {
            //filter if Name schon existiert
            while (System.IO.File.Exists(TempPath + Name + Suffix))
            {
                string tempString = null;
                // The text after the last underscore is read as the current counter and removed
                // before it is incremented; a non-numeric tail makes Convert.ToInt32 throw.
                if (Name.LastIndexOf("_") != -1) 
                {
                    tempString = Name.Substring(Name.LastIndexOf("_") + 1);
                }
                if (tempString != null) 
                {
                    i = System.Convert.ToInt32(tempString);
                    Name = Name.Substring(0, Name.LastIndexOf("_"));
                }

                i = i + 1;
                Name = (Name + "_" + i.ToString());
            }
            return Name;
        }		
#endregion

    }
    // end class
}
// end namespace
