using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Quavito.Gui.Controls
{
	/// <summary>
	/// UserControl implementing logo picture that can be inserted in <see cref="ExtendedMenu"/>
	/// </summary>
	[ToolboxBitmap(typeof(LogoPanel), "Resources.icon_adapter.ico")]
	[ToolboxItem(true)]
	public class LogoPanel : Panel
	{
		/// <summary>
		/// The logo defaults to 25 pixels from the parent's left edge and 30 pixels above its
		/// bottom edge.
		/// </summary>
		private const int startLocationX = 25;
		private const int startLocationY = 30;

		private PictureBox _pictureBox = new PictureBox();
		private bool _showLogo = true;
        private Size _distance = new Size();

		public LogoPanel()
		{
            // индуцируем обработку поведения ControlStyles.DoubleBuffer
            SetStyle(ControlStyles.DoubleBuffer, true);
            // AllPaintingInWmPaint and UserPaint let OnPaintBackground paint the gradient during
            // WM_PAINT, which works with the double buffer to avoid flicker.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            // ResizeRedraw repaints the whole panel on resize, because the gradient is stretched
            // over the full client area.
            SetStyle(ControlStyles.ResizeRedraw, true);
		}

		/// <summary>
		/// Gets or sets the position of -quavito- logo.
		/// </summary>
		/// <value>The position of logo.</value>
		[Browsable(true)]
		public Point LogoPictureLocation 
		{
			get
			{
				return _pictureBox.Location;
			}
			set
			{
				_pictureBox.Location = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating -quavito- logo is visible.
		/// </summary>
		/// <value>
		/// true if the -quavito- logo is visible; otherwise, false.
		/// </value>
		[Browsable(true), DefaultValue(true), Description("Defines whether the -quavito- logo will be shown.")]
		public bool ShowLogo
		{
			get
			{
				return _showLogo;
			}
			set
			{
				if (_showLogo != value)
				{
					_showLogo = value;
					SetupLogo();
				}
			}
		}

		protected override void InitLayout()
		{
			SetupLogo();
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			// Returns early on a zero-sized client area, since a LinearGradientBrush cannot be
			// built from an empty rectangle.
			if (ClientRectangle.Width == 0 || ClientRectangle.Height == 0)
			{
				return;
			}

			using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, Color.FromArgb(99,191,225), BackColor, 90F))
			{
				ColorBlend blend = new ColorBlend();
				// Positions and Colors must have the same length, with the first position 0 and
				// the last 1. The bottom 40% of the panel is plain BackColor.
				blend.Positions = new float[] {0f,0.09f,0.3f,0.6f, 1.0f};
				blend.Colors = new Color[] {Color.FromArgb(188, 237, 255), Color.FromArgb(99, 191, 225), Color.FromArgb(112, 211, 250), BackColor, BackColor};
				brush.InterpolationColors = blend;
				pevent.Graphics.FillRectangle(brush, ClientRectangle);
			}
		}

		/// <summary>
		/// Setups the -quavito- logo picture.
		/// </summary>
		private void SetupLogo()
		{
			if (_showLogo)
			{
				if (!Controls.Contains(_pictureBox))
				{
					Controls.Add(_pictureBox);
				}
				// Location (0,0) means "not set", so an explicit position from LogoPictureLocation
				// is kept. A logo placed exactly at (0,0) will be moved again.
				if (_pictureBox.Location == new Point(0, 0))
				{
					// Parent must be non-null here. The X value reduces to startLocationX, so in a
					// parent 400 pixels high the logo goes to (25, 370).
					_pictureBox.Location = new Point(Parent.ClientRectangle.Width - (Parent.ClientRectangle.Width - startLocationX)
						, Parent.ClientRectangle.Height - startLocationY);
				}               
                
				Assembly library = Assembly.GetExecutingAssembly();
				// The image is loaded from the embedded resource again each time the logo is
				// switched on.
				_pictureBox.Image = Image.FromStream(library.GetManifestResourceStream("Quavito.Gui.Controls.stimlogo.png"));
				_pictureBox.BackColor = Color.Transparent;
				_pictureBox.Visible = true;
			}
			else
			{
				// Hiding the logo also removes it from Controls. The next SetupLogo call adds it
				// back.
				_pictureBox.Visible = false;
				if (Controls.Contains(_pictureBox))
				{
					Controls.Remove(_pictureBox);
				}
			}
			Invalidate();
		}
	}
}
