namespace DevExpress.SideBar.Designer
{
	using System.Drawing;
	using System.Windows.Forms;
	using DevExpress.SideBar;

	// SideBarFrameInit is built from SideBarFrameInit.cs, the fuller copy whose EditingObject the
	// designers read; this repeat stays out of the build.
#if SIDEBARFRAMEINIT_REPEAT
	/// <summary>
	/// Carries the owner, caption and bitmap that a page receives from the editor.
	/// </summary>
	public class SideBarFrameInit
	{
		private string caption;
		private Bitmap imgBitmap;
		private object owner;

		public SideBarFrameInit(object tl, string s, Bitmap bmp)
		{
			owner = tl;
			caption = s;
			imgBitmap = bmp;
		}
		public string Caption { get { return caption; } }
		public Bitmap ImgBitmap { get { return imgBitmap; } }
		public object Owner { get { return owner; } set { owner = value; } }
	}
#endif

	[System.ComponentModel.ToolboxItem(false)]
	public class SideBarFrame : System.Windows.Forms.UserControl
	{
		public System.Windows.Forms.Label lbCaption;
		public System.Windows.Forms.Panel pnlMain;

		private int id;
		private SideBarFrameInit initInfo;

		public SideBarFrameInit InitInfo { get { return initInfo; } }

		public SideBarFrame()
			: this(0)
		{
		}
		private bool havepg = false;
		public SideBarFrame(int i)
		{
			InitializeComponent();
			try { this.lbCaption.Font = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Point, 1); }
			catch { }
			this.ID = i;
		}
		public int ID
		{
			set { id = value; }
			get { return id; }
		}
		public bool HavePG
		{
			get { return havepg; }
			set { havepg = value; }
		}
		/// <summary>
		/// InitInfo and the caption are set before InitComponent, so overrides can read them.
		/// </summary>
		public virtual void InitFrame(SideBarFrameInit xfInit)
		{
			initInfo = xfInit;
			this.lbCaption.Text = initInfo.Caption;
			this.lbCaption.Image = initInfo.ImgBitmap;
			InitComponent();
		}
		/// <summary>
		/// Hook for derived pages; the base does nothing.
		/// </summary>
		public virtual void InitComponent()
		{
		}
		private void InitializeComponent()
		{
			this.lbCaption = new System.Windows.Forms.Label();
			this.pnlMain = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// lbCaption
			// 
			this.lbCaption.BackColor = System.Drawing.SystemColors.ControlDark;
			this.lbCaption.Dock = System.Windows.Forms.DockStyle.Top;
			this.lbCaption.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.lbCaption.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lbCaption.Name = "lbCaption";
			this.lbCaption.Size = new System.Drawing.Size(400, 24);
			this.lbCaption.TabIndex = 0;
			this.lbCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pnlMain
			// 
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 24);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(400, 252);
			this.pnlMain.TabIndex = 1;
			// 
			// XtraFrame
			// 
			this.Controls.Add(this.pnlMain);
			this.Controls.Add(this.lbCaption);
			this.Name = "XtraFrame";
			this.Size = new System.Drawing.Size(400, 276);
			this.ResumeLayout(false);

		}
		/// <summary>
		/// Out-of-range indexes select the last item; for example, 3 items and n = 5 select index
		/// 2. Returns false only for an empty list.
		/// </summary>
		public static bool SelectItem(ListBox lb, int n)
		{
			bool Ret = true;
			if (lb.Items.Count > n)
				lb.SelectedIndex = n;
			else if (lb.Items.Count > 0)
				lb.SelectedIndex = lb.Items.Count - 1;
			else Ret = false;
			return Ret;
		}
	}
}
