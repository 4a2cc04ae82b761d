/*
 * Hosts a property editor with a side bar on the left, listing pages from the XFInitInfo.XFrames
 * table, and the page for the chosen item on the right. Choosing an item fires StuckLinkChanged,
 * which looks up the page's class name, creates the page by reflection, passes it the edited side
 * bar, caption and small image, and docks it in pnlFrame. InitControl must be called with the side
 * bar to edit before any page is built. The window bounds are stored through register when the
 * form closes.
 */
namespace DevExpress.SideBar.Designer
{
	using System;
	using System.Reflection;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class frmEditor : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlFrame;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.StatusBarPanel sbpHelp;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.StatusBar sbHelp;
		private System.Windows.Forms.ImageList imageList2;
		private System.ComponentModel.IContainer components;

		private XRegister register;

		private SideBarCtl sideBar;
		private SideBarCtl sideBarCtl1;
		private SideBarFrame frame = null;

		public frmEditor()
		{
			InitializeComponent();
			// Lets the window shrink by up to 20 pixels in each direction from its designed size.
			this.MinimumSize = new Size(this.Width - 20, this.Height - 20);
			register = new XRegister(this);
			register.GetValues(register.GetRegKey("Designer", false));
			sideBar = null;
			InitSideBar();
			ShowProduct();
		}
		private void frmEditor_Closed(object sender, System.EventArgs e)
		{
			register.SetValues(register.GetRegKey("Designer", true), this.Left, this.Top, this.Width, this.Height);
		}
		public void ShowProduct()
		{
			ShowProduct(null);
		}
		public void ShowProduct(string s)
		{
			if (s == null)
			{
				Assembly assembly = this.GetType().Assembly;
				s = assembly.ToString();
				s = s.Substring(0, s.IndexOf(", Culture"));
			}
			sbpHelp.Text = s;
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmEditor));
			this.pnlFrame = new System.Windows.Forms.Panel();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.sbpHelp = new System.Windows.Forms.StatusBarPanel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.sbHelp = new System.Windows.Forms.StatusBar();
			this.sideBarCtl1 = new SideBarCtl();
			this.imageList2 = new System.Windows.Forms.ImageList(this.components);
			((System.ComponentModel.ISupportInitialize)(this.sbpHelp)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlFrame
			// 
			this.pnlFrame.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlFrame.Location = new System.Drawing.Point(88, 0);
			this.pnlFrame.Name = "pnlFrame";
			this.pnlFrame.Size = new System.Drawing.Size(436, 267);
			this.pnlFrame.TabIndex = 16;
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(32, 28);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// sbpHelp
			// 
			this.sbpHelp.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.sbpHelp.Icon = ((System.Drawing.Icon)(resources.GetObject("sbpHelp.Icon")));
			this.sbpHelp.Width = 508;
			// 
			// splitter1
			// 
			this.splitter1.Enabled = false;
			this.splitter1.Location = new System.Drawing.Point(84, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(4, 267);
			this.splitter1.TabIndex = 15;
			this.splitter1.TabStop = false;
			// 
			// sbHelp
			// 
			this.sbHelp.Location = new System.Drawing.Point(0, 267);
			this.sbHelp.Name = "sbHelp";
			this.sbHelp.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																																							this.sbpHelp});
			this.sbHelp.ShowPanels = true;
			this.sbHelp.Size = new System.Drawing.Size(524, 18);
			this.sbHelp.TabIndex = 14;
			// 
			// sideBarCtl1
			// 
			this.sideBarCtl1.ActiveGroup = null;
			this.sideBarCtl1.Dock = System.Windows.Forms.DockStyle.Left;
			this.sideBarCtl1.LargeImageList = this.imageList1;
			this.sideBarCtl1.Name = "sideBarCtl1";
			this.sideBarCtl1.Size = new System.Drawing.Size(84, 267);
			this.sideBarCtl1.TabIndex = 17;
			this.sideBarCtl1.StuckLinkChanged += new SideBarLinkEventHandler(this.sideBarCtl1_StuckLinkChanged);
			// 
			// imageList2
			// 
			this.imageList2.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList2.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
			this.imageList2.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// frmEditor
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(524, 285);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																																	this.pnlFrame,
																																	this.splitter1,
																																	this.sideBarCtl1,
																																	this.sbHelp});
			this.MaximizeBox = false;
			this.Name = "frmEditor";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Property Editor";
			this.Closed += new System.EventHandler(this.frmEditor_Closed);
			((System.ComponentModel.ISupportInitialize)(this.sbpHelp)).EndInit();
			this.ResumeLayout(false);

		}
		public void InitControl(SideBarCtl sideBar)
		{
			this.sideBar = sideBar;
			InitFrame();
		}
		private void InitSideBar()
		{
			this.sideBarCtl1.AllowDrag = false;
			int n;
			DevExpress.SideBar.Objects.Group grp;
			DevExpress.SideBar.Objects.Item itm;
			// In each XFrames row, column 0 is the page class, column 1 the group caption, column
			// 2 the item caption and column 3 the large image index. Rows with the same group
			// caption share one group.
			for (int i = 0; i < XFInitInfo.XFrames.GetLength(0); i++)
			{
				grp = GroupByCaption(this.sideBarCtl1, XFInitInfo.XFrames[i, 1].ToString());
				if (grp == null)
				{
					n = this.sideBarCtl1.Groups.Add();
					grp = this.sideBarCtl1.Groups[n];
					grp.Caption = XFInitInfo.XFrames[i, 1].ToString();
					grp.SimpleStyle = false;
				}
				itm = this.sideBarCtl1.Items.Add();
				itm.Caption = XFInitInfo.XFrames[i, 2].ToString();
				itm.LargeImageIndex = Convert.ToInt32(XFInitInfo.XFrames[i, 3]);
				grp.Links.Add(itm);
			}
			// The first row's item starts selected. sideBar is still null at this point, so no
			// page is built yet.
			StuckLink(this.sideBarCtl1, XFInitInfo.XFrames[0, 2].ToString());
		}
		private static DevExpress.SideBar.Objects.Group GroupByCaption(SideBarCtl sb, string name)
		{
			foreach (DevExpress.SideBar.Objects.Group grp in sb.Groups)
				if (grp.Caption == name) return grp;
			return null;
		}
		private static void StuckLink(SideBarCtl sb, string name)
		{
			foreach (DevExpress.SideBar.Objects.Group grp in sb.Groups)
				foreach (DevExpress.SideBar.Objects.Link link in grp.Links)
					if (link.Item.Caption == name)
					{
						sb.StuckLink = link;
						return;
					}
		}

		private void sideBarCtl1_StuckLinkChanged(object sender, SideBarLinkEvent e)
		{
			if (sideBar != null)
				InitFrame();
		}
		private static string FrameClassNameByStuckItem(SideBarCtl sb)
		{
			for (int i = 0; i < XFInitInfo.XFrames.GetLength(0); i++)
				if (XFInitInfo.XFrames[i, 2].ToString() == sb.StuckLink.Item.Caption)
					return XFInitInfo.XFrames[i, 0].ToString();
			return null;
		}
		private void InitFrame()
		{
			this.SuspendLayout();
			string frameClassName = FrameClassNameByStuckItem(this.sideBarCtl1);

			if (frame != null) frame.Dispose();
			if (frameClassName != null)
			{
				// Type.GetType finds a name that is not assembly-qualified only in the calling
				// assembly and the core library, so the assembly holding SideBarCtl is searched
				// next.
				Type frameType = System.Type.GetType(frameClassName);
				if (frameType == null)
					frameType = Assembly.GetAssembly(typeof(SideBarCtl)).GetType(frameClassName);
				frame = Activator.CreateInstance(frameType) as SideBarFrame;
				frame.Dock = DockStyle.Fill;
				// The small image comes from imageList2 at the item's large-image index, so both
				// image lists must keep the same order.
				frame.InitFrame(new SideBarFrameInit(this.sideBar,
					this.sideBarCtl1.StuckLink.Item.Caption,
					(System.Drawing.Bitmap)this.imageList2.Images[this.sideBarCtl1.StuckLink.Item.LargeImageIndex]));
				pnlFrame.Controls.Add(frame);
			}
			this.ResumeLayout();

		}
	}
}
