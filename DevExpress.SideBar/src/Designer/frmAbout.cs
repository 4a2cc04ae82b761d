namespace DevExpress.SideBar.Designer
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;

	#region About Window

	/// <summary>
	/// About form
	/// </summary>
	public class frmAbout : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.PictureBox linkPicture;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.LinkLabel llbDevExpress;
		private System.ComponentModel.IContainer components;
		private string text, copyright, rightsReserved = "ALL RIGHTS RESERVED";
		private string demo = "(Demo version for evaluation purposes only)";
		private Font titleFont, demoFont, copyrightFont, backdropFont;
		private bool IsDemo;
		private double dOpacity;

		public static void Show(string title, Type t, bool isDemo)
		{
			frmAbout form = new frmAbout(title + " " + GetVersion(t), isDemo);
			form.ShowDialog();
		}
		public static void Show(string title, Type t)
		{
			Show(title, t, false);
		}
		private static string GetVersion(Type t)
		{
			string result = "";
			string s = t.Assembly.ToString();
			if (s.IndexOf("Version=") != -1)
			{
				s = s.Substring(s.IndexOf("Version=") + 8);
				if (s.IndexOf(", ") != -1)
					s = s.Substring(0, s.IndexOf(", "));
				result = s;
			}
			return result;
		}
		public frmAbout(string s, double dOpacity)
			: this(s, false, dOpacity)
		{
		}
		public frmAbout(string s)
			: this(s, false)
		{
		}
		public frmAbout(string s, int fontSize, double dOpacity)
			: this(s, false, System.DateTime.Now.Year, fontSize, dOpacity, null)
		{
		}
		public frmAbout(string s, int fontSize)
			: this(s, false, System.DateTime.Now.Year, fontSize, .1, null)
		{
		}
		public frmAbout(string s, bool isDemo, double dOpacity)
			: this(s, isDemo, System.DateTime.Now.Year, 14, dOpacity, null)
		{
		}
		public frmAbout(string s, bool isDemo)
			: this(s, isDemo, System.DateTime.Now.Year, 14, .1, null)
		{
		}
		/// <summary>
		/// The other constructors reach this one with font size 14, fade step .1 and the current
		/// year unless they pass their own values. A null img loads the embedded about.jpg resource
		/// instead.
		/// </summary>
		public frmAbout(string s, bool isDemo, int year, int fontSize, double dOpacity, Image img)
		{
			InitializeComponent();
			this.Icon = null;
			text = s;
			IsDemo = isDemo;
			this.dOpacity = dOpacity;

			if (year < 2002) year = 2002;
			copyright = "Copyright © 2000-" + year.ToString() + " Example Software Inc.";

			Image background = (img == null) ? Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("DevExpress.SideBar.Designer.about.jpg")) : img;
			this.ClientSize = background.Size;
			this.BackgroundImage = background;
			llbDevExpress.Text = "www.devexpress.example";
			llbDevExpress.Width = this.Width;
			llbDevExpress.Location = new Point(0, 55);
			linkPicture.Location = new Point(50, 50);
			// Because btnOk is both the accept and the cancel button, Enter and Esc both close the
			// dialog with DialogResult.OK.
			this.AcceptButton = this.CancelButton = btnOk;
			btnOk.Location = new Point(110, 129);
			btnOk.Size = new Size(84, 25);
			btnOk.ForeColor = Color.FromArgb(26, 39, 99);
			// If any font fails to load, the rest are skipped. titleFont can then stay null, and Paint
			// draws nothing.
			try
			{
				llbDevExpress.Font = new Font("Microsoft Sans Serif", 10f);
				btnOk.Font = new Font("Arial", 9, FontStyle.Bold);
				titleFont = new Font("Arial", fontSize, (fontSize >= 14) ? FontStyle.Bold : FontStyle.Regular);
				demoFont = new Font("Arial", 9);
				copyrightFont = new Font("Arial", 7, FontStyle.Bold);
				// The large backdrop text, at twice the title size, is created only for titles of
				// 14 points or more outside demo mode. Paint skips it while the font is null.
				if (fontSize >= 14 && !IsDemo) backdropFont = new Font("Arial Black", fontSize * 2, FontStyle.Bold);
			}
			catch { }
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmAbout));
			this.llbDevExpress = new System.Windows.Forms.LinkLabel();
			this.btnOk = new System.Windows.Forms.Button();
			this.linkPicture = new System.Windows.Forms.PictureBox();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// llbDevExpress
			// 
			this.llbDevExpress.BackColor = System.Drawing.Color.Transparent;
			this.llbDevExpress.Name = "llbDevExpress";
			this.llbDevExpress.Size = new System.Drawing.Size(342, 20);
			this.llbDevExpress.TabIndex = 1;
			this.llbDevExpress.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.llbDevExpress.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbDevExpress_LinkClicked);
			this.llbDevExpress.MouseEnter += new System.EventHandler(this.llbDevExpress_MouseEnter);
			this.llbDevExpress.MouseLeave += new System.EventHandler(this.llbDevExpress_MouseLeave);
			// 
			// btnOk
			// 
			this.btnOk.BackColor = System.Drawing.Color.Transparent;
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOk.Location = new System.Drawing.Point(5, 28);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(87, 27);
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "&Ok";
			// 
			// linkPicture
			// 
			this.linkPicture.BackColor = System.Drawing.Color.Transparent;
			this.linkPicture.Image = ((System.Drawing.Bitmap)(resources.GetObject("linkPicture.Image")));
			this.linkPicture.Location = new System.Drawing.Point(12, 64);
			this.linkPicture.Name = "linkPicture";
			this.linkPicture.Size = new System.Drawing.Size(27, 27);
			this.linkPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.linkPicture.TabIndex = 2;
			this.linkPicture.TabStop = false;
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// frmAbout
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(340, 159);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																																	this.linkPicture,
																																	this.btnOk,
																																	this.llbDevExpress});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAbout";
			this.Opacity = 0;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "About";
			this.TopMost = true;
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmAbout_Paint);
			this.ResumeLayout(false);

		}
		private void frmAbout_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (titleFont == null) return;
			System.Drawing.StringFormat sf = new System.Drawing.StringFormat();
			sf.Alignment = System.Drawing.StringAlignment.Center;

			SolidBrush copyrightBrush = new SolidBrush(Color.FromArgb(223, 234, 255));
			SolidBrush titleBrush = new SolidBrush(Color.FromArgb(167, 19, 2));
			SolidBrush backdropBrush = new SolidBrush(Color.FromArgb(228, 239, 255));

			e.Graphics.DrawString(copyright, copyrightFont, copyrightBrush, new Rectangle(0, 95, this.Width, 105), sf);
			e.Graphics.DrawString(rightsReserved, copyrightFont, copyrightBrush, new Rectangle(0, 105, this.Width, 115), sf);

			if (IsDemo)
			{
				// NoWrap keeps the demo notice on one line.
				sf.FormatFlags |= StringFormatFlags.NoWrap;
				e.Graphics.DrawString(demo, demoFont, titleBrush, new Rectangle(0, 30, this.Width, 45), sf);
			}
			// Layers are drawn back to front: first the pale backdrop text, then, for titles of 14
			// points or more, a Gainsboro copy offset by 2 pixels as a shadow, then the title
			// itself at (10, 10).
			if (backdropFont != null)
				e.Graphics.DrawString(text, backdropFont, backdropBrush, new Rectangle(0, 0, this.Width, 55), sf);
			if (titleFont.Size >= 14)
				e.Graphics.DrawString(text, titleFont, new SolidBrush(Color.Gainsboro), new Rectangle(12, 12, this.Width - 18, 45), sf);
			e.Graphics.DrawString(text, titleFont, titleBrush, new Rectangle(10, 10, this.Width - 20, 45), sf);
		}

		protected void llbDevExpress_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			llbDevExpress.LinkVisited = true;

			System.Diagnostics.Process process = new System.Diagnostics.Process();
			process.StartInfo.FileName = "http://www.devexpress.example";
			process.StartInfo.Verb = "Open";
			process.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
			process.Start();
		}

		/// <summary>
		/// MouseLeave and MouseEnter undo each other: leaving sets plain blue with a regular font,
		/// entering sets lighter blue with a bold font.
		/// </summary>
		protected void llbDevExpress_MouseLeave(object sender, System.EventArgs e)
		{
			llbDevExpress.LinkColor = Color.FromArgb(0, 0, 255);
			try { llbDevExpress.Font = new Font("Microsoft Sans Serif", 10f); }
			catch { }
		}
		protected void llbDevExpress_MouseEnter(object sender, System.EventArgs e)
		{
			llbDevExpress.LinkColor = Color.FromArgb(100, 100, 255);
			try { llbDevExpress.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold); }
			catch { }
		}

		/// <summary>
		/// Opacity starts at 0 from InitializeComponent. With the default step of .1 it reaches 1
		/// after about ten ticks, and then the timer turns itself off.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			if (this.Opacity < 1)
				this.Opacity += dOpacity;
			else timer1.Enabled = false;
		}
	}

	#endregion // About Window
}
