/*
 * A WinForms control that lists messages, or documents attached to them, in a grid bound through
 * Eva view adapters, with a toolbar for editing, re-running and quick search. The outer view holds
 * a MessageBox, and its detail adapter passes the "MyView" field to an inner MsgBoxView view,
 * whose adapters bind the grid to "ListObjects" and the filter popup editors to the filter fields.
 * Re-running has three steps: the toolbar handler collects messages from the selected rows,
 * RunWithDialog applies the chosen job or state reset, and RunMessages starts one job per
 * delegated job on a cloned session. Data objects are read inside read transactions and changed
 * inside write transactions that are then committed.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

using Quavito.Eva.Core;
using Quavito.Eva.Gui;
using Quavito.Eva.Gui.Adapters;
using Quavito.Eva.Gui.XtraAdapters;

using ixneVio.Api;
using ixneVio.Data;
using ixneVio.GuiApi;
using ixneVio.GuiControls.Commands;
using ixneVio.GuiControls.Controls;
using Message = ixneVio.Data.Message;
namespace ixneVio.GuiControls {
  /// <summary>
  /// Derives from DynamicViewControl, which supplies the inherited view and Context members used
  /// below.
  /// </summary>
  public class MessageGridControl : DynamicViewControl {
    private DevExpress.XtraBars.BarManager _barMan;
    private DevExpress.XtraBars.BarDockControl barDockControlTop;
    private DevExpress.XtraBars.BarDockControl barDockControlBottom;
    private DevExpress.XtraBars.BarDockControl barDockControlLeft;
    private DevExpress.XtraBars.BarDockControl barDockControlRight;
    private DevExpress.XtraBars.BarButtonItem biShowFinished;
    private DevExpress.XtraBars.BarButtonItem biShowDocuments;
    /// <summary>
    /// Task state of the row last read by RowCellStyle; every cell of that row is coloured from
    /// this cached value.
    /// </summary>
    private ixneVio.Api.TaskMessage _lastTaskMessage;
    /// <summary>
    /// Level task state of the same cached row; when choosing a colour it is checked before
    /// _lastTaskMessage.
    /// </summary>
    private ixneVio.Api.TaskMessage _lastLevelTaskMessage;
    private Quavito.Eva.Gui.View _vwMsgBoxView;
    private Quavito.Eva.Gui.DetailAdapter detailAdapter1;
    private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter gridControlAdapter1;
    private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
    private DevExpress.XtraBars.BarSubItem biView;
    private System.Windows.Forms.ImageList imlBar;
    private DevExpress.XtraBars.Bar _toolBar;
    private DevExpress.XtraBars.BarButtonItem biReRun;
    private DevExpress.XtraGrid.GridControl _gcMsgItems;
    private DevExpress.XtraGrid.Views.Grid.GridView _gvMsgItems;
    private DevExpress.XtraBars.BarButtonItem _biEditMessage;
    private DevExpress.XtraBars.BarEditItem _biMaxState;
    private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
    private DevExpress.XtraBars.BarEditItem _biMinTaskState;
    private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox2;
    private DevExpress.XtraBars.BarEditItem _biNewerThanMinutes;
    private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
    private DevExpress.XtraBars.BarEditItem _biViewType;
    private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox3;
    private DevExpress.XtraBars.BarEditItem _biViewFilter;
    private System.Windows.Forms.Label _lblMaxState;
    private DevExpress.XtraEditors.ComboBoxEdit _cbxMaxState;
    private DevExpress.XtraEditors.PopupContainerControl _pccViewFilters;
    private System.Windows.Forms.Label _lblViewType;
    private DevExpress.XtraEditors.ComboBoxEdit _cbxViewType;
    private System.Windows.Forms.Label _lblMinTask;
    private DevExpress.XtraEditors.ComboBoxEdit _cbxMinTask;
    private System.Windows.Forms.Label _lblNewerThan;
    private DevExpress.XtraEditors.SpinEdit _speNewerThan;
    private Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter _cbaMaxState;
    private Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter _cbaMinTask;
    private Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter _cbaViewType;
    private Quavito.Eva.Gui.XtraAdapters.SpinEditAdapter _speaNewerThan;
    private DevExpress.XtraBars.BarEditItem _biQuickSeacrh;
    private DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit _riQuickSearchPopup;
    private Quavito.Eva.Gui.XtraAdapters.XtraQuickSearchAdapter _xtraQuickSearchAdapter1;
    private DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit _reFilterContainerPopup;
    /// <summary>
    /// Handle of the row whose states are cached; starting at -1 means the first styled row reads
    /// fresh state.
    /// </summary>
    private int _lastRowHandle = -1;
    private DevExpress.XtraBars.BarButtonItem _bbDag1;
    private System.ComponentModel.IContainer components;
    public MessageGridControl() {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();

    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      // The designer container is disposed only on an explicit dispose; the base class is always
      // called.
      if (disposing) {
        if (components != null) {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MessageGridControl));
      this._barMan = new DevExpress.XtraBars.BarManager();
      this._toolBar = new DevExpress.XtraBars.Bar();
      this._biQuickSeacrh = new DevExpress.XtraBars.BarEditItem();
      this._riQuickSearchPopup = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
      this._biViewFilter = new DevExpress.XtraBars.BarEditItem();
      this._reFilterContainerPopup = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
      this._pccViewFilters = new DevExpress.XtraEditors.PopupContainerControl();
      this._speNewerThan = new DevExpress.XtraEditors.SpinEdit();
      this._lblNewerThan = new System.Windows.Forms.Label();
      this._lblMinTask = new System.Windows.Forms.Label();
      this._cbxMinTask = new DevExpress.XtraEditors.ComboBoxEdit();
      this._lblViewType = new System.Windows.Forms.Label();
      this._cbxViewType = new DevExpress.XtraEditors.ComboBoxEdit();
      this._lblMaxState = new System.Windows.Forms.Label();
      this._cbxMaxState = new DevExpress.XtraEditors.ComboBoxEdit();
      this._biEditMessage = new DevExpress.XtraBars.BarButtonItem();
      this.biReRun = new DevExpress.XtraBars.BarButtonItem();
      this._bbDag1 = new DevExpress.XtraBars.BarButtonItem();
      this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
      this.imlBar = new System.Windows.Forms.ImageList(this.components);
      this.biShowFinished = new DevExpress.XtraBars.BarButtonItem();
      this.biShowDocuments = new DevExpress.XtraBars.BarButtonItem();
      this.biView = new DevExpress.XtraBars.BarSubItem();
      this._biMaxState = new DevExpress.XtraBars.BarEditItem();
      this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
      this._biMinTaskState = new DevExpress.XtraBars.BarEditItem();
      this.repositoryItemComboBox2 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
      this._biNewerThanMinutes = new DevExpress.XtraBars.BarEditItem();
      this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
      this._biViewType = new DevExpress.XtraBars.BarEditItem();
      this.repositoryItemComboBox3 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
      this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
      this._gcMsgItems = new DevExpress.XtraGrid.GridControl();
      this._gvMsgItems = new DevExpress.XtraGrid.Views.Grid.GridView();
      this._vwMsgBoxView = new Quavito.Eva.Gui.View(this.components);
      this.gridControlAdapter1 = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
      this._cbaMaxState = new Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter();
      this._cbaMinTask = new Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter();
      this._cbaViewType = new Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter();
      this._speaNewerThan = new Quavito.Eva.Gui.XtraAdapters.SpinEditAdapter();
      this._xtraQuickSearchAdapter1 = new Quavito.Eva.Gui.XtraAdapters.XtraQuickSearchAdapter();
      this.detailAdapter1 = new Quavito.Eva.Gui.DetailAdapter();
      ((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._barMan)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._riQuickSearchPopup)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._reFilterContainerPopup)).BeginInit();
      this._pccViewFilters.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._speNewerThan.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._cbxMinTask.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._cbxViewType.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._cbxMaxState.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._gcMsgItems)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._gvMsgItems)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._vwMsgBoxView)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // view
      // 
      this.view.Adapters.Add(this.detailAdapter1);
      this.view.AllowCreate = false;
      this.view.ApplicationType = typeof(ixneVio.Data.Application);
      this.view.DataType = typeof(ixneVio.Data.MessageBox);
      this.view.Description = "MessageBox view";
      this.view.FocusAdapter = this.gridControlAdapter1;
      this.view.Assigned += new Quavito.Eva.Gui.ViewEventHandler(this.view_Assigned);
      // 
      // _barMan
      // 
      this._barMan.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
                                                                 this._toolBar});
      this._barMan.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
                                                                                      new DevExpress.XtraBars.BarManagerCategory("Toolbar", new System.Guid("6c0b1329-574d-4a21-9bab-7b79bc057b20"))});
      this._barMan.DockControls.Add(this.barDockControlTop);
      this._barMan.DockControls.Add(this.barDockControlBottom);
      this._barMan.DockControls.Add(this.barDockControlLeft);
      this._barMan.DockControls.Add(this.barDockControlRight);
      this._barMan.Form = this;
      this._barMan.Images = this.imlBar;
      this._barMan.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
                                                                     this.biShowFinished,
                                                                     this.biShowDocuments,
                                                                     this.biView,
                                                                     this.biReRun,
                                                                     this._biEditMessage,
                                                                     this._biMaxState,
                                                                     this._biMinTaskState,
                                                                     this._biNewerThanMinutes,
                                                                     this._biViewType,
                                                                     this._biViewFilter,
                                                                     this._biQuickSeacrh,
                                                                     this._bbDag1});
      this._barMan.MaxItemId = 15;
      this._barMan.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
                                                                                                     this.repositoryItemCheckEdit1,
                                                                                                     this.repositoryItemComboBox1,
                                                                                                     this.repositoryItemComboBox2,
                                                                                                     this.repositoryItemSpinEdit1,
                                                                                                     this.repositoryItemComboBox3,
                                                                                                     this._reFilterContainerPopup,
                                                                                                     this._riQuickSearchPopup});
      // 
      // _toolBar
      // 
      this._toolBar.BarName = "Toolbar";
      this._toolBar.DockCol = 0;
      this._toolBar.DockRow = 0;
      this._toolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
      this._toolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                                                                                          new DevExpress.XtraBars.LinkPersistInfo((DevExpress.XtraBars.BarLinkUserDefines.PaintStyle | DevExpress.XtraBars.BarLinkUserDefines.Width), this._biQuickSeacrh, "", true, true, true, 85, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
                                                                                          new DevExpress.XtraBars.LinkPersistInfo((DevExpress.XtraBars.BarLinkUserDefines.PaintStyle | DevExpress.XtraBars.BarLinkUserDefines.Width), this._biViewFilter, "", true, true, true, 76, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
                                                                                          new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this._biEditMessage, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
                                                                                          new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.biReRun, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
                                                                                          new DevExpress.XtraBars.LinkPersistInfo(this._bbDag1)});
      this._toolBar.Text = "Toolbar";
      // 
      // _biQuickSeacrh
      // 
      this._biQuickSeacrh.Caption = "QuickSearch";
      this._biQuickSeacrh.CategoryGuid = new System.Guid("6c0b1329-574d-4a21-9bab-7b79bc057b20");
      this._biQuickSeacrh.Edit = this._riQuickSearchPopup;
      this._biQuickSeacrh.Id = 11;
      this._biQuickSeacrh.Name = "_biQuickSeacrh";
      // 
      // _riQuickSearchPopup
      // 
      this._riQuickSearchPopup.AutoHeight = false;
      this._riQuickSearchPopup.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                     new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this._riQuickSearchPopup.Name = "_riQuickSearchPopup";
      // 
      // _biViewFilter
      // 
      this._biViewFilter.AutoHideEdit = false;
      this._biViewFilter.Caption = "View Filter";
      this._biViewFilter.Edit = this._reFilterContainerPopup;
      this._biViewFilter.EditValue = "Messages";
      this._biViewFilter.Id = 10;
      this._biViewFilter.Name = "_biViewFilter";
      this._biViewFilter.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this._biViewFilter_ItemClick);
      this._biViewFilter.ShownEditor += new DevExpress.XtraBars.ItemClickEventHandler(this._biViewFilter_ShownEditor);
      // 
      // _reFilterContainerPopup
      // 
      this._reFilterContainerPopup.AutoHeight = false;
      this._reFilterContainerPopup.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                         new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this._reFilterContainerPopup.CloseOnLostFocus = false;
      this._reFilterContainerPopup.CloseOnOuterMouseClick = false;
      this._reFilterContainerPopup.Name = "_reFilterContainerPopup";
      this._reFilterContainerPopup.PopupControl = this._pccViewFilters;
      this._reFilterContainerPopup.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler(this._reFilterContainerPopup_CloseUp);
      this._reFilterContainerPopup.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this._reFilterContainerPopup_ButtonPressed);
      // 
      // _pccViewFilters
      // 
      this._pccViewFilters.Controls.Add(this._speNewerThan);
      this._pccViewFilters.Controls.Add(this._lblNewerThan);
      this._pccViewFilters.Controls.Add(this._lblMinTask);
      this._pccViewFilters.Controls.Add(this._cbxMinTask);
      this._pccViewFilters.Controls.Add(this._lblViewType);
      this._pccViewFilters.Controls.Add(this._cbxViewType);
      this._pccViewFilters.Controls.Add(this._lblMaxState);
      this._pccViewFilters.Controls.Add(this._cbxMaxState);
      this._pccViewFilters.Location = new System.Drawing.Point(288, 152);
      this._pccViewFilters.Name = "_pccViewFilters";
      this._pccViewFilters.Size = new System.Drawing.Size(264, 104);
      this._pccViewFilters.TabIndex = 6;
      // 
      // _speNewerThan
      // 
      this._speNewerThan.EditValue = "FilterNewerThanMinutes";
      this._speNewerThan.Location = new System.Drawing.Point(184, 80);
      this._speNewerThan.Name = "_speNewerThan";
      this._speNewerThan.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                          new DevExpress.XtraEditors.Controls.EditorButton()});
      this._speNewerThan.Properties.UseCtrlIncrement = false;
      this._speNewerThan.Size = new System.Drawing.Size(80, 22);
      this._speNewerThan.TabIndex = 7;
      // 
      // _lblNewerThan
      // 
      this._lblNewerThan.Location = new System.Drawing.Point(8, 80);
      this._lblNewerThan.Name = "_lblNewerThan";
      this._lblNewerThan.Size = new System.Drawing.Size(160, 23);
      this._lblNewerThan.TabIndex = 6;
      this._lblNewerThan.Text = "_lblNewerThan";
      // 
      // _lblMinTask
      // 
      this._lblMinTask.Location = new System.Drawing.Point(8, 56);
      this._lblMinTask.Name = "_lblMinTask";
      this._lblMinTask.TabIndex = 4;
      this._lblMinTask.Text = "_lblMinTask";
      // 
      // _cbxMinTask
      // 
      this._cbxMinTask.EditValue = "FilterMinTaskState";
      this._cbxMinTask.Location = new System.Drawing.Point(120, 56);
      this._cbxMinTask.Name = "_cbxMinTask";
      this._cbxMinTask.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this._cbxMinTask.Properties.ImmediatePopup = true;
      this._cbxMinTask.Size = new System.Drawing.Size(144, 22);
      this._cbxMinTask.TabIndex = 5;
      // 
      // _lblViewType
      // 
      this._lblViewType.Location = new System.Drawing.Point(8, 8);
      this._lblViewType.Name = "_lblViewType";
      this._lblViewType.TabIndex = 0;
      this._lblViewType.Text = "_lblViewType";
      // 
      // _cbxViewType
      // 
      this._cbxViewType.EditValue = "ViewType";
      this._cbxViewType.Location = new System.Drawing.Point(120, 8);
      this._cbxViewType.Name = "_cbxViewType";
      this._cbxViewType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                         new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this._cbxViewType.Properties.ImmediatePopup = true;
      this._cbxViewType.Size = new System.Drawing.Size(144, 22);
      this._cbxViewType.TabIndex = 1;
      this._cbxViewType.SelectedIndexChanged += new System.EventHandler(this.comboBoxEdit1_SelectedIndexChanged);
      // 
      // _lblMaxState
      // 
      this._lblMaxState.Location = new System.Drawing.Point(8, 32);
      this._lblMaxState.Name = "_lblMaxState";
      this._lblMaxState.TabIndex = 2;
      this._lblMaxState.Text = "_lblMaxState";
      // 
      // _cbxMaxState
      // 
      this._cbxMaxState.EditValue = "FilterMaxState";
      this._cbxMaxState.Location = new System.Drawing.Point(120, 32);
      this._cbxMaxState.Name = "_cbxMaxState";
      this._cbxMaxState.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                         new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this._cbxMaxState.Properties.ImmediatePopup = true;
      this._cbxMaxState.Size = new System.Drawing.Size(144, 22);
      this._cbxMaxState.TabIndex = 3;
      // 
      // _biEditMessage
      // 
      this._biEditMessage.Caption = "Edit Message";
      this._biEditMessage.CategoryGuid = new System.Guid("6c0b1329-574d-4a21-9bab-7b79bc057b20");
      this._biEditMessage.Id = 5;
      this._biEditMessage.ImageIndex = 4;
      this._biEditMessage.Name = "_biEditMessage";
      this._biEditMessage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this._biEditMessage_ItemClick);
      // 
      // biReRun
      // 
      this.biReRun.Caption = "ReRun";
      this.biReRun.CategoryGuid = new System.Guid("6c0b1329-574d-4a21-9bab-7b79bc057b20");
      this.biReRun.Id = 4;
      this.biReRun.ImageIndex = 3;
      this.biReRun.Name = "biReRun";
      this.biReRun.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biReRun_ItemClick);
      // 
      // _bbDag1
      // 
      this._bbDag1.Caption = "dag1";
      this._bbDag1.CategoryGuid = new System.Guid("6c0b1329-574d-4a21-9bab-7b79bc057b20");
      this._bbDag1.Id = 14;
      this._bbDag1.Name = "_bbDag1";
      this._bbDag1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this._bbDag1_ItemClick);
      // 
      // imlBar
      // 
      this.imlBar.ImageSize = new System.Drawing.Size(16, 16);
      this.imlBar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlBar.ImageStream")));
      this.imlBar.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // biShowFinished
      // 
      this.biShowFinished.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      this.biShowFinished.Caption = "Show Finished";
      this.biShowFinished.CategoryGuid = new System.Guid("6c0b1329-574d-4a21-9bab-7b79bc057b20");
      this.biShowFinished.Id = 0;
      this.biShowFinished.ImageIndex = 2;
      this.biShowFinished.Name = "biShowFinished";
      this.biShowFinished.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.biShowFinished_DownChanged);
      // 
      // biShowDocuments
      // 
      this.biShowDocuments.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      this.biShowDocuments.Caption = "ShowDocuments";
      this.biShowDocuments.CategoryGuid = new System.Guid("6c0b1329-574d-4a21-9bab-7b79bc057b20");
      this.biShowDocuments.Id = 1;
      this.biShowDocuments.ImageIndex = 1;
      this.biShowDocuments.Name = "biShowDocuments";
      this.biShowDocuments.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.biShowDocuments_DownChanged);
      // 
      // biView
      // 
      this.biView.Caption = "View filter";
      this.biView.CategoryGuid = new System.Guid("6c0b1329-574d-4a21-9bab-7b79bc057b20");
      this.biView.Id = 3;
      this.biView.ImageIndex = 0;
      this.biView.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                                                                                       new DevExpress.XtraBars.LinkPersistInfo(this._biMaxState),
                                                                                       new DevExpress.XtraBars.LinkPersistInfo(this._biMinTaskState),
                                                                                       new DevExpress.XtraBars.LinkPersistInfo(this._biNewerThanMinutes)});
      this.biView.Name = "biView";
      // 
      // _biMaxState
      // 
      this._biMaxState.Caption = "Max State";
      this._biMaxState.CategoryGuid = new System.Guid("6c0b1329-574d-4a21-9bab-7b79bc057b20");
      this._biMaxState.Edit = this.repositoryItemComboBox1;
      this._biMaxState.Id = 6;
      this._biMaxState.Name = "_biMaxState";
      // 
      // repositoryItemComboBox1
      // 
      this.repositoryItemComboBox1.AutoHeight = false;
      this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                         new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
      // 
      // _biMinTaskState
      // 
      this._biMinTaskState.Caption = "Min TaskState";
      this._biMinTaskState.CategoryGuid = new System.Guid("6c0b1329-574d-4a21-9bab-7b79bc057b20");
      this._biMinTaskState.Edit = this.repositoryItemComboBox2;
      this._biMinTaskState.Id = 7;
      this._biMinTaskState.Name = "_biMinTaskState";
      // 
      // repositoryItemComboBox2
      // 
      this.repositoryItemComboBox2.AutoHeight = false;
      this.repositoryItemComboBox2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                         new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.repositoryItemComboBox2.Name = "repositoryItemComboBox2";
      // 
      // _biNewerThanMinutes
      // 
      this._biNewerThanMinutes.Caption = "Newer than (min)";
      this._biNewerThanMinutes.CategoryGuid = new System.Guid("6c0b1329-574d-4a21-9bab-7b79bc057b20");
      this._biNewerThanMinutes.Edit = this.repositoryItemSpinEdit1;
      this._biNewerThanMinutes.Id = 8;
      this._biNewerThanMinutes.Name = "_biNewerThanMinutes";
      // 
      // repositoryItemSpinEdit1
      // 
      this.repositoryItemSpinEdit1.AutoHeight = false;
      this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                         new DevExpress.XtraEditors.Controls.EditorButton()});
      this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
      this.repositoryItemSpinEdit1.UseCtrlIncrement = true;
      // 
      // _biViewType
      // 
      this._biViewType.Caption = "ViewType";
      this._biViewType.CategoryGuid = new System.Guid("6c0b1329-574d-4a21-9bab-7b79bc057b20");
      this._biViewType.Edit = this.repositoryItemComboBox3;
      this._biViewType.Id = 9;
      this._biViewType.Name = "_biViewType";
      // 
      // repositoryItemComboBox3
      // 
      this.repositoryItemComboBox3.AutoHeight = false;
      this.repositoryItemComboBox3.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                         new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.repositoryItemComboBox3.Name = "repositoryItemComboBox3";
      // 
      // repositoryItemCheckEdit1
      // 
      this.repositoryItemCheckEdit1.AutoHeight = false;
      this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
      // 
      // _gcMsgItems
      // 
      this._gcMsgItems.Dock = System.Windows.Forms.DockStyle.Fill;
      this._gcMsgItems.EmbeddedNavigator.Name = "";
      this._gcMsgItems.Location = new System.Drawing.Point(0, 26);
      this._gcMsgItems.MainView = this._gvMsgItems;
      this._gcMsgItems.Name = "_gcMsgItems";
      this._gcMsgItems.Size = new System.Drawing.Size(560, 238);
      this._gcMsgItems.Styles.AddReplace("MsgError", new DevExpress.Utils.ViewStyleEx("MsgError", "", System.Drawing.Color.Salmon, System.Drawing.SystemColors.WindowText, System.Drawing.Color.Firebrick, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
      this._gcMsgItems.Styles.AddReplace("MsgWarningConsolidated", new DevExpress.Utils.ViewStyleEx("MsgWarningConsolidated", "", System.Drawing.Color.LightGoldenrodYellow, System.Drawing.SystemColors.WindowText, System.Drawing.Color.Khaki, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
      this._gcMsgItems.Styles.AddReplace("MsgWarning", new DevExpress.Utils.ViewStyleEx("MsgWarning", "", System.Drawing.Color.Bisque, System.Drawing.SystemColors.WindowText, System.Drawing.Color.Peru, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
      this._gcMsgItems.Styles.AddReplace("ErrorStyle", new DevExpress.Utils.ViewStyleEx("ErrorStyle", "", System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(128))), System.Drawing.SystemColors.WindowText, System.Drawing.Color.Empty, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
      this._gcMsgItems.Styles.AddReplace("MsgErrorConsolidated", new DevExpress.Utils.ViewStyleEx("MsgErrorConsolidated", "", System.Drawing.Color.Gold, System.Drawing.SystemColors.WindowText, System.Drawing.Color.Goldenrod, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
      this._gcMsgItems.TabIndex = 4;
      this._gcMsgItems.Text = "ListObjects";
      this._gcMsgItems.DoubleClick += new System.EventHandler(this._gcMsgItems_DoubleClick);
      // 
      // _gvMsgItems
      // 
      this._gvMsgItems.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
      this._gvMsgItems.FormatConditions.AddRange(new DevExpress.XtraGrid.StyleFormatCondition[] {
                                                                                                  new DevExpress.XtraGrid.StyleFormatCondition(DevExpress.XtraGrid.FormatConditionEnum.Equal, null, "ErrorStyle", "10", null, null, true)});
      this._gvMsgItems.GridControl = this._gcMsgItems;
      this._gvMsgItems.Name = "_gvMsgItems";
      this._gvMsgItems.OptionsBehavior.UseNewCustomFilterDialog = true;
      this._gvMsgItems.OptionsSelection.MultiSelect = true;
      this._gvMsgItems.OptionsView.ColumnAutoWidth = false;
      this._gvMsgItems.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this._gvMsgItems_RowCellStyle);
      // 
      // _vwMsgBoxView
      // 
      this._vwMsgBoxView.Adapters.Add(this.gridControlAdapter1);
      this._vwMsgBoxView.Adapters.Add(this._cbaMaxState);
      this._vwMsgBoxView.Adapters.Add(this._cbaMinTask);
      this._vwMsgBoxView.Adapters.Add(this._cbaViewType);
      this._vwMsgBoxView.Adapters.Add(this._speaNewerThan);
      this._vwMsgBoxView.Adapters.Add(this._xtraQuickSearchAdapter1);
      this._vwMsgBoxView.AllowCreate = false;
      this._vwMsgBoxView.ApplicationType = typeof(ixneVio.Data.Application);
      this._vwMsgBoxView.DataType = typeof(ixneVio.Data.MsgBoxView);
      this._vwMsgBoxView.Description = "MsgBoxView view";
      this._vwMsgBoxView.HostingControl = this;
      this._vwMsgBoxView.Assigned += new Quavito.Eva.Gui.ViewEventHandler(this._vwMsgBoxView_Assigned);
      // 
      // gridControlAdapter1
      // 
      this.gridControlAdapter1.Component = this._gcMsgItems;
      this.gridControlAdapter1.DynamicTypes = true;
      this.gridControlAdapter1.EnableDynamicStyles = false;
      this.gridControlAdapter1.Field = "ListObjects";
      this.gridControlAdapter1.RefreshType = Quavito.Eva.Gui.RefreshType.InstanceSet;
      this.gridControlAdapter1.CommandCollection += new Quavito.Eva.Gui.CommandCollectionEventHandler(this.gridControlAdapter1_CommandCollection);
      // 
      // _cbaMaxState
      // 
      this._cbaMaxState.Component = this._cbxMaxState;
      this._cbaMaxState.Field = "FilterMaxState";
      this._cbaMaxState.Label = this._lblMaxState;
      this._cbaMaxState.RefreshType = Quavito.Eva.Gui.RefreshType.InstanceSet;
      // 
      // _cbaMinTask
      // 
      this._cbaMinTask.Component = this._cbxMinTask;
      this._cbaMinTask.Field = "FilterMinTaskState";
      this._cbaMinTask.Label = this._lblMinTask;
      this._cbaMinTask.RefreshType = Quavito.Eva.Gui.RefreshType.InstanceSet;
      // 
      // _cbaViewType
      // 
      this._cbaViewType.Component = this._cbxViewType;
      this._cbaViewType.Field = "ViewType";
      this._cbaViewType.Label = this._lblViewType;
      this._cbaViewType.RefreshType = Quavito.Eva.Gui.RefreshType.InstanceSet;
      // 
      // _speaNewerThan
      // 
      this._speaNewerThan.CommitType = Quavito.Eva.Gui.CommitType.OnExit;
      this._speaNewerThan.Component = this._speNewerThan;
      this._speaNewerThan.Field = "FilterNewerThanMinutes";
      this._speaNewerThan.Label = this._lblNewerThan;
      // 
      // _xtraQuickSearchAdapter1
      // 
      this._xtraQuickSearchAdapter1.Component = this._riQuickSearchPopup;
      this._xtraQuickSearchAdapter1.SearchAdapter = this.gridControlAdapter1;
      // 
      // detailAdapter1
      // 
      this.detailAdapter1.Component = this._vwMsgBoxView;
      this.detailAdapter1.Field = "MyView";
      this.detailAdapter1.RefreshType = Quavito.Eva.Gui.RefreshType.InstanceSet;
      // 
      // MessageGridControl
      // 
      this.Controls.Add(this._pccViewFilters);
      this.Controls.Add(this._gcMsgItems);
      this.Controls.Add(this.barDockControlLeft);
      this.Controls.Add(this.barDockControlRight);
      this.Controls.Add(this.barDockControlBottom);
      this.Controls.Add(this.barDockControlTop);
      this.Name = "MessageGridControl";
      this.Size = new System.Drawing.Size(560, 264);
      ((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._barMan)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._riQuickSearchPopup)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._reFilterContainerPopup)).EndInit();
      this._pccViewFilters.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this._speNewerThan.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._cbxMinTask.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._cbxViewType.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._cbxMaxState.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._gcMsgItems)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._gvMsgItems)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._vwMsgBoxView)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion
    private void biShowFinished_DownChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
    }

    private void biShowDocuments_DownChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
    }

    private void view_Assigned(object sender, ViewEventArgs e) {
    }

    private void biReRun_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
      // The grid allows multi-select, so several rows may come back; an empty selection does
      // nothing.
      int[] selRows = _gvMsgItems.GetSelectedRows();
      if (selRows == null || selRows.Length == 0)
        return;

      // Starting jobs needs a server session; without one the user is told and nothing changes.
      if (Context.Session == null) {
        System.Windows.Forms.MessageBox.Show("Cannot start job in localsession mode");
        return;
      }

      // Pending edits must be committed before re-running. An empty change set is committed
      // silently; otherwise any answer but Yes aborts.
      if (Context.App.IsChangeSetActive) {
        if (Context.App.IsChangeSetEmpty)
          Context.App.CommitChangeSet();
        else {
          DialogResult result = System.Windows.Forms.MessageBox.Show("You have to commit all pending changes before re-starting messages. Would you like to commit now?", "Pending Changes", System.Windows.Forms.MessageBoxButtons.YesNoCancel);
          if (result != DialogResult.Yes)
            return;
          Context.App.CommitChangeSet();
        }
      }

      ArrayList msgs = new ArrayList();
      using (view.Application.ReadTransaction()) {
        // The type of the first selected row decides how every selected row is read. If it is
        // neither a Document nor a Message, msgs stays empty and nothing runs.
        Document doc = _gvMsgItems.GetRow(selRows[0]) as Document;
        if (doc != null) {
          foreach (int i in selRows) {
            doc = _gvMsgItems.GetRow(i) as Document;
            // Several documents can share one message, so IndexOf keeps each message only once;
            // Message rows below get no such check.
            Message msg = doc.Interchange.Attachment.Message;
            if (msgs.IndexOf(msg) == -1)
              msgs.Add(msg);
          }
        } else if (_gvMsgItems.GetRow(selRows[0]) is Message) {
          foreach (int i in selRows) {
            Message msg = _gvMsgItems.GetRow(i) as Message;
            msgs.Add(msg);
          }
        }
      }
      if (msgs.Count == 0)
        return;
      RunWithDialog(msgs);
    }

    /// <summary>
    /// Returns false when the dialog is cancelled or the chosen job cannot be found, and true after
    /// the messages were started.
    /// </summary>
    private bool RunWithDialog(ArrayList msgs) {
      RunJobParamsDialog dlg = new RunJobParamsDialog();
      Node msgNode = null;
      string msgNodeName = string.Empty;
      using (ITransaction tx = Context.App.ReadTransaction()) {
        Message msg = msgs[0] as Message;
        msgNode = msg.Node;
        msgNodeName = msgNode.Name;
        // Node, job list and user label all come from the first message's node, even when the
        // messages belong to different nodes.
        dlg.UserNodeName = Context.App.User.Name + "@" + msgNode.Name;
        JobDef commmonJd = msg.DelegatedJob;
        string commonJdName = string.Empty;
        if (commmonJd != null)
          commonJdName = commmonJd.Name;
        // Any mismatch shows "<multiple>". For example, jobs A, A, B give "<multiple>", all A
        // gives "A", and all null gives an empty string.
        foreach (Message m in msgs)
          if (m.DelegatedJob != commmonJd) {
            commonJdName = "<multiple>";
            break;
          }

        dlg.DelegatedJob = commonJdName;

        // Add jobdefs to the dialog
        ArrayList stringList = new ArrayList();
        // The dialog lists the names of the node's accessible jobs in sorted order.
        foreach (JobDef jd in msgNode.AccessableJobs)
          stringList.Add(jd.Name);
        stringList.Sort();
        foreach (string str in stringList)
          dlg.AddJobItem(str);
      }

      DialogResult res = dlg.ShowDialog();
      if (res == DialogResult.Cancel)
        return false;

      // Must have choosen a new jobdef or asked for a state reset
      if (dlg.DelegatedJob != string.Empty && dlg.DelegatedJob != "<multiple>" || dlg.ResetMessageStates) {
        // Update Messages
        using (ITransaction tx = Context.App.WriteTransaction()) {
          // The write transaction runs when a concrete job name is chosen (neither empty nor
          // "<multiple>") or when a state reset is asked for, because && binds tighter than ||.
          JobDef jd = null;
          if (dlg.DelegatedJob != string.Empty && dlg.DelegatedJob != "<multiple>") {
            jd = Context.App.FindObject(msgNode.AccessableJobs, "Name", dlg.DelegatedJob) as JobDef;
            // Returning here skips Commit, so none of the updates are saved and no job is started.
            if (jd == null) {
              System.Windows.Forms.MessageBox.Show("Unable to find Job " + dlg.DelegatedJob);
              return false;
            }
          }
          foreach (Message msg in msgs) {
            if (jd != null)
              msg.DelegatedJob = jd;
            if (dlg.ResetMessageStates)
              msg.SetRetryStates();
          }
          tx.Commit();
        }

      }

      // Also reached when nothing was changed; the messages then run with the jobs they already
      // have.
      RunMessages(msgs, msgNodeName, dlg.ShowTrace, dlg.TraceLevel);
      return true;
    }

    /// <summary>
    /// Each pass takes the first remaining message's delegated job, moves every message with that
    /// job into one batch, clears and resets their task states, commits, and starts one job with
    /// their oids. For example, [m1:A, m2:B, m3:A] runs A with m1 and m3, then B with m2.
    /// </summary>
    private void RunMessages(ArrayList msgs, string msgNodeName, bool showTrace, ixneVio.Api.LogMsgType logLevel) {
      /* Find possible cast to GuiControlContext */
      ixneVio.GuiControls.GuiControlContext guiCtx = Context as ixneVio.GuiControls.GuiControlContext;

      // Using a cloned context to avoid wrong user in all controlers (UserJobView and FileExplorer)
      //
      guiCtx = Context.CloneSession() as ixneVio.GuiControls.GuiControlContext;
      // The clone is moved to the node of the first message, whose name RunWithDialog captured.
      guiCtx.Session.ChangeSessionNode(msgNodeName);

      bool showTraceWindow = false;
      while (msgs.Count > 0) {
        ArrayList msgOids = new ArrayList();
        Message msg = msgs[0] as Message;
        System.Guid jdid = System.Guid.Empty;
        string jdname;
        using (ITransaction tx = Context.App.WriteTransaction()) {
          ixneVio.Data.JobDef jd = msg.DelegatedJob;
          if (jd == null) {
            // A message without a delegated job is dropped; continue leaves the using block, so
            // the transaction is disposed without a commit.
            msgs.RemoveAt(0);
            continue;
          }

          jdid = jd.Oid;
          jdname = jd.Name;

          for (int i = 0; i < msgs.Count; i++) {
            Message m = msgs[i] as Message;
            if (m.DelegatedJob == msg.DelegatedJob) {
              msgOids.Add(m.Oid);
              m.ClearTaskState();
              m.ResetTaskState();
              msgs.RemoveAt(i);
              // RemoveAt shifts later items down one place, so the index is stepped back to avoid
              // skipping the next message.
              i--;
            }
          }
          tx.Commit();
        }
        // Only the first batch runs watched with a trace window; later batches start through
        // RunJob without one.
        if (showTrace && !showTraceWindow) {
          guiCtx.RunWatchedJob(jdname, msgOids);
          showTraceWindow = true;
        } else
          guiCtx.Session.RunJob(jdid, msgOids);
      }
    }

    private void _gcMsgItems_DoubleClick(object sender, System.EventArgs e) {
      EditMessage();
    }

    private void EditMessage() {
      GridView gridView = _gvMsgItems;
      // Uses the focused row, not the multi-row selection that ReRun uses.
      int rowHandle = gridView.FocusedRowHandle;

      if (Context.Session == null) {
        System.Windows.Forms.MessageBox.Show("Cannot edit message in localsession mode");
        return;
      }

      Message msg = null;
      object row = gridView.GetRow(rowHandle);
      using (view.Application.ReadTransaction()) {
        // Each supported row type is mapped to its message; any other row type leaves msg null.
        if (row is Document)
          msg = (row as Document).Message;
        else if (row is ixneVio.Data.Interchange)
          msg = (row as ixneVio.Data.Interchange).Attachment.Message;
        else if (row is ixneVio.Data.Attachment)
          msg = (row as ixneVio.Data.Attachment).Message;
        else if (row is Message)
          msg = row as Message;
      }

      if (msg == null) {
        System.Windows.Forms.MessageBox.Show("Cannot find message");
        return;
      }
      
      // The original row is passed along with its message so the opened view keeps that context.
      Context.RaiseObjectRequestView(this, msg, false, row);
    }

    private void _biEditMessage_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
      EditMessage();
    }

    private void comboBoxEdit1_SelectedIndexChanged(object sender, System.EventArgs e) {
    }

    private void comboBoxEdit3_SelectedIndexChanged(object sender, System.EventArgs e) {
    }

    private void _biViewFilter_ShownEditor(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
    }

    private void _reFilterContainerPopup_CloseUp(object sender, DevExpress.XtraEditors.Controls.CloseUpEventArgs e) {
    }

    private void _biViewFilter_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
    }

    private void _reFilterContainerPopup_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e) {
    }

    private void _gvMsgItems_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e) {
      GridView View = sender as GridView;

      // State is read once per row, at its first column (AbsoluteIndex 0). If the row is not an
      // ITaskStatefulObject, the method returns before updating the cache, and the cell keeps its
      // default style.
      if (e.Column.AbsoluteIndex == 0 && _lastRowHandle != e.RowHandle) {
        // new row - get state
        ITaskStatefulObject taskStateObj = View.GetRow(e.RowHandle) as ITaskStatefulObject;
        if (taskStateObj == null)
          return;
        using (view.Application.ReadTransaction()) {
          _lastTaskMessage = taskStateObj.TaskState;
          _lastLevelTaskMessage = taskStateObj.LevelTaskState;
        }
        _lastRowHandle = e.RowHandle;
      }


      // Selected rows keep their selection style. Otherwise the order is level error, level
      // warning, consolidated error, then consolidated warning; a state below WarningStart leaves
      // the default style.
      if (e.CellStyle.StyleName != "SelectedRow") {
        if (_lastLevelTaskMessage >= TaskMessage.ErrorStart) {
          e.CellStyle = _gcMsgItems.Styles["MsgError"];
          return;
        } else if (_lastLevelTaskMessage >= TaskMessage.WarningStart) {
          e.CellStyle = _gcMsgItems.Styles["MsgWarning"];
          return;
        } else if (_lastTaskMessage >= TaskMessage.ErrorStart) {
          e.CellStyle = _gcMsgItems.Styles["MsgErrorConsolidated"];
          return;
        } else if (_lastTaskMessage >= TaskMessage.WarningStart) {
          e.CellStyle = _gcMsgItems.Styles["MsgWarningConsolidated"];
          return;
        }
      }
    }

    private void barButtonItem1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
    }

    private void _vwMsgBoxView_Assigned(object sender, ViewEventArgs e) {
      // Re-activating the quick search adapter after the inner view is assigned attaches it to the
      // new data, but only when the outer view holds an instance.
      if (view.DataInstance != null) {
        _xtraQuickSearchAdapter1.Deactivate();
        _xtraQuickSearchAdapter1.Activate();
      }
    }


    /// <summary>
    /// Forces the same quick search re-activation when the user asks for it.
    /// </summary>
    private void _bbDag1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
      _xtraQuickSearchAdapter1.Deactivate();
      _xtraQuickSearchAdapter1.Activate();
    }

    private void gridControlAdapter1_CommandCollection(object sender, CommandCollectionEventArgs e) {
      // Clearing first replaces the adapter's default commands. When the node cannot create a
      // message box, the grid has no commands; otherwise delete-selected is the only command.
      e.Commands.Clear();

      using (Context.App.ReadTransaction()) {
        if (!Context.App.Node.CanCreateMessageBox())
          return;
      }

      IMetaClass mcMessage = e.Adapter.Application[typeof(ixneVio.Data.Message)];
      
      e.Commands.Add(new DeleteSelectedMessagesCommand(mcMessage));
    }

    /// <summary>
    /// Hands this control's toolbar to the host so that it can be merged into the host's bars.
    /// </summary>
    public override DevExpress.XtraBars.Bar MergeToolBar {
      get { return _toolBar; }
    }
  }
}
