using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Quavito.Gui.Controls
{
	/// <summary>
	/// Label painted over a gradient background, used as a caption bar. Text and image are drawn by
	/// the <see cref="Label"/> with TextAlign and ImageAlign.
	/// </summary>
	public class GradientLabel : Label
	{
		/// <summary>
		/// The way the background is painted.
		/// </summary>
		public enum DrawStyle
		{
			/// <summary>
			/// A light upper layer over a darker lower layer.
			/// </summary>
			Layered
		}

		private Color _borderColor = SystemColors.ControlDark;
		private DrawStyle _drawingStyle = DrawStyle.Layered;
		private bool _showBorder = true;

		public GradientLabel()
		{
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		[Browsable(true)]
		public Color BorderColor
		{
			get { return _borderColor; }
			set { _borderColor = value; Invalidate(); }
		}

		[Browsable(true), DefaultValue(DrawStyle.Layered)]
		public DrawStyle DrawingStyle
		{
			get { return _drawingStyle; }
			set { _drawingStyle = value; Invalidate(); }
		}

		[Browsable(true), DefaultValue(true)]
		public bool ShowBorder
		{
			get { return _showBorder; }
			set { _showBorder = value; Invalidate(); }
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			// A LinearGradientBrush cannot be built from an empty rectangle.
			if (ClientRectangle.Width == 0 || ClientRectangle.Height == 0)
			{
				return;
			}

			using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, ControlPaint.LightLight(BackColor), ControlPaint.Dark(BackColor), 90F))
			{
				// Layered: the upper half fades lightly, the lower half starts darker.
				ColorBlend blend = new ColorBlend();
				blend.Positions = new float[] {0f, 0.5f, 0.5f, 1.0f};
				blend.Colors = new Color[] {ControlPaint.LightLight(BackColor), ControlPaint.Light(BackColor), BackColor, ControlPaint.Dark(BackColor)};
				brush.InterpolationColors = blend;
				pevent.Graphics.FillRectangle(brush, ClientRectangle);
			}
			if (_showBorder)
			{
				using (Pen pen = new Pen(_borderColor))
				{
					pevent.Graphics.DrawRectangle(pen, 0, 0, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
				}
			}
		}
	}
}
