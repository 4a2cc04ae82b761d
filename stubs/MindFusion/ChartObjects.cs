// Stand-in for MindFusion.FlowChartX (chart items): boxes, arrows, groups, anchors, the gradient brush, the
// event arguments and enums the job designer uses. Written from its callers on plain System.Drawing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MindFusion.FlowChartX {
	public enum EArrowAnchor { aaNone, aaLeft, aaTop, aaBottom }
	public enum EArrowHead { ahNone, ahTriangle, ahClosedArrow, ahDiamond, ahOpenCircle }
	public enum EArrowStyle { asPerpendicular }
	public enum EBehavior { beNormal }
	public enum EBoxStyle { bsRectangle }
	public enum ECellBorders { cbAllBorders }
	public enum ECustomDraw { cdNone }
	public enum EImagePos { ipCenter, ipTopLeft, ipTopRight }
	public enum EModificationStyle { msNone }
	public enum EPrpStartOrientation { soAuto, soHorizontal, soVertical }
	public enum ERestrictToDoc { rdTopLeft }
	public enum ESelStyle { ssNone, ssGrips }
	public enum EShadowsStyle { ssSimple }
	public enum EShowAnchors { saCurrentObject }
	public enum ESnapToAnchor { saCenter }
	public enum ETableStyle { tsCaptionRow }

	public delegate void ArrowEvent(object sender, ArrowEventArgs e);
	public delegate void BoxEvent(object sender, BoxEventArgs e);
	public delegate void BoxMouseEvent(object sender, BoxMouseArgs e);
	public delegate void AttachConfirmation(object sender, AttachConfirmArgs e);
	public delegate void TableEvent(object sender, TableEventArgs e);

	public class ArrowEventArgs : EventArgs {
		internal ArrowEventArgs(Arrow a) { arrow = a; }
		public Arrow arrow { get; private set; }
	}

	public class BoxEventArgs : EventArgs {
		internal BoxEventArgs(Box b) { box = b; }
		public Box box { get; private set; }
	}

	public class BoxMouseArgs : EventArgs {
		internal BoxMouseArgs(Box b) { box = b; }
		public Box box { get; private set; }
	}

	/// <summary>Raised before a drawn arrow is added; clearing confirmed drops it.</summary>
	public class AttachConfirmArgs : EventArgs {
		internal AttachConfirmArgs(Arrow a, ChartObject o) { arrow = a; obj = o; confirmed = true; }
		public Arrow arrow { get; private set; }
		public ChartObject obj { get; private set; }
		public bool confirmed { get; set; }
	}

	public class TableEventArgs : EventArgs {
		internal TableEventArgs(Table t) { table = t; }
		public Table table { get; private set; }
	}

	/// <summary>A table item; this chart creates none, so TableActivated is never raised.</summary>
	public class Table {
		internal Table() { }
		public object Tag { get; set; }
	}

	/// <summary>An anchor at X,Y percent of the box, for incoming and/or outgoing arrows.</summary>
	public class AnchorPoint {
		public AnchorPoint(int x, int y, bool allowIncoming, bool allowOutgoing) {
			X = x; Y = y; AllowIncoming = allowIncoming; AllowOutgoing = allowOutgoing;
		}
		internal int X, Y;
		internal bool AllowIncoming, AllowOutgoing;
	}

	public class AnchorPattern {
		internal AnchorPoint[] Points;
		public AnchorPattern(AnchorPoint[] points) { Points = points; }
	}

	/// <summary>A linear gradient over the box rectangle, at an angle, optionally with a multi-colour blend.</summary>
	public class LinearGradientBrush {
		private Color _c1, _c2;
		private float _angle;
		public LinearGradientBrush(Color color1, Color color2, float angle) { _c1 = color1; _c2 = color2; _angle = angle; }
		public ColorBlend InterpolationColor { get; set; }

		internal Brush Create(RectangleF r) {
			System.Drawing.Drawing2D.LinearGradientBrush b = new System.Drawing.Drawing2D.LinearGradientBrush(r, _c1, _c2, _angle);
			if (InterpolationColor != null) b.InterpolationColors = InterpolationColor;
			return b;
		}
	}

	public class PointCollection : List<PointF> {
		public PointF[] getArray() { return ToArray(); }
	}

	/// <summary>An item of the chart: a box or an arrow.</summary>
	public abstract class ChartObject {
		internal FlowChart chart;
		internal int attachCorner;
		public object Tag { get; set; }
		public string ToolTip { get; set; }
		/// <summary>The group this item is attached to, or null.</summary>
		public Group MasterGroup { get; internal set; }
		internal abstract bool HitTest(PointF p, float tolerance);
		internal abstract void Draw(Graphics g);
	}

	/// <summary>A main box with the items attached to it; they follow the corner they are attached to.</summary>
	public class Group {
		private List<ChartObject> _attached = new List<ChartObject>();
		internal Group(Box main) { MainObject = main; }
		public ChartObject MainObject { get; private set; }
		public List<ChartObject> AttachedObjects { get { return _attached; } }

		/// <summary>corner: 0 top-left, 1 top-right, 2 bottom-right, 3 bottom-left.</summary>
		public void AttachToCorner(Box b, int corner) {
			if (b.MasterGroup != null) b.MasterGroup._attached.Remove(b);
			b.MasterGroup = this;
			b.attachCorner = corner;
			_attached.Add(b);
		}

		internal void Detach(ChartObject o) {
			_attached.Remove(o);
			o.MasterGroup = null;
		}

		internal void FollowMain(RectangleF from, RectangleF to) {
			foreach (ChartObject o in _attached.ToArray()) {
				Box b = o as Box;
				if (b == null) continue;
				PointF c0 = Corner(from, b.attachCorner), c1 = Corner(to, b.attachCorner);
				RectangleF r = b.BoundingRect;
				r.Offset(c1.X - c0.X, c1.Y - c0.Y);
				b.BoundingRect = r;
			}
		}

		private static PointF Corner(RectangleF r, int corner) {
			return new PointF(corner == 1 || corner == 2 ? r.Right : r.Left, corner >= 2 ? r.Bottom : r.Top);
		}
	}

	public class Box : ChartObject {
		private RectangleF _rect;
		private List<Arrow> _incoming = new List<Arrow>(), _outgoing = new List<Arrow>();

		internal Box(FlowChart fc, RectangleF r) {
			chart = fc;
			_rect = r;
			Font = fc.Font;
			TextColor = fc.TextColor;
			Style = fc.BoxStyle;
			SelStyle = fc.BoxSelStyle;
			IncmAnchor = fc.BoxIncmAnchor;
			OutgAnchor = fc.BoxOutgAnchor;
			MnpHandlesMask = 511L;
			PicturePos = EImagePos.ipCenter;
			TextFormat = new StringFormat();
			TextFormat.Alignment = StringAlignment.Center;
			TextFormat.LineAlignment = StringAlignment.Center;
		}

		/// <summary>Setting it moves the attached items along and re-routes the box's arrows.</summary>
		public RectangleF BoundingRect {
			get { return _rect; }
			set {
				RectangleF old = _rect;
				_rect = value;
				if (SubordinateGroup != null) SubordinateGroup.FollowMain(old, value);
				foreach (Arrow a in _incoming) a.Route();
				foreach (Arrow a in _outgoing) a.Route();
				chart.Invalidate();
			}
		}

		public string Text { get; set; }
		public Color TextColor { get; set; }
		public Font Font { get; set; }
		public StringFormat TextFormat { get; private set; }
		public bool Transparent { get; set; }
		/// <summary>Manipulation handles; bit 256 is the move handle.</summary>
		public long MnpHandlesMask { get; set; }
		public ESelStyle SelStyle { get; set; }
		public EBoxStyle Style { get; set; }
		public Image Picture { get; set; }
		public EImagePos PicturePos { get; set; }
		public EArrowAnchor IncmAnchor { get; set; }
		public EArrowAnchor OutgAnchor { get; set; }
		public AnchorPattern AnchorPattern { get; set; }
		public LinearGradientBrush Brush { get; set; }
		/// <summary>The group this box is the main object of, or null.</summary>
		public Group SubordinateGroup { get; internal set; }
		public List<Arrow> IncomingArrows { get { return _incoming; } }
		public List<Arrow> OutgoingArrows { get { return _outgoing; } }

		public void Move(float x, float y) {
			BoundingRect = new RectangleF(x, y, _rect.Width, _rect.Height);
		}

		public void Resize(float w, float h) {
			BoundingRect = new RectangleF(_rect.X, _rect.Y, w, h);
		}

		public void FitSizeToPicture() {
			if (Picture == null) return;
			SizeF s = PictureSize();
			Resize(s.Width, s.Height);
		}

		private SizeF PictureSize() {
			// Mono gives ImageList images no resolution (0 dpi); they count as screen images (96 dpi).
			float dx = Picture.HorizontalResolution > 0 ? Picture.HorizontalResolution : 96F;
			float dy = Picture.VerticalResolution > 0 ? Picture.VerticalResolution : 96F;
			float upi = chart.UnitsPerInch(dx);
			return new SizeF(Picture.Width / dx * upi, Picture.Height / dy * upi);
		}

		/// <summary>Where an arrow attaches: the first matching anchor point, else the anchor side, else the centre.</summary>
		internal PointF AnchorFor(bool outgoing) {
			if (AnchorPattern != null) {
				foreach (AnchorPoint ap in AnchorPattern.Points) {
					if (outgoing ? ap.AllowOutgoing : ap.AllowIncoming) {
						return new PointF(_rect.X + _rect.Width * ap.X / 100F, _rect.Y + _rect.Height * ap.Y / 100F);
					}
				}
			}
			float cx = _rect.X + _rect.Width / 2F, cy = _rect.Y + _rect.Height / 2F;
			switch (outgoing ? OutgAnchor : IncmAnchor) {
				case EArrowAnchor.aaLeft: return new PointF(_rect.X, cy);
				case EArrowAnchor.aaTop: return new PointF(cx, _rect.Y);
				case EArrowAnchor.aaBottom: return new PointF(cx, _rect.Bottom);
			}
			return new PointF(cx, cy);
		}

		internal override bool HitTest(PointF p, float tolerance) {
			return _rect.Contains(p);
		}

		internal override void Draw(Graphics g) {
			RectangleF r = _rect;
			if (!Transparent) {
				using (SolidBrush sb = new SolidBrush(chart.ShadowColor)) {
					g.FillRectangle(sb, r.X + chart.ShadowOffsetX, r.Y + chart.ShadowOffsetY, r.Width, r.Height);
				}
				using (Brush fill = Brush != null ? Brush.Create(r) : new SolidBrush(chart.BoxFillColor)) {
					g.FillRectangle(fill, r);
				}
				using (Pen p = chart.CreatePen(chart.BoxFrameColor)) {
					g.DrawRectangle(p, r.X, r.Y, r.Width, r.Height);
				}
			}
			RectangleF tr = r;
			if (Picture != null) {
				SizeF s = PictureSize();
				float x = PicturePos == EImagePos.ipTopLeft ? r.X : PicturePos == EImagePos.ipTopRight ? r.Right - s.Width : r.X + (r.Width - s.Width) / 2F;
				float y = PicturePos == EImagePos.ipCenter ? r.Y + (r.Height - s.Height) / 2F : r.Y;
				g.DrawImage(Picture, x, y, s.Width, s.Height);
				if (PicturePos == EImagePos.ipTopLeft) { tr.X += s.Width; tr.Width -= s.Width; }
				if (PicturePos == EImagePos.ipTopRight) tr.Width -= s.Width;
			}
			if (!string.IsNullOrEmpty(Text)) {
				using (Font f = chart.WorldFont(Font, g))
				using (SolidBrush tb = new SolidBrush(TextColor)) {
					g.DrawString(Text, f, tb, tr, TextFormat);
				}
			}
		}
	}

	public class Arrow : ChartObject {
		private PointCollection _points = new PointCollection();
		private EPrpStartOrientation _orientation;

		internal Arrow(FlowChart fc, Box origin, Box destination) {
			chart = fc;
			Origin = origin;
			Destination = destination;
			ArrowHead = fc.ArrowHead;
			ArrowBase = fc.ArrowBase;
			_orientation = fc.PrpArrowStartOrnt;
			Route();
		}

		public ChartObject Origin { get; private set; }
		public ChartObject Destination { get; private set; }
		public EArrowHead ArrowHead { get; set; }
		public EArrowHead ArrowBase { get; set; }
		public PointCollection ControlPoints { get { return _points; } }

		public EPrpStartOrientation PrpStartOrientation {
			get { return _orientation; }
			set { _orientation = value; Route(); }
		}

		/// <summary>Takes control points set by the caller as they are.</summary>
		public void UpdateFromPoints() {
			chart.Invalidate();
		}

		/// <summary>Three perpendicular segments from the origin's outgoing anchor to the destination's incoming one.</summary>
		internal void Route() {
			PointF p0 = ((Box)Origin).AnchorFor(true), p3 = ((Box)Destination).AnchorFor(false);
			bool vertical = _orientation == EPrpStartOrientation.soVertical ||
				(_orientation == EPrpStartOrientation.soAuto && Math.Abs(p3.Y - p0.Y) > Math.Abs(p3.X - p0.X));
			_points.Clear();
			_points.Add(p0);
			if (vertical) {
				float my = (p0.Y + p3.Y) / 2F;
				_points.Add(new PointF(p0.X, my));
				_points.Add(new PointF(p3.X, my));
			} else {
				float mx = (p0.X + p3.X) / 2F;
				_points.Add(new PointF(mx, p0.Y));
				_points.Add(new PointF(mx, p3.Y));
			}
			_points.Add(p3);
			chart.Invalidate();
		}

		internal override bool HitTest(PointF p, float tolerance) {
			for (int i = 1; i < _points.Count; i++) {
				PointF a = _points[i - 1], b = _points[i];
				float dx = b.X - a.X, dy = b.Y - a.Y, len = dx * dx + dy * dy;
				float t = len == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / len));
				float ex = a.X + t * dx - p.X, ey = a.Y + t * dy - p.Y;
				if (ex * ex + ey * ey <= tolerance * tolerance) return true;
			}
			return false;
		}

		internal override void Draw(Graphics g) {
			PointF[] pts = _points.ToArray();
			using (Pen p = chart.CreatePen(chart.ArrowColor)) {
				g.DrawLines(p, pts);
				DrawHead(g, p, ArrowHead, pts[pts.Length - 1], pts[pts.Length - 2], chart.ArrowHeadSize);
				DrawHead(g, p, ArrowBase, pts[0], pts[1], chart.ArrowBaseSize);
			}
		}

		/// <summary>Draws a head at tip, pointing away from the point it comes from.</summary>
		private void DrawHead(Graphics g, Pen p, EArrowHead head, PointF tip, PointF from, float size) {
			float dx = tip.X - from.X, dy = tip.Y - from.Y, len = (float)Math.Sqrt(dx * dx + dy * dy);
			if (head == EArrowHead.ahNone || len == 0) return;
			dx /= len; dy /= len;
			float h = size / 2F;
			PointF back = new PointF(tip.X - dx * size, tip.Y - dy * size);
			PointF[] shape;
			if (head == EArrowHead.ahOpenCircle) {
				g.DrawEllipse(p, back.X - h + dx * h, back.Y - h + dy * h, size, size);
				return;
			} else if (head == EArrowHead.ahDiamond) {
				PointF mid = new PointF(tip.X - dx * h, tip.Y - dy * h);
				shape = new PointF[] { tip, new PointF(mid.X - dy * h / 2F, mid.Y + dx * h / 2F), back, new PointF(mid.X + dy * h / 2F, mid.Y - dx * h / 2F) };
			} else {
				shape = new PointF[] { tip, new PointF(back.X - dy * h, back.Y + dx * h), new PointF(back.X + dy * h, back.Y - dx * h) };
			}
			using (SolidBrush b = new SolidBrush(chart.ArrowFillColor)) g.FillPolygon(b, shape);
			g.DrawPolygon(p, shape);
		}
	}
}
