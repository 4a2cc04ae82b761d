// Stand-in for MindFusion.FlowChartX (the FlowChart control): a plain WinForms canvas that draws boxes,
// arrows and groups in document units, and lets the user select and move boxes and draw arrows between them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace MindFusion.FlowChartX {
	/// <summary>
	/// Mouse: pressing on a box that has outgoing anchors draws an arrow to the box it is released on
	/// (ArrowCreating confirms it, then ArrowCreated); pressing on a box with the move handle (bit 256 of
	/// MnpHandlesMask) drags it with its group (BoxModified on release); a click selects a box or an arrow.
	/// </summary>
	public class FlowChart : ScrollableControl {
		private List<Box> _boxes = new List<Box>();
		private List<Arrow> _arrows = new List<Arrow>();
		private ChartObject _active;
		private RectangleF _docExtents = new RectangleF(0F, 0F, 210F, 297F);
		private short _zoom = 100;
		private float _dpi = 96F;
		private Box _dragBox, _arrowFrom;
		private SizeF _dragOffset;
		private PointF _dragStart, _mouse;
		private ToolTip _toolTip = new ToolTip();

		public event ArrowEvent ArrowActivated, ArrowCreated, ArrowDeleted;
		public event AttachConfirmation ArrowCreating;
		public event BoxEvent BoxActivated, BoxDeactivated, BoxDeleted;
		public event BoxMouseEvent BoxModified;
		public event TableEvent TableActivated;

		public FlowChart() {
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
			BackColor = Color.White;
		}

		// Settings the job designer gives the chart. The ones not read below only keep their value.
		public Color ActiveMnpColor { get; set; } = Color.White;
		public bool AlignToGrid { get; set; } = true;
		public bool AllowInplaceEdit { get; set; }
		public bool AllowLinksRepeat { get; set; } = true;
		public bool AllowRefLinks { get; set; }
		public SmoothingMode AntiAlias { get; set; } = SmoothingMode.AntiAlias;
		public EArrowHead ArrowBase { get; set; } = EArrowHead.ahNone;
		public float ArrowBaseSize { get; set; } = 3F;
		public Color ArrowColor { get; set; } = Color.Black;
		public bool ArrowEndsMovable { get; set; }
		public Color ArrowFillColor { get; set; } = Color.Black;
		public EArrowHead ArrowHead { get; set; } = EArrowHead.ahTriangle;
		public float ArrowHeadSize { get; set; } = 4F;
		public float ArrowIntermSize { get; set; }
		public short ArrowSegments { get; set; } = 3;
		public bool ArrowsSplittable { get; set; }
		public EArrowStyle ArrowStyle { get; set; }
		public EBehavior Behavior { get; set; }
		public EImagePos BkgrImagePos { get; set; }
		public ECustomDraw BoxCustomDraw { get; set; }
		public bool BoxesExpandable { get; set; }
		public Color BoxFillColor { get; set; } = Color.LightSteelBlue;
		public Color BoxFrameColor { get; set; } = Color.Black;
		public EArrowAnchor BoxIncmAnchor { get; set; }
		public EArrowAnchor BoxOutgAnchor { get; set; }
		public ESelStyle BoxSelStyle { get; set; } = ESelStyle.ssGrips;
		public EBoxStyle BoxStyle { get; set; }
		public Cursor CurArrowCannotCreate { get; set; } = Cursors.No;
		public Cursor CurArrowEnd { get; set; } = Cursors.Hand;
		public Cursor CurArrowStart { get; set; } = Cursors.Hand;
		public Cursor CurCannotCreate { get; set; } = Cursors.No;
		public Cursor CurHorzResize { get; set; }
		public Cursor CurMainDgnlResize { get; set; }
		public Cursor CurModify { get; set; } = Cursors.SizeAll;
		public Cursor CurPointer { get; set; } = Cursors.Arrow;
		public Cursor CurSecDgnlResize { get; set; }
		public Cursor CurVertResize { get; set; }
		/// <summary>Set whenever the user changes the chart.</summary>
		public bool Dirty { get; set; }
		public Color DisabledMnpColor { get; set; }
		public bool DynamicArrows { get; set; } = true;
		public bool ExpandOnIncoming { get; set; }
		public Color GridColor { get; set; } = Color.Gray;
		public float GridSize { get; set; } = 4F;
		public Font InplaceEditFont { get; set; }
		public EArrowHead IntermArrowHead { get; set; }
		public GraphicsUnit MeasureUnit { get; set; } = GraphicsUnit.Millimeter;
		public EModificationStyle ModificationStart { get; set; }
		public DashStyle PenDashStyle { get; set; }
		public float PenWidth { get; set; }
		public bool PolyTextLayout { get; set; }
		/// <summary>Start orientation of new arrows.</summary>
		public EPrpStartOrientation PrpArrowStartOrnt { get; set; }
		public bool RecursiveExpand { get; set; }
		/// <summary>Dragged boxes stay right of and below the document's top-left corner.</summary>
		public ERestrictToDoc RestrObjsToDoc { get; set; }
		public float ScrollX { get; set; }
		public float ScrollY { get; set; }
		public bool SelectAfterCreate { get; set; } = true;
		public float SelHandleSize { get; set; } = 2F;
		public Color SelMnpColor { get; set; } = Color.Salmon;
		public Color ShadowColor { get; set; } = Color.Gray;
		public float ShadowOffsetX { get; set; } = 1F;
		public float ShadowOffsetY { get; set; } = 1F;
		public EShadowsStyle ShadowsStyle { get; set; }
		public float ShapeRotation { get; set; }
		public EShowAnchors ShowAnchors { get; set; }
		public bool ShowDisabledHandles { get; set; }
		public bool ShowGrid { get; set; }
		public bool ShowToolTips { get; set; }
		public ESnapToAnchor SnapToAnchor { get; set; }
		public string TableCaption { get; set; }
		public float TableCaptionHeight { get; set; } = 5F;
		public ECellBorders TableCellBorders { get; set; }
		public int TableColumnsCount { get; set; }
		public float TableColWidth { get; set; }
		public Color TableFillColor { get; set; }
		public Color TableFrameColor { get; set; }
		public float TableRowHeight { get; set; }
		public int TableRowsCount { get; set; }
		public ESelStyle TableSelStyle { get; set; }
		public bool TablesScrollable { get; set; }
		public ETableStyle TableStyle { get; set; }
		public Color TextColor { get; set; } = Color.Black;
		public string ToolTip { get; set; }

		public bool ShowScrollbars {
			get { return AutoScroll; }
			set { AutoScroll = value; }
		}

		/// <summary>The document area, in MeasureUnit; the scroll range covers it.</summary>
		public RectangleF DocExtents {
			get { return _docExtents; }
			set { _docExtents = value; UpdateScrollSize(); }
		}

		/// <summary>Zoom in percent.</summary>
		public short ZoomFactor {
			get { return _zoom; }
			set { _zoom = Math.Max((short)10, value); UpdateScrollSize(); }
		}

		/// <summary>The selected box or arrow. Setting it raises no event.</summary>
		public ChartObject ActiveObject {
			get { return _active; }
			set { _active = value; Invalidate(); }
		}

		public List<Arrow> Arrows { get { return _arrows; } }

		public Box CreateBox(float x, float y, float w, float h) {
			Box b = new Box(this, new RectangleF(x, y, w, h));
			_boxes.Add(b);
			Invalidate();
			return b;
		}

		/// <summary>Connects two boxes from code; raises no event.</summary>
		public Arrow CreateArrow(Box src, Box dst) {
			if (src == null || dst == null) throw new ArgumentNullException(src == null ? "src" : "dst");
			return AddArrow(new Arrow(this, src, dst));
		}

		private Arrow AddArrow(Arrow a) {
			((Box)a.Origin).OutgoingArrows.Add(a);
			((Box)a.Destination).IncomingArrows.Add(a);
			_arrows.Add(a);
			Invalidate();
			return a;
		}

		public Group CreateGroup(Box main) {
			main.SubordinateGroup = new Group(main);
			return main.SubordinateGroup;
		}

		public void DestroyGroup(Group g) {
			if (g == null) return;
			foreach (ChartObject o in g.AttachedObjects.ToArray()) g.Detach(o);
			((Box)g.MainObject).SubordinateGroup = null;
		}

		/// <summary>Removes a box (with its arrows and its group) or an arrow, raising BoxDeleted or ArrowDeleted.</summary>
		public void DeleteObject(ChartObject o) {
			if (o == _active && o != null) _active = null;
			Arrow a = o as Arrow;
			if (a != null && _arrows.Remove(a)) {
				((Box)a.Origin).OutgoingArrows.Remove(a);
				((Box)a.Destination).IncomingArrows.Remove(a);
				if (ArrowDeleted != null) ArrowDeleted(this, new ArrowEventArgs(a));
			}
			Box b = o as Box;
			if (b != null && _boxes.Contains(b)) {
				foreach (Arrow x in b.IncomingArrows.ToArray()) DeleteObject(x);
				foreach (Arrow x in b.OutgoingArrows.ToArray()) DeleteObject(x);
				if (b.MasterGroup != null) b.MasterGroup.Detach(b);
				DestroyGroup(b.SubordinateGroup);
				_boxes.Remove(b);
				if (BoxDeleted != null) BoxDeleted(this, new BoxEventArgs(b));
			}
			Invalidate();
		}

		public void ClearAll() {
			foreach (Arrow a in _arrows.ToArray()) DeleteObject(a);
			foreach (Box b in _boxes.ToArray()) DeleteObject(b);
			_active = null;
		}

		public Box FindBox(object tag) {
			foreach (Box b in _boxes) if (b.Tag != null && b.Tag.Equals(tag)) return b;
			return null;
		}

		public Arrow FindArrow(object tag) {
			foreach (Arrow a in _arrows) if (a.Tag != null && a.Tag.Equals(tag)) return a;
			return null;
		}

		public PointF ClientToDoc(Point p) {
			float s = DocScale();
			return new PointF((p.X - AutoScrollPosition.X) / s + _docExtents.X, (p.Y - AutoScrollPosition.Y) / s + _docExtents.Y);
		}

		public void PrintPreview() {
			using (PrintDocument doc = new PrintDocument())
			using (PrintPreviewDialog dlg = new PrintPreviewDialog()) {
				doc.PrintPage += new PrintPageEventHandler(doc_PrintPage);
				dlg.Document = doc;
				dlg.ShowDialog(this);
			}
		}

		// Page bounds are in 1/100 inch; the chart is scaled to fit inside the margins.
		private void doc_PrintPage(object sender, PrintPageEventArgs e) {
			float upi = UnitsPerInch(100F) / 100F;
			Rectangle m = e.MarginBounds;
			float fit = Math.Min(1F, Math.Min(m.Width * upi / _docExtents.Width, m.Height * upi / _docExtents.Height));
			e.Graphics.ScaleTransform(fit / upi, fit / upi);
			e.Graphics.TranslateTransform(m.X * upi / fit - _docExtents.X, m.Y * upi / fit - _docExtents.Y);
			DrawItems(e.Graphics);
		}

		internal float UnitsPerInch(float dpi) {
			switch (MeasureUnit) {
				case GraphicsUnit.Millimeter: return 25.4F;
				case GraphicsUnit.Inch: return 1F;
				case GraphicsUnit.Point: return 72F;
				case GraphicsUnit.Document: return 300F;
			}
			return dpi;
		}

		// Screen pixels per document unit.
		private float DocScale() {
			return _dpi / UnitsPerInch(_dpi) * _zoom / 100F;
		}

		internal Pen CreatePen(Color c) {
			Pen p = new Pen(c, PenWidth);
			p.DashStyle = PenDashStyle;
			return p;
		}

		private void UpdateScrollSize() {
			float s = DocScale();
			AutoScrollMinSize = new Size((int)(_docExtents.Width * s), (int)(_docExtents.Height * s));
			Invalidate();
		}

		protected override void OnHandleCreated(EventArgs e) {
			base.OnHandleCreated(e);
			using (Graphics g = CreateGraphics()) _dpi = g.DpiX;
			UpdateScrollSize();
		}

		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			Graphics g = e.Graphics;
			float s = DocScale();
			g.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
			g.ScaleTransform(s, s);
			g.TranslateTransform(-_docExtents.X, -_docExtents.Y);
			g.SmoothingMode = AntiAlias;
			if (ShowGrid) {
				using (Pen p = new Pen(Color.FromArgb(60, GridColor), 0F)) {
					for (float x = _docExtents.X; x <= _docExtents.Right; x += GridSize) g.DrawLine(p, x, _docExtents.Y, x, _docExtents.Bottom);
					for (float y = _docExtents.Y; y <= _docExtents.Bottom; y += GridSize) g.DrawLine(p, _docExtents.X, y, _docExtents.Right, y);
				}
			}
			DrawItems(g);
			DrawSelection(g);
			if (_arrowFrom != null) {
				using (Pen p = new Pen(ArrowColor, 0F)) {
					p.DashStyle = DashStyle.Dash;
					g.DrawLine(p, _arrowFrom.AnchorFor(true), _mouse);
				}
			}
		}

		private void DrawItems(Graphics g) {
			foreach (Box b in _boxes) b.Draw(g);
			foreach (Arrow a in _arrows) a.Draw(g);
		}

		// Fonts are in points while the world is in document units: text is drawn with a world font.
		internal Font WorldFont(Font f, Graphics g) {
			return new Font(f.FontFamily, f.SizeInPoints / 72F * UnitsPerInch(g.DpiX), f.Style, GraphicsUnit.World);
		}

		private void DrawSelection(Graphics g) {
			float h = SelHandleSize, hh = h / 2F;
			List<PointF> handles = new List<PointF>();
			Box b = _active as Box;
			if (b != null && b.SelStyle == ESelStyle.ssGrips) {
				RectangleF r = b.BoundingRect;
				handles.AddRange(new PointF[] { r.Location, new PointF(r.Right, r.Y), new PointF(r.Right, r.Bottom), new PointF(r.X, r.Bottom) });
			}
			if (_active is Arrow) handles.AddRange(((Arrow)_active).ControlPoints);
			using (SolidBrush fill = new SolidBrush(ActiveMnpColor))
			using (Pen p = new Pen(SelMnpColor, 0F)) {
				foreach (PointF pt in handles) {
					g.FillRectangle(fill, pt.X - hh, pt.Y - hh, h, h);
					g.DrawRectangle(p, pt.X - hh, pt.Y - hh, h, h);
				}
				// The anchor points of the current object.
				if (b != null && b.AnchorPattern != null) {
					RectangleF r = b.BoundingRect;
					foreach (AnchorPoint ap in b.AnchorPattern.Points) {
						float x = r.X + r.Width * ap.X / 100F, y = r.Y + r.Height * ap.Y / 100F;
						g.DrawLine(p, x - hh, y - hh, x + hh, y + hh);
						g.DrawLine(p, x - hh, y + hh, x + hh, y - hh);
					}
				}
			}
		}

		private ChartObject HitTest(PointF p, Box except) {
			float tol = Math.Max(SelHandleSize, 1F);
			for (int i = _arrows.Count - 1; i >= 0; i--) if (_arrows[i].HitTest(p, tol)) return _arrows[i];
			for (int i = _boxes.Count - 1; i >= 0; i--) if (_boxes[i] != except && _boxes[i].HitTest(p, tol)) return _boxes[i];
			return null;
		}

		private void Activate(ChartObject o) {
			ChartObject old = _active;
			_active = o;
			Invalidate();
			if (old == o) return;
			if (old is Box && BoxDeactivated != null) BoxDeactivated(this, new BoxEventArgs((Box)old));
			if (o is Box && BoxActivated != null) BoxActivated(this, new BoxEventArgs((Box)o));
			if (o is Arrow && ArrowActivated != null) ArrowActivated(this, new ArrowEventArgs((Arrow)o));
		}

		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			Focus();
			if (e.Button != MouseButtons.Left) return;
			_mouse = _dragStart = ClientToDoc(e.Location);
			ChartObject hit = HitTest(_mouse, null);
			Activate(hit);
			Box b = hit as Box;
			if (b == null) return;
			if (b.OutgAnchor != EArrowAnchor.aaNone) {
				_arrowFrom = b;
			} else if ((b.MnpHandlesMask & 256L) != 0) {
				_dragBox = b;
				_dragOffset = new SizeF(_mouse.X - b.BoundingRect.X, _mouse.Y - b.BoundingRect.Y);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);
			_mouse = ClientToDoc(e.Location);
			if (_dragBox != null) {
				float x = _mouse.X - _dragOffset.Width, y = _mouse.Y - _dragOffset.Height;
				if (AlignToGrid) {
					x = (float)Math.Round(x / GridSize) * GridSize;
					y = (float)Math.Round(y / GridSize) * GridSize;
				}
				// The clamp applies whatever RestrObjsToDoc holds, and only to the left and top
				// edges, so a box can still be dragged past the right or bottom of DocExtents. In
				// the library, RestrObjsToDoc chooses whether and how objects are kept inside the
				// document.
				_dragBox.Move(Math.Max(x, _docExtents.X), Math.Max(y, _docExtents.Y));
				return;
			}
			ChartObject hit = HitTest(_mouse, _arrowFrom);
			Box b = hit as Box;
			if (_arrowFrom != null) {
				Cursor = b != null ? CurArrowEnd : CurArrowCannotCreate;
				Invalidate();
			} else {
				Cursor = b == null ? CurPointer : b.OutgAnchor != EArrowAnchor.aaNone ? CurArrowStart : (b.MnpHandlesMask & 256L) != 0 ? CurModify : CurPointer;
			}
			string tip = ShowToolTips && hit != null ? hit.ToolTip : null;
			if (_toolTip.GetToolTip(this) != (tip ?? "")) _toolTip.SetToolTip(this, tip);
		}

		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			Box moved = _dragBox, from = _arrowFrom;
			_dragBox = _arrowFrom = null;
			Invalidate();
			if (moved != null && moved.BoundingRect.Location != new PointF(_dragStart.X - _dragOffset.Width, _dragStart.Y - _dragOffset.Height)) {
				Dirty = true;
				if (BoxModified != null) BoxModified(this, new BoxMouseArgs(moved));
			}
			if (from == null) return;
			Box to = HitTest(ClientToDoc(e.Location), from) as Box;
			if (to == null) return;
			if (!AllowLinksRepeat) {
				foreach (Arrow x in from.OutgoingArrows) if (x.Destination == to) return;
			}
			Arrow a = new Arrow(this, from, to);
			AttachConfirmArgs args = new AttachConfirmArgs(a, to);
			if (ArrowCreating != null) ArrowCreating(this, args);
			if (!args.confirmed) return;
			AddArrow(a);
			Dirty = true;
			if (SelectAfterCreate) _active = a;
			if (ArrowCreated != null) ArrowCreated(this, new ArrowEventArgs(a));
		}
	}
}
