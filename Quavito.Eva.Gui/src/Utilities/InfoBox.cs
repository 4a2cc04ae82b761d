/*
 * Shows a message with an optional image in a borderless form that does not take the focus. The
 * box sits just below a target control, in screen coordinates. The constructor subscribes to the
 * target's move and visibility events, so the box follows the target and hides while the target
 * has no handle or is hidden. Setting Text or Image re-measures the box, moves it into place and
 * repaints it. Dispose removes the target subscriptions. The error and info subclasses only set
 * colors and a system icon.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quavito.Eva.Gui.Utilities
{
	/// <summary>
	/// A small borderless window below a control showing a message with an image; it follows the
	/// control and is shown while the control is visible.
	/// </summary>
	public class InfoBox : Form
	{
		private const int BoxMargin = 4;
		private readonly Control _target;
		private Color _borderColor = SystemColors.WindowFrame;
		private Color _fillColor = SystemColors.Info;
		private Image _image = null;

		public InfoBox(Control target)
		{
			if (target == null)
			{
				throw new ArgumentNullException("target");
			}
			_target = target;
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			ForeColor = SystemColors.InfoText;
			_target.LocationChanged += new EventHandler(OnTargetMoved);
			_target.VisibleChanged += new EventHandler(OnTargetMoved);
		}

		public Color BorderColor
		{
			get { return _borderColor; }
			set { _borderColor = value; Invalidate(); }
		}

		public Color FillColor
		{
			get { return _fillColor; }
			set { _fillColor = value; BackColor = value; Invalidate(); }
		}

		public Image Image
		{
			get { return _image; }
			set { _image = value; UpdateBox(); }
		}

		/// <summary>Gets the control the box belongs to.</summary>
		public Control Target
		{
			get { return _target; }
		}

		/// <summary>Sets the message; the box is sized to it and shown.</summary>
		public override string Text
		{
			get { return base.Text; }
			set { base.Text = value; UpdateBox(); }
		}

		protected override bool ShowWithoutActivation
		{
			get { return true; }
		}

		private void UpdateBox()
		{
			// The image takes its width plus one margin as a gap before the text, or no space
			// without an image.
			int imageWidth = _image == null ? 0 : _image.Width + BoxMargin;
			Size textSize = TextRenderer.MeasureText(base.Text == null ? "" : base.Text, Font);
			// Example: text 100x15, a 16x16 image and margin 4 give a width of 100+20+8=128 and a
			// height of max(15,16)+8=24.
			ClientSize = new Size(textSize.Width + imageWidth + 2 * BoxMargin, Math.Max(textSize.Height, _image == null ? 0 : _image.Height) + 2 * BoxMargin);
			// Repositions the box and shows it if the target is visible, so setting Image in a
			// subclass constructor can already show the box.
			OnTargetMoved(this, EventArgs.Empty);
			Invalidate();
		}

		private void OnTargetMoved(object sender, EventArgs e)
		{
			// Showing or moving a disposed form would throw ObjectDisposedException, so late calls
			// on a disposed box are ignored.
			if (IsDisposed)
			{
				return;
			}
			if (!_target.IsHandleCreated || !_target.Visible)
			{
				Hide();
				return;
			}
			// The top-left of the box goes to the target's bottom-left corner, in screen
			// coordinates.
			Location = _target.PointToScreen(new Point(0, _target.Height));
			Form owner = _target.FindForm();
			// Making the target's form the owner keeps the box above that form; the check avoids
			// setting the box as its own owner.
			if (owner != null && owner != this)
			{
				Owner = owner;
			}
			if (!Visible)
			{
				Show();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(_fillColor);
			using (Pen pen = new Pen(_borderColor))
			{
				// The last row and column are subtracted because DrawRectangle covers width+1 by
				// height+1 pixels.
				e.Graphics.DrawRectangle(pen, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
			}
			int x = BoxMargin;
			if (_image != null)
			{
				e.Graphics.DrawImage(_image, x, BoxMargin, _image.Width, _image.Height);
				x += _image.Width + BoxMargin;
			}
			TextRenderer.DrawText(e.Graphics, base.Text, Font, new Point(x, BoxMargin), ForeColor);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_target.LocationChanged -= new EventHandler(OnTargetMoved);
				_target.VisibleChanged -= new EventHandler(OnTargetMoved);
			}
			base.Dispose(disposing);
		}
	}

	/// <summary>The info box showing the errors of an adapter.</summary>
	public class ControlErrorBox : InfoBox
	{
		public ControlErrorBox(ControlAdapter adapter) : base(adapter.Control)
		{
			// Border and fill use the same color, so the error box shows no separate frame.
			BorderColor = adapter.StyleController.ErrorBackColor;
			FillColor = adapter.StyleController.ErrorBackColor;
			ForeColor = adapter.StyleController.ErrorForeColor;
			Image = SystemIcons.Error.ToBitmap();
		}
	}

	/// <summary>The info box showing the information messages of an adapter.</summary>
	public class ControlInfoBox : InfoBox
	{
		public ControlInfoBox(ControlAdapter adapter) : base(adapter.Control)
		{
			BorderColor = adapter.StyleController.DefaultForeColor;
			Image = SystemIcons.Information.ToBitmap();
		}
	}
}
