/*
 * Frames one ViewControl under a caption label and a toolbar whose Save and Cancel buttons are
 * bound, through two bar item adapters, to the Save and Cancel actions of a ViewController.
 * Assigning HostedControl swaps the control in the content panel, copies its caption, and moves
 * the controller's registration from the old control's MainView to the new one. A Save click also
 * calls SaveAdditionalChanges on the hosted control.
 */
namespace ixneVio.GuiApi
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Quavito.Eva.Gui;
	using Quavito.Eva.Core;

	using ixneVio.Api;

	public class HostingControl : System.Windows.Forms.UserControl
	{
		private DevExpress.XtraBars.BarManager _barManager;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.Bar bar1;
		private System.Windows.Forms.ImageList _imageList_Bars;
		private DevExpress.XtraBars.Bar Delete;
		private DevExpress.XtraBars.BarButtonItem _biSave;
		private DevExpress.XtraBars.BarButtonItem _biCancel;
		private Quavito.Gui.Controls.GradientLabel _glCaption;
		private System.Windows.Forms.Panel _pnlContent;
		private Quavito.Eva.Gui.XtraAdapters.BarItemAdapter barItemAdapter1;
		private Quavito.Eva.Gui.XtraAdapters.BarItemAdapter barItemAdapter2;
		private Quavito.Eva.Gui.ViewController _viewController;
		private System.ComponentModel.IContainer components;

		private ViewControl _hostedControl; // can be null;

		public HostingControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Leaves the controller inactive while no control is hosted yet.
			if (_viewController.IsActivated)
				_viewController.Deactivate();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(HostingControl));
			this._barManager = new DevExpress.XtraBars.BarManager();
			this.bar1 = new DevExpress.XtraBars.Bar();
			this._biSave = new DevExpress.XtraBars.BarButtonItem();
			this._biCancel = new DevExpress.XtraBars.BarButtonItem();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this._imageList_Bars = new System.Windows.Forms.ImageList(this.components);
			this.Delete = new DevExpress.XtraBars.Bar();
			this._glCaption = new Quavito.Gui.Controls.GradientLabel();
			this._pnlContent = new System.Windows.Forms.Panel();
			this._viewController = new Quavito.Eva.Gui.ViewController(this.components);
			this.barItemAdapter1 = new Quavito.Eva.Gui.XtraAdapters.BarItemAdapter();
			this.barItemAdapter2 = new Quavito.Eva.Gui.XtraAdapters.BarItemAdapter();
			((System.ComponentModel.ISupportInitialize)(this._barManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._viewController)).BeginInit();
			this.SuspendLayout();
			// 
			// _barManager
			// 
			this._barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
																			 this.bar1});
			this._barManager.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
																								  new DevExpress.XtraBars.BarManagerCategory("MainBar", new System.Guid("1669542d-18d4-4320-9f51-a8b20bcf3443"))});
			this._barManager.DockControls.Add(this.barDockControlTop);
			this._barManager.DockControls.Add(this.barDockControlBottom);
			this._barManager.DockControls.Add(this.barDockControlLeft);
			this._barManager.DockControls.Add(this.barDockControlRight);
			this._barManager.Form = this;
			this._barManager.Images = this._imageList_Bars;
			this._barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
																				  this._biSave,
																				  this._biCancel});
			this._barManager.MaxItemId = 2;
			// 
			// bar1
			// 
			this.bar1.BarName = "_tbMain";
			this.bar1.DockCol = 0;
			this.bar1.DockRow = 0;
			this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																							  new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this._biSave, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
																							  new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this._biCancel, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph)});
			this.bar1.Text = "_tbMain";
			// 
			// _biSave
			// 
			this._biSave.Caption = "Save";
			this._biSave.CategoryGuid = new System.Guid("1669542d-18d4-4320-9f51-a8b20bcf3443");
			this._biSave.Id = 0;
			this._biSave.ImageIndex = 6;
			this._biSave.Name = "_biSave";
			this._biSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this._biSave_ItemClick);
			// 
			// _biCancel
			// 
			this._biCancel.Caption = "Cancel";
			this._biCancel.CategoryGuid = new System.Guid("1669542d-18d4-4320-9f51-a8b20bcf3443");
			this._biCancel.Id = 1;
			this._biCancel.ImageIndex = 1;
			this._biCancel.Name = "_biCancel";
			// 
			// _imageList_Bars
			// 
			this._imageList_Bars.ImageSize = new System.Drawing.Size(16, 16);
			this._imageList_Bars.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imageList_Bars.ImageStream")));
			this._imageList_Bars.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// Delete
			// 
			this.Delete.BarName = "ToolBar";
			this.Delete.DockCol = 0;
			this.Delete.DockRow = 1;
			this.Delete.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.Delete.Text = "ToolBar";
			// 
			// _glCaption
			// 
			this._glCaption.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(64)), 0);
			this._glCaption.Dock = System.Windows.Forms.DockStyle.Top;
			this._glCaption.DrawingStyle = Quavito.Gui.Controls.GradientLabel.DrawStyle.Layered;
			this._glCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._glCaption.Image = ((System.Drawing.Image)(resources.GetObject("_glCaption.Image")));
			this._glCaption.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._glCaption.Location = new System.Drawing.Point(0, 26);
			this._glCaption.Name = "_glCaption";
			this._glCaption.ShowBorder = false;
			this._glCaption.Size = new System.Drawing.Size(376, 23);
			this._glCaption.TabIndex = 4;
			this._glCaption.Text = "ViewCaption";
			this._glCaption.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _pnlContent
			// 
			this._pnlContent.Dock = System.Windows.Forms.DockStyle.Fill;
			this._pnlContent.Location = new System.Drawing.Point(0, 49);
			this._pnlContent.Name = "_pnlContent";
			this._pnlContent.Size = new System.Drawing.Size(376, 207);
			this._pnlContent.TabIndex = 5;
			// 
			// _viewController
			// 
			this._viewController.Adapters.Add(this.barItemAdapter1);
			this._viewController.Adapters.Add(this.barItemAdapter2);
			this._viewController.Name = "_viewController";
			// 
			// barItemAdapter1
			// 
			this.barItemAdapter1.ActionType = Quavito.Eva.Gui.ActionType.Save;
			this.barItemAdapter1.Component = this._biSave;
			// 
			// barItemAdapter2
			// 
			this.barItemAdapter2.ActionType = Quavito.Eva.Gui.ActionType.Cancel;
			this.barItemAdapter2.Component = this._biCancel;
			// 
			// HostingControl
			// 
			this.Controls.Add(this._pnlContent);
			this.Controls.Add(this._glCaption);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "HostingControl";
			this.Size = new System.Drawing.Size(376, 256);
			((System.ComponentModel.ISupportInitialize)(this._barManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._viewController)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// The hosted control.
		/// </summary>
		public ViewControl HostedControl
		{
			set 
			{
				// Reassigning the same instance returns early, so its MainView is not removed and
				// re-added.
				if(value == _hostedControl)
					return;
				ChangeHostedControl(value);
			}
			get
			{
				return _hostedControl;
			}
		}

		/// <summary>
		/// Deactivates the controller before its controlled views change, then removes the old
		/// MainView before the new one is added, so it never tracks two views from this host. A
		/// null vc throws at vc.Dock.
		/// </summary>
		private void ChangeHostedControl(ViewControl vc)
		{
			if (_viewController.IsActivated)
				_viewController.Deactivate();

			if (_hostedControl != null)
				_viewController.ControlledViews.Remove(_hostedControl.MainView);


			// Clear only detaches the previous control from the panel; it is not disposed here.
			_pnlContent.Controls.Clear();
			_pnlContent.Controls.Add(vc);
			vc.Dock = DockStyle.Fill;
			_glCaption.Text = vc.ViewCpation;
			_hostedControl = vc;

			_viewController.ControlledViews.Add(_hostedControl.MainView);
		}

		/// <summary>
		/// Assumes a control is hosted; until HostedControl is set, _hostedControl is null.
		/// </summary>
		private void _biSave_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// The ViewController's Save runs after this handler: it writes the pending edits and
			// commits the change set, if one is active.
			_hostedControl.SaveAdditionalChanges();
		}
	}
}
