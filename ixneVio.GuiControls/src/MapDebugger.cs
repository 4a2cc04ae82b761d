/*
 * Lets a user load a source object, run a mapping over it at once or step by step, and inspect,
 * query, save or push the source and target objects. Setting Map builds the mapping tree and both
 * meta trees; every load path produces MapObjectDocuments that go through SetCurrentSourceDoc,
 * SetCurrentSourceDocs or SetCurrentTargetDoc. Those rebuild the object trees through
 * UpdateElement, which links each document element and its tree row both ways through their Tag
 * properties, and the insert handlers depend on that link. Map must be set before any load, run or
 * query handler, since they all read the map's metadata or rule set.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;

using Quavito.Eva.Core;
using ixneVio.Api;
using ixneVio.Data;
using MessageBox = System.Windows.Forms.MessageBox;
using ixneVio.BaseLib;
using System.Xml.XPath;
using ixneVio.ClassLib;
using ixneVio.ClassLib.Analyzers;
using ixneVio.ClassLib.Maps;
using System.IO;
using ixneVio.GuiApi;

namespace ixneVio.GuiControls
{
	/// <summary>
	/// Relies on the base ViewControl for Context, whose App supplies read and write transactions,
	/// the application node and its readers, writers and analyzers.
	/// </summary>
	public class MapDebugger : ixneVio.GuiApi.ViewControl
	{
		private DevExpress.XtraBars.BarManager bm;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.Bar ToolBar;
		/// <summary>
		/// Holds the file name biRun opens for a stepped EDIFACT read; InitializeComponent presets
		/// it and creates it disabled.
		/// </summary>
		private DevExpress.XtraBars.BarEditItem beiInputFile;
		private DevExpress.XtraBars.BarButtonItem biRun;
		private DevExpress.XtraBars.BarDockWindow dwSource;
		private DevExpress.XtraTreeList.TreeList tlSourceObject;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSOName;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSOValue;
		private DevExpress.XtraEditors.Repository.RepositoryItemMRUEdit rpedInputFile;
		private DevExpress.XtraBars.BarButtonItem biReadStep;
		private DevExpress.XtraBars.BarButtonItem biSOReloadSource;
		private DevExpress.XtraBars.BarSubItem biSourceOps;
		private DevExpress.XtraBars.BarButtonItem biReadObject;
		private DevExpress.XtraBars.Bar StatusBar;
		private DevExpress.XtraBars.BarStaticItem biMessage;
		private DevExpress.XtraBars.BarSubItem biMapping;
		private DevExpress.XtraBars.BarButtonItem biRunStepped;
		/// <summary>
		/// Enabled only while biRunStepped is inside Map.ExecuteStepped, so a click can only reach
		/// Map_OnDebugNextStep during a stepped run.
		/// </summary>
		private DevExpress.XtraBars.BarButtonItem biMapNextStep;
		private DevExpress.XtraTreeList.TreeList tlMapping;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcMName;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcMSelection;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcMTarget;
		private System.Windows.Forms.Label label1;
		private DevExpress.XtraBars.BarDockWindow dwTargetObject;
		private DevExpress.XtraTreeList.TreeList tlTargetObject;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcTOName;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcTOValue;
		private DevExpress.XtraBars.BarButtonItem biRunQuery;
		private DevExpress.XtraBars.Bar QueryBar;
		private DevExpress.XtraBars.BarEditItem biQuery;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
		private DevExpress.XtraBars.BarButtonItem biTOReload;
		private DevExpress.XtraBars.BarSubItem biTargetOps;
		private DevExpress.XtraBars.BarButtonItem biRunReal;
		private DevExpress.XtraBars.BarButtonItem biOpenObject;
		private System.Windows.Forms.ImageList imlToolBar;
		private System.Windows.Forms.OpenFileDialog ofdObject;
		private DevExpress.XtraBars.BarButtonItem biSaveObject;
		private System.Windows.Forms.SaveFileDialog sfdSaveObject;
		private System.Windows.Forms.ImageList imlObjects2;
		private DevExpress.XtraBars.BarDockWindow _dwQueryResult;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
		private DevExpress.XtraTreeList.TreeList _tlQueryResult;
		private DevExpress.XtraBars.BarDockWindow _dwSourceMeta;
		private DevExpress.XtraTreeList.TreeList _tlSourceMeta;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn3;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn4;
		private DevExpress.XtraBars.BarDockWindow _dwTargetMeta;
		private DevExpress.XtraTreeList.TreeList _tlTargetMeta;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn5;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn6;
		private DevExpress.XtraBars.BarDockWindow _dwGuiLog;
		private ixneVio.GuiApi.GuiLogControl _guiLogControl;
		/// <summary>
		/// Receives one entry per file opened through either load dialog; entries are added and
		/// never removed.
		/// </summary>
		private DevExpress.XtraBars.PopupMenu _pmLastOpenedFiles;
		private DevExpress.XtraBars.BarButtonItem biPushObject;
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraBars.BarButtonItem biRetrieveMapObject;
		private DevExpress.XtraBars.BarButtonItem _biRetrieveBackendObject;
		private DevExpress.XtraBars.BarButtonItem biSaveSource;
		private DevExpress.XtraEditors.Repository.RepositoryItemMRUEdit repositoryItemMRUEdit1;
		private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
		private DevExpress.XtraBars.BarButtonItem _biOpenAnalyzer;
		private DevExpress.XtraBars.BarButtonItem biOpenTagetObject;
		private DevExpress.XtraBars.BarButtonItem _biRetrieveBackendObjectTarget;
		private DevExpress.XtraBars.BarButtonItem _biLoadSample;

		/// <summary>
		/// Created in the constructor and bound to the log window; handed to readers, writers,
		/// plugins and the mapping so their messages show in that window.
		/// </summary>
		private ILogContext _lc;
		/// <summary>
		/// When set, its Node replaces the application node as the place readers, writers and
		/// analyzers are listed from.
		/// </summary>
		private MapDef _MapDef;
		/// <summary>
		/// Write it through the Map property, which also rebuilds the mapping and meta trees.
		/// </summary>
		private Mapping _Map;
		/// <summary>
		/// Non-null once biRun has opened a stepped read; biRun then refuses to start another, and
		/// the read-step, reload and read-object handlers need it set.
		/// </summary>
		private EdifactObjectReader _EOR;
		/// <summary>
		/// Document that Run, Query, Save Source and the content browser work on; after loading a
		/// document set it holds the set's first document.
		/// </summary>
		private MapObjectDocument _curSource;
		/// <summary>
		/// Non-null only after SetCurrentSourceDocs with a non-empty set; when set, Run, Run
		/// Stepped and Query use the whole set instead of _curSource. SetCurrentSourceDoc resets it
		/// to null.
		/// </summary>
		private MapObjectDocumentSet _curSourceDocSet;
		/// <summary>
		/// Target that Save and Push work on; set by Run, Run Stepped or by loading a target
		/// object.
		/// </summary>
		private MapObjectDocument _curTarget;
		/// <summary>
		/// One-shot handshake: the NextStep button sets it, and Map_OnDebugNextStep clears it and
		/// lets the mapping take exactly one step.
		/// </summary>
		private bool _do_next_step = false;
		/// <summary>
		/// Rule last focused in the mapping tree, so the focus only moves when the mapping reaches
		/// a different rule.
		/// </summary>
		private IRuleExec _next_step = null;
		/// <summary>
		/// True only while SetCurrentTargetDoc runs; UpdateElement's focus handling reads it to
		/// choose between the target and the source dock window.
		/// </summary>
		private bool _updateTarget = false;
		

		public MapDebugger():base()
		{
			// Must come first: every control used below, including the log window and log control,
			// is created here.
			InitializeComponent();

			_dwGuiLog.DockWindowVisible = false;
			_lc = BaseLib.LogMan.CreateLogContext("MapDebugger", "");
			_dwGuiLog.DockWindowVisible = true;
			// From here on, messages written to _lc appear in the Log dock window.
			_guiLogControl.BindToLogContext(_lc);
		}

		/// <summary>
		/// Disposes the designer container, which owns the image lists and the bar controller, then
		/// lets the base class dispose the rest.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapDebugger));
			this.bm = new DevExpress.XtraBars.BarManager();
			this.ToolBar = new DevExpress.XtraBars.Bar();
			this.biOpenObject = new DevExpress.XtraBars.BarButtonItem();
			this._pmLastOpenedFiles = new DevExpress.XtraBars.PopupMenu();
			this._biOpenAnalyzer = new DevExpress.XtraBars.BarButtonItem();
			this.biRetrieveMapObject = new DevExpress.XtraBars.BarButtonItem();
			this._biRetrieveBackendObject = new DevExpress.XtraBars.BarButtonItem();
			this.biSaveSource = new DevExpress.XtraBars.BarButtonItem();
			this.biRunReal = new DevExpress.XtraBars.BarButtonItem();
			this.biSaveObject = new DevExpress.XtraBars.BarButtonItem();
			this.biPushObject = new DevExpress.XtraBars.BarButtonItem();
			this.biOpenTagetObject = new DevExpress.XtraBars.BarButtonItem();
			this._biRetrieveBackendObjectTarget = new DevExpress.XtraBars.BarButtonItem();
			this._biLoadSample = new DevExpress.XtraBars.BarButtonItem();
			this.StatusBar = new DevExpress.XtraBars.Bar();
			this.biMessage = new DevExpress.XtraBars.BarStaticItem();
			this.QueryBar = new DevExpress.XtraBars.Bar();
			this.biQuery = new DevExpress.XtraBars.BarEditItem();
			this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.biRunQuery = new DevExpress.XtraBars.BarButtonItem();
			this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController(this.components);
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.imlToolBar = new System.Windows.Forms.ImageList(this.components);
			this.beiInputFile = new DevExpress.XtraBars.BarEditItem();
			this.rpedInputFile = new DevExpress.XtraEditors.Repository.RepositoryItemMRUEdit();
			this.biRun = new DevExpress.XtraBars.BarButtonItem();
			this.biReadStep = new DevExpress.XtraBars.BarButtonItem();
			this.biSOReloadSource = new DevExpress.XtraBars.BarButtonItem();
			this.biSourceOps = new DevExpress.XtraBars.BarSubItem();
			this.biReadObject = new DevExpress.XtraBars.BarButtonItem();
			this.biMapping = new DevExpress.XtraBars.BarSubItem();
			this.biRunStepped = new DevExpress.XtraBars.BarButtonItem();
			this.biMapNextStep = new DevExpress.XtraBars.BarButtonItem();
			this.biTOReload = new DevExpress.XtraBars.BarButtonItem();
			this.biTargetOps = new DevExpress.XtraBars.BarSubItem();
			this.repositoryItemMRUEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMRUEdit();
			this.dwSource = new DevExpress.XtraBars.BarDockWindow();
			this.tlSourceObject = new DevExpress.XtraTreeList.TreeList();
			this.tlcSOName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcSOValue = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.imlObjects2 = new System.Windows.Forms.ImageList(this.components);
			this._dwSourceMeta = new DevExpress.XtraBars.BarDockWindow();
			this._tlSourceMeta = new DevExpress.XtraTreeList.TreeList();
			this.treeListColumn3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn4 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this._dwQueryResult = new DevExpress.XtraBars.BarDockWindow();
			this._tlQueryResult = new DevExpress.XtraTreeList.TreeList();
			this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlMapping = new DevExpress.XtraTreeList.TreeList();
			this.tlcMName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcMSelection = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcMTarget = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.label1 = new System.Windows.Forms.Label();
			this.dwTargetObject = new DevExpress.XtraBars.BarDockWindow();
			this.tlTargetObject = new DevExpress.XtraTreeList.TreeList();
			this.tlcTOName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcTOValue = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this._dwTargetMeta = new DevExpress.XtraBars.BarDockWindow();
			this._tlTargetMeta = new DevExpress.XtraTreeList.TreeList();
			this.treeListColumn5 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn6 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.ofdObject = new System.Windows.Forms.OpenFileDialog();
			this.sfdSaveObject = new System.Windows.Forms.SaveFileDialog();
			this._dwGuiLog = new DevExpress.XtraBars.BarDockWindow();
			this._guiLogControl = new ixneVio.GuiApi.GuiLogControl();
			((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bm)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._pmLastOpenedFiles)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rpedInputFile)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMRUEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dwSource)).BeginInit();
			this.dwSource.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tlSourceObject)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._dwSourceMeta)).BeginInit();
			this._dwSourceMeta.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._tlSourceMeta)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._dwQueryResult)).BeginInit();
			this._dwQueryResult.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._tlQueryResult)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tlMapping)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dwTargetObject)).BeginInit();
			this.dwTargetObject.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tlTargetObject)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._dwTargetMeta)).BeginInit();
			this._dwTargetMeta.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._tlTargetMeta)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._dwGuiLog)).BeginInit();
			this._dwGuiLog.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// bm
			// 
			this.bm.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
																	this.ToolBar,
																	this.StatusBar,
																	this.QueryBar});
			this.bm.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
																						 new DevExpress.XtraBars.BarManagerCategory("SourceObject", new System.Guid("399db47f-f112-45ea-96c6-975179ad4355")),
																						 new DevExpress.XtraBars.BarManagerCategory("Mapping", new System.Guid("a560a260-0575-489d-8ec6-11c1f93ff018")),
																						 new DevExpress.XtraBars.BarManagerCategory("QueryBar", new System.Guid("4ea0e387-b1e6-4e16-bda7-e2ac85e37029")),
																						 new DevExpress.XtraBars.BarManagerCategory("Target Object", new System.Guid("4b6fb9e3-d03a-483e-97ce-0d9cf8023ff5")),
																						 new DevExpress.XtraBars.BarManagerCategory("ToolBar", new System.Guid("eb9233b3-5c88-4c6c-9f24-edb168f92065"))});
			this.bm.CloseButtonAffectAllTabs = false;
			this.bm.Controller = this.barAndDockingController1;
			this.bm.DockControls.Add(this.barDockControlTop);
			this.bm.DockControls.Add(this.barDockControlBottom);
			this.bm.DockControls.Add(this.barDockControlLeft);
			this.bm.DockControls.Add(this.barDockControlRight);
			this.bm.Form = this;
			this.bm.Images = this.imlToolBar;
			this.bm.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
																		 this.beiInputFile,
																		 this.biRun,
																		 this.biReadStep,
																		 this.biSOReloadSource,
																		 this.biSourceOps,
																		 this.biReadObject,
																		 this.biMessage,
																		 this.biMapping,
																		 this.biRunStepped,
																		 this.biMapNextStep,
																		 this.biRunQuery,
																		 this.biQuery,
																		 this.biTOReload,
																		 this.biTargetOps,
																		 this.biRunReal,
																		 this.biOpenObject,
																		 this.biSaveObject,
																		 this.biPushObject,
																		 this.biRetrieveMapObject,
																		 this._biRetrieveBackendObject,
																		 this.biSaveSource,
																		 this._biOpenAnalyzer,
																		 this.biOpenTagetObject,
																		 this._biRetrieveBackendObjectTarget,
																		 this._biLoadSample});
			this.bm.MaxItemId = 27;
			this.bm.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
																									   this.rpedInputFile,
																									   this.repositoryItemTextEdit1,
																									   this.repositoryItemMRUEdit1});
			this.bm.StatusBar = this.StatusBar;
			// 
			// ToolBar
			// 
			this.ToolBar.BarName = "ToolBar";
			this.ToolBar.DockCol = 0;
			this.ToolBar.DockRow = 0;
			this.ToolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.ToolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																								 new DevExpress.XtraBars.LinkPersistInfo(this.biOpenObject, true),
																								 new DevExpress.XtraBars.LinkPersistInfo(this._biOpenAnalyzer),
																								 new DevExpress.XtraBars.LinkPersistInfo(this.biRetrieveMapObject),
																								 new DevExpress.XtraBars.LinkPersistInfo(this._biRetrieveBackendObject),
																								 new DevExpress.XtraBars.LinkPersistInfo(this.biSaveSource, true),
																								 new DevExpress.XtraBars.LinkPersistInfo(this.biRunReal, true),
																								 new DevExpress.XtraBars.LinkPersistInfo(this.biMapping),
																								 new DevExpress.XtraBars.LinkPersistInfo(this.biSaveObject, true),
																								 new DevExpress.XtraBars.LinkPersistInfo(this.biPushObject),
																								 new DevExpress.XtraBars.LinkPersistInfo(this.biOpenTagetObject),
																								 new DevExpress.XtraBars.LinkPersistInfo(this._biRetrieveBackendObjectTarget),
																								 new DevExpress.XtraBars.LinkPersistInfo(this._biLoadSample)});
			this.ToolBar.Text = "ToolBar";
			// 
			// biOpenObject
			// 
			this.biOpenObject.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			this.biOpenObject.Caption = "Load source object";
			this.biOpenObject.CategoryGuid = new System.Guid("eb9233b3-5c88-4c6c-9f24-edb168f92065");
			this.biOpenObject.DropDownControl = this._pmLastOpenedFiles;
			this.biOpenObject.Hint = "Load source object";
			this.biOpenObject.Id = 17;
			this.biOpenObject.ImageIndex = 0;
			this.biOpenObject.Name = "biOpenObject";
			this.biOpenObject.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biOpenObject_ItemClick);
			// 
			// _pmLastOpenedFiles
			// 
			this._pmLastOpenedFiles.Manager = this.bm;
			this._pmLastOpenedFiles.Name = "_pmLastOpenedFiles";
			// 
			// _biOpenAnalyzer
			// 
			this._biOpenAnalyzer.Caption = "Open with analyzer";
			this._biOpenAnalyzer.CategoryGuid = new System.Guid("eb9233b3-5c88-4c6c-9f24-edb168f92065");
			this._biOpenAnalyzer.Id = 24;
			this._biOpenAnalyzer.ImageIndex = 9;
			this._biOpenAnalyzer.Name = "_biOpenAnalyzer";
			this._biOpenAnalyzer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this._biOpenAnalyzer_ItemClick);
			// 
			// biRetrieveMapObject
			// 
			this.biRetrieveMapObject.Caption = "Retrieve Map Object from MapObjectProvider";
			this.biRetrieveMapObject.CategoryGuid = new System.Guid("eb9233b3-5c88-4c6c-9f24-edb168f92065");
			this.biRetrieveMapObject.Hint = "Retrieve Map Object from MapObjectProvider";
			this.biRetrieveMapObject.Id = 20;
			this.biRetrieveMapObject.ImageIndex = 6;
			this.biRetrieveMapObject.Name = "biRetrieveMapObject";
			this.biRetrieveMapObject.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biRetrieveMapObject_ItemClick);
			// 
			// _biRetrieveBackendObject
			// 
			this._biRetrieveBackendObject.Caption = "Retrieve Object from BackendObjectSender";
			this._biRetrieveBackendObject.CategoryGuid = new System.Guid("eb9233b3-5c88-4c6c-9f24-edb168f92065");
			this._biRetrieveBackendObject.Hint = "Retrieve Object from BackendObjectSender";
			this._biRetrieveBackendObject.Id = 21;
			this._biRetrieveBackendObject.ImageIndex = 7;
			this._biRetrieveBackendObject.Name = "_biRetrieveBackendObject";
			this._biRetrieveBackendObject.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this._biRetrieveBackendObject_ItemClick);
			// 
			// biSaveSource
			// 
			this.biSaveSource.Caption = "Save Source Object";
			this.biSaveSource.CategoryGuid = new System.Guid("eb9233b3-5c88-4c6c-9f24-edb168f92065");
			this.biSaveSource.Id = 22;
			this.biSaveSource.ImageIndex = 8;
			this.biSaveSource.Name = "biSaveSource";
			this.biSaveSource.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biSaveSource_ItemClick);
			// 
			// biRunReal
			// 
			this.biRunReal.Caption = "Run";
			this.biRunReal.CategoryGuid = new System.Guid("a560a260-0575-489d-8ec6-11c1f93ff018");
			this.biRunReal.Hint = "Run";
			this.biRunReal.Id = 16;
			this.biRunReal.ImageIndex = 4;
			this.biRunReal.Name = "biRunReal";
			this.biRunReal.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biRunReal_ItemClick);
			// 
			// biSaveObject
			// 
			this.biSaveObject.Caption = "Save target object as";
			this.biSaveObject.CategoryGuid = new System.Guid("eb9233b3-5c88-4c6c-9f24-edb168f92065");
			this.biSaveObject.Hint = "Save target object as";
			this.biSaveObject.Id = 18;
			this.biSaveObject.ImageIndex = 1;
			this.biSaveObject.Name = "biSaveObject";
			this.biSaveObject.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biSaveObject_ItemClick);
			// 
			// biPushObject
			// 
			this.biPushObject.Caption = "Push Object to BackendReceiver";
			this.biPushObject.CategoryGuid = new System.Guid("eb9233b3-5c88-4c6c-9f24-edb168f92065");
			this.biPushObject.Hint = "Push Object to BackendReceiver";
			this.biPushObject.Id = 19;
			this.biPushObject.ImageIndex = 5;
			this.biPushObject.Name = "biPushObject";
			this.biPushObject.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biPushObject_ItemClick);
			// 
			// biOpenTagetObject
			// 
			this.biOpenTagetObject.Caption = "Load target object";
			this.biOpenTagetObject.Id = 25;
			this.biOpenTagetObject.ImageIndex = 0;
			this.biOpenTagetObject.Name = "biOpenTagetObject";
			this.biOpenTagetObject.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biOpenTagetObject_ItemClick);
			// 
			// _biRetrieveBackendObjectTarget
			// 
			this._biRetrieveBackendObjectTarget.Caption = "Retrieve Target-Object from BackendObjectSender";
			this._biRetrieveBackendObjectTarget.Id = 26;
			this._biRetrieveBackendObjectTarget.ImageIndex = 7;
			this._biRetrieveBackendObjectTarget.Name = "_biRetrieveBackendObjectTarget";
			this._biRetrieveBackendObjectTarget.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this._biRetrieveBackendObjectTarget_ItemClick);
			// 
			// _biLoadSample
			// 
			this._biLoadSample.Caption = "Load a random Sample";
			this._biLoadSample.Id = 36;
			this._biLoadSample.ImageIndex = 10;
			this._biLoadSample.Name = "_biLoadSample";
			this._biLoadSample.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this._biLoadSample_ItemClick);
			// 
			// StatusBar
			// 
			this.StatusBar.BarName = "StatusBar";
			this.StatusBar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
			this.StatusBar.DockCol = 0;
			this.StatusBar.DockRow = 0;
			this.StatusBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
			this.StatusBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																								   new DevExpress.XtraBars.LinkPersistInfo(this.biMessage)});
			this.StatusBar.OptionsBar.AllowQuickCustomization = false;
			this.StatusBar.OptionsBar.DrawDragBorder = false;
			this.StatusBar.OptionsBar.UseWholeRow = true;
			this.StatusBar.Text = "StatusBar";
			// 
			// biMessage
			// 
			this.biMessage.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Spring;
			this.biMessage.Caption = "Status";
			this.biMessage.Id = 7;
			this.biMessage.Name = "biMessage";
			this.biMessage.TextAlignment = System.Drawing.StringAlignment.Near;
			this.biMessage.Width = 32;
			// 
			// QueryBar
			// 
			this.QueryBar.BarName = "QueryBar";
			this.QueryBar.DockCol = 1;
			this.QueryBar.DockRow = 0;
			this.QueryBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.QueryBar.FloatLocation = new System.Drawing.Point(543, 190);
			this.QueryBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																								  new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Width, this.biQuery, "", false, true, true, 302, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
																								  new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.biRunQuery, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard)});
			this.QueryBar.Offset = 311;
			this.QueryBar.Text = "QueryBar";
			// 
			// biQuery
			// 
			this.biQuery.Caption = "XPath Query";
			this.biQuery.CategoryGuid = new System.Guid("4ea0e387-b1e6-4e16-bda7-e2ac85e37029");
			this.biQuery.Edit = this.repositoryItemTextEdit1;
			this.biQuery.Id = 12;
			this.biQuery.ImageIndex = 2;
			this.biQuery.Name = "biQuery";
			this.biQuery.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
			// 
			// repositoryItemTextEdit1
			// 
			this.repositoryItemTextEdit1.AutoHeight = false;
			this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
			// 
			// biRunQuery
			// 
			this.biRunQuery.Caption = "Run Query";
			this.biRunQuery.CategoryGuid = new System.Guid("4ea0e387-b1e6-4e16-bda7-e2ac85e37029");
			this.biRunQuery.Id = 11;
			this.biRunQuery.ImageIndex = 3;
			this.biRunQuery.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F9));
			this.biRunQuery.Name = "biRunQuery";
			this.biRunQuery.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biRunQuery_ItemClick);
			// 
			// barAndDockingController1
			// 
			this.barAndDockingController1.PropertiesBar.AllowLinkLighting = false;
			// 
			// imlToolBar
			// 
			this.imlToolBar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlToolBar.ImageStream")));
			this.imlToolBar.TransparentColor = System.Drawing.Color.Transparent;
			this.imlToolBar.Images.SetKeyName(0, "");
			this.imlToolBar.Images.SetKeyName(1, "");
			this.imlToolBar.Images.SetKeyName(2, "");
			this.imlToolBar.Images.SetKeyName(3, "");
			this.imlToolBar.Images.SetKeyName(4, "");
			this.imlToolBar.Images.SetKeyName(5, "");
			this.imlToolBar.Images.SetKeyName(6, "");
			this.imlToolBar.Images.SetKeyName(7, "");
			this.imlToolBar.Images.SetKeyName(8, "");
			this.imlToolBar.Images.SetKeyName(9, "");
			this.imlToolBar.Images.SetKeyName(10, "data_edit.png");
			// 
			// beiInputFile
			// 
			this.beiInputFile.Caption = "InputFile";
			this.beiInputFile.CategoryGuid = new System.Guid("399db47f-f112-45ea-96c6-975179ad4355");
			this.beiInputFile.Edit = this.rpedInputFile;
			this.beiInputFile.EditValue = "pricat.edi";
			this.beiInputFile.Enabled = false;
			this.beiInputFile.Id = 0;
			this.beiInputFile.Name = "beiInputFile";
			this.beiInputFile.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Standard;
			// 
			// rpedInputFile
			// 
			this.rpedInputFile.AutoHeight = false;
			this.rpedInputFile.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																										new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.rpedInputFile.Name = "rpedInputFile";
			// 
			// biRun
			// 
			this.biRun.Caption = "Run";
			this.biRun.CategoryGuid = new System.Guid("399db47f-f112-45ea-96c6-975179ad4355");
			this.biRun.Enabled = false;
			this.biRun.Id = 1;
			this.biRun.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F5);
			this.biRun.Name = "biRun";
			this.biRun.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biRun_ItemClick);
			// 
			// biReadStep
			// 
			this.biReadStep.Caption = "ReadStep";
			this.biReadStep.CategoryGuid = new System.Guid("399db47f-f112-45ea-96c6-975179ad4355");
			this.biReadStep.Enabled = false;
			this.biReadStep.Id = 2;
			this.biReadStep.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F8);
			this.biReadStep.Name = "biReadStep";
			this.biReadStep.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biReadStep_ItemClick);
			// 
			// biSOReloadSource
			// 
			this.biSOReloadSource.Caption = "ReloadSource";
			this.biSOReloadSource.CategoryGuid = new System.Guid("399db47f-f112-45ea-96c6-975179ad4355");
			this.biSOReloadSource.Id = 4;
			this.biSOReloadSource.Name = "biSOReloadSource";
			this.biSOReloadSource.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biSOReloadSource_ItemClick);
			// 
			// biSourceOps
			// 
			this.biSourceOps.Caption = "Source Operations";
			this.biSourceOps.CategoryGuid = new System.Guid("399db47f-f112-45ea-96c6-975179ad4355");
			this.biSourceOps.Id = 5;
			this.biSourceOps.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																									 new DevExpress.XtraBars.LinkPersistInfo(this.beiInputFile),
																									 new DevExpress.XtraBars.LinkPersistInfo(this.biRun),
																									 new DevExpress.XtraBars.LinkPersistInfo(this.biReadStep),
																									 new DevExpress.XtraBars.LinkPersistInfo(this.biSOReloadSource),
																									 new DevExpress.XtraBars.LinkPersistInfo(this.biReadObject)});
			this.biSourceOps.Name = "biSourceOps";
			// 
			// biReadObject
			// 
			this.biReadObject.Caption = "Read Object";
			this.biReadObject.CategoryGuid = new System.Guid("399db47f-f112-45ea-96c6-975179ad4355");
			this.biReadObject.Enabled = false;
			this.biReadObject.Id = 6;
			this.biReadObject.Name = "biReadObject";
			this.biReadObject.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biReadObject_ItemClick);
			// 
			// biMapping
			// 
			this.biMapping.Caption = "Mapping";
			this.biMapping.CategoryGuid = new System.Guid("a560a260-0575-489d-8ec6-11c1f93ff018");
			this.biMapping.Id = 8;
			this.biMapping.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																								   new DevExpress.XtraBars.LinkPersistInfo(this.biRunStepped),
																								   new DevExpress.XtraBars.LinkPersistInfo(this.biMapNextStep),
																								   new DevExpress.XtraBars.LinkPersistInfo(this.biRunQuery)});
			this.biMapping.Name = "biMapping";
			// 
			// biRunStepped
			// 
			this.biRunStepped.Caption = "Run Stepped";
			this.biRunStepped.CategoryGuid = new System.Guid("a560a260-0575-489d-8ec6-11c1f93ff018");
			this.biRunStepped.Enabled = false;
			this.biRunStepped.Id = 9;
			this.biRunStepped.Name = "biRunStepped";
			this.biRunStepped.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biRunStepped_ItemClick);
			// 
			// biMapNextStep
			// 
			this.biMapNextStep.Caption = "NextStep";
			this.biMapNextStep.CategoryGuid = new System.Guid("a560a260-0575-489d-8ec6-11c1f93ff018");
			this.biMapNextStep.Enabled = false;
			this.biMapNextStep.Id = 10;
			this.biMapNextStep.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F8));
			this.biMapNextStep.Name = "biMapNextStep";
			this.biMapNextStep.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biMapNextStep_ItemClick);
			// 
			// biTOReload
			// 
			this.biTOReload.Caption = "Reload Target";
			this.biTOReload.CategoryGuid = new System.Guid("4b6fb9e3-d03a-483e-97ce-0d9cf8023ff5");
			this.biTOReload.Id = 13;
			this.biTOReload.Name = "biTOReload";
			this.biTOReload.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biTOReload_ItemClick);
			// 
			// biTargetOps
			// 
			this.biTargetOps.Caption = "Target Operations";
			this.biTargetOps.CategoryGuid = new System.Guid("4b6fb9e3-d03a-483e-97ce-0d9cf8023ff5");
			this.biTargetOps.Id = 14;
			this.biTargetOps.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																									 new DevExpress.XtraBars.LinkPersistInfo(this.biTOReload)});
			this.biTargetOps.Name = "biTargetOps";
			// 
			// repositoryItemMRUEdit1
			// 
			this.repositoryItemMRUEdit1.AutoHeight = false;
			this.repositoryItemMRUEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.repositoryItemMRUEdit1.Name = "repositoryItemMRUEdit1";
			// 
			// dwSource
			// 
			this.dwSource.Controls.Add(this.tlSourceObject);
			this.dwSource.DockCaption = "SourceData";
			this.dwSource.DockCol = 0;
			this.dwSource.DockedBorderColor = System.Drawing.SystemColors.ControlDark;
			this.dwSource.DockedSize = new System.Drawing.Size(222, 100);
			this.dwSource.DockRow = 0;
			this.dwSource.DockStyle = DevExpress.XtraBars.BarDockStyle.Left;
			this.dwSource.FloatLocation = new System.Drawing.Point(0, 0);
			this.dwSource.GroupId = new System.Guid("750b7fe4-cb7e-4c96-b970-b84b76dc1207");
			this.dwSource.InnerWindows.AddRange(new DevExpress.XtraBars.BarDockWindow[] {
																							this._dwSourceMeta,
																							this.dwSource,
																							this._dwQueryResult});
			this.dwSource.Location = new System.Drawing.Point(3, 23);
			this.dwSource.Manager = this.bm;
			this.dwSource.Name = "dwSource";
			this.dwSource.SelectedInnerWindowIndex = 1;
			this.dwSource.Size = new System.Drawing.Size(213, 263);
			this.dwSource.TabIndex = 0;
			// 
			// tlSourceObject
			// 
			this.tlSourceObject.BehaviorOptions = ((DevExpress.XtraTreeList.BehaviorOptionsFlags)((((((DevExpress.XtraTreeList.BehaviorOptionsFlags.SelectNodesOnLeftClick | DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowRecursiveNodeChecking) 
				| DevExpress.XtraTreeList.BehaviorOptionsFlags.CheckWithCurrentNode) 
				| DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowExpandOnCtrlRightArrow) 
				| DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowExpandOnDblClick) 
				| DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowExpandOnIncSearch)));
			this.tlSourceObject.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
																										  this.tlcSOName,
																										  this.tlcSOValue});
			this.tlSourceObject.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlSourceObject.Location = new System.Drawing.Point(0, 0);
			this.tlSourceObject.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.WindowsXP;
			this.tlSourceObject.LookAndFeel.UseDefaultLookAndFeel = false;
			this.tlSourceObject.LookAndFeel.UseWindowsXPTheme = false;
			this.tlSourceObject.Name = "tlSourceObject";
			this.tlSourceObject.RootValue = "0";
			this.tlSourceObject.SelectImageList = this.imlObjects2;
			this.tlSourceObject.Size = new System.Drawing.Size(213, 263);
			this.tlSourceObject.TabIndex = 1;
			this.tlSourceObject.Text = "treeList2";
			this.tlSourceObject.ViewOptions = ((DevExpress.XtraTreeList.ViewOptionsFlags)((((((DevExpress.XtraTreeList.ViewOptionsFlags.DrawVertLines | DevExpress.XtraTreeList.ViewOptionsFlags.ShowExpandButtons) 
				| DevExpress.XtraTreeList.ViewOptionsFlags.ShowButtonMode) 
				| DevExpress.XtraTreeList.ViewOptionsFlags.ShowRoot) 
				| DevExpress.XtraTreeList.ViewOptionsFlags.ShowTreeLines) 
				| DevExpress.XtraTreeList.ViewOptionsFlags.ShowIndentAsRowStyle)));
			this.tlSourceObject.GetCustomNodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.tlSourceObject_GetCustomNodeCellStyle);
			this.tlSourceObject.DoubleClick += new System.EventHandler(this.tlSourceObject_DoubleClick);
			this.tlSourceObject.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tlSourceObject_MouseDown);
			// 
			// tlcSOName
			// 
			this.tlcSOName.Caption = "Name";
			this.tlcSOName.FieldName = "Name";
			this.tlcSOName.Name = "tlcSOName";
			this.tlcSOName.VisibleIndex = 0;
			this.tlcSOName.Width = 139;
			// 
			// tlcSOValue
			// 
			this.tlcSOValue.Caption = "Value";
			this.tlcSOValue.FieldName = "treeListColumn1";
			this.tlcSOValue.Name = "tlcSOValue";
			this.tlcSOValue.VisibleIndex = 1;
			// 
			// imlObjects2
			// 
			this.imlObjects2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlObjects2.ImageStream")));
			this.imlObjects2.TransparentColor = System.Drawing.Color.Transparent;
			this.imlObjects2.Images.SetKeyName(0, "");
			this.imlObjects2.Images.SetKeyName(1, "");
			this.imlObjects2.Images.SetKeyName(2, "");
			this.imlObjects2.Images.SetKeyName(3, "");
			this.imlObjects2.Images.SetKeyName(4, "");
			this.imlObjects2.Images.SetKeyName(5, "");
			this.imlObjects2.Images.SetKeyName(6, "");
			this.imlObjects2.Images.SetKeyName(7, "");
			// 
			// _dwSourceMeta
			// 
			this._dwSourceMeta.Controls.Add(this._tlSourceMeta);
			this._dwSourceMeta.DockCaption = "Source Meta Definition";
			this._dwSourceMeta.DockCol = 0;
			this._dwSourceMeta.DockedBorderColor = System.Drawing.SystemColors.ControlDark;
			this._dwSourceMeta.DockedSize = new System.Drawing.Size(222, 100);
			this._dwSourceMeta.DockRow = 0;
			this._dwSourceMeta.DockStyle = DevExpress.XtraBars.BarDockStyle.Left;
			this._dwSourceMeta.FloatLocation = new System.Drawing.Point(0, 0);
			this._dwSourceMeta.GroupId = new System.Guid("750b7fe4-cb7e-4c96-b970-b84b76dc1207");
			this._dwSourceMeta.InnerWindows.AddRange(new DevExpress.XtraBars.BarDockWindow[] {
																								this._dwSourceMeta,
																								this.dwSource,
																								this._dwQueryResult});
			this._dwSourceMeta.Location = new System.Drawing.Point(3, 21);
			this._dwSourceMeta.Manager = this.bm;
			this._dwSourceMeta.Name = "_dwSourceMeta";
			this._dwSourceMeta.SelectedInnerWindowIndex = 1;
			this._dwSourceMeta.Size = new System.Drawing.Size(213, 271);
			this._dwSourceMeta.TabIndex = 0;
			// 
			// _tlSourceMeta
			// 
			this._tlSourceMeta.BehaviorOptions = ((DevExpress.XtraTreeList.BehaviorOptionsFlags)((((((DevExpress.XtraTreeList.BehaviorOptionsFlags.SelectNodesOnLeftClick | DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowRecursiveNodeChecking) 
				| DevExpress.XtraTreeList.BehaviorOptionsFlags.CheckWithCurrentNode) 
				| DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowExpandOnCtrlRightArrow) 
				| DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowExpandOnDblClick) 
				| DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowExpandOnIncSearch)));
			this._tlSourceMeta.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
																										 this.treeListColumn3,
																										 this.treeListColumn4});
			this._tlSourceMeta.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tlSourceMeta.Location = new System.Drawing.Point(0, 0);
			this._tlSourceMeta.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.WindowsXP;
			this._tlSourceMeta.LookAndFeel.UseDefaultLookAndFeel = false;
			this._tlSourceMeta.LookAndFeel.UseWindowsXPTheme = false;
			this._tlSourceMeta.Name = "_tlSourceMeta";
			this._tlSourceMeta.PrintOptions = ((DevExpress.XtraTreeList.PrintOptionsFlags)(((((((DevExpress.XtraTreeList.PrintOptionsFlags.PrintBorder | DevExpress.XtraTreeList.PrintOptionsFlags.PrintHeader) 
				| DevExpress.XtraTreeList.PrintOptionsFlags.PrintImages) 
				| DevExpress.XtraTreeList.PrintOptionsFlags.PrintCheckBoxes) 
				| DevExpress.XtraTreeList.PrintOptionsFlags.PrintColumnHeaders) 
				| DevExpress.XtraTreeList.PrintOptionsFlags.PrintPageHeader) 
				| DevExpress.XtraTreeList.PrintOptionsFlags.PrintPageFooter)));
			this._tlSourceMeta.RootValue = "0";
			this._tlSourceMeta.SelectImageList = this.imlObjects2;
			this._tlSourceMeta.Size = new System.Drawing.Size(213, 271);
			this._tlSourceMeta.TabIndex = 2;
			this._tlSourceMeta.Text = "treeList2";
			this._tlSourceMeta.ViewOptions = ((DevExpress.XtraTreeList.ViewOptionsFlags)((((((DevExpress.XtraTreeList.ViewOptionsFlags.DrawVertLines | DevExpress.XtraTreeList.ViewOptionsFlags.ShowExpandButtons) 
				| DevExpress.XtraTreeList.ViewOptionsFlags.ShowButtonMode) 
				| DevExpress.XtraTreeList.ViewOptionsFlags.ShowRoot) 
				| DevExpress.XtraTreeList.ViewOptionsFlags.ShowTreeLines) 
				| DevExpress.XtraTreeList.ViewOptionsFlags.ShowIndentAsRowStyle)));
			this._tlSourceMeta.MouseDown += new System.Windows.Forms.MouseEventHandler(this._tlSourceMeta_MouseDown);
			// 
			// treeListColumn3
			// 
			this.treeListColumn3.Caption = "Name";
			this.treeListColumn3.FieldName = "Name";
			this.treeListColumn3.Name = "treeListColumn3";
			this.treeListColumn3.VisibleIndex = 0;
			this.treeListColumn3.Width = 165;
			// 
			// treeListColumn4
			// 
			this.treeListColumn4.Caption = "Value";
			this.treeListColumn4.FieldName = "treeListColumn1";
			this.treeListColumn4.Name = "treeListColumn4";
			this.treeListColumn4.VisibleIndex = 1;
			// 
			// _dwQueryResult
			// 
			this._dwQueryResult.Controls.Add(this._tlQueryResult);
			this._dwQueryResult.DockCaption = "QueryResult";
			this._dwQueryResult.DockCol = 0;
			this._dwQueryResult.DockedBorderColor = System.Drawing.SystemColors.ControlDark;
			this._dwQueryResult.DockedSize = new System.Drawing.Size(222, 100);
			this._dwQueryResult.DockRow = 0;
			this._dwQueryResult.DockStyle = DevExpress.XtraBars.BarDockStyle.Left;
			this._dwQueryResult.FloatLocation = new System.Drawing.Point(0, 0);
			this._dwQueryResult.GroupId = new System.Guid("750b7fe4-cb7e-4c96-b970-b84b76dc1207");
			this._dwQueryResult.InnerWindows.AddRange(new DevExpress.XtraBars.BarDockWindow[] {
																								  this._dwSourceMeta,
																								  this.dwSource,
																								  this._dwQueryResult});
			this._dwQueryResult.Location = new System.Drawing.Point(3, 23);
			this._dwQueryResult.Manager = this.bm;
			this._dwQueryResult.Name = "_dwQueryResult";
			this._dwQueryResult.SelectedInnerWindowIndex = 1;
			this._dwQueryResult.Size = new System.Drawing.Size(213, 388);
			this._dwQueryResult.TabIndex = 0;
			// 
			// _tlQueryResult
			// 
			this._tlQueryResult.BehaviorOptions = ((DevExpress.XtraTreeList.BehaviorOptionsFlags)((((((DevExpress.XtraTreeList.BehaviorOptionsFlags.SelectNodesOnLeftClick | DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowRecursiveNodeChecking) 
				| DevExpress.XtraTreeList.BehaviorOptionsFlags.CheckWithCurrentNode) 
				| DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowExpandOnCtrlRightArrow) 
				| DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowExpandOnDblClick) 
				| DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowExpandOnIncSearch)));
			this._tlQueryResult.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
																										  this.treeListColumn1,
																										  this.treeListColumn2});
			this._tlQueryResult.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tlQueryResult.Location = new System.Drawing.Point(0, 0);
			this._tlQueryResult.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.WindowsXP;
			this._tlQueryResult.LookAndFeel.UseDefaultLookAndFeel = false;
			this._tlQueryResult.LookAndFeel.UseWindowsXPTheme = false;
			this._tlQueryResult.Name = "_tlQueryResult";
			this._tlQueryResult.RootValue = "0";
			this._tlQueryResult.SelectImageList = this.imlObjects2;
			this._tlQueryResult.Size = new System.Drawing.Size(213, 388);
			this._tlQueryResult.TabIndex = 2;
			this._tlQueryResult.Text = "treeList2";
			this._tlQueryResult.ViewOptions = ((DevExpress.XtraTreeList.ViewOptionsFlags)((((((DevExpress.XtraTreeList.ViewOptionsFlags.DrawVertLines | DevExpress.XtraTreeList.ViewOptionsFlags.ShowExpandButtons) 
				| DevExpress.XtraTreeList.ViewOptionsFlags.ShowButtonMode) 
				| DevExpress.XtraTreeList.ViewOptionsFlags.ShowRoot) 
				| DevExpress.XtraTreeList.ViewOptionsFlags.ShowTreeLines) 
				| DevExpress.XtraTreeList.ViewOptionsFlags.ShowIndentAsRowStyle)));
			// 
			// treeListColumn1
			// 
			this.treeListColumn1.Caption = "Name";
			this.treeListColumn1.FieldName = "Name";
			this.treeListColumn1.Name = "treeListColumn1";
			this.treeListColumn1.VisibleIndex = 0;
			this.treeListColumn1.Width = 139;
			// 
			// treeListColumn2
			// 
			this.treeListColumn2.Caption = "Value";
			this.treeListColumn2.FieldName = "treeListColumn1";
			this.treeListColumn2.Name = "treeListColumn2";
			this.treeListColumn2.VisibleIndex = 1;
			// 
			// tlMapping
			// 
			this.tlMapping.AllowDrop = true;
			this.tlMapping.BehaviorOptions = ((DevExpress.XtraTreeList.BehaviorOptionsFlags)((((((((DevExpress.XtraTreeList.BehaviorOptionsFlags.SelectNodesOnLeftClick | DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowRecursiveNodeChecking) 
				| DevExpress.XtraTreeList.BehaviorOptionsFlags.CheckWithCurrentNode) 
				| DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowExpandOnCtrlRightArrow) 
				| DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowExpandOnDblClick) 
				| DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowExpandOnIncSearch) 
				| DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowResizePreview) 
				| DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowNodeDrag)));
			this.tlMapping.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
																									 this.tlcMName,
																									 this.tlcMSelection,
																									 this.tlcMTarget});
			this.tlMapping.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlMapping.Location = new System.Drawing.Point(222, 49);
			this.tlMapping.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.WindowsXP;
			this.tlMapping.LookAndFeel.UseDefaultLookAndFeel = false;
			this.tlMapping.LookAndFeel.UseWindowsXPTheme = false;
			this.tlMapping.MenuManager = this.bm;
			this.tlMapping.Name = "tlMapping";
			this.tlMapping.SelectImageList = this.imlObjects2;
			this.tlMapping.Size = new System.Drawing.Size(320, 284);
			this.tlMapping.TabIndex = 8;
			this.tlMapping.Text = "treeList1";
			this.tlMapping.ViewOptions = ((DevExpress.XtraTreeList.ViewOptionsFlags)(((((((((DevExpress.XtraTreeList.ViewOptionsFlags.DrawVertLines | DevExpress.XtraTreeList.ViewOptionsFlags.ShowExpandButtons) 
				| DevExpress.XtraTreeList.ViewOptionsFlags.ShowButtonMode) 
				| DevExpress.XtraTreeList.ViewOptionsFlags.ShowRoot) 
				| DevExpress.XtraTreeList.ViewOptionsFlags.ShowTreeLines) 
				| DevExpress.XtraTreeList.ViewOptionsFlags.ShowIndentAsRowStyle) 
				| DevExpress.XtraTreeList.ViewOptionsFlags.ShowAboveIndicator) 
				| DevExpress.XtraTreeList.ViewOptionsFlags.ShowBelowIndicator) 
				| DevExpress.XtraTreeList.ViewOptionsFlags.ShowDragNodes)));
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
			// label1
			// 
			this.label1.BackColor = System.Drawing.SystemColors.ControlDark;
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
			this.label1.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.label1.Location = new System.Drawing.Point(222, 26);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(320, 23);
			this.label1.TabIndex = 7;
			this.label1.Text = "Mapping";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// dwTargetObject
			// 
			this.dwTargetObject.Controls.Add(this.tlTargetObject);
			this.dwTargetObject.DockCaption = "Target";
			this.dwTargetObject.DockCol = 0;
			this.dwTargetObject.DockedBorderColor = System.Drawing.SystemColors.ControlDark;
			this.dwTargetObject.DockedSize = new System.Drawing.Size(226, 100);
			this.dwTargetObject.DockRow = 0;
			this.dwTargetObject.DockStyle = DevExpress.XtraBars.BarDockStyle.Right;
			this.dwTargetObject.FloatLocation = new System.Drawing.Point(0, 0);
			this.dwTargetObject.GroupId = new System.Guid("bf0c93eb-c740-4d4c-8f68-5fe726754365");
			this.dwTargetObject.InnerWindows.AddRange(new DevExpress.XtraBars.BarDockWindow[] {
																								  this._dwTargetMeta,
																								  this.dwTargetObject});
			this.dwTargetObject.Location = new System.Drawing.Point(6, 23);
			this.dwTargetObject.Manager = this.bm;
			this.dwTargetObject.Name = "dwTargetObject";
			this.dwTargetObject.SelectedInnerWindowIndex = 1;
			this.dwTargetObject.Size = new System.Drawing.Size(217, 263);
			this.dwTargetObject.TabIndex = 0;
			// 
			// tlTargetObject
			// 
			this.tlTargetObject.AllowDrop = true;
			this.tlTargetObject.BehaviorOptions = ((DevExpress.XtraTreeList.BehaviorOptionsFlags)(((((((DevExpress.XtraTreeList.BehaviorOptionsFlags.SelectNodesOnLeftClick | DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowRecursiveNodeChecking) 
				| DevExpress.XtraTreeList.BehaviorOptionsFlags.CheckWithCurrentNode) 
				| DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowExpandOnCtrlRightArrow) 
				| DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowExpandOnDblClick) 
				| DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowExpandOnIncSearch) 
				| DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowDrop)));
			this.tlTargetObject.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
																										  this.tlcTOName,
																										  this.tlcTOValue});
			this.tlTargetObject.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlTargetObject.Location = new System.Drawing.Point(0, 0);
			this.tlTargetObject.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.WindowsXP;
			this.tlTargetObject.LookAndFeel.UseDefaultLookAndFeel = false;
			this.tlTargetObject.LookAndFeel.UseWindowsXPTheme = false;
			this.tlTargetObject.Name = "tlTargetObject";
			this.tlTargetObject.RootValue = "0";
			this.tlTargetObject.SelectImageList = this.imlObjects2;
			this.tlTargetObject.Size = new System.Drawing.Size(217, 263);
			this.tlTargetObject.TabIndex = 1;
			this.tlTargetObject.Text = "treeList3";
			this.tlTargetObject.ViewOptions = ((DevExpress.XtraTreeList.ViewOptionsFlags)((((((DevExpress.XtraTreeList.ViewOptionsFlags.DrawVertLines | DevExpress.XtraTreeList.ViewOptionsFlags.ShowExpandButtons) 
				| DevExpress.XtraTreeList.ViewOptionsFlags.ShowButtonMode) 
				| DevExpress.XtraTreeList.ViewOptionsFlags.ShowRoot) 
				| DevExpress.XtraTreeList.ViewOptionsFlags.ShowTreeLines) 
				| DevExpress.XtraTreeList.ViewOptionsFlags.ShowIndentAsRowStyle)));
			this.tlTargetObject.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tlTargetObject_MouseDown);
			// 
			// tlcTOName
			// 
			this.tlcTOName.Caption = "Name";
			this.tlcTOName.FieldName = "treeListColumn1";
			this.tlcTOName.Name = "tlcTOName";
			this.tlcTOName.VisibleIndex = 0;
			this.tlcTOName.Width = 165;
			// 
			// tlcTOValue
			// 
			this.tlcTOValue.Caption = "Value";
			this.tlcTOValue.FieldName = "treeListColumn1";
			this.tlcTOValue.Name = "tlcTOValue";
			this.tlcTOValue.VisibleIndex = 1;
			// 
			// _dwTargetMeta
			// 
			this._dwTargetMeta.Controls.Add(this._tlTargetMeta);
			this._dwTargetMeta.DockCaption = "Target Meta Definition";
			this._dwTargetMeta.DockCol = 0;
			this._dwTargetMeta.DockedBorderColor = System.Drawing.SystemColors.ControlDark;
			this._dwTargetMeta.DockedSize = new System.Drawing.Size(226, 100);
			this._dwTargetMeta.DockRow = 0;
			this._dwTargetMeta.DockStyle = DevExpress.XtraBars.BarDockStyle.Right;
			this._dwTargetMeta.FloatLocation = new System.Drawing.Point(0, 0);
			this._dwTargetMeta.GroupId = new System.Guid("bf0c93eb-c740-4d4c-8f68-5fe726754365");
			this._dwTargetMeta.InnerWindows.AddRange(new DevExpress.XtraBars.BarDockWindow[] {
																								 this._dwTargetMeta,
																								 this.dwTargetObject});
			this._dwTargetMeta.Location = new System.Drawing.Point(6, 21);
			this._dwTargetMeta.Manager = this.bm;
			this._dwTargetMeta.Name = "_dwTargetMeta";
			this._dwTargetMeta.SelectedInnerWindowIndex = 1;
			this._dwTargetMeta.Size = new System.Drawing.Size(217, 271);
			this._dwTargetMeta.TabIndex = 0;
			// 
			// _tlTargetMeta
			// 
			this._tlTargetMeta.AllowDrop = true;
			this._tlTargetMeta.BehaviorOptions = ((DevExpress.XtraTreeList.BehaviorOptionsFlags)(((((((DevExpress.XtraTreeList.BehaviorOptionsFlags.SelectNodesOnLeftClick | DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowRecursiveNodeChecking) 
				| DevExpress.XtraTreeList.BehaviorOptionsFlags.CheckWithCurrentNode) 
				| DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowExpandOnCtrlRightArrow) 
				| DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowExpandOnDblClick) 
				| DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowExpandOnIncSearch) 
				| DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowDrop)));
			this._tlTargetMeta.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
																										 this.treeListColumn5,
																										 this.treeListColumn6});
			this._tlTargetMeta.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tlTargetMeta.Location = new System.Drawing.Point(0, 0);
			this._tlTargetMeta.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.WindowsXP;
			this._tlTargetMeta.LookAndFeel.UseDefaultLookAndFeel = false;
			this._tlTargetMeta.LookAndFeel.UseWindowsXPTheme = false;
			this._tlTargetMeta.Name = "_tlTargetMeta";
			this._tlTargetMeta.RootValue = "0";
			this._tlTargetMeta.SelectImageList = this.imlObjects2;
			this._tlTargetMeta.Size = new System.Drawing.Size(217, 271);
			this._tlTargetMeta.TabIndex = 2;
			this._tlTargetMeta.Text = "treeList3";
			this._tlTargetMeta.ViewOptions = ((DevExpress.XtraTreeList.ViewOptionsFlags)((((((DevExpress.XtraTreeList.ViewOptionsFlags.DrawVertLines | DevExpress.XtraTreeList.ViewOptionsFlags.ShowExpandButtons) 
				| DevExpress.XtraTreeList.ViewOptionsFlags.ShowButtonMode) 
				| DevExpress.XtraTreeList.ViewOptionsFlags.ShowRoot) 
				| DevExpress.XtraTreeList.ViewOptionsFlags.ShowTreeLines) 
				| DevExpress.XtraTreeList.ViewOptionsFlags.ShowIndentAsRowStyle)));
			this._tlTargetMeta.MouseDown += new System.Windows.Forms.MouseEventHandler(this._tlTargetMeta_MouseDown);
			// 
			// treeListColumn5
			// 
			this.treeListColumn5.Caption = "Name";
			this.treeListColumn5.FieldName = "treeListColumn1";
			this.treeListColumn5.Name = "treeListColumn5";
			this.treeListColumn5.VisibleIndex = 0;
			this.treeListColumn5.Width = 165;
			// 
			// treeListColumn6
			// 
			this.treeListColumn6.Caption = "Value";
			this.treeListColumn6.FieldName = "treeListColumn1";
			this.treeListColumn6.Name = "treeListColumn6";
			this.treeListColumn6.VisibleIndex = 1;
			// 
			// ofdObject
			// 
			this.ofdObject.DefaultExt = "edi";
			this.ofdObject.Filter = resources.GetString("ofdObject.Filter");
			this.ofdObject.InitialDirectory = ".";
			this.ofdObject.RestoreDirectory = true;
			this.ofdObject.Title = "Load Object from file ...";
			// 
			// sfdSaveObject
			// 
			this.sfdSaveObject.DefaultExt = "xml";
			this.sfdSaveObject.Filter = resources.GetString("sfdSaveObject.Filter");
			this.sfdSaveObject.InitialDirectory = ".";
			this.sfdSaveObject.RestoreDirectory = true;
			// 
			// _dwGuiLog
			// 
			this._dwGuiLog.Controls.Add(this._guiLogControl);
			this._dwGuiLog.DockCaption = "Log";
			this._dwGuiLog.DockCol = 0;
			this._dwGuiLog.DockedBorderColor = System.Drawing.SystemColors.ControlDark;
			this._dwGuiLog.DockedSize = new System.Drawing.Size(200, 121);
			this._dwGuiLog.DockRow = 1;
			this._dwGuiLog.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
			this._dwGuiLog.FloatLocation = new System.Drawing.Point(462, 652);
			this._dwGuiLog.FloatSize = new System.Drawing.Size(438, 154);
			this._dwGuiLog.Location = new System.Drawing.Point(3, 27);
			this._dwGuiLog.Manager = this.bm;
			this._dwGuiLog.Name = "_dwGuiLog";
			this._dwGuiLog.Size = new System.Drawing.Size(762, 92);
			this._dwGuiLog.TabIndex = 0;
			// 
			// _guiLogControl
			// 
			this._guiLogControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._guiLogControl.Location = new System.Drawing.Point(0, 0);
			this._guiLogControl.Name = "_guiLogControl";
			this._guiLogControl.Size = new System.Drawing.Size(762, 92);
			this._guiLogControl.TabIndex = 0;
			// 
			// MapDebugger
			// 
			this.Controls.Add(this.tlMapping);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "MapDebugger";
			this.Size = new System.Drawing.Size(768, 480);
			((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bm)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._pmLastOpenedFiles)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rpedInputFile)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMRUEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dwSource)).EndInit();
			this.dwSource.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tlSourceObject)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._dwSourceMeta)).EndInit();
			this._dwSourceMeta.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._tlSourceMeta)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._dwQueryResult)).EndInit();
			this._dwQueryResult.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._tlQueryResult)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tlMapping)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dwTargetObject)).EndInit();
			this.dwTargetObject.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tlTargetObject)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._dwTargetMeta)).EndInit();
			this._dwTargetMeta.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._tlTargetMeta)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._dwGuiLog)).EndInit();
			this._dwGuiLog.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void _biLoadSample_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Builds a source document from the sample object that the meta of the map's source
			// type supplies; needs Map to be set.
			Type t = this.Map.SourceObjectType;
			MapObjectMeta mom = new MapObjectMeta(t);
			MapObjectDocument mod = new MapObjectDocument( mom );
			mod.LoadObject( mom.GetSample() as IMapObjectRoot );
			SetCurrentSourceDoc( mod );
		}

		/// <summary>
		/// Plain storage; only read to choose the node for reader, writer and analyzer lists.
		/// </summary>
		public MapDef MapDef
		{
			set { _MapDef = value; }
			get { return _MapDef; }
		}

		internal Mapping Map
		{
			get { return _Map; }
			// The value must not be null, since the setter reads its rule set and both object
			// metas right away; each meta tree is rebuilt and its dock window brought forward.
			set
			{
				_Map = value;

				UpdateMappingTree();
				UpdateObjectTree( _tlSourceMeta, _Map.SourceObjectMeta );
				_dwSourceMeta.ShowDockWindow();
				UpdateObjectTree( _tlTargetMeta, _Map.TargetObjectMeta );
				_dwTargetMeta.ShowDockWindow();
				
			}
		}


		/// <summary>
		/// Expands (reduce false) or collapses (reduce true) every descendant of the given node
		/// recursively, leaving the given node itself unchanged. Only children whose runtime type
		/// is exactly TreeListNode are changed and descended into. The mouse handlers pass
		/// Nodes[0], so the first top-level row keeps its state while everything below it toggles.
		/// </summary>
		public void ExpandAllNodes(DevExpress.XtraTreeList.Nodes.TreeListNode tree, bool reduce)
		{
			if(tree.Nodes.Count > 0)
			{
				foreach(DevExpress.XtraTreeList.Nodes.TreeListNode root in tree.Nodes)
				{
					if(root.GetType() == typeof(DevExpress.XtraTreeList.Nodes.TreeListNode))
					{
						if(reduce == false)
						{
							root.Expanded = true;
						}
						else
						{
							root.Expanded = false;
						}	
						ExpandAllNodes(root, reduce);
					}
				}
			}
		}



		#region Treelist-Fnns.
		/// <summary>
		/// Rebuilds tlMapping from scratch: one root row for Map.RuleSet with image 2, then every
		/// nested rule set and rule beneath it.
		/// </summary>
		private void UpdateMappingTree()
		{
			tlMapping.BeginUpdate();
			// remove all nodes
			tlMapping.ClearNodes();

			tlMapping.BeginUnboundLoad();

			DevExpress.XtraTreeList.Nodes.TreeListNode tnRoot = tlMapping.AppendNode(
				new Object[]{
								Map.RuleSet.Name,
								Map.RuleSet.Selection, 
								Map.RuleSet.Target },  -1);

			// Only the row points to the root rule set; the rule set's own Tag is left as it is,
			// so Map_OnDebugNextStep can focus nested rule sets and rules but finds no row through
			// the root.
			tnRoot.Tag = Map.RuleSet;
			tnRoot.ImageIndex = tnRoot.SelectImageIndex = 2;
			AppendMapChilds( tnRoot, Map.RuleSet );
			tnRoot.Expanded = true;
			tlMapping.EndUnboundLoad();
			tlMapping.EndUpdate();
		}


		/// <summary>
		/// Adds one row per entry of ruleSet.Rules, in order. Nested rule sets get image 1 and
		/// recurse; rules show the query of their Selector and get no explicit image. Entries that
		/// are neither kind are skipped.
		/// </summary>
		private void AppendMapChilds( DevExpress.XtraTreeList.Nodes.TreeListNode tn_parent, MappingRuleSet ruleSet )
		{
			foreach( IRuleExec re in ruleSet.Rules )
			{
				DevExpress.XtraTreeList.Nodes.TreeListNode tn;
				if( re is MappingRuleSet )
				{
					MappingRuleSet mrs_sub = re as MappingRuleSet;

					tn = tlMapping.AppendNode(
						new Object[]{
										mrs_sub.Name,
										mrs_sub.Selection,
										mrs_sub.Target},  tn_parent);
					tn.ImageIndex = tn.SelectImageIndex = 1;
					tn.Tag = mrs_sub;
					// The two-way link lets Map_OnDebugNextStep find the row of the running rule,
					// and lets tlMapping_CustomDrawNodeCell read the rule back from a row.
					mrs_sub.Tag = tn;

					AppendMapChilds(tn, mrs_sub);
				}
				else if( re is MappingRule )
				{
					MappingRule mr = re as MappingRule;
					tn = tlMapping.AppendNode(
						new Object[]{
										mr.Name,
										mr.Selector.Query,
										mr.Target},  tn_parent);
					tn.Tag = mr;
					mr.Tag = tn;

					// Each selector row is appended under tn_parent, not under the rule's row, so
					// selectors appear as siblings right after their rule.
					foreach( MapSelector ms in mr.Selectors )
					{
						DevExpress.XtraTreeList.Nodes.TreeListNode tn_selector = tlMapping.AppendNode(
							new Object[]{
											null,
											ms.Query,
											null},  tn_parent);
						tn_selector.ImageIndex = tn_selector.SelectImageIndex = 3;
						// The Tag is a MapSelector, not an IRuleExec, so
						// tlMapping_CustomDrawNodeCell leaves selector rows in the default style.
						tn_selector.Tag = ms;
					}
				}
			}
		}

		/// <summary>
		/// Clears the tree first; a null meta leaves it empty. Otherwise the root row shows the
		/// root item's name and data type name, and AppendItems fills in the rest.
		/// </summary>
		private void UpdateObjectTree( DevExpress.XtraTreeList.TreeList tl, MapObjectMeta mom )
		{
			tl.BeginUpdate();

			// remove all nodes
			tl.ClearNodes();

			if( mom != null )
			{
				tl.BeginUnboundLoad();
				// append new children
				DevExpress.XtraTreeList.Nodes.TreeListNode tnRoot = tl.AppendNode(
					new Object[]{ mom.Root.Name, mom.Root.DataType.Name }, -1);
				tnRoot.ImageIndex = tnRoot.SelectImageIndex = 2;
				tnRoot.Tag = mom.Root;

				AppendItems( tl, tnRoot, mom.Root);

				tl.EndUnboundLoad();
			}
			
			tl.EndUpdate();
		}

		/// <summary>
		/// Depth-first: each MetaItem becomes a row tagged with the item; items with sub-items get
		/// image 1 and recurse, leaves get image 0.
		/// </summary>
		private void AppendItems( DevExpress.XtraTreeList.TreeList tl, DevExpress.XtraTreeList.Nodes.TreeListNode tn_parent, MetaItem mi_parent)
		{
			foreach( MetaItem mi in mi_parent.Items )
			{
				DevExpress.XtraTreeList.Nodes.TreeListNode tn = tl.AppendNode(
					new Object[]{
									mi.Name, 
									mi.DataType.Name, 
									mi.Description,
									mi.MinOccurs,
									mi.MaxOccurs,
									mi.SubTypeName },
					tn_parent );
				tn.Tag = mi;
				if( mi.HasSubItems )
				{
					tn.ImageIndex = tn.SelectImageIndex = 1;
					AppendItems( tl, tn, mi );
				}
				else
				{
					tn.ImageIndex = tn.SelectImageIndex = 0;
				}
			}
		}
		#endregion Treelist-Fnns.



		/// <summary>
		/// Opens a stepped EDIFACT read of the file named in beiInputFile, typed by the map's
		/// source meta. The reader's document events are hooked before any step, so each element
		/// read later appears in tlSourceObject as it is inserted.
		/// </summary>
		private void biRun_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if( _EOR != null )
			{
				MessageBox.Show( "Already running");
				return;
			}
			// The stream stays open for the whole stepped read; this handler does not close it.
			FileStream fsY = new FileStream( beiInputFile.EditValue.ToString(), FileMode.Open, FileAccess.Read, FileShare.Read, 32 * 1024 );
			// create EDI-Object
			_EOR = new EdifactObjectReader(_Map.SourceObjectMeta);
			EdiSegmentReader sr = new EdiSegmentReader( fsY );
			_EOR.InitializeSteppedRead( sr );

			_EOR.Doc.OnElementInserted += new ElementEventHandler( Doc_OnElementInserted );
			_EOR.Doc.OnCurrentSet += new ElementEventHandler( Doc_OnCurrentSet );

			biMessage.Caption = beiInputFile.EditValue.ToString() + " opened; ready to process";
		}

		/// <summary>
		/// Reads one step; the document events hooked in biRun do the tree updates.
		/// </summary>
		private void biReadStep_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			_EOR.ReadStep();
			
		}

		private void _EOR_OnObjectInserted(object sender, ObjectInsertedEventArgs e)
		{

		}


		private void UpdateTreeValues( MetaItem mi, IMapObjectItem moi )
		{

		}

		private void tlSourceObject_GetCustomNodeCellStyle(object sender, DevExpress.XtraTreeList.GetCustomNodeCellStyleEventArgs e)
		{


		}

		/// <summary>
		/// Finds the row to append under by walking up the element's parents until one carries a
		/// tree row in its Tag; with none found, parent stays null and the row goes to the top
		/// level. Example: new element D under C under B, where only B has a row, so C is checked,
		/// then B, and D is appended under B's row. UpdateElement then fills D's children and
		/// focuses it.
		/// </summary>
		private void Doc_OnElementInserted(object sender, ElementEventArgs eArgs)
		{

			MapObjectElement moe = eArgs.Element;

			DevExpress.XtraTreeList.Nodes.TreeListNode parent = null;
			DevExpress.XtraTreeList.Nodes.TreeListNode tn_added = null;

			// Sehr unschön!! Macht array müll!!
			while( moe.Parent != null )
			{
				moe = moe.Parent;
				if( moe.Tag is DevExpress.XtraTreeList.Nodes.TreeListNode )
				{
					parent = moe.Tag as DevExpress.XtraTreeList.Nodes.TreeListNode;
					break;
				}
			};

			moe = eArgs.Element;
			
			tn_added = tlSourceObject.AppendNode( new Object[]{ moe.Name }, parent );
			tn_added.Tag = moe;
			moe.Tag = tn_added;

			UpdateElement( moe, true );
		}


		/// <summary>
		/// Rebuilds the rows below the element's row from its meta: structured sub-items give one
		/// row per matching child element, scalars give a name and value row. An element without a
		/// row in its Tag is skipped. The recursive calls pass false, so BeginUpdate, EndUpdate,
		/// focusing and showing a dock window happen once, in the outermost call only.
		/// </summary>
		private void UpdateElement( MapObjectElement e, bool update_and_focus_handling )
		{

			DevExpress.XtraTreeList.Nodes.TreeListNode tn = e.Tag as DevExpress.XtraTreeList.Nodes.TreeListNode;
			// remove all nodes
			if( tn == null )
				return;

			DevExpress.XtraTreeList.TreeList tl = tn.TreeList;
			if( update_and_focus_handling )
			{
				tl.BeginUpdate();
			}

			// Clearing first makes a repeated call a full refresh instead of adding duplicate
			// rows.
			tn.Nodes.Clear();

			// A level-0 row is a document root and gets the root image 2; below that, structured
			// items get image 1.
			if( tn.Level == 0 )
			{
				tn.ImageIndex = tn.SelectImageIndex = 2;
			}
			else if( e.MetaItem.HasSubItems )
			{
				tn.ImageIndex = tn.SelectImageIndex = 1;
			}

			foreach( MetaItem mi in e.MetaItem.SubItems )
			{
				if( mi.HasSubItems )
				{
					// e.name-n durchlaufen
					MapObjectElement[] items = e.Elements.FindAll( mi.Name );
					foreach( MapObjectElement moe in items )
					{
						// wird momentan ausgetauscht wg. performance; letztendlich soll aber angezeigt werden, dass mehr vorhanden ist (ggf. cache buktton oä zur anzeige...)
						if( tn.Nodes.Count > 100 )
						{
							tl.AppendNode(  new Object[]{ "elements skipped", "100 of " + e.Elements.Count.ToString() + " entries are displayed" }, tn );
							// Stops listing elements for this sub-item; the remaining sub-items and
							// the handling at the end of the method still run.
							break;
						}
						else
						{
							DevExpress.XtraTreeList.Nodes.TreeListNode tn_added = tl.AppendNode(  new Object[]{ moe.Name }, tn );
							tn_added.Tag = moe;
							moe.Tag = tn_added;
							// Recursion without focus handling, so the whole subtree is built
							// inside the outer BeginUpdate.
							UpdateElement( moe, false ); 
						}
					}
				}
				// skalarwert
				else
				{
					Object oValue = e.GetValue( mi );
					// Scalars whose value is null or whose text is empty get no row.
					if( oValue != null && oValue.ToString() != null && oValue.ToString() != String.Empty )
						tl.AppendNode(  new Object[]{ mi.Name, oValue }, tn );
				}
			}

			if( update_and_focus_handling )
			{
				// Focuses the refreshed row and expands its whole subtree, then shows the target
				// window if SetCurrentTargetDoc is running, else the source window.
				tl.FocusedNode = tn;
				tl.FullExpandNode(tn);
				tl.EndUpdate();
				if( _updateTarget )
					dwTargetObject.ShowDockWindow();
				else
					dwSource.ShowDockWindow();
			}
		}

		private void Doc_OnCurrentSet(object sender, ElementEventArgs e)
		{
			// Refreshes the element the reader makes current, with focus handling, so the view
			// follows the read position.
			UpdateElement( e.Element, true );
		}

		private void biSOReloadSource_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Needs biRun to have created _EOR; rebuilds the source rows from the reader's
			// document root.
			UpdateElement( _EOR.Doc.Root, true );
		}


		/// <summary>
		/// Reads the rest of the object in one go. The events are detached during the loop so the
		/// tree is not updated element by element, then the tree is rebuilt once and the events are
		/// reattached for any later steps.
		/// </summary>
		private void biReadObject_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// detach from Doc events
			_EOR.Doc.OnElementInserted -= new ElementEventHandler( Doc_OnElementInserted );
			// Removing with a new delegate works because delegates compare equal when target and
			// method match.
			_EOR.Doc.OnCurrentSet -= new ElementEventHandler( Doc_OnCurrentSet );

			long lTimeStart = DateTime.Now.Ticks;
			do{}
			while( _EOR.ReadStep() );
			// Ticks count 100-nanosecond units, so dividing by 10,000,000 gives seconds;
			// 25,000,000 ticks show as 2.5.
			double dTimeElapsed = (DateTime.Now.Ticks - lTimeStart ) /  10000000.0;

			biMessage.Caption = "ReadObject took " + dTimeElapsed.ToString() + " seconds";

			// rebuild the whole tree again
			tlSourceObject.BeginUpdate();
			// remove all nodes
			tlSourceObject.ClearNodes();

			// A null parent makes this a top-level row.
			DevExpress.XtraTreeList.Nodes.TreeListNode tn = tlSourceObject.AppendNode( 
				new Object[]{ _EOR.Doc.Root.Name}, null);
			tn.Tag = _EOR.Doc.Root;
			_EOR.Doc.Root.Tag = tn;

			UpdateElement( _EOR.Doc.Root, false );

			tlSourceObject.EndUpdate();

			// attach to Doc events
			_EOR.Doc.OnElementInserted += new ElementEventHandler( Doc_OnElementInserted );
			_EOR.Doc.OnCurrentSet += new ElementEventHandler( Doc_OnCurrentSet );
		}


		/// <summary>
		/// Starts a stepped run on a new target document; ExecuteStepped blocks this handler until
		/// the mapping ends, and Map_OnDebugNextStep pumps window messages meanwhile, so NextStep
		/// clicks are handled inside that call. The button is enabled only after a successful Run.
		/// </summary>
		private void biRunStepped_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			Map.OnDebugNextStep += new DebugNextStepEventHandler(Map_OnDebugNextStep);

			// the stepped run starts on a target of its own, as Run does
			if( _curSourceDocSet != null )
				Map.InitializeExecute( _curSourceDocSet );
			else
				Map.InitializeExecute( _curSource );
			Map.CreateNewTargetDocument();
			_curTarget = Map.TargetDoc;
			tlTargetObject.ClearNodes();
			// The target root gets a row before the target events are hooked, so each inserted
			// element finds an ancestor row to attach to.
			DevExpress.XtraTreeList.Nodes.TreeListNode tn = tlTargetObject.AppendNode( new Object[]{ _curTarget.Root.Name }, null );
			tn.Tag = _curTarget.Root;
			_curTarget.Root.Tag = tn;

			// make attach to Changes of TargetObject
			Map.TargetDoc.OnElementInserted += new ElementEventHandler(TargetDoc_OnElementInserted);
			// From here, each element the mapping inserts or makes current in the target document
			// updates tlTargetObject.
			Map.TargetDoc.OnCurrentSet += new ElementEventHandler(TargetDoc_OnCurrentSet);
		
			biMapNextStep.Enabled = true;
			Map.ExecuteStepped();
			biMapNextStep.Enabled = false;
		}

		/// <summary>
		/// Shows the navigator's current node and its direct children, one level deep. The passed
		/// navigator is moved onto those children and ends on the last one.
		/// </summary>
		private void ShowNavigatorInTree( DevExpress.XtraTreeList.TreeList tl, XPathNavigator n )
		{
			tl.BeginUpdate();
			tl.ClearNodes();
			DevExpress.XtraTreeList.Nodes.TreeListNode tn = tl.AppendNode( new Object[]{ n.Name, n.Value }, null);

			if( n.MoveToFirstChild() )
			{
				do
				{
					tl.AppendNode( new Object[]{ n.Name, n.Value }, tn);
				}
				while( n.MoveToNext() );
			}
			tl.FocusedNode = tn;
			tl.FullExpand();
			tl.EndUpdate();
		}

		/// <summary>
		/// Evaluates the XPath text over the current source, or the whole document set, inside a
		/// write transaction. A MappingContext is attached to the map only while compiling and
		/// evaluating. A node-set result arrives as an iterator in ni; any other result stays in o
		/// with ni null.
		/// </summary>
		private void biRunQuery_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Nothing happens without a map or with no query text.
			if( Map == null || biQuery.EditValue == null )
				return;

			// create the requestet navigator type
			XPathNavigator n = null;

			if( _curSourceDocSet != null )
				n = new MapDocNavigator( _curSourceDocSet );
			else
				n = new MapDocNavigator( _curSource );

			XPathNodeIterator ni = null;
			object o = null;
			
			// execute the query
			long lTime = DateTime.Now.Ticks;

			Quavito.Eva.Core.ITransaction ta = this.Context.App.WriteTransaction();
			using(ta)
			{

				try
				{
					MappingContext mc = new MappingContext(Map);
					mc.App = this.Context.App;
					_Map.Context = mc;
					// Compiling and evaluating inside the try means a syntax error or a failing
					// function only shows its message; returning disposes the transaction without
					// committing it.
					XPathExpression xpe = n.Compile( biQuery.EditValue.ToString() );
					xpe.SetContext( _Map.Context );
					o = n.Evaluate( xpe );
					ni = o as XPathNodeIterator;
					_Map.Context = null;
				}
				catch( Exception Ex )
				{
					MessageBox.Show( Ex.Message );
					return;
				}

				// process output in selected form
				double dTime = (DateTime.Now.Ticks - lTime) / 10000000.0;
				// The time includes the transaction start, compiling and evaluating, but not
				// building the result tree.
				biMessage.Caption = "XPath-Query took " + dTime.ToString() + " seconds";



				// The result tree is built before the commit, still inside the transaction.
				ShowIteratorTree( _tlQueryResult, ni, o );

				ta.Commit();
			}

			// after input ... show following tree
			_dwQueryResult.ShowDockWindow();
		}

		/// <summary>
		/// Overload for callers with only a node set.
		/// </summary>
		private void ShowIteratorTree( DevExpress.XtraTreeList.TreeList tl, XPathNodeIterator ni )
		{
			ShowIteratorTree( tl, ni, null );
		}

		/// <summary>
		/// Builds a "Query Results" root row whose value is the hit count, then one row per hit.
		/// The count is the iterator's Count for node sets, 1 for a scalar result and 0 when both
		/// are null. Example: count(//X) yields a number, so ni is null, the root shows 1 and a
		/// single "ValueResult" row holds the number.
		/// </summary>
		private void ShowIteratorTree( DevExpress.XtraTreeList.TreeList tl, XPathNodeIterator ni, Object o )
		{

			tl.BeginUpdate();
			// remove all previous nodes
			tl.ClearNodes();

			// we add another root Node
			int iHits = 0;
			if( ni != null )
				iHits = ni.Count;
			else if( o != null )
				iHits = 1;
			else
				iHits = 0;

			DevExpress.XtraTreeList.Nodes.TreeListNode tn_Global = tl.AppendNode( new Object[]{ "Query Results", iHits }, null);
			tn_Global.ImageIndex = tn_Global.SelectImageIndex = 2;

			if( ni != null )
			{
				while( ni.MoveNext() )
				{
					DevExpress.XtraTreeList.Nodes.TreeListNode tn = tl.AppendNode( new Object[]{ ni.Current.Name, ni.Current.Value }, tn_Global );
					tn.ImageIndex = tn.SelectImageIndex = 1;

					// A clone is walked, so moving to attributes and children does not disturb the
					// iterator's own position.
					XPathNavigator nav = ni.Current.Clone();
					if( nav.MoveToFirstAttribute() )
					{
						do
						{
							tn_Global.TreeList.AppendNode( new Object[]{ nav.Name, nav.Value }, tn );
						}
						while( nav.MoveToNextAttribute() );
						// Back from the attribute axis to the element, so ShowChilds starts from
						// its children.
						nav.MoveToParent();
					}

					ShowChilds( tn, nav );
				}
			}
			else if( o != null )
			{
				tn_Global.TreeList.AppendNode( new Object[]{ "ValueResult", o }, tn_Global );
			}

			tl.FocusedNode = tn_Global;
			tl.FullExpand();
			tl.EndUpdate();
		}

		/// <summary>
		/// Appends each child of n as a row, with its attributes as rows below it, recursing into
		/// children that have children of their own. n is moved onto its children, so callers pass
		/// a clone. A node without children adds nothing.
		/// </summary>
		private void ShowChilds( DevExpress.XtraTreeList.Nodes.TreeListNode n_parent, XPathNavigator n )
		{

			if( !n.MoveToFirstChild() )
				return;
			do
			{
				DevExpress.XtraTreeList.Nodes.TreeListNode tn = n_parent.TreeList.AppendNode( new Object[]{ n.Name, n.Value }, n_parent);

				if( n.MoveToFirstAttribute() )
				{
					do
					{
						n_parent.TreeList.AppendNode( new Object[]{ n.Name, n.Value }, tn );
					}
					while( n.MoveToNextAttribute() );
					n.MoveToParent();
				}

				if( n.HasChildren )
				{
					tn.ImageIndex = tn.SelectImageIndex = 1;
					// Recursing on a clone keeps n at this level, so MoveToNext continues with the
					// right sibling.
					XPathNavigator n_clone = n.Clone();
					ShowChilds( tn, n_clone );
				}
			}
			while( n.MoveToNext() );
		}

		/// <summary>
		/// Called by the mapping during ExecuteStepped before steps; the handler focuses the rule
		/// about to run and lets one step through per NextStep click.
		/// </summary>
		private void Map_OnDebugNextStep(object sender, DebugNextStepEventArgs e)
		{
			// this loop is neccessary, to stay alive in Windows (you cant check the form and breaks 
			// any messages being sent to the form - crash
			System.Windows.Forms.Application.DoEvents();  
			
			// if current next step switched, 
			// select the next script in MappingTree
			if( _next_step != e.NextStep )
			{
				// The row was linked in AppendMapChilds; a step with no row in its Tag, such as
				// the root rule set, leaves the focus unchanged.
				DevExpress.XtraTreeList.Nodes.TreeListNode tn = e.NextStep.Tag as DevExpress.XtraTreeList.Nodes.TreeListNode;
				if( tn != null )
				{
					tn.TreeList.FocusedNode = tn;
					tn.Expanded = true;
					tn.TreeList.MakeNodeVisible(tn );
				}
				_next_step = e.NextStep;
			}

			// this loop is neccessary, to stay alive in Windows (you cant check the form and breaks 
			// any messages being sent to the form - crash
			System.Windows.Forms.Application.DoEvents();
	

			// Clearing the flag before granting the step means one click yields one step.
			if( _do_next_step )
			{
				_do_next_step = false;
				e.DoStep = true;
			}
		}

		private void biMapNextStep_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Has no effect by itself; the next Map_OnDebugNextStep call picks the flag up.
			_do_next_step = true;
		}

		#region AddSourceTargetObject
		/// <summary>
		/// Same as Doc_OnElementInserted but for elements the stepped mapping writes into the
		/// target document, shown in tlTargetObject.
		/// </summary>
		private void TargetDoc_OnElementInserted(object sender, ElementEventArgs eArgs)
		{

			MapObjectElement moe = eArgs.Element;

			DevExpress.XtraTreeList.Nodes.TreeListNode parent = null;
			DevExpress.XtraTreeList.Nodes.TreeListNode tn_added = null;

			// Sehr unschön!! Macht array müll!!
			while( moe.Parent != null )
			{
				moe = moe.Parent;
				if( moe.Tag is DevExpress.XtraTreeList.Nodes.TreeListNode )
				{
					parent = moe.Tag as DevExpress.XtraTreeList.Nodes.TreeListNode;
					break;
				}
			};

			moe = eArgs.Element;
			
			tn_added = tlTargetObject.AppendNode( new Object[]{ moe.Name }, parent );
			tn_added.Tag = moe;
			moe.Tag = tn_added;

			UpdateElement( moe, true );
		}

		private void TargetDoc_OnCurrentSet(object sender, ElementEventArgs e)
		{
			// Refreshes the target element the mapping makes current, with focus handling.
			UpdateElement( e.Element, true );
		}

		private void biTOReload_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Rebuilds the target rows from the root of Map.TargetDoc.
			UpdateElement( _Map.TargetDoc.Root, true );
		}

		#endregion AddSourcePbjects

		/// <summary>
		/// Runs the whole mapping inside a write transaction and shows every resulting target
		/// document. On an exception the message is shown and the handler returns: the transaction
		/// is disposed uncommitted, the target tree keeps its old content and Run Stepped stays as
		/// it was.
		/// </summary>
		private void biRunReal_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			MappingContext mc = new MappingContext(Map);
			mc.App = this.Context.App;
			// assign function library, parameters and partners
			Map.Context = mc;
			Map.LogContext = _lc;

			// if source is a DocSet execute in case of standard documents
			if( _curSourceDocSet != null )
				Map.InitializeExecute( _curSourceDocSet );
			else
				Map.InitializeExecute( _curSource );

			long lTimeStart = DateTime.Now.Ticks;
			try
			{
				Quavito.Eva.Core.ITransaction ta = this.Context.App.WriteTransaction();
				using(ta)
				{
					// Commit is reached only if Execute returns without an exception.
					Map.Execute();
					ta.Commit();
				}
			}
			catch( Exception Ex )
			{
				MessageBox.Show( Ex.Message );
				return;
			}
			// a stepped run goes over the source document of this run
			biRunStepped.Enabled = true;

			//direct message
			double dTimeElapsed = (DateTime.Now.Ticks - lTimeStart ) /  10000000.0;
			biMessage.Caption = "Mapping took " + dTimeElapsed.ToString() + " seconds";
			_lc.Trace( biMessage.Caption );

			// save the target object and ... (see target objectSave
			_curTarget = Map.TargetDoc;

			// rebuild the whole tree again
			tlTargetObject.BeginUpdate();
			// remove all nodes
			tlTargetObject.ClearNodes();

			// One top-level row per document in Map.TargetDocumentSet that has a root, shown only
			// when Map.TargetDoc and its root are set.
			if( _curTarget != null && _curTarget.Root != null )
			{
				foreach( MapObjectDocument mod in Map.TargetDocumentSet )
				{
					MapObjectElement moe = mod.Root;
					if( moe != null )
					{
						DevExpress.XtraTreeList.Nodes.TreeListNode tn = tlTargetObject.AppendNode( 
							new Object[]{ moe.Name}, null);
						tn.Tag = moe;
						moe.Tag = tn;

						UpdateElement( moe, false );
					}
				}
			}
			
			tlTargetObject.EndUpdate();
			dwTargetObject.ShowDockWindow();

		}

		/// <summary>
		/// Reads one source object from a file, with the reader chosen by the dialog's filter
		/// index. A read failure is only logged, leaving mo null, and SetCurrentSourceDoc(null)
		/// then clears the source tree. Each opened file is added to the recent-file menu.
		/// </summary>
		private void biOpenObject_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			bool configured = false;

			if( ofdObject.ShowDialog(this) != DialogResult.OK )
				return;
			FileStream fsY = new FileStream( ofdObject.FileName, FileMode.Open, FileAccess.Read, FileShare.Read, 32 * 1024 );

			// select the appropriate reader object from filter format
			MapObjectDocument mo = null;
			IObjectReader ior = null;
			// FilterIndex is 1-based and follows the order of the resource filter string; indexes
			// 2 and 7 both give XmlObjectReader, and any index outside 1 to 9 leaves ior null.
			switch( ofdObject.FilterIndex )
			{
				case(1):
					ior = new EdifactObjectReader();
					break;
				case(2):
					ior = new XmlObjectReader();
					break;
				case(3):
					ior = new SDFObjectReaderEx();
					break;
				case(4):
					ior = new FixedLengthObjectReaderEx();
					break;
				case(5):
					// The SAP reader comes from a plugin loaded by type name; when it cannot be
					// created, ior stays null and the message below is shown.
					ior = PluginManager.CreateInstance("ixneVio.Sap.SapIDocObjectReader") as IObjectReader ;
					break;
				case(6):
					ior = new AnsiX12ObjectReader();
					break;
				case(7):
					ior = new XmlObjectReader();
					break;
				case(8):
					ior = new ediBoxInhouseObjectReader();
					break;
				case(9):
					// The configured reader is already bound to the stream, so configured skips
					// Initialize below.
					ior = this.GetConfiguredReader(fsY);
					configured = true;
					break;
			}
			if( ior == null )
			{
				MessageBox.Show("No reader defined for selection");
				return;
			}
			if(ior is ILoggingObject)
				(ior as ILoggingObject).Log = _lc;
			_lc.Info("Starting {0}", ior.GetType().FullName);
			if( !configured )
				ior.Initialize( fsY, null );
			long lTimeStart = DateTime.Now.Ticks;
			try
			{
				// The map's source type decides the object built; a result that is not a
				// MapObjectDocument becomes null.
				mo = ior.ReadNextObject( Map.SourceObjectMeta.MapObjectType ) as MapObjectDocument;
			}
			catch( Exception Ex )
			{
				_lc.Exception( Ex );
			}
			double dTimeElapsed = (DateTime.Now.Ticks - lTimeStart ) /  10000000.0;
			biMessage.Caption = "OpenObject took " + dTimeElapsed.ToString() + " seconds";
			_lc.Info("ReadObject took {0} seconds", dTimeElapsed.ToString() );

			// Closed whether the read succeeded or not, since read exceptions are caught above.
			fsY.Close();

			// write the recent file menu file to PopupMenue
			BarButtonItem biRecentFile = new BarButtonItem( bm, ofdObject.FileName );
			_pmLastOpenedFiles.AddItem( biRecentFile );
			// The recent entry's click handler only shows the path; it does not reload the file.
			biRecentFile.ItemClick += new ItemClickEventHandler(biOpenRecentFile_ItemClick);

			// all was successfull - se the curSouce and ... (see curSource for line)
			this.SetCurrentSourceDoc( mo);
		}

		/// <summary>
		/// Inside a read transaction the user picks a reader by Name from the MapDef node, or from
		/// the application node when MapDef is null; cancelling returns null. The result is already
		/// bound to s.
		/// </summary>
		private IObjectReader GetConfiguredReader( System.IO.Stream s)
		{
			IObjectReader ior = null;
			Quavito.Eva.Core.ITransaction ta = this.Context.App.ReadTransaction();
			using(ta)
			{
				Node node = this.Context.App.Node;
				if(MapDef != null)
					node = MapDef.Node;

				CoreObjectReader cor = (CoreObjectReader)SelectorForm.Select(node.GetAccessableReaders(), "Name");
				if(cor != null)
					ior = Utils.GetConfiguredReader( cor , s);
			}

			return ior; 
		}

		/// <summary>
		/// Writer counterpart of GetConfiguredReader: same node choice and selection, with null on
		/// cancel.
		/// </summary>
		private IObjectWriter GetConfiguredWriter( System.IO.Stream s)
		{
			IObjectWriter iow = null;
			Quavito.Eva.Core.ITransaction ta = this.Context.App.ReadTransaction();
			using(ta)
			{
				Node node = this.Context.App.Node;
				if(MapDef != null)
					node = MapDef.Node;

				CoreObjectWriter cow = (CoreObjectWriter)SelectorForm.Select(node.GetAccessableWriters(), "Name");
				if(cow != null)
					iow = Utils.GetConfiguredWriter( cow , s);
			}

			return iow; 
		}

	
		private void biSaveObject_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Writes _curTarget, which Run, Run Stepped or a target load set.
			this.WriteObject(_curTarget, "Save target object as ...");
		}

		/// <summary>
		/// Writes o with the writer chosen by the save dialog's filter index. FileMode.Create
		/// truncates an existing file as soon as the dialog is confirmed. Errors from Initialize or
		/// WriteObject are shown, and the stream is closed afterwards.
		/// </summary>
		private void WriteObject( object o, string caption)
		{
			bool configured = false;

			if( o == null )
			{
				System.Windows.Forms.MessageBox.Show("No object to save!");
				return;
			}

			sfdSaveObject.Title = caption;
			if( sfdSaveObject.ShowDialog( this ) != DialogResult.OK )
				return;
			FileStream fsY = new FileStream( sfdSaveObject.FileName, FileMode.Create, FileAccess.Write, FileShare.None, 32 * 1024 );

			// select the appropriate writer object from filter format
			IObjectWriter iow = null;
			
			switch( sfdSaveObject.FilterIndex )
			{
				case(1):
					iow = new EdifactObjectWriter();
					break;
				case(2):
					iow = new XmlObjectWriter();
					break;
				case(3):
					iow = new SDFObjectWriter();
					break;
				case(4):
					iow = new FixedLengthObjectWriter();
					break;
				case(5):
					iow = PluginManager.CreateInstance("ixneVio.Sap.SapIDocObjectWriter") as IObjectWriter ;
					break;
				case(6):
					iow = new AnsiX12ObjectWriter();
					break;
				case(7):
					
					 XmlObjectWriter xmlow = new XmlObjectWriter();
					// Index 7 differs from index 2 only in the XMLBehaviour setting of the XML
					// writer.
					xmlow.XMLBehaviour = XmlObjectWriter.XMLProperty.CDaten;
					iow = xmlow;
					break;
				case(8):
					iow = new ediBoxInhouseObjectWriter();
					break;
				case(9):
					iow = GetConfiguredWriter( fsY );
					configured = true;
					break;

			}

			if( iow == null )
			{
				// Reached for a plugin that cannot be created, a cancelled configured-writer
				// choice, or an index outside 1 to 9.
				System.Windows.Forms.MessageBox.Show( this, "Unable to get ObjectWriter for Filter No. " + sfdSaveObject.FilterIndex );
				return;
			}
			if(iow is ILoggingObject)
				(iow as ILoggingObject).Log = _lc;

			try
			{
				if( !configured )
					iow.Initialize( fsY, null );
				// The object is passed with an as-cast, so a value that is not an
				// IMapObjectDocument arrives as null.
				iow.WriteObject( o as IMapObjectDocument );
			}
			catch( Exception Ex )
			{
				System.Windows.Forms.MessageBox.Show( this, Ex.Message );
			}

			fsY.Close();
			
		}

		//
		// onClose
		//
		// catches close event for safe resource releasing
		//
		public void OnClose(object sender, System.ComponentModel.CancelEventArgs args)
		{
			// Clears the source document on close; any exception from Clear is swallowed so
			// closing goes on.
			if( _curSource != null )
			{
				try
				{
					_curSource.Clear();
				}
				catch{}
			}

			dwSource.Visible = false;
			// Works on index 0 each time, so it relies on each assignment removing that window
			// from bm.DockWindows; otherwise the loop would never end.
			while( bm.DockWindows.Count > 0 )
				((DevExpress.XtraBars.BarDockWindow)bm.DockWindows[0]).Manager = null;
		}

		private void biOpenRecentFile_ItemClick(object sender, ItemClickEventArgs e)
		{
			MessageBox.Show( e.Item.Caption );
		}


		/// <summary>
		/// The user picks a plugin type implementing IBackendObjectReceiver; it is created, given
		/// the app, log and system variables where it supports them, and handed the target root's
		/// instance. Any failure, including having no target loaded, is only logged.
		/// </summary>
		private void biPushObject_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{

			Type[] tc = PluginManager.GetTypesByInterface( "IBackendObjectReceiver" );
			Type selectedType = SelectorForm.Select(tc, "FullName") as Type;
			if( selectedType != null )
			{
				// create the provider
				_lc.Info("Creationg BackendObject {0}", selectedType.FullName);
				try
				{
					IBackendObjectReceiver bor = PluginManager.CreateInstance( selectedType ) as IBackendObjectReceiver;
					if( bor is IAppBoundObject )
					{
						_lc.Trace("BackendObjectReceiver is AppBound; setting AppContext");
						(bor as IAppBoundObject).App = this.Context.App;
					}
					if( bor is ILoggingObject )
					{
						_lc.Trace("BackendObjectReceiver is LoggingObject; setting LogContext");
						(bor as ILoggingObject).Log = _lc;
					}
					if( bor is ISystemVariableConsumer )
					{
						// System variables are read from the application node inside a read
						// transaction.
						using(this.Context.App.ReadTransaction()){
							_lc.Trace("BackendObjectReceiver is ISystemVariableConsumer; setting Variables");
							(bor as ISystemVariableConsumer).Variables = this.Context.App.Node.GetSystemVariables();}
					}

					_lc.Trace("BackendObjectReceiver Created; Starting ReceiveObject");
					bool b = bor.ReceiveObject( _curTarget.Root.Instance as IMapObjectRoot );
					_lc.Info("Receive Object returned {0}", b);
				}
				catch(Exception Ex)
				{
					_lc.Exception( Ex );
				}
			}
		}



		/// <summary>
		/// The user picks an IMapObjectProvider plugin and, when it offers any, one of its
		/// selections; with none offered, selection stays null and is still passed to
		/// ProvideObject. The object returned is loaded into a source document and shown; failures
		/// are only logged.
		/// </summary>
		private void biRetrieveMapObject_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			Type[] tc = PluginManager.GetTypesByInterface( "IMapObjectProvider" );
			Type selectedType = SelectorForm.Select(tc, "FullName") as Type;
			if( selectedType != null )
			{
				// create the provider
				_lc.Info("Creating MapObjectProvider {0}", selectedType.FullName);
				try
				{
					IMapObjectProvider mop = PluginManager.CreateInstance( selectedType ) as IMapObjectProvider;
					if( mop is IAppBoundObject )
					{
						_lc.Trace("MapObjectProvider is AppBound; setting AppContext");
						(mop as IAppBoundObject).App = this.Context.App;
					}
					if( mop is ILoggingObject )
					{
						_lc.Trace("MapObjectProvider is LoggingObject; setting LogContext");
						(mop as ILoggingObject).Log = _lc;
					}

					_lc.Trace("MapObjectProvider Created; Starting GetSelections");

					string[] selections = mop.GetAvailableSelections();
					string selection = null;
					if( selections != null && selections.Length > 0 )
					{
						selection = SelectorForm.Select( selections ) as string;
					}

					_lc.Trace("starting ProvideObject( {0} )", selection );
					IMapObjectRoot imor = mop.ProvideObject( selection );
					_lc.Info("Object provided is {0}", imor.GetType().Name );

					using(this.Context.App.ReadTransaction())
					{
						// Built and loaded inside a read transaction, typed by the map's source
						// meta.
						MapObjectDocument mod = new MapObjectDocument( Map.SourceObjectMeta );
						mod.LoadObject( imor );
						SetCurrentSourceDoc( mod );
					}
				}
				catch(Exception Ex)
				{
					_lc.Exception( Ex );
				}
			}
		}

		/// <summary>
		/// Makes doc the single current source and drops any document set; null leaves the source
		/// tree empty. Any exception is rethrown with a hint about the data type and the original
		/// message appended.
		/// </summary>
		public void SetCurrentSourceDoc( MapObjectDocument doc )
		{
		
			try
			{
				_curSource = doc;
				_curSourceDocSet = null;
				tlSourceObject.BeginUpdate();
				// remove all nodes
				tlSourceObject.ClearNodes();
				if( doc != null )
				{
					DevExpress.XtraTreeList.Nodes.TreeListNode tn = tlSourceObject.AppendNode( 
						new Object[]{ doc.Root.Name}, null);
					tn.Tag = doc.Root;
					doc.Root.Tag = tn;

					UpdateElement( doc.Root, false );
					tn.Expanded = true;

				}
				tlSourceObject.EndUpdate();
				dwSource.ShowDockWindow();
				
				
			
			}
			catch( Exception Ex )
			{
				throw new Exception("Can't create the Root Object. Maybe you have selected the wrong data type.  " + Ex.Message );
			}
		}

		/// <summary>
		/// Shows every document of the set as a top-level row and makes the first one _curSource.
		/// With an empty set the tree is cleared but _curSource and _curSourceDocSet keep their
		/// earlier values. Documents without a root stay in the set but get no row.
		/// </summary>
		private void SetCurrentSourceDocs( MapObjectDocumentSet docSet )
		{
		
			try
			{
				tlSourceObject.BeginUpdate();
				// remove all nodes
				tlSourceObject.ClearNodes();
				if( docSet.Count > 0 )
				{
					_curSource = docSet[0];
					_curSourceDocSet= docSet;
					foreach( MapObjectDocument doc in docSet )
						if( doc.Root!= null )
						{
							DevExpress.XtraTreeList.Nodes.TreeListNode tn = tlSourceObject.AppendNode( 
								new Object[]{ doc.Root.Name}, null);
							tn.Tag = doc.Root;
							doc.Root.Tag = tn;

							UpdateElement( doc.Root, false );
							tn.Expanded = true;

						}
				}
				tlSourceObject.EndUpdate();
				dwSource.ShowDockWindow();
				
				
			
			}
			catch( Exception Ex )
			{
				throw new Exception("Can't create the Root Object. Maybe you have selected the wrong data type.  " + Ex.Message );
			}
		}


		/// <summary>
		/// The user picks an IBackendObjectSender plugin; every object it sends is loaded as a
		/// source document and listed, and the one chosen becomes the current source. The sender is
		/// disposed after a choice, if it is disposable; failures are only logged.
		/// </summary>
		private void _biRetrieveBackendObject_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			
			Type[] tc = PluginManager.GetTypesByInterface( "IBackendObjectSender" );
			Type selectedType = SelectorForm.Select(tc, "FullName") as Type;
			if( selectedType != null )
			{
				// create the provider
				_lc.Info("Creating IBackendObjectSender {0}", selectedType.FullName);
				try
				{
					IBackendObjectSender bos = PluginManager.CreateInstance( selectedType ) as IBackendObjectSender;
					if( bos is IAppBoundObject )
					{
						_lc.Trace("IBackendObjectSender is AppBound; setting AppContext");
						(bos as IAppBoundObject).App = this.Context.App;
					}
					if( bos is ILoggingObject )
					{
						_lc.Trace("IBackendObjectSender is LoggingObject; setting LogContext");
						(bos as ILoggingObject).Log = _lc;
					}
					if( bos is ISystemVariableConsumer )
					{
						using(this.Context.App.ReadTransaction()){
							_lc.Trace("BackendObjectSender is ISystemVariableConsumer; setting Variables");
							(bos as ISystemVariableConsumer).Variables = this.Context.App.Node.GetSystemVariables();}
					}
					_lc.Trace("IBackendObjectSender Created; Initializing");
					// Initialize has to run before MoveNext enumerates the sender's objects.
					bos.Initialize( null );

					ArrayList al = new ArrayList();
					while( bos.MoveNext() )
					{
						MapObjectDocument mod = new MapObjectDocument( Map.SourceObjectMeta );
						mod.LoadObject( bos.Current );
						// The list text is the root name and the document number frame value
						// joined by a space, such as "ORDERS 4711"; SelectTuple keeps the document
						// with it.
						al.Add( new SelectTuple( mod.Root.Name + " " + mod.GetFrameValueString( MapFrameDocumentNumberAttribute.Key ), mod ) );
					}

					SelectTuple st = null;
					if( al != null && al.Count > 0 )
					{
						st = SelectorForm.Select( al ) as MapDebugger.SelectTuple;
					}
					
					// With no objects or a cancelled choice the handler returns here.
					if( st == null )
						return;
					_lc.Trace("Object selected: {0}", st.key );

					SetCurrentSourceDoc( st.doc );

					// indicate the end of the job to the sending object
					_lc.Trace("Finalizing IBackendObjectSender");
					if(bos is IDisposable)
						((IDisposable)bos).Dispose();
				}
				catch(Exception Ex)
				{
					_lc.Exception( Ex );
				}
			}

		}

		#region expand/collapse on mouse click
		/// <summary>
		/// Right click expands, middle click collapses, in each case only below the first top-level
		/// row.
		/// </summary>
		private void _tlSourceMeta_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if( e.Button == MouseButtons.Right )
			{
				if( _tlSourceMeta.Nodes.Count > 0 )
				{
					ExpandAllNodes( _tlSourceMeta.Nodes[0], false );
				}

			}
			else if( e.Button == MouseButtons.Middle )
			{
				if( _tlSourceMeta.Nodes.Count > 0 )
				{
					this.ExpandAllNodes( _tlSourceMeta.Nodes[0], true );
				}
			}
		}

		private void _tlTargetMeta_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if( e.Button == MouseButtons.Right )
			{
				if( _tlTargetMeta.Nodes.Count > 0 )
				{
					this.ExpandAllNodes( _tlTargetMeta.Nodes[0], false );
				}

			}
			else if( e.Button == MouseButtons.Middle )
			{
				if( _tlTargetMeta.Nodes.Count > 0 )
				{
					this.ExpandAllNodes( _tlTargetMeta.Nodes[0], true );
				}
			}
		}

		/// <summary>
		/// With a document set loaded, only the first document's rows react; the other top-level
		/// rows keep their state.
		/// </summary>
		private void tlSourceObject_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if( e.Button == MouseButtons.Right )
			{
				if( tlSourceObject.Nodes.Count > 0 )
				{
					ExpandAllNodes( tlSourceObject.Nodes[0], false );
				}

			}
			else if( e.Button == MouseButtons.Middle )
			{
				if( tlSourceObject.Nodes.Count > 0 )
				{
					this.ExpandAllNodes( tlSourceObject.Nodes[0], true );
				}
			}
		}

		private void tlTargetObject_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if( e.Button == MouseButtons.Right )
			{
				if( tlTargetObject.Nodes.Count > 0 )
				{
					this.ExpandAllNodes( tlTargetObject.Nodes[0], false );
				}

			}
			else if( e.Button == MouseButtons.Middle )
			{
				if( tlTargetObject.Nodes.Count > 0 )
				{
					this.ExpandAllNodes( tlTargetObject.Nodes[0], true );
				}
			}
		}
		#endregion expand/collapse on mouse click



		private void biSaveSource_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// With a document set loaded, only _curSource, the set's first document, is written.
			WriteObject(_curSource, "Save source object as ...");
		}

		/// <summary>
		/// Lets the user pick an analyzer and a file; the analyzer scans the file for documents,
		/// the user picks any number of them, and each is read with the analyzer's reader into one
		/// document set. The set becomes the current source.
		/// </summary>
		private void _biOpenAnalyzer_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			ixneVio.Data.EntityAnalyzer ea = null;
			Quavito.Eva.Core.ITransaction ta = this.Context.App.ReadTransaction();
			using(ta)
			{
				Node node = this.Context.App.Node;
				if(MapDef != null)
					node = MapDef.Node;

				ea = SelectorForm.Select(node.GetAccessableAnalyzers(), "Name") as ixneVio.Data.EntityAnalyzer;
			}

			if(ea == null)
				return;

			// Preselects filter 8 in the open dialog before it is shown.
			ofdObject.FilterIndex = 8;
			if( ofdObject.ShowDialog(this) != DialogResult.OK )
				return;
			FileStream fsY = new FileStream( ofdObject.FileName, FileMode.Open, FileAccess.Read, FileShare.Read, 32 * 1024 );

			IEntityAnalyzer iea = null;
			using(this.Context.App.ReadTransaction())
			{
				// Analyzer bound to the open stream; scanning reads through it, so each document
				// is later found again by seeking.
				iea = ixneVio.ClassLib.Utils.GetInitializedAnalyzer(ea, fsY);
			}

			ArrayList alDocumentConverter = new ArrayList();
			ArrayList alDocumentNames = new ArrayList();
			while( iea.ReadNext() )
			{
				if( iea.Current.NodeType == EntityNodeType.Document )
				{
					alDocumentConverter.Add( iea.Current );
					// The 1-based running number keeps labels unique even when type and number
					// repeat, which lets IndexOf below find the right entry; the third document,
					// of type X and number 12, is listed as "[3] X - 12".
					string s = String.Format(
						"[{0}] {1} - {2}", 
						alDocumentConverter.Count, 
						(iea.Current as IEntityDocument ).DocType, 
						(iea.Current as IEntityDocument ).DocNumber );

					alDocumentNames.Add(s);
				}
			}

			object[] sdocs = SelectorForm.SelectMulti( alDocumentNames );
			// No documents found or a cancelled choice ends here, with the stream closed.
			if( sdocs == null || sdocs.Length == 0 )
			{
				fsY.Close();
				return;
			}

			MapObjectDocumentSet mods = new MapObjectDocumentSet();
			IObjectReader ior = null;

			foreach(string documentName in sdocs)
			{
				_lc.Info( "Start reading {0}", documentName );


				long lTimeStart = DateTime.Now.Ticks;

				// set position in stream to appropriate ediDocument
				int i = alDocumentNames.IndexOf(documentName);
				IEntityDocument entityDocument = alDocumentConverter[i] as IEntityDocument;
				// Moves the shared stream back to where the analyzer found the document, so the
				// new reader starts there.
				fsY.Seek( entityDocument.Offset, System.IO.SeekOrigin.Begin);

				// read document
				using(this.Context.App.ReadTransaction())
				{
					// A new reader is configured over the same stream for each selected document.
					ior = Utils.GetConfiguredReader( ea.CoreObjectReader, fsY );
					if( ior is ILoggingObject )
						(ior as ILoggingObject).Log = _lc;
				}
				MapObjectDocument mo = ior.ReadNextObject( Map.SourceObjectMeta.MapObjectType ) as MapObjectDocument;
				double dTimeElapsed = (DateTime.Now.Ticks - lTimeStart ) /  10000000.0;
				biMessage.Caption = "OpenObject took " + dTimeElapsed.ToString() + " seconds";
				_lc.Info("ReadObject took {0} seconds", dTimeElapsed.ToString() );
				mods.Add( mo );
			}
			// all was successfull - se the curSouce and ... (see curSource for line)
			this.SetCurrentSourceDocs(mods);
			// Closed only after every selected document has been read.
			fsY.Close();
		}

		/// <summary>
		/// Rules that are disabled get the DisabledRule style; enabled rules with a disabled direct
		/// parent get DisabledSubRule. Only the direct parent is checked: an enabled rule under an
		/// enabled set inside a disabled set keeps the default style. Rows without a rule in their
		/// Tag, such as selector rows, return early.
		/// </summary>
		private void tlMapping_CustomDrawNodeCell(object sender, DevExpress.XtraTreeList.CustomDrawNodeCellEventArgs e)
		{
			IRuleExec ire = e.Node.Tag as IRuleExec;
			if( ire == null )
				return;
			if( ire.IsDisabled )
			{
				// set disabled style
				e.Style = this.tlMapping.GetStyleByName("DisabledRule");
			}
			else
			{
				if( e.Node.ParentNode != null && e.Node.ParentNode.Tag is IRuleExec  )
				{
					if( (e.Node.ParentNode.Tag as IRuleExec).IsDisabled )
					{
						// set sub-disabled style
						e.Style = this.tlMapping.GetStyleByName("DisabledSubRule");
					}
				}
			}
		}

		#region doubleclick on node
		/// <summary>
		/// Any double click opens a new window the size of this control, with a content browser
		/// showing _curSource as a whole, whichever row was clicked.
		/// </summary>
		private void tlSourceObject_DoubleClick(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Form winFrm = new Form();
			winFrm.Size = this.Size;

			Common.MapObjectContentBrowser2 sCoreBrw = new Common.MapObjectContentBrowser2();

			winFrm.Controls.Add(sCoreBrw);
			sCoreBrw.Dock = DockStyle.Fill;
			winFrm.Show();

			// The document is assigned after the window is shown.
			sCoreBrw.Document = this._curSource;


		}
		#endregion dclick on node

		/// <summary>
		/// Same as biOpenObject, but the object is read with the map's target type and becomes the
		/// current target.
		/// </summary>
		private void biOpenTagetObject_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			bool configured = false;

			if( ofdObject.ShowDialog(this) != DialogResult.OK )
				return;
			FileStream fsY = new FileStream( ofdObject.FileName, FileMode.Open, FileAccess.Read, FileShare.Read, 32 * 1024 );

			// select the appropriate reader object from filter format
			MapObjectDocument mo = null;
			IObjectReader ior = null;
			switch( ofdObject.FilterIndex )
			{
				case(1):
					ior = new EdifactObjectReader();
					break;
				case(2):
					ior = new XmlObjectReader();
					break;
				case(3):
					ior = new SDFObjectReaderEx();
					break;
				case(4):
					ior = new FixedLengthObjectReaderEx();
					break;
				case(5):
					ior = PluginManager.CreateInstance("ixneVio.Sap.SapIDocObjectReader") as IObjectReader ;
					break;
				case(6):
					ior = new AnsiX12ObjectReader();
					break;
				case(7):
					ior = new XmlObjectReader();
					break;
				case(8):
					ior = new ediBoxInhouseObjectReader();
					break;
				case(9):
					ior = this.GetConfiguredReader(fsY);
					configured = true;
					break;
			}
			if( ior == null )
			{
				MessageBox.Show("No reader defined for selection");
				return;
			}
			if(ior is ILoggingObject)
				(ior as ILoggingObject).Log = _lc;
			_lc.Info("Starting {0}", ior.GetType().FullName);
			if( !configured )
				ior.Initialize( fsY, null );
			long lTimeStart = DateTime.Now.Ticks;
			try
			{
				// Typed by the target meta, so the result matches what the mapping would produce.
				mo = ior.ReadNextObject( Map.TargetObjectMeta.MapObjectType ) as MapObjectDocument;
			}
			catch( Exception Ex )
			{
				_lc.Exception( Ex );
			}
			double dTimeElapsed = (DateTime.Now.Ticks - lTimeStart ) /  10000000.0;
			biMessage.Caption = "OpenObject took " + dTimeElapsed.ToString() + " seconds";
			_lc.Info("ReadObject took {0} seconds", dTimeElapsed.ToString() );

			fsY.Close();

			// write the recent file menu file to PopupMenue
			BarButtonItem biRecentFile = new BarButtonItem( bm, ofdObject.FileName );
			_pmLastOpenedFiles.AddItem( biRecentFile );
			biRecentFile.ItemClick += new ItemClickEventHandler(biOpenRecentFile_ItemClick);

			// all was successfull - set the current target
			this.SetCurrentTargetDoc( mo);
		}

		/// <summary>
		/// Makes doc the current target and rebuilds tlTargetObject; null leaves it empty. Errors
		/// are rethrown with the same hint as the source version.
		/// </summary>
		public void SetCurrentTargetDoc( MapObjectDocument doc )
		{
		
			try
			{
				// The finally block resets the flag even when building the tree throws.
				_updateTarget = true;
				_curTarget = doc;
				tlTargetObject.BeginUpdate();
				// remove all nodes
				tlTargetObject.ClearNodes();
				if( doc != null )
				{
					DevExpress.XtraTreeList.Nodes.TreeListNode tn = tlTargetObject.AppendNode( 
						new Object[]{ doc.Root.Name}, null);
					tn.Tag = doc.Root;
					doc.Root.Tag = tn;

					UpdateElement( doc.Root, false );
					tn.Expanded = true;

				}
				tlTargetObject.EndUpdate();
				dwTargetObject.ShowDockWindow();
			}
			catch( Exception Ex )
			{
				throw new Exception("Can't create the Root Object. Maybe you have selected the wrong data type.  " + Ex.Message );
			}
			finally
			{
				_updateTarget = false;
			}
		}

		/// <summary>
		/// Same as _biRetrieveBackendObject_ItemClick, except that objects are loaded with the
		/// target meta and the chosen one becomes the current target.
		/// </summary>
		private void _biRetrieveBackendObjectTarget_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{

			Type[] tc = PluginManager.GetTypesByInterface( "IBackendObjectSender" );
			Type selectedType = SelectorForm.Select(tc, "FullName") as Type;
			if( selectedType != null )
			{
				// create the provider
				_lc.Info("Creating IBackendObjectSender {0}", selectedType.FullName);
				try
				{
					IBackendObjectSender bos = PluginManager.CreateInstance( selectedType ) as IBackendObjectSender;
					if( bos is IAppBoundObject )
					{
						_lc.Trace("IBackendObjectSender is AppBound; setting AppContext");
						(bos as IAppBoundObject).App = this.Context.App;
					}
					if( bos is ILoggingObject )
					{
						_lc.Trace("IBackendObjectSender is LoggingObject; setting LogContext");
						(bos as ILoggingObject).Log = _lc;
					}
					if( bos is ISystemVariableConsumer )
					{
						using(this.Context.App.ReadTransaction()){
							_lc.Trace("BackendObjectSender is ISystemVariableConsumer; setting Variables");
							(bos as ISystemVariableConsumer).Variables = this.Context.App.Node.GetSystemVariables();}
					}
					_lc.Trace("IBackendObjectSender Created; Initializing");
					bos.Initialize( null );

					ArrayList al = new ArrayList();
					while( bos.MoveNext() )
					{
						MapObjectDocument mod = new MapObjectDocument( Map.TargetObjectMeta );
						mod.LoadObject( bos.Current );
						al.Add( new SelectTuple( mod.Root.Name + " " + mod.GetFrameValueString( MapFrameDocumentNumberAttribute.Key ), mod ) );
					}

					SelectTuple st = null;
					if( al != null && al.Count > 0 )
					{
						st = SelectorForm.Select( al ) as MapDebugger.SelectTuple;
					}
					
					if( st == null )
						return;
					_lc.Trace("Object selected: {0}", st.key );

					SetCurrentTargetDoc( st.doc );

					// indicate the end of the job to the sending object
					_lc.Trace("Finalizing IBackendObjectSender");
					if(bos is IDisposable)
						((IDisposable)bos).Dispose();
				}
				catch(Exception Ex)
				{
					_lc.Exception( Ex );
				}
			}

		}

		#region inner helper classes
		/// <summary>
		/// Pairs the list text with its document, so selection lists can show text and return the
		/// document.
		/// </summary>
		private class SelectTuple
		{
			public string key;
			public MapObjectDocument doc;

			public SelectTuple( string k, MapObjectDocument d)
			{
				key = k;
				doc = d;
			}

			/// <summary>
			/// SelectorForm lists each entry by this text.
			/// </summary>
			public override string ToString()
			{
				return key;
			}

		}
		#endregion inner helper classes
	}
}
