/*
 * Edits a RuntimeSession through adapters on the inherited view: the Session tab binds DisplayName
 * to a text editor and its label, and the ProcessInstances tab shows that collection in a grid. A
 * toolbar, exposed through MergeToolBar, carries a Fetch Values button. UpdateButtons recomputes
 * whether that button is enabled each time the view raises Changed. Clicking the button asks the
 * data instance to pull values from its backend inside a write transaction, then reports how many
 * were fetched.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Quavito.Eva.Gui;
using Quavito.Eva.Gui.XtraAdapters;
using ixneVio.Data;
using MessageBox = System.Windows.Forms.MessageBox;
using ixneVio.ClassLib;
using ixneVio.GuiApi;
using DevExpress.XtraBars;

namespace ixneVio.GuiControls
{
	public class RuntimeSessionViewControl : ixneVio.GuiApi.ViewControl
	{
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.Label _lbName;
		private DevExpress.XtraEditors.TextEdit _txName;
		private System.Windows.Forms.TabPage _tpEntries;
		private DevExpress.XtraGrid.GridControl _gcEntries;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter1;
		private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter gridControlAdapter1;
		private DevExpress.XtraBars.BarManager _barMan;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.Bar _toolBar;
		private DevExpress.XtraBars.BarButtonItem biFetchValues;
		private System.Windows.Forms.TabPage _tpSession;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public RuntimeSessionViewControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this._tpSession = new System.Windows.Forms.TabPage();
			this._lbName = new System.Windows.Forms.Label();
			this._txName = new DevExpress.XtraEditors.TextEdit();
			this._tpEntries = new System.Windows.Forms.TabPage();
			this._gcEntries = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.textEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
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
			this._tpSession.SuspendLayout();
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
			this.view.Adapters.Add(this.gridControlAdapter1);
			this.view.AllowCreate = false;
			this.view.ApplicationType = typeof(ixneVio.Data.Application);
			this.view.DataType = typeof(ixneVio.Data.RuntimeSession);
			this.view.Description = "RuntimeSession view";
			this.view.Changed += new Quavito.Eva.Gui.ViewEventHandler(this.view_Changed);
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this._tpSession);
			this.tabControl1.Controls.Add(this._tpEntries);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 19);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(624, 365);
			this.tabControl1.TabIndex = 1;
			// 
			// _tpSession
			// 
			this._tpSession.Controls.Add(this._lbName);
			this._tpSession.Controls.Add(this._txName);
			this._tpSession.Location = new System.Drawing.Point(4, 22);
			this._tpSession.Name = "_tpSession";
			this._tpSession.Size = new System.Drawing.Size(616, 339);
			this._tpSession.TabIndex = 0;
			this._tpSession.Text = "Session";
			// 
			// _lbName
			// 
			this._lbName.Location = new System.Drawing.Point(16, 32);
			this._lbName.Name = "_lbName";
			this._lbName.Size = new System.Drawing.Size(216, 23);
			this._lbName.TabIndex = 9;
			this._lbName.Text = "_lbName";
			// 
			// _txName
			// 
			this._txName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._txName.EditValue = "_txName";
			this._txName.Location = new System.Drawing.Point(256, 32);
			this._txName.Name = "_txName";
			this._txName.Size = new System.Drawing.Size(336, 19);
			this._txName.TabIndex = 6;
			// 
			// _tpEntries
			// 
			this._tpEntries.Controls.Add(this._gcEntries);
			this._tpEntries.Location = new System.Drawing.Point(4, 22);
			this._tpEntries.Name = "_tpEntries";
			this._tpEntries.Size = new System.Drawing.Size(616, 339);
			this._tpEntries.TabIndex = 1;
			this._tpEntries.Text = "ProcessInstances";
			// 
			// _gcEntries
			// 
			this._gcEntries.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// _gcEntries.EmbeddedNavigator
			// 
			this._gcEntries.EmbeddedNavigator.Name = "";
			this._gcEntries.Location = new System.Drawing.Point(0, 0);
			this._gcEntries.MainView = this.gridView1;
			this._gcEntries.Name = "_gcEntries";
			this._gcEntries.Size = new System.Drawing.Size(616, 339);
			this._gcEntries.TabIndex = 0;
			this._gcEntries.Text = "gridControl1";
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this._gcEntries;
			this.gridView1.Name = "gridView1";
			// 
			// textEditAdapter1
			// 
			this.textEditAdapter1.Component = this._txName;
			this.textEditAdapter1.Field = "DisplayName";
			this.textEditAdapter1.Label = this._lbName;
			// 
			// gridControlAdapter1
			// 
			this.gridControlAdapter1.Component = this._gcEntries;
			this.gridControlAdapter1.Field = "ProcessInstances";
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
			// RuntimeSessionViewControl
			// 
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "RuntimeSessionViewControl";
			this.Size = new System.Drawing.Size(624, 384);
			((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
			this.tabControl1.ResumeLayout(false);
			this._tpSession.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._txName.Properties)).EndInit();
			this._tpEntries.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._gcEntries)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._barMan)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void _adpType_DataChanged(object sender, Quavito.Eva.Gui.DataAdapterEventArgs e)
		{
			UpdateButtons();
		}

		private void comboBoxEditAdapter2_DataChanged(object sender, Quavito.Eva.Gui.DataAdapterEventArgs e)
		{
			UpdateButtons();		
		}

		/// <summary>
		/// InitializeComponent wires this to view.Changed, so the button state is recomputed on
		/// each change of the view.
		/// </summary>
		private void view_Changed(object sender, Quavito.Eva.Gui.ViewEventArgs e)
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
		/// <summary>
		/// Enables Fetch Values only when the data instance is a LookupTableValueProvider whose
		/// BackendProviderInstance is not null; any other instance, including null, leaves it
		/// disabled.
		/// </summary>
		private void UpdateButtons()
		{
			bool oneOrNoneSelected = false;
			
			// Both properties are read under a read transaction, which the using block releases
			// before the button is touched.
			using (this.view.Application.ReadTransaction())
			{
				LookupTableValueProvider ltvp = this.DataInstance as LookupTableValueProvider;
				if (ltvp != null && ltvp.BackendProviderInstance != null) oneOrNoneSelected = true;
			}
			biFetchValues.Enabled = oneOrNoneSelected;
		} 
		private void biUpdateValues_ItemClick(object sender, ItemClickEventArgs e)
		{
			LookupTableValueProvider ltvp = this.DataInstance as LookupTableValueProvider;
			using (this.view.Application.ReadTransaction())
			{
				// The check is repeated at click time because the data instance may have changed
				// since the button was last enabled; returning here still disposes the read
				// transaction.
				if (ltvp == null || ltvp.BackendProviderInstance == null) return;
			}
			// The change set is begun before the write transaction is opened.
			ltvp.Application.AutoBeginChangeSet();
			int count = 0;
			using (Quavito.Eva.Core.ITransaction trans = ltvp.Application.WriteTransaction())
			{
				// Commit is reached only if RefreshBackendValues returns normally; its result is
				// the count shown, so 12 yields "12 Values fetched from Backend".
				count = ltvp.RefreshBackendValues();
				trans.Commit();
			}

			MessageBox.Show(this, count.ToString() + " Values fetched from Backend");
		}		
	}
}
