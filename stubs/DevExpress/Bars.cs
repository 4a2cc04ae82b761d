// Stand-in for DevExpress DevExpress.XtraBars (not available from any registry): a BarManager that turns its
// bars into WinForms tool strips inside the BarDockControls of its form, bar items into strip items and menu
// items raising ItemClick, popup menus into context menus, and BarDockWindows into docked, captioned panels
// grouped as tabs. Item shortcuts are caught by a message filter while the form holds the focus.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars {
	/// <summary>
	/// Builds the bar layout again whenever a bar, its link list, a dock window or the Form
	/// changes, but only once the Form is set and every BeginInit has been matched by an EndInit.
	/// Each build empties the dock controls and makes new strips from the links, so strip items are
	/// never kept between builds. Each item keeps track of the strip items made from its links, so
	/// that changing its caption, image, state or visibility updates them in place. Sub-menus,
	/// toolbar lists and popup menus clear and refill their entries each time they open.
	/// </summary>
	public enum BarDockStyle { None, Left, Top, Right, Bottom }
	public enum BarCanDockStyle { Bottom = 16, All = 63 }
	public enum BarButtonStyle { Default, Check, DropDown }
	public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }
	public enum BarItemVisibility { Always, Never }
	public enum BarStaticItemSize { None, Content, Spring }
	[Flags]
	public enum BarLinkUserDefines { None = 0, Caption = 1, PaintStyle = 2, Width = 4 }

	/// <summary>
	/// The arguments here carry only Item; DevExpress's ItemClickEventArgs also carries the Link
	/// that was clicked.
	/// </summary>
	public class ItemClickEventArgs : EventArgs {
		readonly BarItem item;
		internal ItemClickEventArgs(BarItem item) { this.item = item; }
		public BarItem Item { get { return item; } }
	}
	public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

	public class BarShortcut {
		readonly Keys key;
		public BarShortcut(Keys key) { this.key = key; }
		internal Keys Key { get { return key; } }
		public override string ToString() { return key == Keys.None ? "" : new KeysConverter().ConvertToString(key); }
	}

	public class BarManagerCategory {
		public BarManagerCategory(string name, Guid guid) { Name = name; Guid = guid; }
		internal string Name { get; set; }
		internal Guid Guid { get; set; }
	}

	/// <summary>A link of a bar item on a bar, sub-menu or popup menu, with the settings it overrides.</summary>
	public class LinkPersistInfo {
		public LinkPersistInfo(BarItem item) : this(BarLinkUserDefines.None, item, "", false, true, true, 0, null, BarItemPaintStyle.Standard) { }
		public LinkPersistInfo(BarItem item, bool beginGroup) : this(BarLinkUserDefines.None, item, "", beginGroup, true, true, 0, null, BarItemPaintStyle.Standard) { }
		public LinkPersistInfo(BarLinkUserDefines userDefine, bool beginGroup, BarItem item, bool visible) : this(userDefine, item, "", beginGroup, visible, true, 0, null, BarItemPaintStyle.Standard) { }
		/// <summary>
		/// The mostRecentlyUsed argument is dropped in this stub, while DevExpress keeps it on the
		/// link.
		/// </summary>
		public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string caption, bool beginGroup, bool visible, bool mostRecentlyUsed, int width, Image glyph, BarItemPaintStyle paintStyle) {
			UserDefine = userDefine;
			Item = item;
			Caption = caption;
			BeginGroup = beginGroup;
			Visible = visible;
			Width = width;
			Glyph = glyph;
			PaintStyle = paintStyle;
		}
		internal BarLinkUserDefines UserDefine { get; set; }
		internal BarItem Item { get; set; }
		internal string Caption { get; set; }
		internal bool BeginGroup { get; set; }
		internal bool Visible { get; set; }
		internal int Width { get; set; }
		internal Image Glyph { get; set; }
		internal BarItemPaintStyle PaintStyle { get; set; }
	}

	public class LinksInfo : CollectionBase {
		internal event EventHandler Changed;
		internal int Add(LinkPersistInfo link) { return List.Add(link); }
		public void AddRange(LinkPersistInfo[] links) { foreach(LinkPersistInfo l in links) List.Add(l); }
		protected override void OnInsertComplete(int index, object value) { if(Changed != null) Changed(this, EventArgs.Empty); }
		protected override void OnRemoveComplete(int index, object value) { if(Changed != null) Changed(this, EventArgs.Empty); }
		/// <summary>Adds the strip items of the links to a strip or a drop-down.</summary>
		internal void Fill(ToolStripItemCollection target, BarManager manager, bool inMenu) {
			foreach(LinkPersistInfo link in this) {
				if(link.Item == null || !link.Visible) continue;
				if(link.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
				ToolStripItem[] created = link.Item.CreateStripItems(link, manager, inMenu);
				foreach(ToolStripItem si in created) target.Add(si);
			}
		}
	}

	/// <summary>
	/// Only UseWholeRow is read by the layout here. DevExpress uses the other options to draw the
	/// drag border and size grip and to allow customization of the bar.
	/// </summary>
	public class BarOptions {
		public bool AllowQuickCustomization { get; set; } = true;
		public bool DisableCustomization { get; set; }
		public bool DrawDragBorder { get; set; } = true;
		public bool DrawSizeGrip { get; set; }
		public bool UseWholeRow { get; set; }
	}

	public class Bar {
		readonly LinksInfo linksPersistInfo = new LinksInfo();
		readonly BarOptions optionsBar = new BarOptions();
		bool visible = true;
		internal BarManager Manager;
		internal ToolStrip Strip;
		public Bar() { linksPersistInfo.Changed += delegate { if(Manager != null) Manager.RequestBuild(); }; }
		public string BarName { get; set; } = "";
		public string Text { get; set; } = "";
		public BarCanDockStyle CanDockStyle { get; set; } = BarCanDockStyle.All;
		public int DockCol { get; set; }
		public int DockRow { get; set; }
		public BarDockStyle DockStyle { get; set; } = BarDockStyle.Top;
		/// <summary>
		/// Bars in this stub cannot be dragged, floated or shifted along their row. FloatLocation
		/// and Offset are kept but never read, whereas DevExpress uses them to place a floating bar
		/// and to position a bar within its row.
		/// </summary>
		public Point FloatLocation { get; set; }
		public int Offset { get; set; }
		public LinksInfo LinksPersistInfo { get { return linksPersistInfo; } }
		public BarOptions OptionsBar { get { return optionsBar; } }
		public bool Visible {
			get { return visible; }
			set { visible = value; if(Strip != null) Strip.Visible = value; }
		}
		public override string ToString() { return Text.Length > 0 ? Text : BarName; }
	}

	/// <summary>The panel at one side of the form that holds the bars docked there.</summary>
	public class BarDockControl : Panel {
	}

	public class BarAndDockingControllerBarProperties {
		public bool AllowLinkLighting { get; set; } = true;
	}
	public class BarAndDockingController : Component, ISupportInitialize {
		readonly BarAndDockingControllerBarProperties propertiesBar = new BarAndDockingControllerBarProperties();
		public BarAndDockingController(IContainer container) { if(container != null) container.Add(this); }
		public BarAndDockingControllerBarProperties PropertiesBar { get { return propertiesBar; } }
		public void BeginInit() { }
		public void EndInit() { }
	}

	public class BarManager : Component, ISupportInitialize {
		readonly List<Bar> bars = new List<Bar>();
		readonly ArrayList dockControls = new ArrayList();
		readonly List<BarDockWindow> dockWindows = new List<BarDockWindow>();
		readonly List<BarItem> items = new List<BarItem>();
		readonly BarManagerCategoryCollection categories = new BarManagerCategoryCollection();
		readonly RepositoryItemCollection repositoryItems = new RepositoryItemCollection();
		ShortcutFilter filter;
		Control form;
		int initCount;

		public BarManager() { }
		public BarCollection Bars { get { return new BarCollection(this, bars); } }
		public ArrayList DockControls { get { return dockControls; } }
		public IList DockWindows { get { return dockWindows.AsReadOnly(); } }
		public BarItemCollection Items { get { return new BarItemCollection(this, items); } }
		public BarManagerCategoryCollection Categories { get { return categories; } }
		public RepositoryItemCollection RepositoryItems { get { return repositoryItems; } }
		public Control Form { get { return form; } set { form = value; RequestBuild(); } }
		public ImageList Images { get; set; }
		public int MaxItemId { get; set; }
		public Bar StatusBar { get; set; }
		/// <summary>
		/// These flags, like Controller and CloseButtonAffectAllTabs, are stored but not read, and
		/// the stub has no customization window or quick customization menu. In DevExpress these
		/// settings control that customization UI.
		/// </summary>
		public bool AllowCustomization { get; set; } = true;
		public bool AllowMoveBarOnToolbar { get; set; } = true;
		public bool AllowQuickCustomization { get; set; } = true;
		public bool CloseButtonAffectAllTabs { get; set; } = true;
		public BarAndDockingController Controller { get; set; }
		public DevExpress.XtraBars.Docking.DockManager DockManager { get; set; }

		public void BeginInit() { initCount++; }
		public void EndInit() { if(--initCount == 0) RequestBuild(); }
		internal void AddBar(Bar bar) { if(!bars.Contains(bar)) { bars.Add(bar); bar.Manager = this; RequestBuild(); } }
		internal void AddItem(BarItem item) { if(!items.Contains(item)) { items.Add(item); item.Manager = this; } }
		internal void AddDockWindow(BarDockWindow window) { if(!dockWindows.Contains(window)) { dockWindows.Add(window); RequestBuild(); } }
		internal void RemoveDockWindow(BarDockWindow window) { dockWindows.Remove(window); }
		internal Image GetImage(int index) { return Images != null && index >= 0 && index < Images.Images.Count ? Images.Images[index] : null; }

		/// <summary>Shows a popup menu when the control's context menu is asked for.</summary>
		public void SetPopupContextMenu(Control control, PopupMenu menu) {
			if(control == null) return;
			control.ContextMenuStrip = menu == null ? null : menu.GetStrip();
		}

		internal void RequestBuild() { if(initCount == 0 && form != null) Build(); }
		/// <summary>Lays the bars into the dock controls (rows by DockRow, bars by DockCol) and docks the dock windows.</summary>
		void Build() {
			BarDockStyle[] sides = { BarDockStyle.Top, BarDockStyle.Bottom, BarDockStyle.Left, BarDockStyle.Right };
			Dictionary<BarDockStyle, BarDockControl> bySide = new Dictionary<BarDockStyle, BarDockControl>();
			for(int i = 0; i < dockControls.Count; i++) {
				BarDockControl dc = dockControls[i] as BarDockControl;
				if(dc == null) continue;
				if(dc.Dock == DockStyle.None) dc.Dock = ToDockStyle(sides[i % 4]);
				bySide[FromDockStyle(dc.Dock)] = dc;
				if(dc.Parent == null) form.Controls.Add(dc);
				foreach(Control c in new ArrayList(dc.Controls)) { dc.Controls.Remove(c); c.Dispose(); }
			}
			List<Bar> ordered = new List<Bar>(bars);
			ordered.Sort(delegate(Bar a, Bar b) { return a.DockRow != b.DockRow ? a.DockRow.CompareTo(b.DockRow) : a.DockCol.CompareTo(b.DockCol); });
			Dictionary<string, FlowLayoutPanel> rows = new Dictionary<string, FlowLayoutPanel>();
			foreach(Bar bar in ordered) {
				BarDockControl dc;
				// A bar whose side has no dock control is left out without notice. That includes a
				// bar with DockStyle None, because FromDockStyle never gives None. In DevExpress
				// such a bar is shown floating instead.
				if(!bySide.TryGetValue(bar.DockStyle, out dc)) continue;
				bool vertical = bar.DockStyle == BarDockStyle.Left || bar.DockStyle == BarDockStyle.Right;
				ToolStrip strip = bar == StatusBar ? new StatusStrip() : new ToolStrip();
				strip.Text = bar.Text;
				strip.GripStyle = ToolStripGripStyle.Hidden;
				strip.ImageList = Images;
				strip.Dock = DockStyle.None;
				strip.AutoSize = true;
				if(vertical) strip.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
				bar.LinksPersistInfo.Fill(strip.Items, this, false);
				bar.Strip = strip;
				strip.Visible = bar.Visible;
				if(bar.OptionsBar.UseWholeRow || bar == StatusBar) {
					strip.Dock = vertical ? DockStyle.Fill : DockStyle.Top;
					dc.Controls.Add(strip);
					strip.BringToFront();
					continue;
				}
				string key = bar.DockStyle + "/" + bar.DockRow;
				FlowLayoutPanel row;
				if(!rows.TryGetValue(key, out row)) {
					row = new FlowLayoutPanel();
					row.AutoSize = true;
					row.AutoSizeMode = AutoSizeMode.GrowAndShrink;
					row.WrapContents = false;
					row.FlowDirection = vertical ? FlowDirection.TopDown : FlowDirection.LeftToRight;
					row.Dock = vertical ? DockStyle.Left : DockStyle.Top;
					row.Margin = Padding.Empty;
					dc.Controls.Add(row);
					row.BringToFront();
					rows[key] = row;
				}
				strip.Margin = Padding.Empty;
				row.Controls.Add(strip);
			}
			foreach(BarDockControl dc in bySide.Values) {
				int size = 0;
				foreach(Control c in dc.Controls) {
					Size p = c.GetPreferredSize(Size.Empty);
					size += dc.Dock == DockStyle.Left || dc.Dock == DockStyle.Right ? p.Width : p.Height;
				}
				if(dc.Dock == DockStyle.Left || dc.Dock == DockStyle.Right) dc.Width = size; else dc.Height = size;
			}
			foreach(BarDockWindow w in dockWindows) w.Place(form);
			foreach(Control c in form.Controls) if(c.Dock == DockStyle.Fill) c.BringToFront();
			InstallShortcuts();
		}
		static DockStyle ToDockStyle(BarDockStyle s) {
			switch(s) { case BarDockStyle.Left: return DockStyle.Left; case BarDockStyle.Right: return DockStyle.Right; case BarDockStyle.Bottom: return DockStyle.Bottom; }
			return DockStyle.Top;
		}
		static BarDockStyle FromDockStyle(DockStyle s) {
			switch(s) { case DockStyle.Left: return BarDockStyle.Left; case DockStyle.Right: return BarDockStyle.Right; case DockStyle.Bottom: return BarDockStyle.Bottom; }
			return BarDockStyle.Top;
		}
		void InstallShortcuts() {
			bool any = false;
			foreach(BarItem i in items) if(i.ItemShortcut != null && i.ItemShortcut.Key != Keys.None) any = true;
			if(any && filter == null) {
				filter = new ShortcutFilter(this);
				Application.AddMessageFilter(filter);
				form.Disposed += delegate { RemoveFilter(); };
			}
		}
		void RemoveFilter() { if(filter != null) { Application.RemoveMessageFilter(filter); filter = null; } }
		/// <summary>Runs the item whose shortcut was pressed while the form has the focus.</summary>
		internal bool ProcessShortcut(Keys keys) {
			if(form == null || !form.ContainsFocus) return false;
			foreach(BarItem i in items) {
				if(i.ItemShortcut != null && i.ItemShortcut.Key == keys && i.Enabled && i.Visibility != BarItemVisibility.Never) {
					i.PerformClick(null);
					return true;
				}
			}
			return false;
		}
		protected override void Dispose(bool disposing) {
			if(disposing) RemoveFilter();
			base.Dispose(disposing);
		}
		class ShortcutFilter : IMessageFilter {
			const int WM_KEYDOWN = 0x100, WM_SYSKEYDOWN = 0x104;
			readonly BarManager manager;
			public ShortcutFilter(BarManager manager) { this.manager = manager; }
			public bool PreFilterMessage(ref Message m) {
				if(m.Msg != WM_KEYDOWN && m.Msg != WM_SYSKEYDOWN) return false;
				Keys keys = (Keys)(int)m.WParam.ToInt64() | Control.ModifierKeys;
				return manager.ProcessShortcut(keys);
			}
		}
	}

	public class BarManagerCategoryCollection : CollectionBase {
		public void AddRange(BarManagerCategory[] categories) { foreach(BarManagerCategory c in categories) List.Add(c); }
	}

	public class BarCollection : IEnumerable {
		readonly BarManager manager;
		readonly List<Bar> bars;
		internal BarCollection(BarManager manager, List<Bar> bars) { this.manager = manager; this.bars = bars; }
		public void AddRange(Bar[] list) { foreach(Bar b in list) manager.AddBar(b); }
		public IEnumerator GetEnumerator() { return bars.ToArray().GetEnumerator(); }
	}

	public class BarItemCollection : IEnumerable {
		readonly BarManager manager;
		readonly List<BarItem> items;
		internal BarItemCollection(BarManager manager, List<BarItem> items) { this.manager = manager; this.items = items; }
		public void AddRange(BarItem[] list) { foreach(BarItem i in list) manager.AddItem(i); }
		public IEnumerator GetEnumerator() { return items.ToArray().GetEnumerator(); }
	}

	/// <summary>A command of a bar manager; each of its links becomes a strip or menu item.</summary>
	public abstract class BarItem : Component {
		string caption = "", hint = "";
		bool enabled = true;
		int imageIndex = -1;
		Image glyph, glyphDisabled;
		BarItemVisibility visibility = BarItemVisibility.Always;
		readonly List<ToolStripItem> stripItems = new List<ToolStripItem>();
		internal BarManager Manager;
		public event ItemClickEventHandler ItemClick;

		public string Caption { get { return caption; } set { caption = value; UpdateStripItems(); } }
		public string Hint { get { return hint; } set { hint = value; UpdateStripItems(); } }
		public bool Enabled { get { return enabled; } set { enabled = value; UpdateStripItems(); } }
		public int ImageIndex { get { return imageIndex; } set { imageIndex = value; UpdateStripItems(); } }
		public Image Glyph { get { return glyph; } set { glyph = value; UpdateStripItems(); } }
		public Image GlyphDisabled { get { return glyphDisabled; } set { glyphDisabled = value; UpdateStripItems(); } }
		public BarItemVisibility Visibility { get { return visibility; } set { visibility = value; UpdateStripItems(); } }
		public BarItemPaintStyle PaintStyle { get; set; } = BarItemPaintStyle.Standard;
		public Guid CategoryGuid { get; set; }
		public int Id { get; set; }
		public string Name { get; set; } = "";
		public BarShortcut ItemShortcut { get; set; }

		/// <summary>Raises ItemClick (sender: the bar manager) when the item is enabled.</summary>
		internal virtual void PerformClick(LinkPersistInfo link) {
			if(!enabled) return;
			if(ItemClick != null) ItemClick(Manager != null ? (object)Manager : this, new ItemClickEventArgs(this));
		}
		protected void RaiseItemEvent(ItemClickEventHandler handler) {
			if(handler != null) handler(Manager != null ? (object)Manager : this, new ItemClickEventArgs(this));
		}

		internal ToolStripItem[] CreateStripItems(LinkPersistInfo link, BarManager manager, bool inMenu) {
			if(Manager == null && manager != null) manager.AddItem(this);
			ToolStripItem[] created = CreateStripItemsCore(link, inMenu);
			foreach(ToolStripItem si in created) {
				si.Tag = link;
				stripItems.Add(si);
				si.Disposed += delegate(object s, EventArgs e) { stripItems.Remove((ToolStripItem)s); };
				UpdateStripItem(si);
			}
			return created;
		}
		protected virtual ToolStripItem[] CreateStripItemsCore(LinkPersistInfo link, bool inMenu) {
			ToolStripItem si = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
			si.Click += delegate { PerformClick(link); };
			return new ToolStripItem[] { si };
		}
		protected void UpdateStripItems() { foreach(ToolStripItem si in stripItems.ToArray()) UpdateStripItem(si); }
		protected virtual void UpdateStripItem(ToolStripItem si) {
			LinkPersistInfo link = si.Tag as LinkPersistInfo;
			bool inMenu = si.IsOnDropDown;
			string text = link != null && (link.UserDefine & BarLinkUserDefines.Caption) != 0 && link.Caption.Length > 0 ? link.Caption : caption;
			BarItemPaintStyle style = link != null && (link.UserDefine & BarLinkUserDefines.PaintStyle) != 0 ? link.PaintStyle : PaintStyle;
			Image image = !enabled && glyphDisabled != null ? glyphDisabled : glyph != null ? glyph : Manager != null ? Manager.GetImage(imageIndex) : null;
			si.Text = text;
			si.Image = image;
			si.ToolTipText = hint.Length > 0 ? hint : text;
			si.Enabled = enabled;
			si.Visible = visibility != BarItemVisibility.Never;
			if(!inMenu && si is ToolStripButton || si is ToolStripDropDownButton || si is ToolStripSplitButton)
				si.DisplayStyle = image == null ? ToolStripItemDisplayStyle.Text : style == BarItemPaintStyle.CaptionGlyph || style == BarItemPaintStyle.Caption ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;
			if(link != null && (link.UserDefine & BarLinkUserDefines.Width) != 0 && link.Width > 0) { si.AutoSize = false; si.Width = link.Width; }
		}
		public override string ToString() { return caption; }
	}

	public class BarButtonItem : BarItem {
		bool down;
		public event ItemClickEventHandler DownChanged;
		public BarButtonItem() { }
		public BarButtonItem(BarManager manager, string caption) {
			Caption = caption;
			if(manager != null) manager.AddItem(this);
		}
		public BarButtonStyle ButtonStyle { get; set; } = BarButtonStyle.Default;
		public PopupMenu DropDownControl { get; set; }
		/// <summary>The pressed state of a check button.</summary>
		internal bool Down {
			get { return down; }
			set { if(down == value) return; down = value; UpdateStripItems(); RaiseItemEvent(DownChanged); }
		}
		internal override void PerformClick(LinkPersistInfo link) {
			if(!Enabled) return;
			if(ButtonStyle == BarButtonStyle.Check) Down = !Down;
			base.PerformClick(link);
		}
		protected override ToolStripItem[] CreateStripItemsCore(LinkPersistInfo link, bool inMenu) {
			if(ButtonStyle == BarButtonStyle.DropDown && DropDownControl != null && !inMenu) {
				ToolStripSplitButton split = new ToolStripSplitButton();
				split.ButtonClick += delegate { PerformClick(link); };
				split.DropDown = DropDownControl.GetStrip();
				return new ToolStripItem[] { split };
			}
			return base.CreateStripItemsCore(link, inMenu);
		}
		protected override void UpdateStripItem(ToolStripItem si) {
			base.UpdateStripItem(si);
			ToolStripButton b = si as ToolStripButton;
			if(b != null) b.Checked = down;
			ToolStripMenuItem m = si as ToolStripMenuItem;
			if(m != null) m.Checked = down;
		}
	}

	public class BarSubItem : BarItem {
		readonly LinksInfo linksPersistInfo = new LinksInfo();
		public LinksInfo LinksPersistInfo { get { return linksPersistInfo; } }
		protected override ToolStripItem[] CreateStripItemsCore(LinkPersistInfo link, bool inMenu) {
			ToolStripDropDownItem si = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
			si.DropDownItems.Add(new ToolStripSeparator());
			si.DropDownOpening += delegate {
				foreach(ToolStripItem old in new ArrayList(si.DropDownItems)) old.Dispose();
				si.DropDownItems.Clear();
				linksPersistInfo.Fill(si.DropDownItems, Manager, true);
			};
			return new ToolStripItem[] { si };
		}
	}

	public class BarStaticItem : BarItem {
		public BarStaticItemSize AutoSize { get; set; } = BarStaticItemSize.Content;
		public StringAlignment TextAlignment { get; set; } = StringAlignment.Center;
		public int Width { get; set; }
		protected override ToolStripItem[] CreateStripItemsCore(LinkPersistInfo link, bool inMenu) {
			ToolStripStatusLabel label = new ToolStripStatusLabel();
			label.Spring = AutoSize == BarStaticItemSize.Spring;
			label.TextAlign = TextAlignment == StringAlignment.Near ? ContentAlignment.MiddleLeft : TextAlignment == StringAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleCenter;
			if(AutoSize == BarStaticItemSize.None && Width > 0) { label.AutoSize = false; label.Width = Width; }
			label.Click += delegate { PerformClick(link); };
			return new ToolStripItem[] { label };
		}
	}

	/// <summary>An editor on a bar, made from the Edit repository item and sharing EditValue with the item.</summary>
	public class BarEditItem : BarItem {
		object editValue;
		readonly List<BaseEdit> editors = new List<BaseEdit>();
		public event ItemClickEventHandler ShownEditor;
		internal event EventHandler EditValueChanged;
		public RepositoryItem Edit { get; set; }
		internal int Width { get; set; } = 100;
		/// <summary>
		/// AutoHideEdit is not read here, so every link always hosts a live editor. In DevExpress,
		/// when AutoHideEdit is true, only the value is painted and an editor is made only while
		/// the value is being edited.
		/// </summary>
		public bool AutoHideEdit { get; set; } = true;
		public object EditValue {
			get { return editValue; }
			set {
				if(object.Equals(editValue, value)) return;
				editValue = value;
				foreach(BaseEdit e in editors.ToArray()) if(!object.Equals(e.EditValue, value)) e.EditValue = value;
				if(EditValueChanged != null) EditValueChanged(this, EventArgs.Empty);
			}
		}
		protected override ToolStripItem[] CreateStripItemsCore(LinkPersistInfo link, bool inMenu) {
			List<ToolStripItem> result = new List<ToolStripItem>();
			BarItemPaintStyle style = link != null && (link.UserDefine & BarLinkUserDefines.PaintStyle) != 0 ? link.PaintStyle : PaintStyle;
			if(inMenu || style == BarItemPaintStyle.Caption || style == BarItemPaintStyle.CaptionGlyph) result.Add(new ToolStripLabel(Caption));
			BaseEdit edit = (Edit ?? new RepositoryItemTextEdit()).CreateEditor();
			edit.EditValue = editValue;
			edit.Width = link != null && link.Width > 0 ? link.Width : Width;
			edit.EditValueChanged += delegate { EditValue = edit.EditValue; };
			edit.Enter += delegate { RaiseItemEvent(ShownEditor); };
			edit.Click += delegate { PerformClick(link); };
			edit.Disposed += delegate { editors.Remove(edit); };
			editors.Add(edit);
			ToolStripControlHost host = new ToolStripControlHost(edit);
			host.AutoSize = false;
			host.Width = edit.Width;
			result.Add(host);
			return result.ToArray();
		}
		protected override void UpdateStripItem(ToolStripItem si) {
			if(si is ToolStripControlHost) { si.Enabled = Enabled; si.Visible = Visibility != BarItemVisibility.Never; return; }
			si.Text = Caption;
			si.Enabled = Enabled;
		}
	}

	/// <summary>A menu listing the manager's bars (and dock windows) to show or hide them.</summary>
	public class BarToolbarsListItem : BarItem {
		public bool ShowToolbars { get; set; } = true;
		public bool ShowDockWindows { get; set; }
		protected override ToolStripItem[] CreateStripItemsCore(LinkPersistInfo link, bool inMenu) {
			ToolStripDropDownItem si = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
			si.DropDownItems.Add(new ToolStripSeparator());
			si.DropDownOpening += delegate {
				si.DropDownItems.Clear();
				if(Manager == null) return;
				if(ShowToolbars) foreach(Bar bar in Manager.Bars) {
					Bar b = bar;
					ToolStripMenuItem mi = new ToolStripMenuItem(b.ToString());
					mi.Checked = b.Visible;
					mi.Click += delegate { b.Visible = !b.Visible; };
					si.DropDownItems.Add(mi);
				}
				if(ShowDockWindows) foreach(BarDockWindow window in Manager.DockWindows) {
					BarDockWindow w = window;
					ToolStripMenuItem mi = new ToolStripMenuItem(w.DockCaption);
					mi.Checked = w.Visible;
					mi.Click += delegate { if(w.Visible) w.DockWindowVisible = false; else w.ShowDockWindow(); };
					si.DropDownItems.Add(mi);
				}
			};
			return new ToolStripItem[] { si };
		}
	}

	public class PopupMenuAppearance {
		public SideStripAppearance SideStrip { get; } = new SideStripAppearance();
	}
	public class SideStripAppearance {
		public Color BackColor2 { get; set; }
	}

	/// <summary>A popup menu of bar item links, shown as a context menu strip.</summary>
	public class PopupMenu : Component, ISupportInitialize {
		readonly LinksInfo linksPersistInfo = new LinksInfo();
		ContextMenuStrip strip;
		public PopupMenu() { }
		public LinksInfo LinksPersistInfo { get { return linksPersistInfo; } }
		public BarManager Manager { get; set; }
		public string Name { get; set; } = "";
		public PopupMenuAppearance MenuAppearance { get; } = new PopupMenuAppearance();
		public void AddItem(BarItem item) { linksPersistInfo.Add(new LinkPersistInfo(item)); }
		public void BeginInit() { }
		public void EndInit() { }
		internal ContextMenuStrip GetStrip() {
			if(strip == null) {
				strip = new ContextMenuStrip();
				strip.Items.Add(new ToolStripSeparator());
				strip.Opening += delegate(object s, CancelEventArgs e) {
					foreach(ToolStripItem old in new ArrayList(strip.Items)) old.Dispose();
					strip.Items.Clear();
					strip.ImageList = Manager != null ? Manager.Images : null;
					linksPersistInfo.Fill(strip.Items, Manager, true);
					e.Cancel = strip.Items.Count == 0;
				};
			}
			return strip;
		}
		protected override void Dispose(bool disposing) {
			if(disposing && strip != null) strip.Dispose();
			base.Dispose(disposing);
		}
	}

	/// <summary>A captioned window docked at one side of the manager's form; windows listed in InnerWindows share the place as tabs.</summary>
	public class BarDockWindow : Panel, ISupportInitialize {
		readonly Label caption;
		readonly FlowLayoutPanel tabs;
		readonly List<BarDockWindow> innerWindows = new List<BarDockWindow>();
		BarManager manager;
		BarDockWindow groupOwner;
		Splitter splitter;
		public BarDockWindow() {
			caption = new Label();
			caption.Dock = System.Windows.Forms.DockStyle.Top;
			caption.Height = 18;
			caption.BackColor = SystemColors.ActiveCaption;
			caption.ForeColor = SystemColors.ActiveCaptionText;
			caption.TextAlign = ContentAlignment.MiddleLeft;
			tabs = new FlowLayoutPanel();
			tabs.Dock = System.Windows.Forms.DockStyle.Bottom;
			tabs.Height = 24;
			tabs.Visible = false;
			Controls.Add(caption);
			Controls.Add(tabs);
		}
		public string DockCaption { get { return caption.Text; } set { caption.Text = value; } }
		public int DockCol { get; set; }
		public int DockRow { get; set; }
		public BarDockStyle DockStyle { get; set; } = BarDockStyle.Left;
		public Color DockedBorderColor { get; set; }
		public Size DockedSize { get; set; } = new Size(200, 150);
		public Point FloatLocation { get; set; }
		public Size FloatSize { get; set; }
		public Guid GroupId { get; set; }
		public int SelectedInnerWindowIndex { get; set; }
		public InnerWindowCollection InnerWindows { get { return new InnerWindowCollection(this); } }
		public BarManager Manager {
			get { return manager; }
			set {
				if(manager == value) return;
				if(manager != null) manager.RemoveDockWindow(this);
				manager = value;
				if(value != null) value.AddDockWindow(this);
				else { Visible = false; if(Parent != null) Parent.Controls.Remove(this); RemoveSplitter(); }
			}
		}
		public bool DockWindowVisible {
			get { return Visible; }
			set { if(value) ShowDockWindow(); else { Visible = false; if(splitter != null) splitter.Visible = false; } }
		}
		internal void AddInner(BarDockWindow[] windows) {
			foreach(BarDockWindow w in windows) if(!innerWindows.Contains(w)) { innerWindows.Add(w); w.groupOwner = this; }
			foreach(BarDockWindow w in innerWindows) w.BuildTabs();
		}
		List<BarDockWindow> Group { get { return groupOwner != null ? groupOwner.innerWindows : innerWindows; } }
		void BuildTabs() {
			tabs.Controls.Clear();
			List<BarDockWindow> group = Group;
			tabs.Visible = group.Count > 1;
			foreach(BarDockWindow w in group) {
				BarDockWindow target = w;
				Button b = new Button();
				b.Text = w.DockCaption;
				b.AutoSize = true;
				b.FlatStyle = FlatStyle.Flat;
				b.Enabled = w != this;
				b.Click += delegate { target.ShowDockWindow(); };
				tabs.Controls.Add(b);
			}
		}
		/// <summary>Shows this window (hiding the other windows of its tab group).</summary>
		public void ShowDockWindow() {
			foreach(BarDockWindow w in Group) if(w != this) { w.Visible = false; if(w.splitter != null) w.splitter.Visible = false; }
			if(manager != null && manager.Form != null && Parent == null) Place(manager.Form);
			BuildTabs();
			Visible = true;
			if(splitter != null) splitter.Visible = true;
		}
		/// <summary>Docks the window on its side of the form (the selected tab of a group is shown).</summary>
		internal void Place(Control form) {
			if(Parent != form) {
				form.Controls.Add(this);
				splitter = new Splitter();
				form.Controls.Add(splitter);
				splitter.SendToBack();
				SendToBack();
				foreach(Control c in form.Controls) if(c is BarDockControl) c.SendToBack();
			}
			System.Windows.Forms.DockStyle d = DockStyle == BarDockStyle.Right ? System.Windows.Forms.DockStyle.Right : DockStyle == BarDockStyle.Top ? System.Windows.Forms.DockStyle.Top : DockStyle == BarDockStyle.Bottom ? System.Windows.Forms.DockStyle.Bottom : System.Windows.Forms.DockStyle.Left;
			Dock = d;
			splitter.Dock = d;
			if(d == System.Windows.Forms.DockStyle.Left || d == System.Windows.Forms.DockStyle.Right) Width = DockedSize.Width; else Height = DockedSize.Height;
			List<BarDockWindow> group = Group;
			bool shown = group.Count <= 1 || group.IndexOf(this) == Math.Max(0, Math.Min(group.Count - 1, (groupOwner ?? this).SelectedInnerWindowIndex));
			Visible = shown;
			splitter.Visible = shown;
			BuildTabs();
		}
		void RemoveSplitter() { if(splitter != null) { if(splitter.Parent != null) splitter.Parent.Controls.Remove(splitter); splitter.Dispose(); splitter = null; } }
		protected override void OnControlAdded(ControlEventArgs e) {
			base.OnControlAdded(e);
			if(e.Control != caption && e.Control != tabs) { e.Control.BringToFront(); }
		}
		public void BeginInit() { }
		public void EndInit() { }
	}

	public class InnerWindowCollection {
		readonly BarDockWindow owner;
		internal InnerWindowCollection(BarDockWindow owner) { this.owner = owner; }
		public void AddRange(BarDockWindow[] windows) { owner.AddInner(windows); }
	}
}

namespace DevExpress.XtraBars.ViewInfo {
	// named only in using lines of the product
	internal sealed class NamespaceMarker { }
}
