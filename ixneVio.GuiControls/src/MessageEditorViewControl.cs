/*
 * A view control for a stored Message. A tree on the left selects an attachment, interchange or
 * document. Tabs show the message fields, the raw content, the tasks and the process instances,
 * each bound through an adapter registered on the inherited view. Selecting a tree item opens a
 * read stream on the attachment at the item's start offset, formats it as RTF on a background
 * thread, and hands the text back to the content box on the UI thread. Toolbar buttons save the
 * whole last attachment to a file, browse the selected document, or open it in a map debugger with
 * a chosen mapping.
 */
using System;
using System.Runtime.Remoting.Messaging;
using Quavito.Eva;
using Quavito.Eva.Core;
using Quavito.Eva.Gui;
using Quavito.Eva.Gui.Adapters;
using Quavito.Eva.Gui.XtraAdapters;
using ixneVio.GuiApi;
using ixneVio.Data;
using System.IO;
using System.Text;
using ixneVio.BaseLib;
using ixneVio.ClassLib.Analyzers;
using ixneVio.ClassLib.Maps;
using System.Windows.Forms;
using ixneVio.Api;
using DevExpress.XtraBars;

namespace ixneVio.GuiControls
{
	public class MessageEditorViewControl : ixneVio.GuiApi.ViewControl
	{
		#region Tags

		#region Controls ---------------------------------------------------------
		private DevExpress.XtraBars.BarManager _bm;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private System.Windows.Forms.TreeView _tv;
		private System.Windows.Forms.Splitter _splitter;
		private TreeViewAdapter treeViewAdapter1;
		private System.Windows.Forms.TabControl _tc;
		private System.Windows.Forms.TabPage _tpMessage;
		private System.Windows.Forms.Label _lblPartner;
		private System.Windows.Forms.Label _lblOwnLocation;
		private System.Windows.Forms.Label _lblSubject;
		private DevExpress.XtraEditors.TextEdit _teSubject;
		private TextEditAdapter textEditAdapter1;
		private System.Windows.Forms.Label _lblDelegateJob;
		private System.Windows.Forms.Label _lblEntryDate;
		private DevExpress.XtraEditors.TextEdit _teEntryDate;
		private TextEditAdapter textEditAdapter2;
		private System.Windows.Forms.Label _lblMessageBox;
		private System.Windows.Forms.Label _lblSize;
		private DevExpress.XtraEditors.TextEdit _teSize;
		private TextEditAdapter textEditAdapter3;
		private DevExpress.XtraEditors.CheckEdit _ceAnalyzed;
		private CheckEditAdapter checkEditAdapter1;
		private DevExpress.XtraEditors.ButtonEdit _bePartner;
		private DevExpress.XtraEditors.ButtonEdit _beMessageBox;
		private DevExpress.XtraEditors.ButtonEdit _beDelegateJob;
		private DevExpress.XtraEditors.ButtonEdit _beOwnLocation;
		private GridButtonEditAdapter gridButtonEditAdapter1;
		private GridButtonEditAdapter gridButtonEditAdapter2;
		private GridButtonEditAdapter gridButtonEditAdapter3;
		private GridButtonEditAdapter gridButtonEditAdapter5;
		private System.Windows.Forms.TabPage _tpContent;
		private System.Windows.Forms.RichTextBox _rtbContent;
		private System.Windows.Forms.Label _lblNetSender;
		private System.Windows.Forms.Label _lblNetRecipient;
		private DevExpress.XtraEditors.TextEdit _teNetSender;
		private DevExpress.XtraEditors.TextEdit _teNetRecipient;
		private TextEditAdapter textEditAdapter4;
		private TextEditAdapter textEditAdapter5;
		private DevExpress.XtraEditors.TextEdit _teNetReference;
		private System.Windows.Forms.Label _lblNetReference;
		private TextEditAdapter textEditAdapter6;
		private System.Windows.Forms.Label _lblDirection;
		private DevExpress.XtraEditors.ComboBoxEdit _cbDirection;
		private ComboBoxEditAdapter comboBoxEditAdapter1;
		private DevExpress.XtraEditors.TextEdit _txtNetNotificationRecipient;
		private System.Windows.Forms.Label _lblNetNotificationRecipient;
		private TextEditAdapter textEditAdapter7;
		private DevExpress.XtraEditors.TextEdit _txNotificationSha1;
		private System.Windows.Forms.Label _lblNotificationMd5;
		private DevExpress.XtraEditors.TextEdit _txNotificationMd5;
		private System.Windows.Forms.Label _lblNotificationSha1;
		private TextEditAdapter textEditAdapter8;
		private TextEditAdapter textEditAdapter9;
		private System.Windows.Forms.TabPage _tcTasks;
		private System.Windows.Forms.TabPage _tcProcessInstances;
		private DevExpress.XtraGrid.GridControl _gcProcessInstances;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraGrid.GridControl _gcTasks;
		private GridControlAdapter gridControlAdapter1;
		private DevExpress.XtraGrid.Views.Card.CardView cardView1;
		private GridControlAdapter gridControlAdapter2;
		private DevExpress.XtraBars.Bar bar1;
		private DevExpress.XtraBars.BarButtonItem biSaveContentAs;
		private System.Windows.Forms.ImageList _imlToolBar;
		private DevExpress.XtraBars.BarButtonItem _biBrowseContent;
		private DevExpress.XtraBars.BarButtonItem _biSaveDocumentContentAs;
		private DevExpress.XtraBars.BarButtonItem _biOpenInMapDebugger;
		private System.ComponentModel.IContainer components;
		#endregion ---------------------------------------------------------


		#region Variables ---------------------------------------------------------
		/// <summary>
		/// Attachment of the last selection that resolved to one; biSaveContentAs writes this whole
		/// attachment from offset 0, not only the selected interchange or document.
		/// </summary>
		Attachment _currentAttachment;
		/// <summary>
		/// Stream wrapper built by the selection handler and passed to LoadData, which closes it
		/// when formatting ends.
		/// </summary>
		CompoundStream _currentStream;
		/// <summary>
		/// Handle of the most recent background load started from the selection handler.
		/// </summary>
		IAsyncResult _asyncResult;
		#endregion ---------------------------------------------------------

		#endregion

		#region Constructor/Destructor

		public MessageEditorViewControl()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region From Here To ...

		#region Windows Form Designer generated code

		/// <summary>
		/// Each binding adapter links one control to a field of the bound Message by the name in
		/// its Field, optionally with a label, and every adapter is added to the view's Adapters.
		/// The view does not allow creating objects and expects Message data under the Application
		/// type. The tree adapter's SelectionChanged and the grid adapter's RequestView are the
		/// entry points for the handlers below.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MessageEditorViewControl));
			this.components = new System.ComponentModel.Container();
			this._bm = new DevExpress.XtraBars.BarManager();
			this.bar1 = new DevExpress.XtraBars.Bar();
			this.biSaveContentAs = new DevExpress.XtraBars.BarButtonItem();
			this._biBrowseContent = new DevExpress.XtraBars.BarButtonItem();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this._imlToolBar = new System.Windows.Forms.ImageList(this.components);
			this._tv = new System.Windows.Forms.TreeView();
			this._splitter = new System.Windows.Forms.Splitter();
			this.treeViewAdapter1 = new Quavito.Eva.Gui.Adapters.TreeViewAdapter();
			this._tc = new System.Windows.Forms.TabControl();
			this._tpMessage = new System.Windows.Forms.TabPage();
			this._txNotificationMd5 = new DevExpress.XtraEditors.TextEdit();
			this._lblNotificationSha1 = new System.Windows.Forms.Label();
			this._txNotificationSha1 = new DevExpress.XtraEditors.TextEdit();
			this._lblNotificationMd5 = new System.Windows.Forms.Label();
			this._txtNetNotificationRecipient = new DevExpress.XtraEditors.TextEdit();
			this._lblNetNotificationRecipient = new System.Windows.Forms.Label();
			this._cbDirection = new DevExpress.XtraEditors.ComboBoxEdit();
			this._lblDirection = new System.Windows.Forms.Label();
			this._teNetReference = new DevExpress.XtraEditors.TextEdit();
			this._lblNetReference = new System.Windows.Forms.Label();
			this._teNetRecipient = new DevExpress.XtraEditors.TextEdit();
			this._lblNetRecipient = new System.Windows.Forms.Label();
			this._teNetSender = new DevExpress.XtraEditors.TextEdit();
			this._lblNetSender = new System.Windows.Forms.Label();
			this._beOwnLocation = new DevExpress.XtraEditors.ButtonEdit();
			this._beDelegateJob = new DevExpress.XtraEditors.ButtonEdit();
			this._beMessageBox = new DevExpress.XtraEditors.ButtonEdit();
			this._bePartner = new DevExpress.XtraEditors.ButtonEdit();
			this._ceAnalyzed = new DevExpress.XtraEditors.CheckEdit();
			this._teSize = new DevExpress.XtraEditors.TextEdit();
			this._lblSize = new System.Windows.Forms.Label();
			this._lblMessageBox = new System.Windows.Forms.Label();
			this._teEntryDate = new DevExpress.XtraEditors.TextEdit();
			this._lblEntryDate = new System.Windows.Forms.Label();
			this._lblDelegateJob = new System.Windows.Forms.Label();
			this._teSubject = new DevExpress.XtraEditors.TextEdit();
			this._lblSubject = new System.Windows.Forms.Label();
			this._lblOwnLocation = new System.Windows.Forms.Label();
			this._lblPartner = new System.Windows.Forms.Label();
			this._tpContent = new System.Windows.Forms.TabPage();
			this._rtbContent = new System.Windows.Forms.RichTextBox();
			this._tcTasks = new System.Windows.Forms.TabPage();
			this._gcTasks = new DevExpress.XtraGrid.GridControl();
			this.cardView1 = new DevExpress.XtraGrid.Views.Card.CardView();
			this._tcProcessInstances = new System.Windows.Forms.TabPage();
			this._gcProcessInstances = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.textEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this.textEditAdapter2 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this.textEditAdapter3 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this.checkEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter();
			this.gridButtonEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter();
			this.gridButtonEditAdapter2 = new Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter();
			this.gridButtonEditAdapter3 = new Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter();
			this.gridButtonEditAdapter5 = new Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter();
			this.textEditAdapter4 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this.textEditAdapter5 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this.textEditAdapter6 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this.comboBoxEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter();
			this.textEditAdapter7 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this.textEditAdapter8 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this.textEditAdapter9 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			this.gridControlAdapter1 = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
			this.gridControlAdapter2 = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
			this._biSaveDocumentContentAs = new DevExpress.XtraBars.BarButtonItem();
			this._biOpenInMapDebugger = new DevExpress.XtraBars.BarButtonItem();
			((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._bm)).BeginInit();
			this._tc.SuspendLayout();
			this._tpMessage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._txNotificationMd5.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._txNotificationSha1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._txtNetNotificationRecipient.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._cbDirection.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._teNetReference.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._teNetRecipient.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._teNetSender.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._beOwnLocation.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._beDelegateJob.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._beMessageBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._bePartner.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._ceAnalyzed.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._teSize.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._teEntryDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._teSubject.Properties)).BeginInit();
			this._tpContent.SuspendLayout();
			this._tcTasks.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._gcTasks)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cardView1)).BeginInit();
			this._tcProcessInstances.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._gcProcessInstances)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// view
			// 
			this.view.Adapters.Add(this.treeViewAdapter1);
			this.view.Adapters.Add(this.textEditAdapter1);
			this.view.Adapters.Add(this.textEditAdapter2);
			this.view.Adapters.Add(this.textEditAdapter3);
			this.view.Adapters.Add(this.checkEditAdapter1);
			this.view.Adapters.Add(this.gridButtonEditAdapter1);
			this.view.Adapters.Add(this.gridButtonEditAdapter2);
			this.view.Adapters.Add(this.gridButtonEditAdapter3);
			this.view.Adapters.Add(this.gridButtonEditAdapter5);
			this.view.Adapters.Add(this.textEditAdapter4);
			this.view.Adapters.Add(this.textEditAdapter5);
			this.view.Adapters.Add(this.textEditAdapter6);
			this.view.Adapters.Add(this.comboBoxEditAdapter1);
			this.view.Adapters.Add(this.textEditAdapter7);
			this.view.Adapters.Add(this.textEditAdapter8);
			this.view.Adapters.Add(this.textEditAdapter9);
			this.view.Adapters.Add(this.gridControlAdapter1);
			this.view.Adapters.Add(this.gridControlAdapter2);
			this.view.AllowCreate = false;
			this.view.ApplicationType = typeof(ixneVio.Data.Application);
			this.view.DataType = typeof(ixneVio.Data.Message);
			this.view.Description = "Message view";
			this.view.ActiveAdapterChanged += new Quavito.Eva.Gui.BindingAdapterEventHandler(this.view_ActiveAdapterChanged);
			this.view.Assigned += new Quavito.Eva.Gui.ViewEventHandler(this.view_Assigned);
			// 
			// _bm
			// 
			this._bm.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
																	 this.bar1});
			this._bm.DockControls.Add(this.barDockControlTop);
			this._bm.DockControls.Add(this.barDockControlBottom);
			this._bm.DockControls.Add(this.barDockControlLeft);
			this._bm.DockControls.Add(this.barDockControlRight);
			this._bm.Form = this;
			this._bm.Images = this._imlToolBar;
			this._bm.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
																		  this.biSaveContentAs,
																		  this._biBrowseContent,
																		  this._biSaveDocumentContentAs,
																		  this._biOpenInMapDebugger});
			this._bm.MaxItemId = 4;
			// 
			// bar1
			// 
			this.bar1.BarName = "ToolBar";
			this.bar1.DockCol = 0;
			this.bar1.DockRow = 0;
			this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																							  new DevExpress.XtraBars.LinkPersistInfo(this.biSaveContentAs),
																							  new DevExpress.XtraBars.LinkPersistInfo(this._biBrowseContent, true),
																							  new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.None, false, this._biSaveDocumentContentAs, true),
																							  new DevExpress.XtraBars.LinkPersistInfo(this._biOpenInMapDebugger, true)});
			this.bar1.Text = "ToolBar";
			// 
			// biSaveContentAs
			// 
			this.biSaveContentAs.Caption = "Save Message Content as ...";
			this.biSaveContentAs.Id = 0;
			this.biSaveContentAs.ImageIndex = 0;
			this.biSaveContentAs.Name = "biSaveContentAs";
			this.biSaveContentAs.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biSaveContentAs_ItemClick);
			// 
			// _biBrowseContent
			// 
			this._biBrowseContent.Caption = "Browse Content";
			this._biBrowseContent.Hint = "Browse Document Conten in Document Browser";
			this._biBrowseContent.Id = 1;
			this._biBrowseContent.ImageIndex = 1;
			this._biBrowseContent.Name = "_biBrowseContent";
			this._biBrowseContent.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this._biBrowseContent_ItemClick);
			// 
			// barDockControlTop
			// 
			this.barDockControlTop.CausesValidation = false;
			this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
			this.barDockControlTop.Size = new System.Drawing.Size(776, 26);
			// 
			// barDockControlBottom
			// 
			this.barDockControlBottom.CausesValidation = false;
			this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.barDockControlBottom.Location = new System.Drawing.Point(0, 656);
			this.barDockControlBottom.Size = new System.Drawing.Size(776, 0);
			// 
			// barDockControlLeft
			// 
			this.barDockControlLeft.CausesValidation = false;
			this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.barDockControlLeft.Location = new System.Drawing.Point(0, 26);
			this.barDockControlLeft.Size = new System.Drawing.Size(0, 630);
			// 
			// barDockControlRight
			// 
			this.barDockControlRight.CausesValidation = false;
			this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.barDockControlRight.Location = new System.Drawing.Point(776, 26);
			this.barDockControlRight.Size = new System.Drawing.Size(0, 630);
			// 
			// _imlToolBar
			// 
			this._imlToolBar.ImageSize = new System.Drawing.Size(16, 16);
			this._imlToolBar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imlToolBar.ImageStream")));
			this._imlToolBar.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// _tv
			// 
			this._tv.Dock = System.Windows.Forms.DockStyle.Left;
			this._tv.FullRowSelect = true;
			this._tv.HotTracking = true;
			this._tv.ImageIndex = -1;
			this._tv.Location = new System.Drawing.Point(0, 26);
			this._tv.Name = "_tv";
			this._tv.SelectedImageIndex = -1;
			this._tv.ShowLines = false;
			this._tv.ShowPlusMinus = false;
			this._tv.ShowRootLines = false;
			this._tv.Size = new System.Drawing.Size(168, 638);
			this._tv.TabIndex = 4;
			this._tv.Text = "Self";
			// 
			// _splitter
			// 
			this._splitter.Location = new System.Drawing.Point(168, 26);
			this._splitter.Name = "_splitter";
			this._splitter.Size = new System.Drawing.Size(3, 638);
			this._splitter.TabIndex = 5;
			this._splitter.TabStop = false;
			// 
			// treeViewAdapter1
			// 
			this.treeViewAdapter1.Component = this._tv;
			this.treeViewAdapter1.Field = "Self";
			this.treeViewAdapter1.SelectionChanged += new Quavito.Eva.Gui.SelectionEventHandler(this.treeViewAdapter1_SelectionChanged);
			this.treeViewAdapter1.Visibility = "Detailed.TreeNode";
			// 
			// _tc
			// 
			this._tc.Controls.Add(this._tpMessage);
			this._tc.Controls.Add(this._tpContent);
			this._tc.Controls.Add(this._tcTasks);
			this._tc.Controls.Add(this._tcProcessInstances);
			this._tc.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tc.Location = new System.Drawing.Point(171, 26);
			this._tc.Name = "_tc";
			this._tc.SelectedIndex = 0;
			this._tc.Size = new System.Drawing.Size(605, 638);
			this._tc.TabIndex = 6;
			// 
			// _tpMessage
			// 
			this._tpMessage.Controls.Add(this._txNotificationMd5);
			this._tpMessage.Controls.Add(this._lblNotificationSha1);
			this._tpMessage.Controls.Add(this._txNotificationSha1);
			this._tpMessage.Controls.Add(this._lblNotificationMd5);
			this._tpMessage.Controls.Add(this._txtNetNotificationRecipient);
			this._tpMessage.Controls.Add(this._lblNetNotificationRecipient);
			this._tpMessage.Controls.Add(this._cbDirection);
			this._tpMessage.Controls.Add(this._lblDirection);
			this._tpMessage.Controls.Add(this._teNetReference);
			this._tpMessage.Controls.Add(this._lblNetReference);
			this._tpMessage.Controls.Add(this._teNetRecipient);
			this._tpMessage.Controls.Add(this._lblNetRecipient);
			this._tpMessage.Controls.Add(this._teNetSender);
			this._tpMessage.Controls.Add(this._lblNetSender);
			this._tpMessage.Controls.Add(this._beOwnLocation);
			this._tpMessage.Controls.Add(this._beDelegateJob);
			this._tpMessage.Controls.Add(this._beMessageBox);
			this._tpMessage.Controls.Add(this._bePartner);
			this._tpMessage.Controls.Add(this._ceAnalyzed);
			this._tpMessage.Controls.Add(this._teSize);
			this._tpMessage.Controls.Add(this._lblSize);
			this._tpMessage.Controls.Add(this._lblMessageBox);
			this._tpMessage.Controls.Add(this._teEntryDate);
			this._tpMessage.Controls.Add(this._lblEntryDate);
			this._tpMessage.Controls.Add(this._lblDelegateJob);
			this._tpMessage.Controls.Add(this._teSubject);
			this._tpMessage.Controls.Add(this._lblSubject);
			this._tpMessage.Controls.Add(this._lblOwnLocation);
			this._tpMessage.Controls.Add(this._lblPartner);
			this._tpMessage.Location = new System.Drawing.Point(4, 22);
			this._tpMessage.Name = "_tpMessage";
			this._tpMessage.Size = new System.Drawing.Size(597, 612);
			this._tpMessage.TabIndex = 0;
			this._tpMessage.Text = "Message";
			// 
			// _txNotificationMd5
			// 
			this._txNotificationMd5.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this._txNotificationMd5.EditValue = "ComMd5HashBase64";
			this._txNotificationMd5.Location = new System.Drawing.Point(184, 184);
			this._txNotificationMd5.Name = "_txNotificationMd5";
			this._txNotificationMd5.Size = new System.Drawing.Size(400, 20);
			this._txNotificationMd5.TabIndex = 40;
			// 
			// _lblNotificationSha1
			// 
			this._lblNotificationSha1.Location = new System.Drawing.Point(24, 208);
			this._lblNotificationSha1.Name = "_lblNotificationSha1";
			this._lblNotificationSha1.Size = new System.Drawing.Size(144, 23);
			this._lblNotificationSha1.TabIndex = 39;
			this._lblNotificationSha1.Text = "_lblNotificationSha1";
			// 
			// _txNotificationSha1
			// 
			this._txNotificationSha1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this._txNotificationSha1.EditValue = "ComSha1HashBase64";
			this._txNotificationSha1.ImeMode = System.Windows.Forms.ImeMode.On;
			this._txNotificationSha1.Location = new System.Drawing.Point(184, 208);
			this._txNotificationSha1.Name = "_txNotificationSha1";
			this._txNotificationSha1.Size = new System.Drawing.Size(400, 20);
			this._txNotificationSha1.TabIndex = 38;
			// 
			// _lblNotificationMd5
			// 
			this._lblNotificationMd5.Location = new System.Drawing.Point(24, 184);
			this._lblNotificationMd5.Name = "_lblNotificationMd5";
			this._lblNotificationMd5.Size = new System.Drawing.Size(144, 23);
			this._lblNotificationMd5.TabIndex = 37;
			this._lblNotificationMd5.Text = "_lblNotificationMd5";
			// 
			// _txtNetNotificationRecipient
			// 
			this._txtNetNotificationRecipient.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this._txtNetNotificationRecipient.EditValue = "ComNotificationReceiver";
			this._txtNetNotificationRecipient.Location = new System.Drawing.Point(184, 160);
			this._txtNetNotificationRecipient.Name = "_txtNetNotificationRecipient";
			this._txtNetNotificationRecipient.Size = new System.Drawing.Size(400, 20);
			this._txtNetNotificationRecipient.TabIndex = 36;
			// 
			// _lblNetNotificationRecipient
			// 
			this._lblNetNotificationRecipient.Location = new System.Drawing.Point(24, 160);
			this._lblNetNotificationRecipient.Name = "_lblNetNotificationRecipient";
			this._lblNetNotificationRecipient.Size = new System.Drawing.Size(144, 23);
			this._lblNetNotificationRecipient.TabIndex = 35;
			this._lblNetNotificationRecipient.Text = "_lblNetNotificationRecipient";
			// 
			// _cbDirection
			// 
			this._cbDirection.EditValue = "Direction";
			this._cbDirection.Location = new System.Drawing.Point(152, 400);
			this._cbDirection.Name = "_cbDirection";
			this._cbDirection.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												  new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this._cbDirection.Properties.ImmediatePopup = true;
			this._cbDirection.Size = new System.Drawing.Size(216, 20);
			this._cbDirection.TabIndex = 34;
			// 
			// _lblDirection
			// 
			this._lblDirection.Location = new System.Drawing.Point(24, 400);
			this._lblDirection.Name = "_lblDirection";
			this._lblDirection.TabIndex = 33;
			this._lblDirection.Text = "Direction";
			// 
			// _teNetReference
			// 
			this._teNetReference.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this._teNetReference.EditValue = "ComRef";
			this._teNetReference.Location = new System.Drawing.Point(184, 136);
			this._teNetReference.Name = "_teNetReference";
			this._teNetReference.Size = new System.Drawing.Size(400, 20);
			this._teNetReference.TabIndex = 32;
			// 
			// _lblNetReference
			// 
			this._lblNetReference.Location = new System.Drawing.Point(24, 136);
			this._lblNetReference.Name = "_lblNetReference";
			this._lblNetReference.Size = new System.Drawing.Size(144, 23);
			this._lblNetReference.TabIndex = 31;
			this._lblNetReference.Text = "_lblNetReference";
			// 
			// _teNetRecipient
			// 
			this._teNetRecipient.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this._teNetRecipient.EditValue = "ComReceiver";
			this._teNetRecipient.Location = new System.Drawing.Point(184, 112);
			this._teNetRecipient.Name = "_teNetRecipient";
			this._teNetRecipient.Size = new System.Drawing.Size(400, 20);
			this._teNetRecipient.TabIndex = 30;
			// 
			// _lblNetRecipient
			// 
			this._lblNetRecipient.Location = new System.Drawing.Point(24, 112);
			this._lblNetRecipient.Name = "_lblNetRecipient";
			this._lblNetRecipient.Size = new System.Drawing.Size(144, 23);
			this._lblNetRecipient.TabIndex = 29;
			this._lblNetRecipient.Text = "_lblNetRecipient";
			// 
			// _teNetSender
			// 
			this._teNetSender.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this._teNetSender.EditValue = "ComSender";
			this._teNetSender.Location = new System.Drawing.Point(184, 88);
			this._teNetSender.Name = "_teNetSender";
			this._teNetSender.Size = new System.Drawing.Size(400, 20);
			this._teNetSender.TabIndex = 28;
			// 
			// _lblNetSender
			// 
			this._lblNetSender.Location = new System.Drawing.Point(24, 88);
			this._lblNetSender.Name = "_lblNetSender";
			this._lblNetSender.Size = new System.Drawing.Size(144, 23);
			this._lblNetSender.TabIndex = 27;
			this._lblNetSender.Text = "_lblNetSender";
			// 
			// _beOwnLocation
			// 
			this._beOwnLocation.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this._beOwnLocation.EditValue = "OwnLocation";
			this._beOwnLocation.Location = new System.Drawing.Point(184, 48);
			this._beOwnLocation.Name = "_beOwnLocation";
			this._beOwnLocation.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												   new DevExpress.XtraEditors.Controls.EditorButton()});
			this._beOwnLocation.Size = new System.Drawing.Size(400, 20);
			this._beOwnLocation.TabIndex = 25;
			// 
			// _beDelegateJob
			// 
			this._beDelegateJob.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this._beDelegateJob.EditValue = "DelegatedJob";
			this._beDelegateJob.Location = new System.Drawing.Point(152, 272);
			this._beDelegateJob.Name = "_beDelegateJob";
			this._beDelegateJob.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												   new DevExpress.XtraEditors.Controls.EditorButton()});
			this._beDelegateJob.Size = new System.Drawing.Size(432, 20);
			this._beDelegateJob.TabIndex = 23;
			// 
			// _beMessageBox
			// 
			this._beMessageBox.EditValue = "MessageBox";
			this._beMessageBox.Location = new System.Drawing.Point(152, 344);
			this._beMessageBox.Name = "_beMessageBox";
			this._beMessageBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												  new DevExpress.XtraEditors.Controls.EditorButton()});
			this._beMessageBox.Size = new System.Drawing.Size(280, 20);
			this._beMessageBox.TabIndex = 21;
			// 
			// _bePartner
			// 
			this._bePartner.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this._bePartner.EditValue = "Partner";
			this._bePartner.Location = new System.Drawing.Point(184, 24);
			this._bePartner.Name = "_bePartner";
			this._bePartner.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											   new DevExpress.XtraEditors.Controls.EditorButton()});
			this._bePartner.Size = new System.Drawing.Size(400, 20);
			this._bePartner.TabIndex = 20;
			// 
			// _ceAnalyzed
			// 
			this._ceAnalyzed.Location = new System.Drawing.Point(24, 432);
			this._ceAnalyzed.Name = "_ceAnalyzed";
			this._ceAnalyzed.Properties.Caption = "Analyzed";
			this._ceAnalyzed.Size = new System.Drawing.Size(104, 19);
			this._ceAnalyzed.TabIndex = 18;
			// 
			// _teSize
			// 
			this._teSize.EditValue = "SizeText";
			this._teSize.Location = new System.Drawing.Point(152, 376);
			this._teSize.Name = "_teSize";
			this._teSize.Size = new System.Drawing.Size(88, 20);
			this._teSize.TabIndex = 17;
			this._teSize.EditValueChanged += new System.EventHandler(this.textEdit1_EditValueChanged);
			// 
			// _lblSize
			// 
			this._lblSize.Location = new System.Drawing.Point(24, 376);
			this._lblSize.Name = "_lblSize";
			this._lblSize.TabIndex = 16;
			this._lblSize.Text = "_lblSize";
			// 
			// _lblMessageBox
			// 
			this._lblMessageBox.Location = new System.Drawing.Point(24, 344);
			this._lblMessageBox.Name = "_lblMessageBox";
			this._lblMessageBox.TabIndex = 13;
			this._lblMessageBox.Text = "_lblMessageBox";
			// 
			// _teEntryDate
			// 
			this._teEntryDate.EditValue = "EntryDate";
			this._teEntryDate.Location = new System.Drawing.Point(152, 312);
			this._teEntryDate.Name = "_teEntryDate";
			this._teEntryDate.Size = new System.Drawing.Size(216, 20);
			this._teEntryDate.TabIndex = 11;
			// 
			// _lblEntryDate
			// 
			this._lblEntryDate.Location = new System.Drawing.Point(24, 312);
			this._lblEntryDate.Name = "_lblEntryDate";
			this._lblEntryDate.TabIndex = 10;
			this._lblEntryDate.Text = "_lblEntryDate";
			// 
			// _lblDelegateJob
			// 
			this._lblDelegateJob.Location = new System.Drawing.Point(24, 280);
			this._lblDelegateJob.Name = "_lblDelegateJob";
			this._lblDelegateJob.TabIndex = 8;
			this._lblDelegateJob.Text = "_lblDelegateJob";
			// 
			// _teSubject
			// 
			this._teSubject.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this._teSubject.EditValue = "Subject";
			this._teSubject.Location = new System.Drawing.Point(152, 240);
			this._teSubject.Name = "_teSubject";
			this._teSubject.Size = new System.Drawing.Size(432, 20);
			this._teSubject.TabIndex = 6;
			// 
			// _lblSubject
			// 
			this._lblSubject.Location = new System.Drawing.Point(24, 240);
			this._lblSubject.Name = "_lblSubject";
			this._lblSubject.TabIndex = 5;
			this._lblSubject.Text = "_lblSubject";
			// 
			// _lblOwnLocation
			// 
			this._lblOwnLocation.Location = new System.Drawing.Point(24, 48);
			this._lblOwnLocation.Name = "_lblOwnLocation";
			this._lblOwnLocation.Size = new System.Drawing.Size(144, 23);
			this._lblOwnLocation.TabIndex = 3;
			this._lblOwnLocation.Text = "_lblOwnLocation";
			// 
			// _lblPartner
			// 
			this._lblPartner.Location = new System.Drawing.Point(24, 24);
			this._lblPartner.Name = "_lblPartner";
			this._lblPartner.Size = new System.Drawing.Size(144, 23);
			this._lblPartner.TabIndex = 1;
			this._lblPartner.Text = "_lblPartner";
			// 
			// _tpContent
			// 
			this._tpContent.Controls.Add(this._rtbContent);
			this._tpContent.Location = new System.Drawing.Point(4, 22);
			this._tpContent.Name = "_tpContent";
			this._tpContent.Size = new System.Drawing.Size(597, 612);
			this._tpContent.TabIndex = 1;
			this._tpContent.Text = "Content";
			// 
			// _rtbContent
			// 
			this._rtbContent.AutoWordSelection = true;
			this._rtbContent.Dock = System.Windows.Forms.DockStyle.Fill;
			this._rtbContent.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._rtbContent.HideSelection = false;
			this._rtbContent.Location = new System.Drawing.Point(0, 0);
			this._rtbContent.Name = "_rtbContent";
			this._rtbContent.ReadOnly = true;
			this._rtbContent.Size = new System.Drawing.Size(597, 612);
			this._rtbContent.TabIndex = 0;
			this._rtbContent.Text = "";
			this._rtbContent.WordWrap = false;
			// 
			// _tcTasks
			// 
			this._tcTasks.Controls.Add(this._gcTasks);
			this._tcTasks.Location = new System.Drawing.Point(4, 22);
			this._tcTasks.Name = "_tcTasks";
			this._tcTasks.Size = new System.Drawing.Size(597, 612);
			this._tcTasks.TabIndex = 2;
			this._tcTasks.Text = "Tasks";
			// 
			// _gcTasks
			// 
			this._gcTasks.Dock = System.Windows.Forms.DockStyle.Fill;
			this._gcTasks.EmbeddedNavigator.Name = "";
			this._gcTasks.Location = new System.Drawing.Point(0, 0);
			this._gcTasks.MainView = this.cardView1;
			this._gcTasks.Name = "_gcTasks";
			this._gcTasks.Size = new System.Drawing.Size(597, 612);
			this._gcTasks.Styles.AddReplace("Empty", new DevExpress.Utils.ViewStyleEx("Empty", "", System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText, System.Drawing.Color.Empty, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
			this._gcTasks.TabIndex = 0;
			this._gcTasks.Text = "AllMessageTasks";
			// 
			// cardView1
			// 
			this.cardView1.CardWidth = 400;
			this.cardView1.DetailHeight = 200;
			this.cardView1.FocusedCardTopFieldIndex = 0;
			this.cardView1.GridControl = this._gcTasks;
			this.cardView1.Name = "cardView1";
			this.cardView1.PaintStyleName = "WindowsXP";
			this.cardView1.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Auto;
			// 
			// _tcProcessInstances
			// 
			this._tcProcessInstances.Controls.Add(this._gcProcessInstances);
			this._tcProcessInstances.Location = new System.Drawing.Point(4, 22);
			this._tcProcessInstances.Name = "_tcProcessInstances";
			this._tcProcessInstances.Size = new System.Drawing.Size(597, 612);
			this._tcProcessInstances.TabIndex = 3;
			this._tcProcessInstances.Text = "ProcessInstances";
			// 
			// _gcProcessInstances
			// 
			this._gcProcessInstances.Dock = System.Windows.Forms.DockStyle.Fill;
			this._gcProcessInstances.EmbeddedNavigator.Name = "";
			this._gcProcessInstances.Location = new System.Drawing.Point(0, 0);
			this._gcProcessInstances.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
			this._gcProcessInstances.LookAndFeel.UseDefaultLookAndFeel = false;
			this._gcProcessInstances.LookAndFeel.UseWindowsXPTheme = false;
			this._gcProcessInstances.MainView = this.gridView1;
			this._gcProcessInstances.Name = "_gcProcessInstances";
			this._gcProcessInstances.Size = new System.Drawing.Size(597, 612);
			this._gcProcessInstances.TabIndex = 27;
			this._gcProcessInstances.Text = "ProcessInstances";
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this._gcProcessInstances;
			this.gridView1.Name = "gridView1";
			// 
			// textEditAdapter1
			// 
			this.textEditAdapter1.Component = this._teSubject;
			this.textEditAdapter1.Field = "Subject";
			this.textEditAdapter1.Label = this._lblSubject;
			// 
			// textEditAdapter2
			// 
			this.textEditAdapter2.Component = this._teEntryDate;
			this.textEditAdapter2.Field = "EntryDate";
			this.textEditAdapter2.Label = this._lblEntryDate;
			// 
			// textEditAdapter3
			// 
			this.textEditAdapter3.Component = this._teSize;
			this.textEditAdapter3.Field = "SizeText";
			this.textEditAdapter3.Label = this._lblSize;
			// 
			// checkEditAdapter1
			// 
			this.checkEditAdapter1.Component = this._ceAnalyzed;
			this.checkEditAdapter1.Field = "Analyzed";
			this.checkEditAdapter1.Label = this._ceAnalyzed;
			// 
			// gridButtonEditAdapter1
			// 
			this.gridButtonEditAdapter1.Component = this._beDelegateJob;
			this.gridButtonEditAdapter1.Field = "DelegatedJob";
			this.gridButtonEditAdapter1.Label = this._lblDelegateJob;
			// 
			// gridButtonEditAdapter2
			// 
			this.gridButtonEditAdapter2.Component = this._beMessageBox;
			this.gridButtonEditAdapter2.Field = "MessageBox";
			this.gridButtonEditAdapter2.Label = this._lblMessageBox;
			// 
			// gridButtonEditAdapter3
			// 
			this.gridButtonEditAdapter3.Component = this._beOwnLocation;
			this.gridButtonEditAdapter3.Field = "OwnLocation";
			this.gridButtonEditAdapter3.Label = this._lblOwnLocation;
			// 
			// gridButtonEditAdapter5
			// 
			this.gridButtonEditAdapter5.Component = this._bePartner;
			this.gridButtonEditAdapter5.Field = "Partner";
			this.gridButtonEditAdapter5.Label = this._lblPartner;
			// 
			// textEditAdapter4
			// 
			this.textEditAdapter4.Component = this._teNetRecipient;
			this.textEditAdapter4.Field = "ComReceiver";
			this.textEditAdapter4.Label = this._lblNetRecipient;
			// 
			// textEditAdapter5
			// 
			this.textEditAdapter5.Component = this._teNetSender;
			this.textEditAdapter5.Field = "ComSender";
			this.textEditAdapter5.Label = this._lblNetSender;
			// 
			// textEditAdapter6
			// 
			this.textEditAdapter6.Component = this._teNetReference;
			this.textEditAdapter6.Field = "ComRef";
			this.textEditAdapter6.Label = this._lblNetReference;
			// 
			// comboBoxEditAdapter1
			// 
			this.comboBoxEditAdapter1.Component = this._cbDirection;
			this.comboBoxEditAdapter1.Field = "Direction";
			this.comboBoxEditAdapter1.Label = this._lblDirection;
			// 
			// textEditAdapter7
			// 
			this.textEditAdapter7.Component = this._txtNetNotificationRecipient;
			this.textEditAdapter7.Field = "ComNotificationReceiver";
			this.textEditAdapter7.Label = this._lblNetNotificationRecipient;
			// 
			// textEditAdapter8
			// 
			this.textEditAdapter8.Component = this._txNotificationMd5;
			this.textEditAdapter8.Field = "ComMd5HashBase64";
			this.textEditAdapter8.Label = this._lblNotificationMd5;
			// 
			// textEditAdapter9
			// 
			this.textEditAdapter9.Component = this._txNotificationSha1;
			this.textEditAdapter9.Field = "ComSha1HashBase64";
			this.textEditAdapter9.Label = this._lblNotificationSha1;
			// 
			// gridControlAdapter1
			// 
			this.gridControlAdapter1.AllowCreate = false;
			this.gridControlAdapter1.AllowDelete = false;
			this.gridControlAdapter1.CardCaptionPrefix = "Task";
			this.gridControlAdapter1.Component = this._gcTasks;
			this.gridControlAdapter1.EnableDynamicStyles = false;
			this.gridControlAdapter1.Field = "AllMessageTasks";
			this.gridControlAdapter1.ReadOnly = true;
			this.gridControlAdapter1.RequestView += new Quavito.Eva.Gui.AdapterRequestViewEventHandler(this.gridControlAdapter1_RequestView);
			this.gridControlAdapter1.Visibility = "Detailed";
			// 
			// gridControlAdapter2
			// 
			this.gridControlAdapter2.Component = this._gcProcessInstances;
			this.gridControlAdapter2.Field = "ProcessInstances";
			// 
			// _biSaveDocumentContentAs
			// 
			this._biSaveDocumentContentAs.Caption = "Save Document Content as ...";
			this._biSaveDocumentContentAs.Id = 2;
			this._biSaveDocumentContentAs.ImageIndex = 2;
			this._biSaveDocumentContentAs.Name = "_biSaveDocumentContentAs";
			// 
			// _biOpenInMapDebugger
			// 
			this._biOpenInMapDebugger.Caption = "Open Document in MapDebugger";
			this._biOpenInMapDebugger.Id = 3;
			this._biOpenInMapDebugger.ImageIndex = 3;
			this._biOpenInMapDebugger.Name = "_biOpenInMapDebugger";
			this._biOpenInMapDebugger.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this._biOpenInMapDebugger_ItemClick);
			// 
			// MessageEditorViewControl
			// 
			this.Controls.Add(this._tc);
			this.Controls.Add(this._splitter);
			this.Controls.Add(this._tv);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "MessageEditorViewControl";
			this.Size = new System.Drawing.Size(776, 664);
			((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._bm)).EndInit();
			this._tc.ResumeLayout(false);
			this._tpMessage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._txNotificationMd5.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._txNotificationSha1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._txtNetNotificationRecipient.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._cbDirection.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._teNetReference.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._teNetRecipient.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._teNetSender.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._beOwnLocation.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._beDelegateJob.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._beMessageBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._bePartner.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._ceAnalyzed.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._teSize.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._teEntryDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._teSubject.Properties)).EndInit();
			this._tpContent.ResumeLayout(false);
			this._tcTasks.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._gcTasks)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cardView1)).EndInit();
			this._tcProcessInstances.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._gcProcessInstances)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion


		private void textEdit1_EditValueChanged(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Resolves the selection to an attachment plus a byte offset. An attachment starts at 0,
		/// an interchange at its StartOffset, and a document at its StartOffset inside its
		/// interchange's attachment. Any other selection returns early, leaving the content box and
		/// _currentAttachment as they were.
		/// </summary>
		private void treeViewAdapter1_SelectionChanged(object sender, Quavito.Eva.Gui.SelectionEventArgs e)
		{
			System.IO.Stream stream = null;
			EdiFileType fileType = EdiFileType.None;

			// Check what type of item was selected: Attachment, Interchange or Document
			Attachment attachment = e.SelectedElement as Attachment;
			Interchange interchange = e.SelectedElement as Interchange;
			Document document = e.SelectedElement as Document;
			long startPosition = 0;

			// Browse Content is enabled only for documents; it is set before the early return, so
			// it also turns off for other selections.
			if ( document != null )
				_biBrowseContent.Enabled = true;
			else _biBrowseContent.Enabled = false;

			// The tree objects' navigation properties and the session stream are read inside this
			// read transaction.
			using (	ITransaction tr = this.Context.App.ReadTransaction()) 
			{
				// No attachment selected?
				if (attachment == null)
				{
					// Maybe an interchange is selected?
					if ( interchange != null )
					{
						attachment = interchange.Attachment;
						startPosition = interchange.StartOffset;
					}
					// Maybe it is a document?
					else if ( document != null )
					{
						attachment = document.Interchange.Attachment;
						startPosition = document.StartOffset;
					}
				}

				// Selected item was neither an Attachment nor an Interchange, nor a Document;
				// abort here. 
				if (attachment == null)
					return;

				// Get read stream & type for Attachment
				if ( this.Context.Session != null )
				{
					stream = this.Context.Session.GetReadStreamFor(attachment.Oid);
					// Check file type
					StreamReaderEx headerReader = new StreamReaderEx(stream);
					// Only the first line is read, to guess the file type; it moves the stream
					// position, which is why the seek below is needed before the wrapper is built.
					string firstLine = headerReader.ReadLine(); 
					fileType = ixneVio.BaseLib.FileTools.GuessFileType(firstLine);

					// Move to start position (from Transaction/Interchange
					stream.Seek(startPosition, SeekOrigin.Begin);
					// The length handed to the wrapper is the bytes after the offset, capped at
					// 32768. Example: Length 100000 and offset 90000 give 10000, while offset 0
					// gives 32768, so the int cast cannot overflow.
					_currentStream = new CompoundStream(stream, (int)Math.Min(stream.Length - startPosition, 32768));
				}
			}

			// Clear current content
			_rtbContent.Clear();

			// Got a stream, start asyncronous loading the content
			if ( stream != null )
			{
				// Placeholder shown until RichTextBoxFiller replaces the whole text with the
				// loaded RTF.
				_rtbContent.AppendText(" ..... loading .....");
				AsyncLoadDataDelegate del = new AsyncLoadDataDelegate(LoadData);
				// BeginInvoke runs LoadData on a thread-pool thread; the delegate is passed as
				// state and recovered in OnInternalEndRun through the AsyncResult.
				_asyncResult = del.BeginInvoke(fileType, _currentStream, new AsyncCallback(this.OnInternalEndRun), del);
			}
			else
			{
				// Without a session there is no stream, so only this notice appears.
				_rtbContent.AppendText(" ..... not available in local session mode .....");
			}
			_currentAttachment = attachment;
		}

		/// <summary>
		/// Runs on the worker thread when LoadData ends. EndInvoke returns its builder or rethrows
		/// its exception, which is shown in a message box. The content box is filled through Invoke
		/// because controls must be changed on the thread that created them.
		/// </summary>
		private void OnInternalEndRun(IAsyncResult arc)
		{
			try
			{
				// Get the results from the run
				AsyncLoadDataDelegate asynchDel = (arc as AsyncResult).AsyncDelegate as AsyncLoadDataDelegate;
				StringBuilder sb = asynchDel.EndInvoke(arc);

				// Update the Rich Text content cell on the MainForm,
				// synhronous to the content controls
				_rtbContent.Invoke(new RichTextBoxFillerDelegate(this.RichTextBoxFiller), new object[] {sb.ToString()});
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message);
			}
		}
		private delegate void RichTextBoxFillerDelegate(string s);
		private void RichTextBoxFiller(string s)
		{
			// Setting Rtf replaces all text, including the loading placeholder; the string must be
			// a complete RTF group as LoadData builds it.
			_rtbContent.Rtf = s;
		}

		private delegate StringBuilder AsyncLoadDataDelegate(EdiFileType ft, Stream s);

		/// <summary>
		/// Builds an RTF document whose color table has entry 0 black and entry 1 blue; \cf1
		/// switches to blue and \cf0 back. Plain and XML files are copied line by line. EDIFACT is
		/// split into tokens, with tags and separators shown bold blue. Any other file type yields
		/// only the header and closing brace, giving empty content.
		/// </summary>
		private StringBuilder LoadData(EdiFileType ft, Stream s)
		{
			int indent = 0;
			StringBuilder rtb = new StringBuilder();
			rtb.Append(@"{\rtf1\ansi");
			rtb.Append(@"{\colortbl\red0\green0\blue0;\red0\green0\blue255;}");

			switch(ft)
			{
				case EdiFileType.None:
				case EdiFileType.Xml:
					StreamReaderEx sr = new StreamReaderEx(s);
					string line = sr.ReadLine();
					while (line != null)
					{
						// Each text line becomes one RTF line. Backslashes and braces in the line
						// text are escaped, so they show as text.
						rtb.Append(line.Replace(@"\", @"\\").Replace("{", @"\{").Replace("}", @"\}") + @"\line ");
						line = sr.ReadLine();
					}
					break;

				case EdiFileType.Edifact:
					EdiReader ediReader = new EdiReader(s);
					// UNA tokens are requested in addition to the default ones so the service
					// string advice line is shown too.
					ediReader.ReturnTokens |= ReturnTokens.ReturnUNA;
					while ( ediReader.Read() ) 
					{ 
					
						switch (ediReader.CurrentToken.Type)
						{
							case TokenType.UNA:
								rtb.Append(@"\b\cf1 UNA" + ediReader.CurrentToken.Value + @"\cf0\b0\line ");
								break;
							case TokenType.SegmentTag:
								// Segments between UNH and UNT are indented one space. UNT
								// decrements before it is printed and UNH increments after, so
								// both stay at the outer level. Example: UNH at 0, BGM at 1, UNT
								// at 0.
								if (ediReader.CurrentToken.Value == "UNT")
									indent -= 1;
								rtb.Append(new string(' ', indent));
								rtb.Append(@"\b\cf1 "+ediReader.CurrentToken.Value+@"\cf0\b0 ");
								if (ediReader.CurrentToken.Value == "UNH")
									indent += 1;
								break;
							
							case TokenType.EndOfSegment:
								// Separators are printed from UNA.UNADefault, so the default
								// characters appear even when the file's UNA declares others.
								rtb.Append(@"\b\cf1 " + UNA.UNADefault.EndOfSegment + @"\cf0\b0\line ");
								break;

							case TokenType.DataGroupStart:
								rtb.Append(@"\b\cf1 " + UNA.UNADefault.DataGroupStart + @"\cf0\b0 ");
								break;

							case TokenType.DataElementStart:
								rtb.Append(@"\b\cf1 " + UNA.UNADefault.DataElementStart + @"\cf0\b0 ");
								break;
							
							default:
								// Tokens with no value contribute nothing; backslashes and braces
								// are escaped as in text lines.
								if (ediReader.CurrentToken.Value != null)
									rtb.Append(ediReader.CurrentToken.Value.Replace(@"\", @"\\").Replace("{", @"\{").Replace("}", @"\}"));
								break;
						}
					}
					break;
				default:
					break;
			}

			// Closes the group opened by the \rtf1 header.
			rtb.Append("}");
			// LoadData owns the stream it receives and closes it on every file type, though only
			// after the switch completes without an exception.
			s.Close();
			// Return string
			return rtb;
		}


		/// <summary>
		/// Once a Message is bound, the tree is fully expanded so all attachments, interchanges and
		/// documents are visible.
		/// </summary>
		private void view_Assigned(object sender, Quavito.Eva.Gui.ViewEventArgs e)
		{
			if (e.View.DataInstance != null)
			{
				_tv.ExpandAll();
			}
		}

		/// <summary>
		/// Re-expands the tree whenever the active adapter changes, as long as a Message is bound.
		/// </summary>
		private void view_ActiveAdapterChanged(object sender, Quavito.Eva.Gui.BindingAdapterEventArgs e)
		{
			if (this.view.DataInstance != null)
			{
				_tv.ExpandAll();
			}
		}

		/// <summary>
		/// Opening a task card forwards its data instance to the context, which decides how to show
		/// it.
		/// </summary>
		private void gridControlAdapter1_RequestView(object sender, Quavito.Eva.Gui.AdapterRequestViewEventArgs e)
		{
			this.Context.RaiseObjectRequestView(this, e.View.DataInstance, false);
		}

		private void biSaveContentAs_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// A null or empty name means the dialog was cancelled, and nothing is written.
			string fileName = ixneVio.GuiApi.FileTools.GetWriteFileName("FileName", "Save Content");

			if (fileName == null || fileName == string.Empty)
				return;
		
			// Copy from the source stream onto the file stream
			if (_currentAttachment == null)
				return;
			// A new read stream is opened here rather than reusing _currentStream, which LoadData
			// has already closed and which starts at the selected offset.
			Stream source = this.Context.Session.GetReadStreamFor(_currentAttachment.Oid);
			source.Seek(0, SeekOrigin.Begin);
			ixneVio.BaseLib.FileTools.WriteFile(source, fileName);
			source.Close();
		}


		public void FocusDetail(object detail)
		{
			
		}

		/// <summary>
		/// Opens a non-modal window the size of this control showing the selected document read
		/// through LoadDocument. The button is enabled only for documents; any exception is shown
		/// in a message box.
		/// </summary>
		private void _biBrowseContent_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				Document document = treeViewAdapter1.CurrentSelection as Document;
				using (ITransaction tr = this.Context.App.ReadTransaction()) 
				{
					// Set up the browser form
					MapObjectDocument mapDoc = this.LoadDocument(document);
					System.Windows.Forms.Form form = new Form();
					form.Size = this.Size;
					Common.MapObjectContentBrowser2 browser = new ixneVio.GuiControls.Common.MapObjectContentBrowser2();
					form.Controls.Add(browser);
					browser.Dock = DockStyle.Fill;
					form.Show();
	
					// Set document content on the browser
					browser.Document = mapDoc;
				}
			}
			catch (Exception exc)
			{
				System.Windows.Forms.MessageBox.Show(exc.Message);
			}

		}

		/// <summary>
		/// Mappings accessible from the message's node are filtered to those whose SourceEntityType
		/// equals the document's entity type. None found returns silently, one is used directly,
		/// and several are offered to the user by Name; a cancelled choice returns. A missing
		/// Message or Node throws, and the exception is shown in a message box.
		/// </summary>
		private void _biOpenInMapDebugger_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{

			try
			{
				Document document = treeViewAdapter1.CurrentSelection as Document;
				if (document == null)
					return;

				Form form = null;
				MapObjectDocument mapDoc = null;
				MapDebugger browser = null;

				using (ITransaction tr = this.Context.App.ReadTransaction()) 
				{
					// Get mapping that matches document
					MapDef m = null;

					if (document.Message == null)
					{
						throw new Exception("Can't get the documents Message-Object in \"MessageEditorViewControl._biOpenInMapDebugger_ItemClick \". ");
					}
					// Get document node
					Node rNode = document.Message.Node;
					if (rNode == null)
					{
						throw new Exception("Can't get the documents Node-Object in \"MessageEditorViewControl._biOpenInMapDebugger_ItemClick \". ");
					}

					// Get mappings to use
					object[] possibleMaps = this.Context.App.FindObjects(rNode.GetAccessibleMappings(), "SourceEntityType", document.EntityType);
					if (possibleMaps == null || possibleMaps.Length == 0)
					{
						return;
					}

					if (possibleMaps.Length == 1)
					{
						m = possibleMaps[0] as MapDef;
					}
					else
					{
						m = (MapDef) SelectorForm.Select(possibleMaps, "Name");
					}
					if (m == null)
					{
						return;
					}


					// Set up the form
					browser = new MapDebugger();
					browser.Context = this.Context;
					browser.MapDef = m;
					browser.Dock = DockStyle.Fill;
					form = new Form();
					form.Size = this.Size;
					form.Controls.Add(browser);
					form.Text = m.Name + " [MapDebugger]";
			
					browser.Map = m.Mapping as ixneVio.ClassLib.Maps.Mapping;

					// Set document content on the browser
					mapDoc = this.LoadDocument(document);
					if (mapDoc == null)
						return;

				}
				// The form exists only if the transaction block ran to its end, since the early
				// returns inside it leave form null. The debugger gets the document and is shown
				// modally after the transaction is disposed.
				if (form != null)
				{
					browser.SetCurrentSourceDoc(mapDoc);
					form.ShowDialog();
				}
				
			}
			catch (Exception exc)
			{
				System.Windows.Forms.MessageBox.Show(exc.Message);
			}

		}

		/// <summary>
		/// The reader comes from the attachment's entity analyzer when there is one, otherwise from
		/// the entity type's default reader, and neither throws. One object of the entity's system
		/// type is read from the document's stream; the result is null if it is not a
		/// MapObjectDocument. Callers invoke this inside their own read transactions.
		/// </summary>
		private MapObjectDocument LoadDocument(Document doc)
		{
			using (ITransaction tr = this.Context.App.ReadTransaction()) 
			{
				Attachment attachment = doc.Interchange.Attachment;

				// Get document's content
				Stream s = this.GetDocumentStream(doc);
				
				MapObjectDocument mapDoc = null; 
				CoreObjectReader eoReader = null;
				if (attachment.EntityAnalyzer != null)
				{
					eoReader = attachment.EntityAnalyzer.CoreObjectReader;
				}
				else
				{
					eoReader = doc.EntityType.DefaultObjectReader;
				}

				if (eoReader == null)
					throw new Exception("No reader can be found for " + doc.EntityType.Name);

				// Get Reader
				IObjectReader reader = ixneVio.ClassLib.Utils.GetConfiguredReader(eoReader, s);
			
				// Read Object
				mapDoc = reader.ReadNextObject(doc.EntityType.GetEntitySystemType()) as MapObjectDocument;

				return mapDoc;
			}
		}

		/// <summary>
		/// Returns a wrapper over the attachment stream positioned at the document's start offset,
		/// with no length cap, or null when there is no session. Returning inside the using block
		/// still disposes the transaction first.
		/// </summary>
		private Stream GetDocumentStream(Document doc)
		{
			Stream stream = null;
			Attachment attachment = null;
			using (ITransaction tr = this.Context.App.ReadTransaction()) 
			{
				attachment = doc.Interchange.Attachment;
				// Get read stream & type for Attachment
				if ( this.Context.Session != null )
				{
					stream = this.Context.Session.GetReadStreamFor(attachment.Oid);
					// Move to start position (from Transaction/Interchange
					stream.Seek(doc.StartOffset, SeekOrigin.Begin);
					return new CompoundStream(stream);
				}
			}
			return null;
		}
	}
}
