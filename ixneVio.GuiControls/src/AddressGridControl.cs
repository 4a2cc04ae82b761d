/*
 * Lists a partner's addresses in a grid bound to its Addresses field and offers toolbar buttons
 * that add a new e-mail, Edifact UNB or hard disk address. Each button handler passes one
 * AddressType to CreateAddress. CreateAddress works on the Partner set as DataInstance, creates
 * the address in a committed write transaction and then moves the grid selection to it.
 */
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms ;
using Quavito.Eva.Core;
using Quavito.Eva.Gui;
using Quavito.Eva.Gui.XtraAdapters;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;

using ixneVio.Api;
using ixneVio.Data;
using ixneVio.GuiApi;

namespace ixneVio.GuiControls
{
	/// <summary>
	/// Summary description for AddressGridControl.
	/// </summary>
	public class AddressGridControl : ixneVio.GuiApi.ViewControl
	{
		private DevExpress.XtraGrid.GridControl _grdAddresses;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private System.Windows.Forms.Splitter _splSplitter;
		/// <summary>
		/// Binds the grid to the Addresses field of the Partner held by the view, through the
		/// view's adapter list.
		/// </summary>
		private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter _adpAddresses;
		private DevExpress.XtraBars.BarManager _barManager;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.Bar bar1;
		private DevExpress.XtraBars.BarButtonItem _bbiNewEdifact;
		private DevExpress.XtraBars.BarButtonItem _bbiHarddisc;
		private DevExpress.XtraBars.BarButtonItem _bbiNewEMail;
		private Quavito.Eva.Gui.View view;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public AddressGridControl()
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
				if(components != null)
					components.Dispose();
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
			this.view = new Quavito.Eva.Gui.View(this.components);
			this._grdAddresses = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this._splSplitter = new System.Windows.Forms.Splitter();
			this._adpAddresses = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
			this._barManager = new DevExpress.XtraBars.BarManager();
			this.bar1 = new DevExpress.XtraBars.Bar();
			this._bbiNewEMail = new DevExpress.XtraBars.BarButtonItem();
			this._bbiNewEdifact = new DevExpress.XtraBars.BarButtonItem();
			this._bbiHarddisc = new DevExpress.XtraBars.BarButtonItem();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._grdAddresses)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._barManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// view
			// 
			this.view.Adapters.AddRange(new Quavito.Eva.Gui.IBindingAdapter[] {
																			   this._adpAddresses});
			this.view.ApplicationType = typeof(ixneVio.Data.Application);
			this.view.DataType = typeof(ixneVio.Data.Partner);
			this.view.Description = "Partner view";
			this.view.HostingControl = this;
			// 
			// _grdAddresses
			// 
			this._grdAddresses.Dock = System.Windows.Forms.DockStyle.Left;
			this._grdAddresses.EmbeddedNavigator.Name = "";
			this._grdAddresses.Location = new System.Drawing.Point(0, 25);
			this._grdAddresses.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
			this._grdAddresses.LookAndFeel.UseDefaultLookAndFeel = false;
			this._grdAddresses.LookAndFeel.UseWindowsXPTheme = false;
			this._grdAddresses.MainView = this.gridView1;
			this._grdAddresses.Name = "_grdAddresses";
			this._grdAddresses.Size = new System.Drawing.Size(296, 391);
			this._grdAddresses.TabIndex = 0;
			this._grdAddresses.Text = "Addresses";
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this._grdAddresses;
			this.gridView1.Name = "gridView1";
			// 
			// _splSplitter
			// 
			this._splSplitter.BackColor = System.Drawing.SystemColors.InactiveCaption;
			this._splSplitter.Location = new System.Drawing.Point(296, 25);
			this._splSplitter.Name = "_splSplitter";
			this._splSplitter.Size = new System.Drawing.Size(4, 391);
			this._splSplitter.TabIndex = 1;
			this._splSplitter.TabStop = false;
			// 
			// _adpAddresses
			// 
			this._adpAddresses.Component = this._grdAddresses;
			this._adpAddresses.Field = "Addresses";
			// 
			// _barManager
			// 
            this._barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
																			  this.bar1});
            ((System.Collections.ArrayList)(this._barManager.DockControls)).AddRange(new object[] {this.barDockControlTop, this.barDockControlBottom, this.barDockControlLeft, this.barDockControlRight});
			this._barManager.Form = this;
			this._barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
																				  this._bbiNewEdifact,
																				  this._bbiHarddisc,
																				  this._bbiNewEMail});
			this._barManager.MaxItemId = 3;
            
			// 
			// bar1
			// 
			this.bar1.BarName = "Custom 1";
			this.bar1.DockCol = 0;
			this.bar1.DockRow = 0;
			this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																							  new DevExpress.XtraBars.LinkPersistInfo(this._bbiNewEMail),
																							  new DevExpress.XtraBars.LinkPersistInfo(this._bbiNewEdifact),
																							  new DevExpress.XtraBars.LinkPersistInfo(this._bbiHarddisc)});
			this.bar1.Text = "Custom 1";
			// 
			// _bbiNewEMail
			// 
			this._bbiNewEMail.Caption = "New EMail";
			this._bbiNewEMail.Id = 2;
			this._bbiNewEMail.Name = "_bbiNewEMail";
			this._bbiNewEMail.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnNewEmailAddress);
			// 
			// _bbiNewEdifact
			// 
			this._bbiNewEdifact.Caption = "New Edifact";
			this._bbiNewEdifact.Id = 1;
			this._bbiNewEdifact.Name = "_bbiNewEdifact";
			this._bbiNewEdifact.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnNewEdifact);
			// 
			// _bbiHarddisc
			// 
			this._bbiHarddisc.Caption = "New Harddisc";
			this._bbiHarddisc.Id = 2;
			this._bbiHarddisc.Name = "_bbiHarddisc";
			this._bbiHarddisc.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnNewHarddiskAddress);
			// 
			// AddressGridControl
			// 
			this.Controls.Add(this._splSplitter);
			this.Controls.Add(this._grdAddresses);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "AddressGridControl";
			this.Size = new System.Drawing.Size(608, 416);
			((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._grdAddresses)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._barManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Does nothing unless DataInstance is a Partner, so clicks before a partner is bound have
		/// no effect.
		/// </summary>
		private void CreateAddress(AddressType addressType)
		{
			Partner partner = DataInstance as Partner;
			if(partner != null)
			{
				// A change set is started only when none is active, so repeated clicks add to the
				// same open change set rather than starting another.
				if(!partner.Application.IsChangeSetActive)
					partner.Application.BeginChangeSet();
				AddressBase newEdifactUNBAddress;
				// The partner creates the address from the requested type, and the transaction is
				// committed before it is disposed.
				using(ITransaction tx = partner.Application.WriteTransaction())
				{
					newEdifactUNBAddress = partner.CreateAddress(addressType);
					tx.Commit();
				}
				
				// Selection runs after the transaction has been committed and closed, which makes
				// the new address the current row in the grid.
				_adpAddresses.SetCurrentSelection(newEdifactUNBAddress);
			}
		}

		private void OnNewEdifact(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			CreateAddress(AddressType.EdifactUNB);
		}


		private void OnNewEmailAddress(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			CreateAddress(AddressType.EMail);
		}

		private void OnNewHarddiskAddress(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			CreateAddress(AddressType.Harddisk);
		}
	}
}
