/*
 * Holds the side bar's data model: groups, shared items and the links that place items in groups,
 * plus records for hit testing and layout. Each Group owns a Links list, and each Item keeps its
 * own list of the links that point to it. Adding through a collection's AddObject sets the
 * back-pointer and informs the owning SideBarCtl. Setters call Changed, which passes the change
 * from item to link group to Groups and then to the control. Delete removes an object from its
 * list before disposing it, so owner references still resolve while the control is notified.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

namespace DevExpress.SideBar.Objects {
	/// <summary>
	/// Result of a hit test. Clear sets the no-hit state: None, no group or link, and index -1. The
	/// fields are internal, so only code in this assembly fills them.
	/// </summary>
	public class HitInfo {
		internal SideBarHitTest hitTest;
		internal Group			group;
		internal Link			link;
		internal int			visibleLinkIndex;

		public HitInfo() { Clear(); }
		public SideBarHitTest HitTest { get { return hitTest; } }
		public Group Group { get { return group; } }
		public Link Link { get { return link; } }
		public int VisibleLinkIndex { get { return visibleLinkIndex; } }
		internal void Clear() {
			hitTest = SideBarHitTest.None;
			group = null;
			link = null;
			visibleLinkIndex = -1;
		}
	}

	/// <summary>
	/// Cached layout: one rectangle per group in groupRects and one ItemInfo per entry in itemInfo,
	/// plus the items area and the scroll-button rectangles. Ready is false after Clear until it is
	/// set elsewhere.
	/// </summary>
	public class DrawInfo {
		internal bool			 ready;
		internal ArrayList		 groupRects;
		internal ArrayList		 itemInfo;
		internal Rectangle		 itemsRect;
		internal Rectangle		 upButton;
		internal Rectangle		 downButton;

		public DrawInfo() {
			groupRects = new ArrayList();
			itemInfo = new ArrayList();
			Clear();
		}
		public class ItemInfo {
			public Rectangle ItemRect;
			public Rectangle TextRect;
			public Rectangle ImageRect;
			public ItemInfo(Rectangle itemRect) { ItemRect = itemRect; }
		}
		/// <summary>
		/// Throws for an index outside groupRects. GetItemInfo instead tolerates indexes past the
		/// end.
		/// </summary>
		public Rectangle GetGroupRect(int index) {
			return (Rectangle)groupRects[index];
		}
		public int GroupRectsCount { get { return groupRects.Count; } }
		/// <summary>
		/// Returns null for an index at or past the end, so callers can probe beyond the last
		/// entry. A negative index still throws.
		/// </summary>
		public DrawInfo.ItemInfo GetItemInfo(int index) {
			if(index >= itemInfo.Count) return null;
			return (ItemInfo)itemInfo[index];
		}
		public int ItemInfoCount { get { return itemInfo.Count; } }
		public Rectangle  ItemsRect { get { return itemsRect; } }
		public bool Ready { get { return ready; } }
		public Rectangle UpButtonRect { get { return upButton; } }
		public Rectangle DownButtonRect { get { return downButton; } }
		/// <summary>
		/// A scroll button counts as present only when its rectangle is non-empty, so both report
		/// false after Clear.
		/// </summary>
		public bool UpButtonExists { get { return !UpButtonRect.IsEmpty; } }
		public bool DownButtonExists { get { return !DownButtonRect.IsEmpty; } }
		public void Clear() {
			groupRects.Clear();
			itemInfo.Clear();
			upButton = downButton = itemsRect = Rectangle.Empty;
			ready = false;
		}
	}

	/// <summary>
	/// ArrayList wrapper whose public mutators ignore null values and out-of-range RemoveAt
	/// indexes. Add goes through the virtual AddObject, so subclasses can set back-pointers and
	/// notify owners. Insert, Remove and the IList setter act on the list directly and run no such
	/// hooks.
	/// </summary>
	public class ObjCollection : IList, ICollection, IEnumerable {
		protected ArrayList list;
		public ObjCollection() { list = new ArrayList(); }
		public int Add(object obj) { return AddObject(obj); }
		public int IndexOf(object obj) {
			if(obj == null) return -1;
			return list.IndexOf(obj);
		}
		public void Insert(int index, object value) {
			if(value == null) return;
			list.Insert(index, value);
		}
		public void Remove(object value) {
			if(value == null) return;
			list.Remove(value);
		}
		public void RemoveAt(int index) {
			if(index < 0 || index >= list.Count) return;
			list.RemoveAt(index);
		}
		public void CopyTo(Array array, int index) {
			if(array == null) return;
			list.CopyTo(array, index);
		}
		public IEnumerator GetEnumerator() { return list.GetEnumerator(); }

		// IList
		object IList.this[int index] { get { return list[index]; }
			set {list[index] = value;} }
		public object SyncRoot { get { return list.SyncRoot; } }
		public bool IsFixedSize { get { return list.IsFixedSize; } }
		public bool IsReadOnly { get { return list.IsReadOnly; } }
		public int Count { get { return list.Count; } }
		public bool IsSynchronized{ get { return list.IsSynchronized; } }
		public bool Contains(object value) {
			if(value == null) return false;
			return list.Contains(value);
		}
		/// <summary>
		/// Moves obj to a clamped position and then reports the change. Example: with three entries
		/// and obj at 0, a value of 5 clamps to 3. The removal leaves Count at 2, so the second
		/// clamp gives 2 and obj ends up last. Nothing happens if obj is not listed or is already
		/// at the target.
		/// </summary>
		internal void SetObjectIndex(object obj, int value) {
			if(value < 0) value = 0;
			if(value > Count) value = list.Count;
			int prevIndex = IndexOf(obj);
			if(prevIndex < 0 || prevIndex == value) return;
			this.RemoveAt(prevIndex);
			if(value > Count) value = Count;
			this.Insert(value, obj);
			Changed(obj);
		}

		public virtual void Clear() { 
			list.Clear();
		}
		/// <summary>
		/// Used by Link and Group to report a change. Subclasses route it to their owner through
		/// ChangedCore.
		/// </summary>
		public void Changed(object obj) { ChangedCore(obj); }
		protected virtual void ChangedCore(object obj) {}
		protected virtual int AddObject(object obj) { 
			return list.Add(obj);
		}
	}

	/// <summary>
	/// Links of one group. Each add sets Link.links and registers the link in its item's reverse
	/// list. When there is an owner group, it also calls Group.LinkAdded, which refreshes only if
	/// that group is active.
	/// </summary>
	public class Links : ObjCollection {
		Group	group;
		public Links() : this(null) {}
		public Links(Group ownerGroup) {
			group = ownerGroup;
		}

		/// <summary>
		/// The link is put into the list here; AddObject below adds it only when it is not already
		/// listed.
		/// </summary>
		public Link Add(Item item) {
			if(item == null) return null;
			Link lnk = new Link(item);
			list.Add(lnk);
			AddObject(lnk);
			return lnk;
		}
		/// <summary>
		/// Returns -1 for anything that is not a Link. The Contains check lets callers that have
		/// already placed the link, such as Insert and AddRange, reuse this path without listing it
		/// twice.
		/// </summary>
		protected override int AddObject(object obj) {
			Link lnk = obj as Link;
			if(lnk == null) return -1;
			if(!list.Contains(lnk)) list.Add(lnk);
			lnk.links = this;
			if(Group != null) Group.LinkAdded(lnk);
			// Keeps the reverse link on the item, so Item.Changed and Item.Delete can reach every
			// group that shows it.
			if(lnk.Item != null) lnk.Item.links.Add(lnk);
			return this.IndexOf(lnk);
		}
		protected override void ChangedCore(object obj) {
			if(Group != null) Group.LinkChanged(obj as Link);
		}
		public Group Group { get { return group; } }

		/// <summary>
		/// A negative index becomes 0, and an index at or past Count falls back to Add. Example:
		/// with two links, Insert(5, item) appends at index 2.
		/// </summary>
		public Link Insert(int index, Item item) {
			if(item == null) return null;
			if(index < 0) index = 0;
			if(index >= Count) return Add(item);
			Link lnk = new Link(item);
			list.Insert(index, lnk);
			AddObject(lnk);
			return lnk;
		}
		public Link this[int index] { get { return (Link)list[index]; } }
		public void AddRange(Link[] links) {
			foreach(Link lnk in links) {
				list.Add(lnk);
				AddObject(lnk);
			}
		}
	}

	/// <summary>
	/// Groups of one SideBarCtl. AddObject sets the group's back-pointer, lists it, then calls the
	/// control's GroupAdded and AddComponent. Changes go to SideBarCtl.GroupChanged.
	/// </summary>
	public class Groups : ObjCollection {
		SideBarCtl		sideBar;
		internal Groups(SideBarCtl owner) { sideBar = owner; }
		public SideBarCtl SideBar { get { return sideBar; } }
		/// <summary>
		/// Walks backwards because each Group.Delete removes that group from this list, which would
		/// shift entries not yet visited.
		/// </summary>
		public override void Clear() {	
			for(int n = list.Count - 1; n >= 0; n--) this[n].Delete(); 
		}

		public int Add() { return AddObject(new Group(null)); }
		
		public Group this[int index] { get { return list[index] as Group; } }
		protected override void ChangedCore(object obj) {
			if(SideBar != null) SideBar.GroupChanged(obj as Group);
		}
		protected override int AddObject(object obj) {
			if(obj == null) return -1;
			Group group = obj as Group;
			group.Groups = this;

			list.Add(obj);
			SideBar.GroupAdded(group);
			SideBar.AddComponent(group);
			return this.IndexOf(group);
		}
		public void AddRange(Group[] groups) {
			foreach(Group group in groups) 
				AddObject(group);
		}
	}

	/// <summary>
	/// Items of one SideBarCtl. An item is registered with the control both as an item and as a
	/// component, and a change reported here refreshes the whole control through SideBar.Changed.
	/// </summary>
	public class Items : ObjCollection {
		SideBarCtl	sideBar;
		public Items(SideBarCtl sidebar) { sideBar = sidebar; }

		public Item Add() { 
			Item item = new Item();
			AddObject(item);
			return item;
		}
		protected override int AddObject(object obj) {
			Item item = obj as Item;
			if(item == null) return -1;
			list.Add(item);
			item.Items = this;
			SideBar.ItemAdded(item);
			SideBar.AddComponent(item);
			return this.IndexOf(item);
		}
		/// <summary>
		/// Backwards for the same reason as Groups.Clear: Item.Delete removes the item from this
		/// list.
		/// </summary>
		public override void Clear() {	
			for(int n = list.Count - 1; n >= 0; n--) this[n].Delete(); 
		}

		public Item this[int index] { get { return (Item)list[index]; } }
		protected override void ChangedCore(object obj) {
			if(SideBar != null) SideBar.Changed();
		}
		public void AddRange(Item[] items) {
			foreach(Item item in items) AddObject(item);
		}
		public SideBarCtl SideBar {
			get { return sideBar; }
		}
	} 

	/// <summary>
	/// Lets code serialization describe a link as a call to the Link(Item) constructor with its
	/// item. Other conversions go to ExpandableObjectConverter.
	/// </summary>
	public class LinkTypeConverter : ExpandableObjectConverter {
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
			if (destinationType == typeof(InstanceDescriptor)) return true;
			return base.CanConvertTo(context, destinationType);
		}
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
			if (destinationType == null) throw new ArgumentNullException("destinationType");
			if (destinationType == typeof(InstanceDescriptor)) {
				Link lnk = (Link)value;
				ConstructorInfo ci = typeof(Link).GetConstructor(new Type[] {typeof(Item)});
				return new InstanceDescriptor(ci, new object[] { lnk.Item});
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
	/// <summary>
	/// A group entry pointing at a shared Item. The links field is the owning collection; it is
	/// null until Links.AddObject sets it, and Group is derived from it.
	/// </summary>
	[TypeConverter(typeof(LinkTypeConverter))]
	public class Link: MarshalByRefObject, IDisposable {
		Item	item;
		internal Links links;
		void IDisposable.Dispose() { InternalDelete(); }
		/// <summary>
		/// Unhooks from the item's reverse list and notifies the control while links is still set,
		/// because Group depends on it. Only after that are both references cleared.
		/// </summary>
		protected void InternalDelete() {
			if(item != null) item.links.Remove(this);
			if(Group != null)
				Group.Groups.SideBar.LinkDeleted(this);
			item = null;
			links = null;
		}
		public Link(Item item) {
			this.item = item;
			links = null;
		}
		public Item Item { 
			get { return item; } 
			// A link with no item accepts any value without notifying anyone. Once an item is set,
			// a non-null value moves the link between the two items' reverse lists and reports the
			// change to the owning collection. Assigning null is ignored.
			set {
				if(item == null) item = value;
				else if(value != null) {
					item.links.Remove(this);
					item = value;
					item.links.Add(this);
					links.Changed(this);
				}
			}
		}
		/// <summary>
		/// Removes the link from its collection first. The links field stays set during
		/// InternalDelete, so Group still resolves for the LinkDeleted call.
		/// </summary>
		public void Delete() {
			if(links != null) links.Remove(this);
			InternalDelete();
		}

		public Group Group { get { return links == null?null:links.Group; } }
		public int Index { 
			get { return links == null? -1:links.IndexOf(this); }
			set { if(links != null) links.SetObjectIndex(this, value); }
		}
		public int VisibleIndex { get { return Index; } }        
		internal ImageList ImageList { 
			get { return Group != null?Group.ImageList:null; } 
		}
		
		/// <summary>
		/// Takes the small index when the group uses SimpleStyle and the large one otherwise. It
		/// yields -1 when there is no usable list or the index falls outside it. Example: with four
		/// images, LargeImageIndex 4 gives -1.
		/// </summary>
		internal int ImageIndex { 
			get { 
				ImageList il = ImageList;
				 if(il == null) return -1;
				 int index = Group.SimpleStyle?Item.SmallImageIndex:Item.LargeImageIndex;

				 if(index == -1 || index >= il.Images.Count) return -1;
				return index;
			} 
		}
	}

	/// <summary>
	/// One group's caption, colours, fonts, height and its own Links. Each setter stores a value
	/// only on a real change and then calls Changed, which reaches SideBarCtl.GroupChanged through
	/// Groups. The ShouldSerialize methods compare against defaults, so the designer writes only
	/// changed values.
	/// </summary>
	[DesignTimeVisible(false),
	ToolboxItem(false)]
	public class Group: System.ComponentModel.Component {
		const string defaultCaption = "Caption";
		Groups					groups;
		string					caption;
		Links					links;
		Color					captionColor;
		Color					captionTextColor;
		Color					itemsTextColor;
		Color					backColor;
		Color					lightEdgeColor;
		Color					shadowEdgeColor;
		Font					groupFont;
		Font					itemsFont;
		bool					simpleStyle;

		StringAlignment			captionAlignment;
		int						groupHeight;
		internal int			topLinkIndex;
		int						itemInterval;
		object					tag;

		internal Groups Groups { get { return groups; } set { groups = value; } }
		internal void Changed() {
			if(Groups != null) 
				Groups.Changed(this);
		}
		/// <summary>
		/// Item and link changes only affect the active group's display, so detached or inactive
		/// groups ignore them.
		/// </summary>
		internal void ItemChanged(Item item) {
			if(Groups != null && Groups.SideBar.ActiveGroup == this)
				Changed();
		}
		internal void LinkAdded(Link link) {
			if(Groups != null && Groups.SideBar.ActiveGroup == this)
				Changed();
		}
		internal void LinkChanged(Link link) { ItemChanged(null); }

		public Group(): this(null) {}
		public Group(Groups groupsArg) {
			groups = groupsArg;
			caption = defaultCaption;
			backColor = SystemColors.ControlDark;
			lightEdgeColor = SystemColors.ControlLightLight;
			shadowEdgeColor = SystemColors.ControlDarkDark;
			captionColor = SystemColors.Control;
			captionTextColor = SystemColors.ControlText;
			itemsTextColor = SystemColors.HighlightText;
			captionAlignment = StringAlignment.Center;
			itemInterval = 5;
			simpleStyle = true;
			groupFont = null;
			itemsFont = null;
			groupHeight = 0; 
			topLinkIndex = 0;
			tag = null;
			links = new Links(this);
		}
		/// <summary>
		/// Uses the control's small list for SimpleStyle groups and the large list otherwise. A
		/// missing or empty list counts as none, so callers need only a null check.
		/// </summary>
		internal ImageList ImageList { 
			get { 
				if(Groups == null) return null;
				ImageList il = SimpleStyle?Groups.SideBar.SmallImageList:Groups.SideBar.LargeImageList; 
				if(il == null || il.Images.Count == 0) return null;
				return il;
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Index {
			get {
				return Groups == null? -1 : Groups.IndexOf(this);
			}
			set {
				if(Groups == null) return;
				Groups.SetObjectIndex(this, value);
			}
		}
		[Browsable(false)]
		public int ItemHeight { get { return Groups == null? 0:Groups.SideBar.GetItemHeight(this); } }
		[Browsable(false)]
		public int MinGroupHeight { get { return Groups == null? 0:Groups.SideBar.GetMinGroupHeight(this); } }
		[Browsable(false)]
		public Rectangle Rect { get { return Groups.SideBar.GetGroupRect(this); } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
		Browsable(false)]
		public int TopLinkIndex { 
			get { return topLinkIndex; }
			set { 
				// Clamps to 0..Links.Count-1. With no links, the first step gives -1 and the
				// second lifts it to 0. With three links, 7 becomes 2. The control is notified
				// only on a real change.
				if(value >= this.Links.Count) value = Links.Count - 1;
				if(value < 0) value = 0;
				if(value != TopLinkIndex) {
					topLinkIndex = value; 
					if(Groups != null) Groups.SideBar.TopLinkIndexChanged();
				}
			}
		}
		internal bool ShouldSerializeLinks() {
			return true;
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(false)]
		public Links Links { get { return links; } }
		public Color BackColor { 
			get { return backColor; }
			set { if(BackColor != value) {backColor = value; Changed();}}
		}
		internal bool ShouldSerializeBackColor() { return BackColor != SystemColors.ControlDark; }

		[Browsable(false)]
		public object Tag { 
			get { return tag; } 
			set { if(Tag != value) {tag = value;Changed();}}
		}
		[DefaultValue(defaultCaption)]
		public string Caption { 
			get { return caption; } 
			set { if(value != Caption) {caption = value; Changed();}}
		} 
		[DefaultValue(StringAlignment.Center)]
		public StringAlignment CaptionAlignment { 
			get { return captionAlignment; } 
			set { if(value != CaptionAlignment) { captionAlignment = value; Changed();}}
		}
		public Color CaptionColor { 
			get { return captionColor; }
			set { if(CaptionColor != value) {captionColor = value; Changed();}}
		}
		internal bool ShouldSerializeCaptionColor() { return CaptionColor != SystemColors.Control; }
		public Color CaptionTextColor { 
			get { return captionTextColor; } 
			set { if(CaptionTextColor != value) {captionTextColor = value; Changed();}}
		}
		internal bool ShouldSerializeCaptionTextColor() { return CaptionTextColor != SystemColors.ControlText; }
		public Color ShadowEdgeColor { 
			get { return shadowEdgeColor; } 
			set { if(ShadowEdgeColor != value) {shadowEdgeColor = value; Changed();}}
		}
		internal bool ShouldSerializeShadowEdgeColor() { return ShadowEdgeColor != SystemColors.ControlDarkDark; }
		public Color LightEdgeColor { 
			get { return lightEdgeColor; } 
			set { if(LightEdgeColor != value) {lightEdgeColor = value; Changed();}}
		}
		internal bool ShouldSerializeLightEdgeColor() { return LightEdgeColor != SystemColors.ControlLightLight;} 

		public Font Font { 
			get { return groupFont == null && groups != null ? Groups.SideBar.DefaultGroupFont : groupFont; } 
			set {
				if(Font != value) { 
					groupFont = value; 
					// A new font can need more room, so the stored height is raised to the new
					// minimum before the change is reported.
					int minHeight = MinGroupHeight;
					if(GroupHeight < minHeight) GroupHeight = minHeight;
					Changed();
				}
		} }
		internal bool ShouldSerializeFont() { return !Font.Equals(Groups.SideBar.DefaultGroupFont); }
		public int GroupHeight { 
			// Zero means not yet sized. The first read stores the control's minimum height and
			// caches it.
			get { if(groupHeight == 0) groupHeight = MinGroupHeight; return groupHeight; } 
			set { 
				if(value < MinGroupHeight) value = MinGroupHeight;
				if(value != GroupHeight) {groupHeight = value; Changed();} }
		}
		internal bool ShouldSerializeGroupHeight() { return GroupHeight != MinGroupHeight;} 

		public int ItemInterval { 
			// A zero stored interval falls back to the control's default while the group is
			// attached. The setter clamps to 5..40, so 2 becomes 5 and 50 becomes 40.
			get { return itemInterval == 0 && Groups != null? Groups.SideBar.DefaultItemInterval : itemInterval; }
			set {
				if(value < 5) 
					value = 5;
				if(value > 40) 
					value = 40;
				if(ItemInterval != value) { itemInterval = value; Changed(); }
		}}
		internal bool ShouldSerializeItemInterval() { return ItemInterval != Groups.SideBar.DefaultItemInterval;}

		public Font ItemsFont { 
			get { return itemsFont == null && Groups != null ? Groups.SideBar.DefaultItemFont : itemsFont ; } 
			set {if(ItemsFont != value) {itemsFont = value; Changed(); }}
		}
		internal bool ShouldSerializeItemsFont() { return !ItemsFont.Equals(Groups.SideBar.DefaultItemFont); }
		public Color ItemsTextColor { 
			get { return itemsTextColor; } 
			set { if(ItemsTextColor != value) {itemsTextColor = value; Changed();}}
		}
		internal bool ShouldSerializeItemsTextColor() { return ItemsTextColor != SystemColors.HighlightText; }
		[DefaultValue(true)]
		public bool SimpleStyle { 
			get { return simpleStyle; } 
			set { if(SimpleStyle != value) {simpleStyle = value; Changed();}}
		}

		/// <summary>
		/// Remove leaves the groups back-pointer set, so the Dispose override that runs next can
		/// still call GroupDeleted on the control.
		/// </summary>
		public void Delete() {
			if(Groups != null) Groups.Remove(this);
			base.Dispose();
		}
		protected override void Dispose(bool disposing) {
			if(Groups != null) Groups.SideBar.GroupDeleted(this);
			base.Dispose(disposing);
		}
	}
	
	/// <summary>
	/// Shared content that links in any number of groups can show. The links field holds every Link
	/// pointing here, so edits and deletion reach all of them.
	/// </summary>
	[DesignTimeVisible(false),
	ToolboxItem(false)]
	public class Item: System.ComponentModel.Component {
		const string defaultCaption = "Item";
		internal ArrayList			links;
		Items						items;
		string						caption;
		bool						enabled;
		object						tag;
		int							smallImageIndex;
		int							largeImageIndex;

		internal Items Items { get { return items; } set{ items = value;} }

		public Item(): this(null) {}
		public Item(Items itemsArg) {
			items = itemsArg;
			largeImageIndex = smallImageIndex = -1;
			caption = defaultCaption;
			enabled = true;
			tag = null;
			links = new ArrayList();
		}
		[DefaultValue(defaultCaption)]
		public string Caption { 
			get { return caption; } 
			set { if(Caption != value) {caption = value; Changed(); }}
		}
		[DefaultValue(true)]
		public bool Enabled { 
			get { return enabled; } 
			set { if(Enabled != value) {enabled = value; Changed(); }}
		}
		[DefaultValue(-1), Editor("DevExpress.SideBar.Designer.ImageIndexEditor, DevExpress.XtraSideBar.Design", typeof(UITypeEditor))]
		public int SmallImageIndex { 
			get { return smallImageIndex; } 
			set { if(SmallImageIndex != value) {smallImageIndex = value; Changed(); }}
		}
		[DefaultValue(-1), Editor("DevExpress.SideBar.Designer.ImageIndexEditor, DevExpress.XtraSideBar.Design", typeof(UITypeEditor))]
		public int LargeImageIndex { 
			get { return largeImageIndex; } 
			set { if(LargeImageIndex != value) {largeImageIndex = value; Changed(); }}
		}
		[Browsable(false), DefaultValue(null)]
		public object Tag { 
			get { return tag; } 
			set { if(Tag != value) {tag = value; Changed(); }}
		}
		[Browsable(false)]
		public SideBarCtl SideBar { get { return Items == null? null : Items.SideBar; } }
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Index { get { return Items == null? -1 : Items.IndexOf(this); } }
		/// <summary>
		/// Each link's group decides whether to refresh, so only an active group redraws for the
		/// change.
		/// </summary>
		internal void Changed() { for(int n = 0; n < links.Count; n++) ((Link)links[n]).Group.ItemChanged(this); }
		/// <summary>
		/// Does nothing for an item that was never added. It deletes links from the end, because
		/// each Link.Delete removes itself from this list. BeginUpdate and EndUpdate wrap the work,
		/// and finally ends the update even if a step throws. Items is still set at disposal, so
		/// ItemDeleted is reported.
		/// </summary>
		public void Delete() {
			if(Items == null) return;
			Items.SideBar.BeginUpdate();
			try {
				for(int n = links.Count - 1; n >= 0; n--) ((Link)links[n]).Delete();
				Items.Remove(this);
			} finally {
				Items.SideBar.EndUpdate();
			}
			base.Dispose();
		}

		protected override void Dispose(bool disposing) {
			if(Items != null) 
				Items.SideBar.ItemDeleted(this);
			base.Dispose (disposing);
		}
	}
}
