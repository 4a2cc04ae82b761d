// Stand-in for DevExpress DevExpress.XtraBars.Docking and DevExpress.XtraNavBar (not available from any
// registry): DockManager with captioned DockPanels docked at the form's sides (child panels share their
// parent's space, auto-hidden panels open from a button strip), and a NavBarControl whose groups are header
// buttons over a list of the active group's items, which can be dragged out as NavBarItemLinks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking {
	public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }
	public enum DockVisibility { Visible, AutoHide }

	public class DockManager : Component, ISupportInitialize {
		readonly DockPanelCollection rootPanels = new DockPanelCollection();
		readonly AutoHideContainerCollection autoHideContainers = new AutoHideContainerCollection();
		readonly List<string> topZIndexControls = new List<string>();
		public DockManager() { }
		public Control Form { get; set; }
		/// <summary>
		/// Images is only stored here and nothing reads it; in DevExpress the dock manager takes
		/// panel images from it.
		/// </summary>
		public object Images { get; set; }
		public DockPanelCollection RootPanels { get { return rootPanels; } }
		public AutoHideContainerCollection AutoHideContainers { get { return autoHideContainers; } }
		/// <summary>Type names of the form's controls that stay outside the dock panels.</summary>
		public List<string> TopZIndexControls { get { return topZIndexControls; } }
		public void BeginInit() { }
		/// <summary>Puts the root panels on the form inside the controls named in TopZIndexControls.</summary>
		public void EndInit() {
			if(Form == null) return;
			foreach(DockPanel p in rootPanels) if(p.Parent == null) Form.Controls.Add(p);
			foreach(AutoHideContainer c in autoHideContainers) if(c.Parent == null) Form.Controls.Add(c);
			foreach(Control c in new ArrayList(Form.Controls)) {
				if(topZIndexControls.Contains(c.GetType().FullName) || c is BarDockControl) c.SendToBack();
				if(c.Dock == System.Windows.Forms.DockStyle.Fill && !(c is DockPanel)) c.BringToFront();
			}
		}
	}

	public class DockPanelCollection : CollectionBase {
		public void AddRange(DockPanel[] panels) { foreach(DockPanel p in panels) List.Add(p); }
	}
	public class AutoHideContainerCollection : CollectionBase {
		public void AddRange(AutoHideContainer[] containers) { foreach(AutoHideContainer c in containers) List.Add(c); }
	}

	/// <summary>A captioned panel docked at a side of the form; panels inside it split its space.</summary>
	public class DockPanel : Panel {
		const int CaptionHeight = 18;
		DockingStyle dock = DockingStyle.Left;
		DockVisibility visibility = DockVisibility.Visible;
		public DockPanel() {
			Padding = new Padding(2, CaptionHeight + 2, 2, 2);
			SetStyle(ControlStyles.ResizeRedraw, true);
		}
		public new DockingStyle Dock {
			get { return dock; }
			set {
				dock = value;
				switch(value) {
					case DockingStyle.Top: base.Dock = System.Windows.Forms.DockStyle.Top; break;
					case DockingStyle.Bottom: base.Dock = System.Windows.Forms.DockStyle.Bottom; break;
					case DockingStyle.Left: base.Dock = System.Windows.Forms.DockStyle.Left; break;
					case DockingStyle.Right: base.Dock = System.Windows.Forms.DockStyle.Right; break;
					case DockingStyle.Fill: base.Dock = System.Windows.Forms.DockStyle.Fill; break;
					// Float leaves the panel undocked on the form here, whereas DevExpress moves a
					// floating panel into its own floating window.
					default: base.Dock = System.Windows.Forms.DockStyle.None; break;
				}
			}
		}
		public Guid ID { get; set; }
		public bool FloatVertical { get; set; }
		public DockingStyle SavedDock { get; set; }
		public int SavedIndex { get; set; }
		public DockVisibility Visibility {
			get { return visibility; }
			// AutoHide only hides the panel here; in DevExpress it collapses the panel into the
			// auto-hide strip at its side.
			set { visibility = value; Visible = value == DockVisibility.Visible; }
		}
		public override string Text { get { return base.Text; } set { base.Text = value; Invalidate(); } }
		protected override void OnControlAdded(ControlEventArgs e) {
			base.OnControlAdded(e);
			if(e.Control is ControlContainer) e.Control.Dock = System.Windows.Forms.DockStyle.Fill;
			if(e.Control is DockPanel) Padding = Padding.Empty;
		}
		/// <summary>Child panels filling this panel are stacked, each taking an equal share.</summary>
		protected override void OnLayout(LayoutEventArgs e) {
			List<DockPanel> children = new List<DockPanel>();
			foreach(Control c in Controls) if(c is DockPanel && c.Visible) children.Add((DockPanel)c);
			if(children.Count > 1) {
				Rectangle r = DisplayRectangle;
				int h = r.Height / children.Count;
				for(int i = 0; i < children.Count; i++) {
					children[i].SetDockCore();
					children[children.Count - 1 - i].SetBounds(r.X, r.Y + i * h, r.Width, i == children.Count - 1 ? r.Height - i * h : h);
				}
				return;
			}
			base.OnLayout(e);
		}
		void SetDockCore() { if(base.Dock == System.Windows.Forms.DockStyle.Fill) base.Dock = System.Windows.Forms.DockStyle.None; }
		/// <summary>
		/// The caption is a plain bar with the panel's text; DevExpress panel captions also carry
		/// close and auto-hide buttons.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			if(Padding.Top < CaptionHeight) return;
			Rectangle cap = new Rectangle(0, 0, Width, CaptionHeight);
			e.Graphics.FillRectangle(SystemBrushes.ActiveCaption, cap);
			TextRenderer.DrawText(e.Graphics, Text, Font, cap, SystemColors.ActiveCaptionText, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
		}
	}

	/// <summary>The client area of a DockPanel.</summary>
	public class ControlContainer : Panel {
	}

	/// <summary>A strip at a side of the form with one button per auto-hidden panel; a button shows or hides its panel.</summary>
	public class AutoHideContainer : Panel {
		readonly FlowLayoutPanel buttons = new FlowLayoutPanel();
		public AutoHideContainer() {
			buttons.Dock = System.Windows.Forms.DockStyle.Fill;
			base.Controls.Add(buttons);
		}
		protected override void OnControlAdded(ControlEventArgs e) {
			base.OnControlAdded(e);
			DockPanel panel = e.Control as DockPanel;
			if(panel == null) return;
			Controls.Remove(panel);
			panel.Visible = false;
			Button b = new Button();
			b.Text = panel.Text;
			b.AutoSize = true;
			b.FlatStyle = FlatStyle.Flat;
			b.Click += delegate { Toggle(panel); };
			buttons.Controls.Add(b);
		}
		/// <summary>
		/// A strip button here docks the panel on the form and toggles its visibility, so the panel
		/// pushes the other content aside; in DevExpress an auto-hidden panel slides out over the
		/// content and hides again when it loses the focus.
		/// </summary>
		void Toggle(DockPanel panel) {
			if(panel.Parent == null && Parent != null) {
				Parent.Controls.Add(panel);
				panel.Dock = panel.SavedDock == DockingStyle.Float ? DockingStyle.Bottom : panel.SavedDock;
				panel.SendToBack();
				SendToBack();
			}
			panel.Visible = !panel.Visible;
		}
	}
}

namespace DevExpress.XtraNavBar {
	[Flags]
	public enum NavBarDragDrop { None = 0, AllowDrag = 1, Default = 8 }

	public class NavBarItem {
		public string Caption { get; set; } = "";
		public string Name { get; set; } = "";
		public Image SmallImage { get; set; }
		public int SmallImageIndex { get; set; } = -1;
		public object Tag { get; set; }
	}

	public class NavBarItemLink {
		readonly NavBarItem item;
		internal NavBarItemLink(NavBarItem item) { this.item = item; }
		public NavBarItem Item { get { return item; } }
		public string ItemName { get { return item.Name; } }
	}

	public class NavLinkCollection : IEnumerable {
		readonly NavBarGroup group;
		readonly ArrayList links = new ArrayList();
		internal NavLinkCollection(NavBarGroup group) { this.group = group; }
		public int Count { get { return links.Count; } }
		public NavBarItemLink Add(NavBarItem item) {
			NavBarItemLink link = new NavBarItemLink(item);
			links.Add(link);
			group.Changed();
			return link;
		}
		public void Sort(IComparer comparer) { links.Sort(comparer); group.Changed(); }
		public IEnumerator GetEnumerator() { return links.ToArray().GetEnumerator(); }
	}

	public class NavBarGroup {
		readonly NavLinkCollection itemLinks;
		internal NavBarControl Owner;
		public NavBarGroup() { itemLinks = new NavLinkCollection(this); }
		public string Caption { get; set; } = "";
		public string Name { get; set; } = "";
		public Image SmallImage { get; set; }
		public int SmallImageIndex { get; set; } = -1;
		public NavLinkCollection ItemLinks { get { return itemLinks; } }
		internal void Changed() { if(Owner != null) Owner.RefreshGroups(); }
	}

	public class NavGroupCollection : IEnumerable {
		readonly NavBarControl owner;
		readonly List<NavBarGroup> groups = new List<NavBarGroup>();
		internal NavGroupCollection(NavBarControl owner) { this.owner = owner; }
		/// <summary>The group of that name, or null.</summary>
		public NavBarGroup this[string name] { get { foreach(NavBarGroup g in groups) if(g.Name == name) return g; return null; } }
		public NavBarGroup Add(NavBarGroup group) {
			group.Owner = owner;
			groups.Add(group);
			if(owner.ActiveGroup == null) owner.ActiveGroup = group; else owner.RefreshGroups();
			return group;
		}
		public IEnumerator GetEnumerator() { return groups.ToArray().GetEnumerator(); }
	}

	/// <summary>Groups as header buttons; the active group's items are listed below its header.</summary>
	public class NavBarControl : Control, ISupportInitialize {
		readonly NavGroupCollection groups;
		readonly ListView list = new ListView();
		readonly ImageList images = new ImageList();
		readonly List<Button> headers = new List<Button>();
		NavBarGroup activeGroup;
		public NavBarControl() {
			groups = new NavGroupCollection(this);
			list.Dock = DockStyle.Fill;
			list.View = System.Windows.Forms.View.List;
			list.SmallImageList = images;
			list.MultiSelect = false;
			list.ItemDrag += delegate(object s, ItemDragEventArgs e) {
				ListViewItem li = e.Item as ListViewItem;
				if(li != null && (DragDropFlags & NavBarDragDrop.AllowDrag) != 0) list.DoDragDrop(li.Tag, DragDropEffects.Copy | DragDropEffects.Move);
			};
			list.Click += delegate { OnClick(EventArgs.Empty); };
			Controls.Add(list);
		}
		public NavGroupCollection Groups { get { return groups; } }
		public NavBarDragDrop DragDropFlags { get; set; } = NavBarDragDrop.Default;
		/// <summary>
		/// View is only stored here and changes nothing that is drawn; in DevExpress it chooses the
		/// control's paint style.
		/// </summary>
		public object View { get; set; }
		internal ImageList SmallImages { get; set; }
		public NavBarGroup ActiveGroup {
			get { return activeGroup; }
			set { activeGroup = value; RefreshGroups(); }
		}
		public void BeginInit() { }
		public void EndInit() { RefreshGroups(); }
		/// <summary>Rebuilds the headers (active group's header on top, the others below the list) and the item list.</summary>
		internal void RefreshGroups() {
			foreach(Button b in headers) { Controls.Remove(b); b.Dispose(); }
			headers.Clear();
			bool below = false;
			foreach(NavBarGroup g in groups) {
				NavBarGroup group = g;
				Button b = new Button();
				b.Text = g.Caption;
				b.Image = g.SmallImage;
				b.ImageAlign = ContentAlignment.MiddleLeft;
				b.Height = 24;
				b.FlatStyle = FlatStyle.Flat;
				b.Dock = below ? DockStyle.Bottom : DockStyle.Top;
				b.Click += delegate { ActiveGroup = group; };
				Controls.Add(b);
				headers.Add(b);
				if(g == activeGroup) below = true;
			}
			// docking order: the headers above the list from the top down, then those below it from the bottom up
			List<Button> order = new List<Button>();
			foreach(Button b in headers) if(b.Dock == DockStyle.Top) order.Add(b);
			for(int i = headers.Count - 1; i >= 0; i--) if(headers[i].Dock == DockStyle.Bottom) order.Add(headers[i]);
			for(int i = order.Count - 1; i >= 0; i--) order[i].SendToBack();
			list.BringToFront();
			list.BeginUpdate();
			list.Items.Clear();
			images.Images.Clear();
			if(activeGroup != null) foreach(NavBarItemLink link in activeGroup.ItemLinks) {
				ListViewItem li = new ListViewItem(link.Item.Caption);
				li.Tag = link;
				Image img = link.Item.SmallImage;
				if(img == null && SmallImages != null && link.Item.SmallImageIndex >= 0 && link.Item.SmallImageIndex < SmallImages.Images.Count) img = SmallImages.Images[link.Item.SmallImageIndex];
				if(img != null) { images.Images.Add(img); li.ImageIndex = images.Images.Count - 1; }
				list.Items.Add(li);
			}
			list.EndUpdate();
		}
	}
}

namespace DevExpress.XtraNavBar.ViewInfo {
	/// <summary>Selects the navigation-pane look (kept as a setting).</summary>
	public class NavigationPaneViewInfoRegistrator {
	}
}
