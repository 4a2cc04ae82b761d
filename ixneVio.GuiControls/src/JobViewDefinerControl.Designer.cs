namespace ixneVio.GuiControls {
	using System;
	using System.Drawing;
	using System.Resources;
	using System.Windows.Forms;
	using System.ComponentModel;

	using DevExpress.XtraBars;
	using DevExpress.XtraEditors;
	using DevExpress.XtraNavBar;
	using DevExpress.XtraNavBar.ViewInfo;
	using DevExpress.XtraBars.Docking;

	using ixneVio.ClassLib;
	using ixneVio.BaseLib;

	using MindFusion.FlowChartX;

	public partial class JobViewDefinerControl : ixneVio.GuiApi.ViewControl {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing && (components != null) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(JobViewDefinerControl));
            this.bm = new DevExpress.XtraBars.BarManager();
            this.ToolBar = new DevExpress.XtraBars.Bar();
            this.biPrint = new DevExpress.XtraBars.BarButtonItem();
            this.biExImport = new DevExpress.XtraBars.BarSubItem();
            this.biExport = new DevExpress.XtraBars.BarButtonItem();
            this.biImport = new DevExpress.XtraBars.BarButtonItem();
            this.biDockWindowList = new DevExpress.XtraBars.BarToolbarsListItem();
            this.biAutoLayout = new DevExpress.XtraBars.BarButtonItem();
            this._biZoomIn = new DevExpress.XtraBars.BarButtonItem();
            this._biZoomOut = new DevExpress.XtraBars.BarButtonItem();
            this.StatusBar = new DevExpress.XtraBars.Bar();
            this.biMessage = new DevExpress.XtraBars.BarStaticItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.imlToolBar = new System.Windows.Forms.ImageList(this.components);
            this.biSave = new DevExpress.XtraBars.BarButtonItem();
            this.biDeleteObject = new DevExpress.XtraBars.BarButtonItem();
            this.fc = new MindFusion.FlowChartX.FlowChart();
            this.pmFlowChart = new DevExpress.XtraBars.PopupMenu();
            this.pg = new System.Windows.Forms.PropertyGrid();
            this.ofdImport = new System.Windows.Forms.OpenFileDialog();
            this.sfdExport = new System.Windows.Forms.SaveFileDialog();
            this.nbc = new DevExpress.XtraNavBar.NavBarControl();
            this.imlWorkflow = new System.Windows.Forms.ImageList(this.components);
            this.imlComponents = new System.Windows.Forms.ImageList(this.components);
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager();
            this.panelContainer1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel2 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel2_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanel1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            ((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmFlowChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            this.panelContainer1.SuspendLayout();
            this.dockPanel2.SuspendLayout();
            this.dockPanel2_Container.SuspendLayout();
            this.dockPanel1.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // view
            // 
            this.view.ApplicationType = typeof(ixneVio.Data.Application);
            this.view.DataType = typeof(ixneVio.Data.JobDef);
            this.view.Description = "Job Definition";
            this.view.Assigned += new Quavito.Eva.Gui.ViewEventHandler(this.view_Assigned);
            // 
            // bm
            // 
            this.bm.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.ToolBar,
            this.StatusBar});
            this.bm.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            new DevExpress.XtraBars.BarManagerCategory("StatusBar", new System.Guid("ff06de2f-bc8d-401b-a897-4708857309b2")),
            new DevExpress.XtraBars.BarManagerCategory("ToolBar", new System.Guid("10efbea0-18ec-40ac-abdd-d5a00bfa32b2")),
            new DevExpress.XtraBars.BarManagerCategory("PopupMenu", new System.Guid("ba9939d1-ebdb-4bc0-8562-d60265f81734"))});
            this.bm.DockControls.Add(this.barDockControlTop);
            this.bm.DockControls.Add(this.barDockControlBottom);
            this.bm.DockControls.Add(this.barDockControlLeft);
            this.bm.DockControls.Add(this.barDockControlRight);
            this.bm.Form = this;
            this.bm.Images = this.imlToolBar;
            this.bm.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.biSave,
            this.biPrint,
            this.biMessage,
            this.biDockWindowList,
            this.biImport,
            this.biExport,
            this.biDeleteObject,
            this.biExImport,
            this.biAutoLayout,
            this._biZoomIn,
            this._biZoomOut});
            this.bm.MaxItemId = 13;
            this.bm.StatusBar = this.StatusBar;
            // 
            // ToolBar
            // 
            this.ToolBar.BarName = "ToolBar";
            this.ToolBar.DockCol = 0;
            this.ToolBar.DockRow = 0;
            this.ToolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.ToolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.biPrint, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(this.biExImport, true),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.biDockWindowList, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.biAutoLayout, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(this._biZoomIn, true),
            new DevExpress.XtraBars.LinkPersistInfo(this._biZoomOut)});
            this.ToolBar.Text = "ToolBar";
            // 
            // biPrint
            // 
            this.biPrint.Caption = "&Print";
            this.biPrint.CategoryGuid = new System.Guid("10efbea0-18ec-40ac-abdd-d5a00bfa32b2");
            this.biPrint.Id = 1;
            this.biPrint.ImageIndex = 1;
            this.biPrint.Name = "biPrint";
            this.biPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biPrint_ItemClick);
            // 
            // biExImport
            // 
            this.biExImport.Caption = "Import / Export";
            this.biExImport.CategoryGuid = new System.Guid("10efbea0-18ec-40ac-abdd-d5a00bfa32b2");
            this.biExImport.Id = 9;
            this.biExImport.ImageIndex = 5;
            this.biExImport.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.biExport),
            new DevExpress.XtraBars.LinkPersistInfo(this.biImport)});
            this.biExImport.Name = "biExImport";
            this.biExImport.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // biExport
            // 
            this.biExport.Caption = "Export";
            this.biExport.CategoryGuid = new System.Guid("10efbea0-18ec-40ac-abdd-d5a00bfa32b2");
            this.biExport.Id = 6;
            this.biExport.ImageIndex = 6;
            this.biExport.Name = "biExport";
            this.biExport.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.biExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biExport_ItemClick);
            // 
            // biImport
            // 
            this.biImport.Caption = "Import";
            this.biImport.CategoryGuid = new System.Guid("10efbea0-18ec-40ac-abdd-d5a00bfa32b2");
            this.biImport.Id = 5;
            this.biImport.ImageIndex = 5;
            this.biImport.Name = "biImport";
            this.biImport.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.biImport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biImport_ItemClick);
            // 
            // biDockWindowList
            // 
            this.biDockWindowList.Caption = "Dock Windows";
            this.biDockWindowList.CategoryGuid = new System.Guid("10efbea0-18ec-40ac-abdd-d5a00bfa32b2");
            this.biDockWindowList.Id = 4;
            this.biDockWindowList.ImageIndex = 4;
            this.biDockWindowList.Name = "biDockWindowList";
            this.biDockWindowList.ShowDockWindows = true;
            this.biDockWindowList.ShowToolbars = false;
            // 
            // biAutoLayout
            // 
            this.biAutoLayout.Caption = "Auto Layout";
            this.biAutoLayout.CategoryGuid = new System.Guid("10efbea0-18ec-40ac-abdd-d5a00bfa32b2");
            this.biAutoLayout.Id = 10;
            this.biAutoLayout.ImageIndex = 6;
            this.biAutoLayout.Name = "biAutoLayout";
            this.biAutoLayout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biAutoLayout_ItemClick);
            // 
            // _biZoomIn
            // 
            this._biZoomIn.Caption = "Zoom In";
            this._biZoomIn.CategoryGuid = new System.Guid("10efbea0-18ec-40ac-abdd-d5a00bfa32b2");
            this._biZoomIn.Id = 11;
            this._biZoomIn.ImageIndex = 8;
            this._biZoomIn.Name = "_biZoomIn";
            this._biZoomIn.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this._biZoomIn_ItemClick);
            // 
            // _biZoomOut
            // 
            this._biZoomOut.Caption = "Zoom Out";
            this._biZoomOut.CategoryGuid = new System.Guid("10efbea0-18ec-40ac-abdd-d5a00bfa32b2");
            this._biZoomOut.Id = 12;
            this._biZoomOut.ImageIndex = 9;
            this._biZoomOut.Name = "_biZoomOut";
            this._biZoomOut.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this._biZoomOut_ItemClick);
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
            this.StatusBar.OptionsBar.DrawSizeGrip = true;
            this.StatusBar.OptionsBar.UseWholeRow = true;
            this.StatusBar.Text = "StatusBar";
            // 
            // biMessage
            // 
            this.biMessage.Caption = "Message";
            this.biMessage.CategoryGuid = new System.Guid("ff06de2f-bc8d-401b-a897-4708857309b2");
            this.biMessage.Id = 3;
            this.biMessage.Name = "biMessage";
            this.biMessage.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // imlToolBar
            // 
            this.imlToolBar.ImageSize = new System.Drawing.Size(16, 16);
            this.imlToolBar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlToolBar.ImageStream")));
            this.imlToolBar.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // biSave
            // 
            this.biSave.Caption = "&Save";
            this.biSave.CategoryGuid = new System.Guid("10efbea0-18ec-40ac-abdd-d5a00bfa32b2");
            this.biSave.Id = 0;
            this.biSave.ImageIndex = 0;
            this.biSave.Name = "biSave";
            this.biSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biSave_ItemClick);
            // 
            // biDeleteObject
            // 
            this.biDeleteObject.Caption = "Delete Object";
            this.biDeleteObject.CategoryGuid = new System.Guid("ba9939d1-ebdb-4bc0-8562-d60265f81734");
            this.biDeleteObject.Id = 7;
            this.biDeleteObject.ImageIndex = 7;
            this.biDeleteObject.Name = "biDeleteObject";
            this.biDeleteObject.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biDeleteObject_ItemClick);
            // 
            // fc
            // 
            this.fc.ActiveMnpColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.fc.ActiveObject = null;
            this.fc.AlignToGrid = true;
            this.fc.AllowDrop = true;
            this.fc.AllowInplaceEdit = false;
            this.fc.AllowLinksRepeat = false;
            this.fc.AllowRefLinks = false;
            this.fc.AntiAlias = System.Drawing.Drawing2D.SmoothingMode.None;
            this.fc.ArrowBase = MindFusion.FlowChartX.EArrowHead.ahDiamond;
            this.fc.ArrowBaseSize = 3F;
            this.fc.ArrowColor = System.Drawing.Color.Black;
            this.fc.ArrowEndsMovable = false;
            this.fc.ArrowFillColor = System.Drawing.Color.Firebrick;
            this.fc.ArrowHead = MindFusion.FlowChartX.EArrowHead.ahClosedArrow;
            this.fc.ArrowHeadSize = 4F;
            this.fc.ArrowIntermSize = 3F;
            this.fc.ArrowSegments = ((short)(3));
            this.fc.ArrowsSplittable = true;
            this.fc.ArrowStyle = MindFusion.FlowChartX.EArrowStyle.asPerpendicular;
            this.fc.AutoScroll = true;
            this.fc.BackColor = System.Drawing.Color.Lavender;
            this.fc.Behavior = MindFusion.FlowChartX.EBehavior.beNormal;
            this.fc.BkgrImagePos = MindFusion.FlowChartX.EImagePos.ipCenter;
            this.fc.BoxCustomDraw = MindFusion.FlowChartX.ECustomDraw.cdNone;
            this.fc.BoxesExpandable = false;
            this.fc.BoxFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(255)))));
            this.fc.BoxFrameColor = System.Drawing.Color.Black;
            this.fc.BoxIncmAnchor = MindFusion.FlowChartX.EArrowAnchor.aaBottom;
            this.fc.BoxOutgAnchor = MindFusion.FlowChartX.EArrowAnchor.aaTop;
            this.fc.BoxSelStyle = MindFusion.FlowChartX.ESelStyle.ssGrips;
            this.fc.BoxStyle = MindFusion.FlowChartX.EBoxStyle.bsRectangle;
            this.fc.CurArrowCannotCreate = System.Windows.Forms.Cursors.No;
            this.fc.CurArrowEnd = System.Windows.Forms.Cursors.Hand;
            this.fc.CurArrowStart = System.Windows.Forms.Cursors.Hand;
            this.fc.CurCannotCreate = System.Windows.Forms.Cursors.No;
            this.fc.CurHorzResize = System.Windows.Forms.Cursors.SizeWE;
            this.fc.CurMainDgnlResize = System.Windows.Forms.Cursors.SizeNWSE;
            this.fc.CurModify = System.Windows.Forms.Cursors.SizeAll;
            this.fc.CurPointer = System.Windows.Forms.Cursors.Arrow;
            this.fc.CurSecDgnlResize = System.Windows.Forms.Cursors.SizeNESW;
            this.fc.CurVertResize = System.Windows.Forms.Cursors.SizeNS;
            this.fc.Dirty = true;
            this.fc.DisabledMnpColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.fc.DocExtents = ((System.Drawing.RectangleF)(resources.GetObject("fc.DocExtents")));
            this.fc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fc.DynamicArrows = true;
            this.fc.ExpandOnIncoming = true;
            this.fc.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fc.GridColor = System.Drawing.Color.Gray;
            this.fc.GridSize = 4F;
            this.fc.InplaceEditFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fc.IntermArrowHead = MindFusion.FlowChartX.EArrowHead.ahNone;
            this.fc.Location = new System.Drawing.Point(191, 26);
            this.fc.MeasureUnit = System.Drawing.GraphicsUnit.Millimeter;
            this.fc.ModificationStart = MindFusion.FlowChartX.EModificationStyle.msNone;
            this.fc.Name = "fc";
            this.fc.PenDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.fc.PenWidth = 0.5F;
            this.fc.PolyTextLayout = false;
            this.bm.SetPopupContextMenu(this.fc, this.pmFlowChart);
            this.fc.PrpArrowStartOrnt = MindFusion.FlowChartX.EPrpStartOrientation.soAuto;
            this.fc.RecursiveExpand = false;
            this.fc.RestrObjsToDoc = MindFusion.FlowChartX.ERestrictToDoc.rdTopLeft;
            this.fc.ScrollX = 0F;
            this.fc.ScrollY = 0F;
            this.fc.SelectAfterCreate = true;
            this.fc.SelHandleSize = 2F;
            this.fc.SelMnpColor = System.Drawing.Color.Salmon;
            this.fc.ShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(110)))), ((int)(((byte)(110)))), ((int)(((byte)(140)))));
            this.fc.ShadowOffsetX = 1F;
            this.fc.ShadowOffsetY = 1F;
            this.fc.ShadowsStyle = MindFusion.FlowChartX.EShadowsStyle.ssSimple;
            this.fc.ShapeRotation = 0F;
            this.fc.ShowAnchors = MindFusion.FlowChartX.EShowAnchors.saCurrentObject;
            this.fc.ShowDisabledHandles = false;
            this.fc.ShowGrid = true;
            this.fc.ShowScrollbars = true;
            this.fc.ShowToolTips = false;
            this.fc.Size = new System.Drawing.Size(449, 424);
            this.fc.SnapToAnchor = MindFusion.FlowChartX.ESnapToAnchor.saCenter;
            this.fc.TabIndex = 4;
            this.fc.TableCaption = "Table";
            this.fc.TableCaptionHeight = 5F;
            this.fc.TableCellBorders = MindFusion.FlowChartX.ECellBorders.cbAllBorders;
            this.fc.TableColumnsCount = 2;
            this.fc.TableColWidth = 18F;
            this.fc.TableFillColor = System.Drawing.Color.LightGray;
            this.fc.TableFrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.fc.TableRowHeight = 6F;
            this.fc.TableRowsCount = 4;
            this.fc.TableSelStyle = MindFusion.FlowChartX.ESelStyle.ssGrips;
            this.fc.TablesScrollable = false;
            this.fc.TableStyle = MindFusion.FlowChartX.ETableStyle.tsCaptionRow;
            this.fc.TextColor = System.Drawing.Color.Black;
            this.fc.ToolTip = "";
            this.fc.ZoomFactor = ((short)(100));
            this.fc.DragOver += new System.Windows.Forms.DragEventHandler(this.fc_DragOver);
            this.fc.ArrowCreated += new MindFusion.FlowChartX.ArrowEvent(this.fc_ArrowCreated);
            this.fc.BoxDeleted += new MindFusion.FlowChartX.BoxEvent(this.fc_BoxDeleted);
            this.fc.BoxModified += new MindFusion.FlowChartX.BoxMouseEvent(this.fc_BoxModified);
            this.fc.TableActivated += new MindFusion.FlowChartX.TableEvent(this.fc_TableActivated);
            this.fc.BoxActivated += new MindFusion.FlowChartX.BoxEvent(this.fc_BoxActivated);
            this.fc.ArrowCreating += new MindFusion.FlowChartX.AttachConfirmation(this.fc_ArrowCreating);
            this.fc.ArrowDeleted += new MindFusion.FlowChartX.ArrowEvent(this.fc_ArrowDeleted);
            this.fc.BoxDeactivated += new MindFusion.FlowChartX.BoxEvent(this.fc_BoxDeactivated);
            this.fc.DragDrop += new System.Windows.Forms.DragEventHandler(this.fc_DragDrop);
            this.fc.ArrowActivated += new MindFusion.FlowChartX.ArrowEvent(this.fc_ArrowActivated);
            // 
            // pmFlowChart
            // 
            this.pmFlowChart.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.biDeleteObject)});
            this.pmFlowChart.Manager = this.bm;
            this.pmFlowChart.Name = "pmFlowChart";
            // 
            // pg
            // 
            this.pg.CommandsVisibleIfAvailable = true;
            this.pg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pg.LargeButtons = false;
            this.pg.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.pg.Location = new System.Drawing.Point(0, 0);
            this.pg.Name = "pg";
            this.pg.Size = new System.Drawing.Size(185, 187);
            this.pg.TabIndex = 3;
            this.pg.Text = "propertyGrid";
            this.pg.ViewBackColor = System.Drawing.SystemColors.Window;
            this.pg.ViewForeColor = System.Drawing.SystemColors.WindowText;
            this.pg.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pg_PropertyValueChanged);
            // 
            // ofdImport
            // 
            this.ofdImport.DefaultExt = "ejob";
            this.ofdImport.InitialDirectory = "./JobTemplates";
            this.ofdImport.RestoreDirectory = true;
            this.ofdImport.Title = "Choose import file";
            // 
            // sfdExport
            // 
            this.sfdExport.DefaultExt = "ejob";
            this.sfdExport.InitialDirectory = "./JobTemplates";
            this.sfdExport.RestoreDirectory = true;
            this.sfdExport.Title = "Export job to ...";
            // 
            // nbc
            // 
            this.nbc.ActiveGroup = null;
            this.nbc.AllowDrop = true;
            this.nbc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nbc.DragDropFlags = DevExpress.XtraNavBar.NavBarDragDrop.AllowDrag;
            this.nbc.Location = new System.Drawing.Point(0, 0);
            this.nbc.Name = "nbc";
            this.nbc.Size = new System.Drawing.Size(185, 187);
            this.nbc.TabIndex = 0;
            this.nbc.Text = "navBarControl1";
            this.nbc.View = new DevExpress.XtraNavBar.ViewInfo.NavigationPaneViewInfoRegistrator();
            this.nbc.Click += new System.EventHandler(this.nbc_Click);
            // 
            // imlWorkflow
            // 
            this.imlWorkflow.ImageSize = new System.Drawing.Size(16, 16);
            this.imlWorkflow.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlWorkflow.ImageStream")));
            this.imlWorkflow.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // imlComponents
            // 
            this.imlComponents.ImageSize = new System.Drawing.Size(16, 16);
            this.imlComponents.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlComponents.ImageStream")));
            this.imlComponents.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // dockManager1
            // 
            this.dockManager1.Form = this;
            this.dockManager1.Images = this.imlToolBar;
            this.dockManager1.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.panelContainer1});
            this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "System.Windows.Forms.StatusBar"});
            // 
            // panelContainer1
            // 
            this.panelContainer1.Controls.Add(this.dockPanel2);
            this.panelContainer1.Controls.Add(this.dockPanel1);
            this.panelContainer1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.panelContainer1.ID = new System.Guid("3d17f955-f3d4-437d-860d-ee5ebc0fbf95");
            this.panelContainer1.Location = new System.Drawing.Point(0, 26);
            this.panelContainer1.Name = "panelContainer1";
            this.panelContainer1.Size = new System.Drawing.Size(191, 424);
            this.panelContainer1.Text = "panelContainer1";
            // 
            // dockPanel2
            // 
            this.dockPanel2.Controls.Add(this.dockPanel2_Container);
            this.dockPanel2.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanel2.ID = new System.Guid("ba021215-12a8-455f-bdf5-82b539aeebee");
            this.dockPanel2.Location = new System.Drawing.Point(0, 0);
            this.dockPanel2.Name = "dockPanel2";
            this.dockPanel2.Size = new System.Drawing.Size(191, 212);
            this.dockPanel2.Text = "Properties";
            // 
            // dockPanel2_Container
            // 
            this.dockPanel2_Container.Controls.Add(this.pg);
            this.dockPanel2_Container.Location = new System.Drawing.Point(3, 22);
            this.dockPanel2_Container.Name = "dockPanel2_Container";
            this.dockPanel2_Container.Size = new System.Drawing.Size(185, 187);
            this.dockPanel2_Container.TabIndex = 0;
            // 
            // dockPanel1
            // 
            this.dockPanel1.Controls.Add(this.dockPanel1_Container);
            this.dockPanel1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanel1.ID = new System.Guid("07d2e978-316e-4944-b40a-8a641145b82e");
            this.dockPanel1.Location = new System.Drawing.Point(0, 212);
            this.dockPanel1.Name = "dockPanel1";
            this.dockPanel1.Size = new System.Drawing.Size(191, 212);
            this.dockPanel1.Text = "Workflow Components";
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.nbc);
            this.dockPanel1_Container.Location = new System.Drawing.Point(3, 22);
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            this.dockPanel1_Container.Size = new System.Drawing.Size(185, 187);
            this.dockPanel1_Container.TabIndex = 0;
            // 
            // JobViewDefinerControl
            // 
            this.Controls.Add(this.fc);
            this.Controls.Add(this.panelContainer1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "JobViewDefinerControl";
            this.Size = new System.Drawing.Size(640, 472);
            this.Load += new System.EventHandler(this.JobDefinerControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmFlowChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            this.panelContainer1.ResumeLayout(false);
            this.dockPanel2.ResumeLayout(false);
            this.dockPanel2_Container.ResumeLayout(false);
            this.dockPanel1.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		private DevExpress.XtraBars.BarManager bm;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.Bar ToolBar;
		private DevExpress.XtraBars.BarButtonItem biSave;
		private System.Windows.Forms.ImageList imlToolBar;
		private DevExpress.XtraBars.BarButtonItem biPrint;
		private System.Windows.Forms.PropertyGrid pg;
		private MindFusion.FlowChartX.FlowChart fc;
		private DevExpress.XtraBars.BarStaticItem biMessage;
		private DevExpress.XtraBars.Bar StatusBar;
		private DevExpress.XtraBars.BarToolbarsListItem biDockWindowList;
        private DevExpress.XtraBars.BarButtonItem biImport;
        private DevExpress.XtraBars.BarButtonItem biExport;
		private System.Windows.Forms.OpenFileDialog ofdImport;
		private System.Windows.Forms.SaveFileDialog sfdExport;
		private DevExpress.XtraBars.BarButtonItem biDeleteObject;
		private BarSubItem biExImport;
		private DevExpress.XtraBars.PopupMenu pmFlowChart;
		private NavBarControl nbc;
		private ImageList imlWorkflow;
		private DevExpress.XtraBars.BarButtonItem biAutoLayout;
        private ImageList imlComponents;
		private DevExpress.XtraBars.BarButtonItem _biZoomIn;
		private DevExpress.XtraBars.BarButtonItem _biZoomOut;
        private DockManager dockManager1;
        private DockPanel dockPanel1;
        private ControlContainer dockPanel1_Container;
        private DockPanel dockPanel2;
        private ControlContainer dockPanel2_Container;
        private DockPanel panelContainer1;
    }
}
