/*
 * Paints and drives a vertical side bar of stacked group captions, where the active group opens to
 * show its links as rows of an image and a caption. CalcDrawInfo computes the layout once into the
 * shared drawInfo cache. Painting, hit testing, single-row redraws and the drop-target line all
 * reuse that cache until Changed, EndUpdate, OnResize or TopLinkIndexChanged rebuilds it; while
 * lockUpdate is above zero, both layout and painting wait. Mouse and drag moves resolve a hit
 * through GetHitInfo and update the hot (active), pressed and stuck links, each redrawn straight
 * to the screen through DrawItem. Dragging a pressed link starts a drag whose drop adds its item
 * to the active group at the target slot and, on a move, deletes the source link.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;
using DevExpress.SideBar.Designer;
using DevExpress.SideBar.Objects;

namespace DevExpress.SideBar
{
	/// <summary>
	///  <module>Склад</module>
	///  <summary>Контрол, аналогичный Office 2003 SideBar</summary>
	/// </summary>
	/// <include file='SideBarCtl.cs.xml' path='doc/SideBarCtl/*'/>
	[Designer(typeof(SideBarCtlDesigner))]
	public partial class SideBarCtl: UserControl
	{
		#region Variables
		/// <include file='SideBarCtl.cs.xml' path='doc/Variables/*'/>
		private const int DefaultImageSize = 16;

		/// <summary>
		/// Set at the start of Dispose; Changed returns early while it is true, so Changed calls
		/// made while the collections are cleared skip relayout and repaint.
		/// </summary>
		bool sideBarDisposing = false;
		
		/// <summary>
		/// Keys into the inherited Events handler list, one per public event; each add/remove
		/// accessor and its Raise method must use the same key object.
		/// </summary>
		readonly object activeGroupChangedKey = new object();
		readonly object stuckLinkChangedKey = new object();
		readonly object activeLinkChangedKey = new object();
		readonly object linkPressedKey = new object();		
		readonly object linkClickedKey = new object();
		
		Groups groups;
		Items items;
		/// <summary>
		/// The one expanded group; only its links are laid out and drawn in the items area.
		/// </summary>
		Group activeGroup;
		/// <summary>
		/// A group equal to this is drawn with a sunken caption by DrawGroup.
		/// </summary>
		Group pressedGroup;
		/// <summary>
		/// Link shown pressed regardless of hover; it only keeps a value while AllowStuck is on.
		/// </summary>
		Link stuckLink;
		Font defaultGroupFont;
		Font defaultItemFont;
		SideBarScrollButton scrollButtonPressed;

		bool flatStyle;
		
		bool allowDrag;
		bool allowStuck;
		
		/// <summary>
		/// Cached layout: caption rectangles, the items area, one ItemInfo per row from
		/// TopLinkIndex on, and the scroll button rectangles. Its ready flag lets
		/// CalcDrawInfo(false) reuse it.
		/// </summary>
		DrawInfo drawInfo;

		ImageList smallImageList = null;
		ImageList largeImageList = null;

		int defaultItemInterval;

		/// <summary>
		/// Indexes into ActiveGroup.Links rather than visible rows, with -1 meaning none; the
		/// ActiveLink and PressedLink getters resolve them against whichever group is active.
		/// </summary>
		int activeLinkIndex;
		int pressedLinkIndex;
		
		/// <summary>
		/// Visible slot before which a dragged link would land, from 0 up to ItemInfoCount (after
		/// the last row), or -1 for no target; adding TopLinkIndex turns it into a link index on
		/// drop.
		/// </summary>
		int targetLinkIndex;

		/// <summary>
		/// Nesting counter for BeginUpdate/EndUpdate; above zero, CalcDrawInfo, DoDraw, Changed and
		/// TopLinkIndexChanged all return at once.
		/// </summary>
		int lockUpdate = 0;

		Color dropTargetLineColor;
		
		/// <summary>
		/// Off-screen buffer shared by all row draws; each row is composed here and copied in one
		/// call so hover redraws don't flicker. CheckBitmap replaces it only when the row size
		/// changes.
		/// </summary>
		Bitmap drawingBitmap = null;
		Graphics drawingGraphics = null;

		/// <summary>
		/// Reference point for the drag threshold in OnMouseMove: a drag starts once the pointer is
		/// more than 5 pixels from it on either axis.
		/// </summary>
		Point downPoint = new Point(0, 0);
		#endregion

		#region SideBarCtl()
		/// <include file='SideBarCtl.cs.xml' path='doc/SideBarCtl/*'/>
		public SideBarCtl()
		{
			InitializeComponent();
		}

		#endregion

		#region Dispose
		/// <include file='SideBarCtl.cs.xml' path='doc/Dispose/*'/>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Set before clearing so that Changed ignores the calls made while the collections
				// empty; BeginUpdate also holds off layout, and the finally block rebalances the
				// counter even if clearing throws.
				sideBarDisposing = true;
				BeginUpdate();
				try 
				{
					Items.Clear();
					Groups.Clear();
				}
				catch
				{
				}
				finally 
				{
					EndUpdate();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region FireChanged
		/// <include file='SideBarCtl.cs.xml' path='doc/FireChanged/*'/>
		public void FireChanged()
		{
			// Only does anything in the designer, where it tells the component change service that
			// the control changed so the form is marked modified.
			if (!DesignMode)
				return;

			IComponentChangeService service = this.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
			if (service != null)
			{
				// Null member and values report a general change to the whole component rather
				// than to one property.
				service.OnComponentChanged(this, null, null, null);
			}
		}

		#endregion

		#region Target

		/// <include file='SideBarCtl.cs.xml' path='doc/TargetLinkIndex/*'/>
		[Browsable(false)]
		private int TargetLinkIndex
		{
			get { return targetLinkIndex; }
			set { SetTargetLinkIndex(value); }
		}

		/// <summary>
		/// Clamps the value to -1..ItemInfoCount, erases the old line and draws the new one. If the
		/// new line cannot be drawn, the target falls back to -1 and false is returned, so OnOver
		/// offers no drop. Example: with 4 visible rows, 7 clamps to 4, the slot after the last
		/// row.
		/// </summary>
		private bool SetTargetLinkIndex(int value)
		{
			bool result = true;
			if (value < 0)
				value = -1;
			if (value > drawInfo.ItemInfoCount)
				value = drawInfo.ItemInfoCount;

			// An unchanged slot redraws nothing, so repeated drag-over events at one position
			// don't flicker.
			if (value != TargetLinkIndex)
			{
				// Erasing repaints the items area synchronously before the new line is drawn;
				// otherwise a pending paint could cover the new line.
				if (targetLinkIndex != -1) DrawDropTargetLine(targetLinkIndex, true);
				if (value != -1)
				{
					result = DrawDropTargetLine(value, false);
					if (!result) value = -1;
				}
			}
			targetLinkIndex = value;
			return result;
		}

		#endregion
		#region ScrollButtonPressed
		/// <include file='SideBarCtl.cs.xml' path='doc/ScrollButtonPressed/*'/>
		[Browsable(false)]
		internal SideBarScrollButton ScrollButtonPressed
		{
			get { return scrollButtonPressed; }
			set
			{
				if (ScrollButtonPressed != value)
				{
					scrollButtonPressed = value;
					// Only the new value's button rectangle is invalidated; GetScrollButtonRect
					// maps any value other than Up to the down button.
					InvalidateButton(scrollButtonPressed);
				}
			}
		}

		#endregion

		#region SetStuckLink
		/// <include file='SideBarCtl.cs.xml' path='doc/SetStuckLink/*'/>
		protected virtual void SetStuckLink(Link value, bool byMouse)
		{
			// A disabled item can't become stuck; the call is ignored and the previous stuck link
			// stays.
			if (value != null && !value.Item.Enabled)
				return;

			// Sticking a link first opens its group; the ActiveGroup setter clears the hot and
			// pressed links when the group changes.
			if(value != null) ActiveGroup = value.Group;

			// Re-sticking the link that is already stuck does nothing, so it raises neither
			// StuckLinkChanged nor LinkClicked.
			if (stuckLink != value)
			{
				Link oldLink = StuckLink;
				// With AllowStuck off the field becomes null, so the old link is released and
				// nothing new is held.
				stuckLink = AllowStuck ? value : null;
				// The old link is redrawn after the field changes so that it paints unpressed;
				// then the new one is redrawn pressed.
				if (oldLink != null) DrawItem(oldLink);
				oldLink = StuckLink;
				if (oldLink != null) DrawItem(oldLink);
				if (AllowStuck) RaiseStuckLinkChanged(StuckLink);
				// LinkClicked depends on value and byMouse, not on the stored link, so a
				// mouse-driven call raises it even while AllowStuck is off.
				if (value != null) if (byMouse) RaiseLinkClicked(value);
				FireChanged();
			}
		}

		#endregion
		#region RaiseActiveLinkChanged
		/// <include file='SideBarCtl.cs.xml' path='doc/RaiseActiveLinkChanged/*'/>
		protected virtual void RaiseActiveLinkChanged(Link link)
		{
			// The combined delegate stored under the key, or null when nothing is subscribed.
			SideBarLinkEventHandler handler = (SideBarLinkEventHandler) Events[activeLinkChangedKey];
			if (handler != null) handler(this, new SideBarLinkEvent(link));
		}

		#endregion
		#region RaiseLinkPressed
		/// <include file='SideBarCtl.cs.xml' path='doc/RaiseLinkPressed/*'/>
		protected virtual void RaiseLinkPressed(Link link)
		{
			// Receives the new pressed link, null when a press is released.
			SideBarLinkEventHandler handler = (SideBarLinkEventHandler) Events[linkPressedKey];
			if (handler != null) handler(this, new SideBarLinkEvent(link));
		}

		#endregion
		#region RaiseStuckLinkChanged
		/// <include file='SideBarCtl.cs.xml' path='doc/RaiseStuckLinkChanged/*'/>
		protected virtual void RaiseStuckLinkChanged(Link link)
		{
			// Receives the newly stuck link, null when it is released.
			SideBarLinkEventHandler handler = (SideBarLinkEventHandler) Events[stuckLinkChangedKey];
			if (handler != null) handler(this, new SideBarLinkEvent(link));
		}

		#endregion
		#region RaiseLinkClicked
		/// <include file='SideBarCtl.cs.xml' path='doc/RaiseLinkClicked/*'/>
		protected virtual void RaiseLinkClicked(Link link)
		{
			SideBarLinkEventHandler handler = (SideBarLinkEventHandler) Events[linkClickedKey];
			if (handler != null) handler(this, new SideBarLinkEvent(link));
		}

		#endregion
		#region RaiseActiveGroupChanged
		/// <include file='SideBarCtl.cs.xml' path='doc/RaiseActiveGroupChanged/*'/>
		protected virtual void RaiseActiveGroupChanged(Group group)
		{
			SideBarGroupEventHandler handler = (SideBarGroupEventHandler) Events[activeGroupChangedKey];
			if (handler != null) handler(this, new SideBarGroupEvent(group));
		}

		#endregion
		#region StuckLinkIndex
		/// <include file='SideBarCtl.cs.xml' path='doc/StuckLinkIndex/*'/>
		protected int StuckLinkIndex
		{
			get 
			{
				// Index of the stuck link within its group, or -1 when nothing is stuck or no
				// group is active.
				if (StuckLink != null)
					return StuckLink.Index;
				return -1;
			}
		}

		#endregion

		#region DoDraw
		/// <include file='SideBarCtl.cs.xml' path='doc/DoDraw/*'/>
		protected virtual void DoDraw(Graphics g)
		{
			// While updates are locked nothing is painted and the old pixels stay; the outermost
			// EndUpdate invalidates afterwards.
			if (lockUpdate > 0) return;
			CalcDrawInfo(false);
			if (Groups.Count == 0)
			{
				// OnPaintBackground is empty, so every pixel, even of an empty bar, has to be
				// filled here.
				g.FillRectangle(new SolidBrush(BackColor), ClientRectangle);
				return;
			}

			// Captions are laid out above and below the items area; each is removed from the clip
			// once drawn so the items pass below can't paint over any caption.
			foreach (Group group in Groups)
			{
				DrawGroup(g, group, group.Rect);
				g.SetClip(group.Rect, System.Drawing.Drawing2D.CombineMode.Exclude);
			}
			DrawGroupItems(g, ActiveGroup);
		}

		#endregion

		#region CalcRestHeight
		/// <include file='SideBarCtl.cs.xml' path='doc/CalcRestHeight/*'/>
		protected int CalcRestHeight(int index)
		{
			// Adds up the caption heights of the groups from index to the end; an index at or past
			// the end gives 0. Example: heights 20, 22 and 20 starting at index 1 give 42.
			int result = 0;
			for (int i = index; i < Groups.Count; i++)
			{
				result += Groups[i].GroupHeight;
			}
			return result;
		}
		#endregion
		#region DrawGroup
		/// <include file='SideBarCtl.cs.xml' path='doc/DrawGroup/*'/>
		protected virtual void DrawGroup(Graphics g, Group gr, Rectangle r)
		{
			Brush backBrush = new SolidBrush(gr.CaptionColor);
			StringFormat strForm = new StringFormat();
			strForm.Alignment = gr.CaptionAlignment;
			// DrawButton draws the bevel, fills the face and returns the inner rectangle, so the
			// caption text sits inside the border.
			r = DrawButton(g, r, backBrush, FlatStyle, gr == pressedGroup);
			g.DrawString(gr.Caption, gr.Font, new SolidBrush(gr.CaptionTextColor), r, strForm);
		}

		#endregion

		internal Rectangle GetScrollButtonRect(SideBarScrollButton button)
		{
			// Any value other than Up maps to the down button.
			if (button == SideBarScrollButton.Up)
				return drawInfo.UpButtonRect;
			return drawInfo.DownButtonRect;
		}

		internal void InvalidateButton(SideBarScrollButton button)
		{
			Invalidate(GetScrollButtonRect(button));
		}

		#region DrawScrollButton
		/// <include file='SideBarCtl.cs.xml' path='doc/DrawScrollButton/*'/>
		internal void DrawScrollButton(Graphics g, SideBarScrollButton button, SideBarScrollButton pressed)
		{
			ButtonState state = ButtonState.Normal;
			// Flat and Pushed are flags, so a pressed flat button is drawn with both.
			if (FlatStyle) 
			{
				state = ButtonState.Flat;
			}
			if (pressed == button) 
			{
				state |= ButtonState.Pushed;
			}
			ScrollButton bt = (button == SideBarScrollButton.Up) ? ScrollButton.Up : ScrollButton.Down;
			ControlPaint.DrawScrollButton(g, GetScrollButtonRect(button), bt, state);
			// Taking the button out of the clip keeps later drawing on this Graphics from covering
			// it, which is why DrawGroupItems draws the buttons before the rows.
			g.ExcludeClip(GetScrollButtonRect(button));
		}


		#endregion
		#region FillUnusedSpace
		/// <include file='SideBarCtl.cs.xml' path='doc/FillUnusedSpace/*'/>
		protected virtual void FillUnusedSpace(Graphics g, Brush backBrush, DrawInfo.ItemInfo itemInfo, ref int prevBottom)
		{
			// Fills the background around one row: the strip to its left, the strip to its right,
			// and the gap above it back to prevBottom. prevBottom carries the previous row's
			// bottom between calls and starts at -1. Example: items area top 100, first row at Y
			// 105 and 40 tall: the top strip is 100..105 and prevBottom becomes 145.
			Rectangle r = drawInfo.ItemsRect;

			// Rows can be narrower than the items area after CalcDrawItemInfo shrinks them to
			// their content, so the sides need filling.
			r.Width = itemInfo.ItemRect.Left - r.Left;
			r.Y = itemInfo.ItemRect.Y;
			r.Height = itemInfo.ItemRect.Height;
			if (r.Width > 0) g.FillRectangle(backBrush, r);

			r = drawInfo.ItemsRect;

			r.X = itemInfo.ItemRect.Right;
			r.Y = itemInfo.ItemRect.Y;
			r.Height = itemInfo.ItemRect.Height;
			r.Width = drawInfo.ItemsRect.Right - r.X;
			if (r.Width > 0) g.FillRectangle(backBrush, r);

			r = drawInfo.ItemsRect;
			// -1 means this is the first row, so the gap runs from the top of the items area.
			if (prevBottom != -1)
			{
				r.Y = prevBottom;
				r.Height = itemInfo.ItemRect.Y - prevBottom;
			}
			else
			{
				r.Height = itemInfo.ItemRect.Top - r.Top;
			}
			g.FillRectangle(backBrush, r);
			prevBottom = itemInfo.ItemRect.Bottom;
		}

		#endregion
		#region DrawGroupItems
		/// <include file='SideBarCtl.cs.xml' path='doc/DrawGroupItems/*'/>
		protected virtual void DrawGroupItems(Graphics g, Group gr)
		{
			if (gr == null) return;
			SolidBrush backBrush = new SolidBrush(gr.BackColor);

			Rectangle r;

			DrawInfo.ItemInfo itemInfo;

			// -1 tells FillUnusedSpace that the first row has no row above it.
			int prevBottom = -1;

			r = drawInfo.ItemsRect;

			// Buttons go first; each removes itself from the clip, so rows and fills drawn later
			// leave them intact.
			if (drawInfo.UpButtonExists)
				DrawScrollButton(g, SideBarScrollButton.Up, ScrollButtonPressed);

			if (drawInfo.DownButtonExists)
				DrawScrollButton(g, SideBarScrollButton.Down, ScrollButtonPressed);

			int count = drawInfo.ItemInfoCount;
			Link link;
			for (int i = 0; i < count; i++)
			{
				// Visible row i shows link TopLinkIndex + i, because the row list starts at the
				// top link.
				link = gr.Links[i + gr.TopLinkIndex];
				itemInfo = drawInfo.GetItemInfo(i);
				// Rows that start below the items area are skipped; a partly visible last row is
				// still drawn, and the caption rectangles already removed from the clip cut off
				// its overhang.
				if (itemInfo.ItemRect.Top > drawInfo.ItemsRect.Bottom)
					break;
				DrawGroupItem(g, link, itemInfo, backBrush, ref drawingGraphics, ref drawingBitmap);
				FillUnusedSpace(g, backBrush, itemInfo, ref prevBottom);
				r.Y = itemInfo.ItemRect.Bottom;
			}

			// r ends at the bottom of the last row drawn, so this fills what is left below the
			// rows; with no rows it fills the whole items area.
			r.Height = drawInfo.ItemsRect.Bottom - r.Y;
			g.FillRectangle(backBrush, r);
		}

		#endregion
		#region CheckBitmap
		/// <include file='SideBarCtl.cs.xml' path='doc/CheckBitmap/*'/>
		protected void CheckBitmap(ref Graphics buffer, ref Bitmap bmp, Size s)
		{
			// A Bitmap cannot have a zero dimension, so both sides are kept at least 1.
			if (s.Width < 1) s.Width = 1;
			if (s.Height < 1) s.Height = 1;
			// Reallocates only when the size differs; the bitmap and its Graphics are replaced
			// together because the Graphics draws into that bitmap, and the ref parameters hand
			// both new objects back to the caller's fields.
			if ((bmp == null) || (bmp.Size.Height != s.Height) || (bmp.Size.Width != s.Width))
			{
				if (bmp != null) bmp.Dispose();
				if (buffer != null) buffer.Dispose();
				bmp = new Bitmap(s.Width, s.Height);
				buffer = Graphics.FromImage(bmp);
			}
		}

		#endregion
		#region DrawItem
		/// <include file='SideBarCtl.cs.xml' path='doc/DrawItem/*'/>
		protected void DrawItem(Link link)
		{
			// Repaints one row straight to the screen outside a paint cycle, for hot, pressed or
			// stuck changes. Links of another group or scrolled above the top row aren't shown, so
			// nothing is drawn for them.
			if (link == null || link.Group == null || link.Group != ActiveGroup) return;
			int index = link.Index - ActiveGroup.TopLinkIndex;
			if (index < 0) return;
			CalcDrawInfo(false);
			DrawInfo.ItemInfo itemInfo;
			Graphics screen = CreateGraphics();
			itemInfo = drawInfo.GetItemInfo(index);
			// Clipped to the items area so that a partly visible last row can't spill onto the
			// captions below.
			screen.SetClip(drawInfo.ItemsRect);
			DrawGroupItem(screen, link, itemInfo, null, ref drawingGraphics, ref drawingBitmap);
			// The row can lie under a scroll button and would have covered it, so that button is
			// drawn again on top.
			if (drawInfo.UpButtonExists)
			{
				if (drawInfo.UpButtonRect.IntersectsWith(itemInfo.ItemRect))
					DrawScrollButton(screen, SideBarScrollButton.Up, ScrollButtonPressed);
			}
			if (drawInfo.DownButtonExists)
			{
				if (drawInfo.DownButtonRect.IntersectsWith(itemInfo.ItemRect))
					DrawScrollButton(screen, SideBarScrollButton.Down, ScrollButtonPressed);
			}
			screen.Dispose();
		}

		#endregion

		#region DrawGroupItem
		/// <include file='SideBarCtl.cs.xml' path='doc/DrawGroupItem/*'/>
		protected virtual void DrawGroupItem(Graphics screen, Link link, DrawInfo.ItemInfo itemInfo, Brush backBrush, ref Graphics buffer, ref Bitmap bmp)
		{
			if (link == null || link.Group == null) return;
			// Active means hot. A row shows pressed when the hot link is also the pressed one, or
			// when it is the stuck link whether hovered or not.
			bool active = ActiveLink == link;
			bool pressed = (active && PressedLink == link) || (StuckLink == link);
			// DrawItem passes no brush, so the group's back color is used instead.
			if (backBrush == null)
				backBrush = new SolidBrush(link.Group.BackColor);
			Rectangle r = itemInfo.ItemRect;
			
			// Moves the row to the origin because the bitmap holds just this row.
			r.Offset( -itemInfo.ItemRect.X, -itemInfo.ItemRect.Y);
			CheckBitmap(ref buffer, ref bmp, new Size(r.Width, r.Height));
			buffer.FillRectangle(backBrush, r);
			// The negated row position is passed as the offsets, so DoDrawGroupItem moves image
			// and text rectangles from control coordinates into bitmap coordinates.
			DoDrawGroupItem(buffer, link, itemInfo, r, -itemInfo.ItemRect.X, -itemInfo.ItemRect.Y, active, pressed, backBrush);
			// Copies the composed row to its place on screen at native size.
			screen.DrawImageUnscaled(bmp, itemInfo.ItemRect);
		}
		#endregion
		#region DrawGroupItemBorder
		/// <include file='SideBarCtl.cs.xml' path='doc/DrawGroupItemBorder/*'/>
		protected virtual void DrawGroupItemBorder(Graphics g, Rectangle imageRect, bool raised, Brush lb, Brush db)
		{
			// One-pixel bevel: left and top edges in the light brush and right and bottom in the
			// dark one when raised, swapped when sunken.
			g.FillRectangle(raised?lb:db, imageRect.Left, imageRect.Top, 1, imageRect.Height - 1);
			g.FillRectangle(raised?lb:db, imageRect.Left, imageRect.Top, imageRect.Width - 1, 1);
			g.FillRectangle(raised?db:lb, imageRect.Right - 1, imageRect.Top, 1, imageRect.Height - 1);
			g.FillRectangle(raised?db:lb, imageRect.Left, imageRect.Bottom - 1, imageRect.Width, 1);
		}

		#endregion

		#region DoDrawGroupItem
		/// <include file='SideBarCtl.cs.xml' path='doc/DoDrawGroupItem/*'/>
		protected virtual void DoDrawGroupItem(Graphics g, Link link, DrawInfo.ItemInfo itemInfo, Rectangle r, int deltaX, int deltaY, bool active, bool pressed, Brush backBrush)
		{
			Rectangle imageRect, textRect;
			Group gr = link.Group;
			ImageList imageList = link.ImageList;
			int ImageIndex = link.ImageIndex;

			imageRect = itemInfo.ImageRect;
			textRect = itemInfo.TextRect;
			
			// ItemInfo rectangles are in control coordinates; the deltas shift them into the
			// buffer the caller draws on.
			textRect.Offset(deltaX, deltaY);
			imageRect.Offset(deltaX, deltaY);
			if (!imageRect.IsEmpty)  
			{
				// An index of -1 means no image; the space CalcDrawItemInfo reserved for it stays
				// blank.
				if (ImageIndex != -1)
				{
					// A disabled item's image is drawn grayed against the group's back color.
					if(link.Item.Enabled)
						imageList.Draw(g, imageRect.X, imageRect.Y, ImageIndex);
					else
						ControlPaint.DrawImageDisabled(g, imageList.Images[ImageIndex], imageRect.X, imageRect.Y, gr.BackColor);
						
				}
			}
			else
			{
				g.FillRectangle(backBrush, imageRect);
			}
			// The frame sits 2 pixels outside the image on every side.
			imageRect.Inflate(2, 2);
			// True when the row is hot or pressed: a hot row gets a raised frame, a pressed or
			// stuck one a sunken frame.
			if ((active && !pressed) || (pressed))
				DrawGroupItemBorder(g, imageRect, !pressed, new SolidBrush(gr.LightEdgeColor), new SolidBrush(gr.ShadowEdgeColor));

			if(link.Item.Enabled)
				g.DrawString(link.Item.Caption, gr.ItemsFont, new SolidBrush(gr.ItemsTextColor), textRect);
			else
			{
				// A disabled caption is drawn twice, a light copy one pixel down and right with a
				// dark copy over it, giving an etched look.
				textRect.Offset(1, 1);
				g.DrawString(link.Item.Caption, gr.ItemsFont, SystemBrushes.ControlLightLight, textRect);
				textRect.Offset(-1, -1);
				g.DrawString(link.Item.Caption, gr.ItemsFont, SystemBrushes.ControlDark, textRect);
			}
		}

		#endregion

		#region CalcDrawInfo
		/// <include file='SideBarCtl.cs.xml' path='doc/CalcDrawInfo/*'/>
		protected virtual void CalcDrawInfo(bool always)
		{
			// always forces a rebuild; otherwise a ready cache is kept as is. While updates are
			// locked the cache is left untouched.
			if (lockUpdate > 0 || (!always && drawInfo.Ready)) return;
			drawInfo.Clear();

			// Captions stack from the top of the client area, each GroupHeight tall. Right after
			// the active group's caption, the items area takes what remains once the captions of
			// all later groups are reserved at the bottom.
			Rectangle r = ClientRectangle; 

			int h;
			
			foreach (Group group in Groups)
			{
				r.Height = group.GroupHeight;
				drawInfo.groupRects.Add(r);
				r.Y += r.Height;
				if (group == ActiveGroup)
				{
					h = CalcRestHeight(group.Index + 1);
					// Example: client height 300, active caption ending at 40, two later captions
					// of 20 each: the items area runs from 40 to 260, 220 pixels.
					r.Height = ClientRectangle.Bottom - r.Top - h;
					drawInfo.itemsRect = r;
					CalcDrawItemsInfo(group);
					r.Y += r.Height;
				}
			}

			drawInfo.ready = true;
		}

		#endregion
		#region CalcDrawItemsInfo
		/// <include file='SideBarCtl.cs.xml' path='doc/CalcDrawItemsInfo/*'/>
		protected virtual void CalcDrawItemsInfo(Group group)
		{
			// Builds one ItemInfo per link from TopLinkIndex to the end, including rows below the
			// visible area; DrawGroupItems stops by position instead. The Graphics is only used to
			// measure captions.
			Graphics screen = CreateGraphics();
			drawInfo.itemInfo.Clear();
			if (group == null) return;

			Rectangle r, itemRect;
			r = itemRect = drawInfo.itemsRect;
			
			// With under one pixel left after the first interval, the row list stays empty.
			if (r.Height - group.ItemInterval < 1)
				return;

			itemRect.Height = group.ItemHeight;

			bool needDownButton = false;

			int i;

			for (i = group.TopLinkIndex; i < group.Links.Count; i++)
			{
				// Each row is preceded by ItemInterval pixels. Example: items top 100, interval 5,
				// row height 40: rows start at 105, 150 and 195.
				itemRect.Y += group.ItemInterval;
				// Rows only move down, so the last row decides: if it overflows the bottom, links
				// remain below and the down button is needed.
				needDownButton = itemRect.Bottom > r.Bottom;
				DrawInfo.ItemInfo itemInfo = new DrawInfo.ItemInfo(itemRect);
				CalcDrawItemInfo(screen, group, group.Links[i], ref itemInfo);
				drawInfo.itemInfo.Add(itemInfo);
				itemRect.Y += group.ItemHeight;
			}

			// The up button shows whenever links are scrolled off the top.
			bool needUpButton = group.TopLinkIndex > 0;

			CalcButtonsInfo(needUpButton, needDownButton);

			screen.Dispose();
		}

		#endregion
		#region CalcButtonsInfo
		/// <include file='SideBarCtl.cs.xml' path='doc/CalcButtonsInfo/*'/>
		protected virtual void CalcButtonsInfo(bool needUpButton, bool needDownButton)
		{
			// No buttons are placed in an items area 8 pixels tall or less.
			if (drawInfo.ItemsRect.Height > 8)
				if (needUpButton || needDownButton)
				{
					// Buttons take the width of a standard vertical scroll bar and normally the
					// same height, with a 2 pixel margin per button.
					int buttonHeight = System.Windows.Forms.SystemInformation.VerticalScrollBarWidth;
					int butCount = (needDownButton && needUpButton) ? 2 : 1;
					// When they don't fit, the height shrinks. Example: items area 30 tall, both
					// buttons, scroll bar width 17: 30/2 = 15 is under 17+4, so each button
					// becomes 15-4 = 11 tall.
					if (drawInfo.ItemsRect.Height / butCount < buttonHeight + (butCount * (2)))
					{
						buttonHeight = drawInfo.ItemsRect.Height / butCount - (butCount * 2);
					}

					if (needUpButton)
					{
						// The up button sits 2 pixels in from the top right corner of the items
						// area.
						drawInfo.upButton.Y = drawInfo.ItemsRect.Y + 2;
						drawInfo.upButton.X = drawInfo.ItemsRect.Right - System.Windows.Forms.SystemInformation.VerticalScrollBarWidth - 2;
						drawInfo.upButton.Width = System.Windows.Forms.SystemInformation.VerticalScrollBarWidth;
						drawInfo.upButton.Height = buttonHeight;
					}
					if (needDownButton)
					{
						// The down button sits 2 pixels in from the bottom right corner.
						drawInfo.downButton.Y = drawInfo.ItemsRect.Bottom - buttonHeight - 2;
						drawInfo.downButton.X = drawInfo.ItemsRect.Right - System.Windows.Forms.SystemInformation.VerticalScrollBarWidth - 2;
						drawInfo.downButton.Width = System.Windows.Forms.SystemInformation.VerticalScrollBarWidth;
						drawInfo.downButton.Height = buttonHeight;
					}
				}
		}

		#endregion
		#region CalcDrawItemInfo
		/// <include file='SideBarCtl.cs.xml' path='doc/CalcDrawItemInfo/*'/>
		protected virtual void CalcDrawItemInfo(Graphics g, Group group, Link link, ref DrawInfo.ItemInfo itemInfo)
		{
			Rectangle r, r2;
			r = itemInfo.ItemRect;
			SizeF textSize = g.MeasureString(link.Item.Caption, group.ItemsFont);
			// Links without an image still reserve a 16 by 16 slot so that captions line up.
			Size imageSize = link.ImageIndex == -1 ? new Size(DefaultImageSize, DefaultImageSize) : link.ImageList.ImageSize;
			itemInfo.ImageRect.Height = imageSize.Height;
			itemInfo.ImageRect.Width = imageSize.Width;

			// Simple style puts the image at the left, centered vertically, with the caption to
			// its right; the row's hit area ends just after the text. Example: row X 0 and 150
			// wide, 16 pixel image, 60 pixel caption: image at 5, text at 26 and 64 wide, row
			// 0..90.
			if (group.SimpleStyle)
			{
				itemInfo.ImageRect.X = r.X + 5;
				itemInfo.ImageRect.Y = r.Y + (r.Height - imageSize.Height) / 2;
				itemInfo.TextRect.X = 5 + itemInfo.ImageRect.X + itemInfo.ImageRect.Width;
				itemInfo.TextRect.Y = r.Y + 2;
				itemInfo.TextRect.Width = r.Right - itemInfo.TextRect.X - 5;
				if (textSize.Width + 4 < itemInfo.TextRect.Width)
					itemInfo.TextRect.Width = (int)textSize.Width + 4;
				itemInfo.TextRect.Height = r.Height - 2;
				itemInfo.ItemRect.X = itemInfo.ImageRect.X - 5;
				itemInfo.ItemRect.Width = itemInfo.TextRect.Right - itemInfo.ItemRect.Left;
			}
			else
			{
				// Large style centers the image at the top and the caption under it; the row
				// narrows to the wider of the two plus 3 pixels each side.
				itemInfo.ImageRect.X = r.X + (r.Width - imageSize.Width) / 2;
				itemInfo.ImageRect.Y = r.Y + 3;
				
				itemInfo.TextRect.Y = itemInfo.ImageRect.Bottom + 3;
				itemInfo.TextRect.Height = r.Bottom - itemInfo.TextRect.Top;
				itemInfo.TextRect.X = r.X + (int)(r.Width - textSize.Width) / 2;
				itemInfo.TextRect.Width = (int)textSize.Width + 2;

				if (itemInfo.ImageRect.Width > itemInfo.TextRect.Width)
					r2 = itemInfo.ImageRect;
				else
					r2 = itemInfo.TextRect;

				r2.Inflate(3, 0);
				
				// Only ever narrows; if the wider part already reaches the row's left edge, the
				// full width stays.
				if (r2.X > itemInfo.ItemRect.X)
				{
					itemInfo.ItemRect.X = r2.X;
					itemInfo.ItemRect.Width = r2.Width;
				}
			}
		}

		#endregion

		#region OnPaint
		/// <include file='SideBarCtl.cs.xml' path='doc/OnPaint/*'/>
		protected override void OnPaint(PaintEventArgs e)
		{
			DoDraw(e.Graphics);
		}

		#endregion

		#region OnPaintBackground
		/// <include file='SideBarCtl.cs.xml' path='doc/OnPaintBackground/*'/>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
		}

		#endregion

		#region OnResize
		/// <include file='SideBarCtl.cs.xml' path='doc/OnResize/*'/>
		protected override void OnResize(EventArgs e)
		{
			// A resize moves every rectangle, so the cache is rebuilt whatever its ready flag
			// says.
			CalcDrawInfo(true);
			Invalidate();
			base.OnResize (e);
		}

		#endregion
		#region Drag & Drop Support
		#region OnDragEnter
		/// <include file='SideBarCtl.cs.xml' path='doc/OnDragEnter/*'/>
		protected override void OnDragEnter(DragEventArgs e)
		{
			// Data that holds no Link gives null, and OnOver then returns without changing the
			// effect.
			Link dragLink = (Link) e.Data.GetData(typeof(Link));
			OnOver( dragLink, e.X, e.Y, ref e);
			base.OnDragEnter (e);
		}
		#endregion
		#region OnDragLeave
		/// <include file='SideBarCtl.cs.xml' path='doc/OnDragLeave/*'/>
		protected override void OnDragLeave(EventArgs e)
		{
			OnLeave();
			base.OnDragLeave (e);
		}
		#endregion
		#region OnDragOver
		/// <include file='SideBarCtl.cs.xml' path='doc/OnDragOver/*'/>
		protected override void OnDragOver(DragEventArgs e)
		{
			Link dragLink = (Link) e.Data.GetData(typeof(Link));
			OnOver( dragLink, e.X, e.Y, ref e);
			base.OnDragOver (e);
		}
		#endregion
		#region OnDragDrop
		/// <include file='SideBarCtl.cs.xml' path='doc/OnDragDrop/*'/>
		protected override void OnDragDrop(DragEventArgs e)
		{
			Link dragLink = (Link) e.Data.GetData(typeof(Link));
			if (dragLink == null)
			{
				base.OnDragDrop (e);
				return;
			}
			bool changeGroup = false;
			// Releases the press that started the drag.
			PressedLink = null;
			// A drop is only done where OnOver left a target slot.
			if (TargetLinkIndex != -1 && ActiveGroup != null)
			{
				// Only links whose group belongs to this same side bar are inserted.
				if (dragLink.Group.Groups.SideBar == this)
					changeGroup = true;

				if ((e.Effect == DragDropEffects.Move) || (e.Effect == DragDropEffects.Copy))
				{
					if (changeGroup)
					{
						// A new link to the same item goes into the active group at the target
						// slot plus TopLinkIndex, for example slot 2 with top link 3 gives index
						// 5. On a move the source link is deleted after the copy exists.
						Link lnk = ActiveGroup.Links.Add(dragLink.Item);
						lnk.Index = TargetLinkIndex + ActiveGroup.TopLinkIndex;
						if (e.Effect == DragDropEffects.Move)
						{
							dragLink.Delete();
						}
					}
				}
			}
		}

		#endregion

		#region OnOver
		/// <include file='SideBarCtl.cs.xml' path='doc/OnOver/*'/>
		protected void OnOver(Link dragLink, int x, int y, ref DragEventArgs e)
		{
			// Shared by drag enter and drag over: converts screen coordinates to client, opens a
			// hovered group, then chooses the effect and the target slot.
			bool changeGroup = false;
			if (dragLink == null) return;
			if (dragLink.Group.Groups.SideBar == this)
				changeGroup = true;
			
			// None is the default, so any position without a valid slot refuses the drop.
			e.Effect =  DragDropEffects.None;
			Point pt = new Point(x, y);
			pt = PointToClient(pt);
			HitInfo info = GetHitInfo(pt.X, pt.Y);

			// Hovering another group's caption opens it; Update paints it right away, before any
			// target line is drawn.
			if (info.HitTest == SideBarHitTest.Group && ActiveGroup != info.Group)
			{
				TargetLinkIndex = -1;
				ActiveGroup = info.Group;
				Update();
			}
			// Also moves the hot link, as a plain mouse move would.
			OnMove(pt.X, pt.Y);

			int newTargetLinkIndex = -1;
			switch( info.HitTest )
			{
				case SideBarHitTest.Link:
				case SideBarHitTest.Links:
					// GetHitInfo already counts the rows above the pointer, so this value serves
					// directly as the insert-before slot.
					int curLink = info.VisibleLinkIndex;
					int dragLinkIndex = (changeGroup && dragLink.Group == ActiveGroup) ? dragLink.VisibleIndex : -2;
					// No target is offered over the dragged link's own slot or the gap just after
					// it, because a move there would not change the order. Holding Ctrl (KeyState
					// bit 8) makes it a copy, which is always allowed. dragLinkIndex is -2 when the link
					// comes from another group, so neither test can match.
					if (((curLink != dragLinkIndex) && (curLink != (dragLinkIndex + 1))) || ((dragLinkIndex == -1) || ((e.KeyState & 8) != 0)))
					{
						// A slot whose line can't be drawn is not offered.
						if (!SetTargetLinkIndex(curLink))
							curLink = -1;
						if (curLink > -1)
						{
							if ((e.KeyState & 8) != 0) 
							{
								e.Effect = DragDropEffects.Copy;
							}
							else 
							{
								e.Effect = DragDropEffects.Move;
							}
						}
						newTargetLinkIndex = curLink;
					}
					break;
			}

			// Positions outside the links area reset the target to -1, which erases any line.
			TargetLinkIndex = newTargetLinkIndex;
		}

		#endregion
		#endregion

		#region OnMouseMove
		/// <include file='SideBarCtl.cs.xml' path='doc/OnMouseMove/*'/>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			// A drag needs AllowDrag, the left button held and a pressed link.
			if (AllowDrag && (e.Button == MouseButtons.Left) && (PressedLink != null))
			{
				Point pt = downPoint;
				pt.X = Math.Abs( pt.X - e.X );
				pt.Y = Math.Abs( pt.Y - e.Y );
				if (pt.X > 5 || pt.Y > 5)
				{
					// AllowDrop is switched on for the drag so the control can accept its own
					// link, then restored even if the drag throws.
					bool oldAllowDrop = AllowDrop;
					try 
					{
						AllowDrop = true;
						// DoDragDrop returns when the drag ends; clearing the target afterwards
						// erases a line left on screen.
						DoDragDrop(PressedLink, DragDropEffects.Move | DragDropEffects.Copy);
						TargetLinkIndex = -1;
					}
					finally
					{
						AllowDrop = oldAllowDrop;
					}
				}
			}
			OnMove(e.X, e.Y);
			base.OnMouseMove (e);
		}
		#endregion
		#region OnEnter
		/// <include file='SideBarCtl.cs.xml' path='doc/OnEnter/*'/>
		protected void OnEnter()
		{
			ActiveLink = null;
			TargetLinkIndex = -1;
		}

		#endregion
		#region OnLeave
		/// <include file='SideBarCtl.cs.xml' path='doc/OnLeave/*'/>
		protected void OnLeave()
		{
			// Runs when the mouse or a drag leaves: no row stays hot and any drop line is erased.
			ActiveLink = null;
			TargetLinkIndex = -1;
		}

		#endregion
		#region OnMove
		/// <include file='SideBarCtl.cs.xml' path='doc/OnMove/*'/>
		protected void OnMove(int x, int y)
		{
			// Only a hit on a row makes a link hot; gaps, scroll buttons, captions and the outside
			// all clear it.
			HitInfo hitInfo = GetHitInfo(x, y);
			if (pressedGroup != null)
			{
				SideBarHitTest ht = hitInfo.HitTest;
			}
			if (hitInfo.HitTest == SideBarHitTest.Link)
			{
				ActiveLink = hitInfo.Link;
				return;
			}
			ActiveLink = null;
		}
		#endregion

		#region OnMouseLeave
		/// <include file='SideBarCtl.cs.xml' path='doc/OnMouseLeave/*'/>
		protected override void OnMouseLeave(EventArgs e)
		{
			OnLeave();
			base.OnMouseLeave (e);
		}

		#endregion
		#region OnMouseEnter
		/// <include file='SideBarCtl.cs.xml' path='doc/OnMouseEnter/*'/>
		protected override void OnMouseEnter(EventArgs e)
		{
			ActiveLink = null;
			base.OnMouseEnter (e);
		}

		#endregion


		#region DrawDropTargetLine
		/// <include file='SideBarCtl.cs.xml' path='doc/DrawDropTargetLine/*'/>
		protected virtual bool DrawDropTargetLine(int beforeItem, bool erase)
		{
			// Returns false without drawing when no group is active, the items area is under 5
			// pixels tall, or the slot is negative.
			if (ActiveGroup == null || drawInfo.ItemsRect.Height < 5 || beforeItem < 0)
				return false;
			// Erasing repaints the whole items area synchronously instead of only the line.
			if (erase)
			{
				InvalidateItems();
				Update();
				return true;
			}
			Rectangle r = drawInfo.ItemsRect;
			DrawInfo.ItemInfo itemInfo = null;
			// The line sits half an interval above the target row. Example: interval 6 and row top
			// 150 put it at 147.
			int height = ActiveGroup.ItemInterval / 2;

			
			bool first = (beforeItem == 0);
			bool last = false;
			if (!first && beforeItem >= drawInfo.ItemInfoCount)
				last = true;
			// Slot 0 is drawn on the top edge of the items area.
			if (first) r.Y = drawInfo.ItemsRect.Top;
			// The slot after the last row is drawn half an interval below it, or on the bottom
			// edge when there are no rows.
			if (last)
			{
				r.Y = drawInfo.ItemsRect.Bottom - 1;
				if (drawInfo.ItemInfoCount != 0)
				{
					itemInfo = drawInfo.GetItemInfo(drawInfo.ItemInfoCount - 1);
					r.Y = itemInfo.ItemRect.Bottom + height;
				}
			}
			else if (!first)
			{
				itemInfo = drawInfo.GetItemInfo(beforeItem);
				r.Y = itemInfo.ItemRect.Top - height;
			}
			// A line at or below the bottom would not be seen, so that slot is refused.
			if (last && r.Y >= drawInfo.ItemsRect.Bottom)
				return false;
			
			Graphics g = CreateGraphics();
			r.Height = 1;
			// The scroll buttons are removed from the clip so the line can't cross them.
			g.ExcludeClip(drawInfo.UpButtonRect);
			g.ExcludeClip(drawInfo.DownButtonRect);
			Brush brush = new SolidBrush(DropTargetLineColor);
			g.FillRectangle(brush, r);
			// Small triangles mark both ends; at the first slot they point only down and at the
			// last only up, so they stay inside the items area.
			g.FillPolygon(brush, new Point[] 
			{
				new Point(r.X + 4, r.Y), 
				new Point(r.X, r.Y + (last ? 0 : height)), 
				new Point(r.X, r.Y - (first ? 0 : height))} 
			);
			
			g.FillPolygon(brush, new Point[] 
			{
				new Point(r.Right - 5, r.Y), 
				new Point(r.Right, r.Y + (last ? 0 : height)), 
				new Point(r.Right, r.Y - (first ? 0 : height))} 
			);

			g.Dispose();
			return true;
		}
		#endregion

		#region Properties
		#region DropTargetLineColor
		/// <include file='SideBarCtl.cs.xml' path='doc/DropTargetLineColor/*'/>
		public Color DropTargetLineColor
		{
			get { return dropTargetLineColor; }
			set { dropTargetLineColor = value; }
		}

		internal bool ShouldSerializeDropTargetLineColor()
		{
			// Black counts as the default, so the designer stores only other colors.
			return DropTargetLineColor != Color.Black;
		}
		#endregion

		#region BeginUpdate
		/// <include file='SideBarCtl.cs.xml' path='doc/BeginUpdate/*'/>
		public void BeginUpdate()
		{
			// Calls nest, and each must be matched by EndUpdate.
			lockUpdate++;
		}
		#endregion
		#region EndUpdate
		/// <include file='SideBarCtl.cs.xml' path='doc/EndUpdate/*'/>
		public void EndUpdate()
		{
			lockUpdate--;
			// Only the outermost EndUpdate rebuilds the layout and repaints, and not while the
			// control is being disposed.
			if (lockUpdate == 0 && !Disposing)
			{
				CalcDrawInfo(true);
				Invalidate();
			}
		}
		#endregion
		#region SmallImageList
		/// <include file='SideBarCtl.cs.xml' path='doc/SmallImageList/*'/>
		[DefaultValue(null)]
		[Bindable(true)]
		public ImageList SmallImageList
		{
			get { return smallImageList;}
			set
			{
				// Assigning the list already held skips relayout.
				if (SmallImageList != value)
				{
					smallImageList = value;
					Changed();
				}
			}
		}
		#endregion
		#region LargeImageList
		/// <include file='SideBarCtl.cs.xml' path='doc/LargeImageList/*'/>
		[DefaultValue(null)]
		[Bindable(true)]
		public ImageList LargeImageList
		{
			get { return largeImageList;}
			set
			{
				if (LargeImageList != value)
				{
					largeImageList = value;
					Changed();
				}
			}
		}
		#endregion
				
		#region ActiveLinkIndex
		/// <include file='SideBarCtl.cs.xml' path='doc/ActiveLink/*'/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Link ActiveLink
		{
			get 
			{ 
				// Null when no group is active, no link is hot, or the stored index is past the
				// end of the group's links.
				if (ActiveGroup == null || activeLinkIndex == -1 || activeLinkIndex >= ActiveGroup.Links.Count)
					return null;
				return ActiveGroup.Links[activeLinkIndex];
			}
			set 
			{
				// A disabled link is ignored and the previous hot link stays.
				if (value != null && !value.Item.Enabled)
					return;
				int newActiveLinkIndex = -1;
				if(ActiveGroup != null && value != null)
					newActiveLinkIndex = value.Index;

				if (activeLinkIndex != newActiveLinkIndex)
				{
					// The old hot link is read before the index changes; then old and new rows are
					// both redrawn, so the frame moves from one to the other.
					Link oldActiveLink = ActiveLink;
					activeLinkIndex = newActiveLinkIndex;
					if (oldActiveLink != null) DrawItem(oldActiveLink);
					oldActiveLink = ActiveLink;
					if (oldActiveLink != null) DrawItem(oldActiveLink);
					// The event gets the new hot link, null when the pointer is on no row.
					RaiseActiveLinkChanged(oldActiveLink);
					FireChanged();
				}
			}
		}
		#endregion
		#region PressedLink
		/// <include file='SideBarCtl.cs.xml' path='doc/PressedLink/*'/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Link PressedLink
		{
			get 
			{ 
				if (ActiveGroup == null || pressedLinkIndex == -1)
					return null;
				return ActiveGroup.Links[pressedLinkIndex];
			}
			set 
			{
				if (value != null && !value.Item.Enabled)
					return;
				int newPressedLinkIndex = -1;
				if(ActiveGroup != null && value != null)
					newPressedLinkIndex = value.Index;

				if (pressedLinkIndex != newPressedLinkIndex)
				{
					// Redraws the old and then the new pressed row, as the ActiveLink setter does.
					Link oldPressedLink = PressedLink;
					pressedLinkIndex = newPressedLinkIndex;
					if (oldPressedLink != null) DrawItem(oldPressedLink);
					oldPressedLink = PressedLink;
					if (oldPressedLink != null) DrawItem(oldPressedLink);
					RaiseLinkPressed(oldPressedLink);
				}
			}
		}
		#endregion
		#region DefaultGroupFont
		/// <include file='SideBarCtl.cs.xml' path='doc/DefaultGroupFont/*'/>
		[Browsable(false)]
		public Font DefaultGroupFont
		{
			get { return defaultGroupFont; }
		}

		#endregion
		#region DefaultItemInterval
		/// <include file='SideBarCtl.cs.xml' path='doc/DefaultItemInterval/*'/>
		[DefaultValue(5)]
		public int DefaultItemInterval
		{
			get { return defaultItemInterval; }
			set 
			{
				// Clamped to 5..40: for example 2 becomes 5 and 60 becomes 40.
				if (value < 5)
					value = 5;
				if (value > 40)
					value = 40;
				if (DefaultItemInterval != value)
				{
					defaultItemInterval = value;
					Changed();
				}
			}
		}

		#endregion
		#region DefaultItemFont
		/// <include file='SideBarCtl.cs.xml' path='doc/DefaultItemFont/*'/>
		[Browsable(false)]
		public Font DefaultItemFont
		{
			get { return defaultItemFont; }
		}
		#endregion
		#region ActiveGroup
		/// <include file='SideBarCtl.cs.xml' path='doc/ActiveGroup/*'/>
		[Browsable(false)]
		public Group ActiveGroup
		{
			get { return activeGroup; }
			set
			{
				if (ActiveGroup != value)
				{
					// Hot and pressed links are cleared while the old group is still active, so
					// DrawItem redraws its rows; the stored indexes would otherwise be read
					// against the new group.
					PressedLink = null;
					ActiveLink = null;
					activeGroup = value;
					// The items area moves to the new group, so the layout is rebuilt.
					Changed();
					RaiseActiveGroupChanged(ActiveGroup);
					FireChanged();
				}
			}
		}
		#endregion
		#region FlatStyle
		/// <include file='SideBarCtl.cs.xml' path='doc/FlatStyle/*'/>
		[DefaultValue(true)]
		public bool FlatStyle 
		{
			get { return flatStyle; }
			set
			{ 
				if (FlatStyle != value)
				{
					flatStyle = value;
					Changed();
				}
			}
		}
		#endregion
		#region AllowDrag
		/// <include file='SideBarCtl.cs.xml' path='doc/AllowDrag/*'/>
		[DefaultValue(true)]
		public bool AllowDrag
		{
			get { return allowDrag; }
			set { allowDrag = value; }
		}

		#endregion
		#region AllowStuck
		/// <include file='SideBarCtl.cs.xml' path='doc/AllowDrag/*'/>
		[DefaultValue(true)]
		public bool AllowStuck
		{
			get { return allowStuck; }
			set
			{
				if (allowStuck != value)
				{
					allowStuck = value;
					// Turning it off releases the stuck link through SetStuckLink; no
					// StuckLinkChanged is raised because AllowStuck is already false.
					if (!AllowStuck)
					{
						StuckLink = null;
					}
				}
			}
		}
		#endregion

		#region Groups
		/// <include file='SideBarCtl.cs.xml' path='doc/Groups/*'/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(false)]
		public Groups Groups
		{
			get { return groups; }
		}

		#endregion
		#region Items
		/// <include file='SideBarCtl.cs.xml' path='doc/Items/*'/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(false)]
		public Items Items
		{
			get { return items; }
		}

		#endregion
		#endregion

		#region StuckLink
		/// <include file='SideBarCtl.cs.xml' path='doc/StuckLink/*'/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Link StuckLink
		{
			get
			{
				// Reads null while no group is active, even when a link is stored.
				if (ActiveGroup != null && stuckLink != null)
					return stuckLink;
				return null;
			}
			// Setting it from code never raises LinkClicked.
			set { SetStuckLink(value, false); }
		}

		#endregion

		#region Public

		#region GetGroupRect
		/// <include file='SideBarCtl.cs.xml' path='doc/GetGroupRect/*'/>
		public Rectangle GetGroupRect(Group group)
		{
			// Builds the cache if needed, so the rectangle is valid even before the first paint.
			CalcDrawInfo(false);
			return drawInfo.GetGroupRect(group.Index);
		}
		#endregion
		#region InvalidateItems
		/// <include file='SideBarCtl.cs.xml' path='doc/InvalidateItems/*'/>
		public void InvalidateItems()
		{
			// Uses the cached items area, so callers that change layout rebuild first, as
			// TopLinkIndexChanged does.
			Invalidate(drawInfo.ItemsRect);
		}

		#endregion
		#endregion

		#region Internal

		#region GroupChanged
		/// <include file='SideBarCtl.cs.xml' path='doc/GroupChanged/*'/>
		internal void GroupChanged(Group group)
		{
			ActiveLink = null;
			PressedLink = null;
			Changed();
		}

		#endregion

		#region GetItemHeight
		/// <include file='SideBarCtl.cs.xml' path='doc/GetItemHeight/*'/>
		internal int GetItemHeight(Group group)
		{
			// Text height is a sample string in the item font plus 4; image height is the group
			// list's image height, or 16 without a list, plus 4. Simple style takes the larger and
			// large style stacks both plus 6. Example: text 13 and image 16 give 17 and 20, so 20
			// simple and 43 large.
			if (group == null)
				return 0;
			int res = 0;
			Graphics g = CreateGraphics();
			int textHeight = (int)g.MeasureString("Wg", group.ItemsFont).Height + 4;
			g.Dispose();
			int imageHeight = 0;
			imageHeight = (group.ImageList != null ? group.ImageList.ImageSize.Height : DefaultImageSize) + 4;
			if (group.SimpleStyle)
			{
				if (imageHeight > textHeight)
					res = imageHeight;
				else
					res = textHeight;
			}
			else
			{
				res = imageHeight + textHeight + 6;
			}
			return res;
		}

		#endregion
		#region GetMinGroupHeight
		/// <include file='SideBarCtl.cs.xml' path='doc/GetMinGroupHeight/*'/>
		internal int GetMinGroupHeight(Group group)
		{
			Graphics g = CreateGraphics();
			// A caption is the measured text height in the caption font plus 5.
			int textHeight = (int)g.MeasureString("Wg", group.Font).Height + 5;
			g.Dispose();
			return textHeight;
		}
		#endregion

		#region GroupAdded
		/// <include file='SideBarCtl.cs.xml' path='doc/GroupAdded/*'/>
		internal void GroupAdded(Group group)
		{
			// The first group added becomes the active one.
			if (ActiveGroup == null)
				ActiveGroup = group;
			Changed();
		}

		#endregion
		#region ItemAdded
		/// <include file='SideBarCtl.cs.xml' path='doc/ItemAdded/*'/>
		internal void ItemAdded(Item item)
		{
		}
		#endregion
		#region ItemDeleted
		/// <include file='SideBarCtl.cs.xml' path='doc/ItemDeleted/*'/>
		internal void ItemDeleted(Item item)
		{
			RemoveComponent(item);
		}


		#endregion
		#region LinkDeleted
		/// <include file='SideBarCtl.cs.xml' path='doc/LinkDeleted/*'/>
		internal void LinkDeleted(Link link)
		{
			// Clears every state that points at the removed link, so no stale link stays stuck,
			// pressed or hot.
			if (StuckLink == link)
				StuckLink = null;
			if (PressedLink == link)
				PressedLink = null;
			if (ActiveLink == link)
				ActiveLink = null;
			if (link.Group == ActiveGroup)
			{
				// Marks the cache stale so the next paint or hit test rebuilds the rows without
				// this link.
				drawInfo.ready = false;
				Invalidate();
			}
		}

		#endregion

		[Browsable(false)]
		public bool SideBarDisposing
		{
			get { return sideBarDisposing; }
		}

		#region GroupDeleted
		/// <include file='SideBarCtl.cs.xml' path='doc/GroupDeleted/*'/>
		internal void GroupDeleted(Group group)
		{
			// When the active group goes, the first remaining group opens, or none if no group is
			// left; any other removal just repaints.
			if (ActiveGroup == group && group != null)
				ActiveGroup = (Groups.Count > 0 ? Groups[0] : null);
			else
				Invalidate();
			RemoveComponent(group);
		}

		#endregion
		#region GetComponentName
		/// <include file='SideBarCtl.cs.xml' path='doc/GetComponentName/*'/>
		internal string GetComponentName(IComponent component)
		{
			// An unsited component gets an empty name.
			ISite site = component.Site;
			if (site != null)
				return site.Name;
			return "";
		}

		#endregion

		#region GetContainer
		/// <include file='SideBarCtl.cs.xml' path='doc/GetContainer/*'/>
		protected IContainer GetContainer()
		{
			return Container;
		}

		#endregion		
		#region AddComponent
		/// <include file='SideBarCtl.cs.xml' path='doc/AddComponent/*'/>
		internal void AddComponent(IComponent component)
		{
			// Nothing is added when the control has no container.
			IContainer container = GetContainer();
			if (container != null)
				container.Add(component);
		}
		#endregion
		#region RemoveComponent
		/// <include file='SideBarCtl.cs.xml' path='doc/RemoveComponent/*'/>
		internal void RemoveComponent(IComponent component)
		{
			IContainer container = GetContainer();
			if (container != null)
				container.Remove(component);
		}
		#endregion

		#region Changed
		/// <include file='SideBarCtl.cs.xml' path='doc/Changed/*'/>
		internal void Changed()
		{
			if (lockUpdate > 0 || SideBarDisposing) return;
			CalcDrawInfo(true);
			Invalidate();
		}

		#endregion
		
		#region TopLinkIndexChanged
		/// <include file='SideBarCtl.cs.xml' path='doc/TopLinkIndexChanged/*'/>
		internal void TopLinkIndexChanged()
		{
			// Scrolling only changes rows and buttons, so only the items area is repainted.
			if (lockUpdate > 0) return;
			CalcDrawInfo(true);
			InvalidateItems();
		}
		#endregion

		#endregion

		#region GetHitInfo
		/// <include file='SideBarCtl.cs.xml' path='doc/GetHitInfo/*'/>
		public virtual DevExpress.SideBar.Objects.HitInfo GetHitInfo(int x, int y)
		{
			// A point outside the client area returns a HitInfo with no values set.
			CalcDrawInfo(false);

			DevExpress.SideBar.Objects.HitInfo hitInfo = new DevExpress.SideBar.Objects.HitInfo();

			Point pt = new Point(x, y);
			if (!ClientRectangle.Contains(pt))
				return hitInfo;

			Rectangle r;
			int i;

			// Inside the items area the scroll buttons win over rows beneath them, the down button
			// first.
			if (drawInfo.ItemsRect.Contains(pt))
			{
				if (drawInfo.DownButtonExists)
				{
					if (drawInfo.DownButtonRect.Contains(pt))
					{
						hitInfo.hitTest = SideBarHitTest.DownButton;
						return hitInfo;
					}
				}
				if (drawInfo.UpButtonExists)
				{
					if (drawInfo.UpButtonRect.Contains(pt))
					{
						hitInfo.hitTest = SideBarHitTest.UpButton;
						return hitInfo;
					}
				}

				if (ActiveGroup == null)
					return hitInfo;
				hitInfo.group = ActiveGroup;
				// The default is the links area with slot 0, before the first row.
				hitInfo.hitTest = SideBarHitTest.Links;
				hitInfo.visibleLinkIndex = 0;
				for (i = 0; i < drawInfo.ItemInfoCount; i++)
				{
					r = drawInfo.GetItemInfo(i).ItemRect;
					if (r.Contains(pt))
					{
						hitInfo.hitTest = SideBarHitTest.Link;
						hitInfo.group = ActiveGroup;
						hitInfo.link = ActiveGroup.Links[i + ActiveGroup.TopLinkIndex];
						// A hit on row i gives slot i + 1; a miss counts the rows whose top is
						// above the point. Example: a point in the gap under the second row gives
						// 2.
						hitInfo.visibleLinkIndex = i + 1;
						return hitInfo;
					}
					else
						if (r.Top < pt.Y)
					{
						hitInfo.visibleLinkIndex = i + 1;
					}
				}
				return hitInfo;
			}

			for (i = 0; i < drawInfo.GroupRectsCount; i++)
			{
				if (drawInfo.GetGroupRect(i).Contains(pt))
				{
					// Groups[i] matches the i-th caption rectangle because CalcDrawInfo adds them
					// in Groups order.
					hitInfo.group = Groups[i];
					hitInfo.hitTest = SideBarHitTest.Group;
				}
			}
			return hitInfo;
		}
		#endregion
		#region InvalidateGroup
		/// <include file='SideBarCtl.cs.xml' path='doc/InvalidateGroup/*'/>
		public void InvalidateGroup(Group group)
		{
			// A null group repaints the whole control.
			if (group == null)
			{
				Invalidate();
				return;
			}
			Invalidate(group.Rect);
		}
		#endregion

		#region Methods

		#region DrawButton
		/// <include file='SideBarCtl.cs.xml' path='doc/DrawButton/*'/>
		private Rectangle DrawButton(Graphics g, Rectangle r, Brush backBrush, bool flatStyle, bool pressed)
		{
			// Returns the face inside the border for the caller's text. The raised 3D border
			// insets the face 2 pixels per side; the pressed look is built from two half borders
			// that shift the face 1 pixel down and right. Flat style insets 1 pixel, fills, then
			// trims 1 more pixel from each side for text.
			if (!flatStyle)
			{
				if (pressed)
				{
					ControlPaint.DrawBorder3D(g, r, Border3DStyle.RaisedInner, Border3DSide.Bottom | Border3DSide.Right);
					r.Height--;
					r.Width--;
					ControlPaint.DrawBorder3D(g, r, Border3DStyle.SunkenOuter, Border3DSide.Left | Border3DSide.Top);
					r.X++;
					r.Y++;
					r.Height--;
					r.Width--;
				}
				else
				{
					ControlPaint.DrawBorder3D(g, r, Border3DStyle.Raised);
					r.Inflate(-2, -2);
				}
				g.FillRectangle(backBrush, r);
			}
			else 
			{
				if (!pressed)
				{
					ControlPaint.DrawBorder3D(g, r, Border3DStyle.RaisedInner);
				}
				else 
				{
					ControlPaint.DrawBorder3D(g, r, Border3DStyle.SunkenInner, Border3DSide.Left | Border3DSide.Top);
					ControlPaint.DrawBorder3D(g, r, Border3DStyle.RaisedOuter, Border3DSide.Bottom | Border3DSide.Right);
				}
				r.Inflate(-1, -1);
				g.FillRectangle(backBrush, r);
				r.Inflate(-1, 0);
			}
			return r;
		}

		#endregion


		#endregion

		#region Events

		#region ActiveGroupChanged
		/// <include file='SideBarCtl.cs.xml' path='doc/ActiveGroupChangedEvent/*'/>
		[Category("Property Changed")]
		public event DevExpress.SideBar.SideBarGroupEventHandler ActiveGroupChanged
		{
			// Handlers live in the inherited Events list under the matching key, where
			// RaiseActiveGroupChanged reads them back.
			add { Events.AddHandler(activeGroupChangedKey, value); }
			remove { Events.RemoveHandler(activeGroupChangedKey, value); }
		}
		#endregion
		#region StuckLinkChanged
		/// <include file='SideBarCtl.cs.xml' path='doc/StuckLinkChangedEvent/*'/>
		[Category("Property Changed")]
		public event DevExpress.SideBar.SideBarLinkEventHandler StuckLinkChanged
		{
			add { Events.AddHandler(stuckLinkChangedKey, value); }
			remove { Events.RemoveHandler(stuckLinkChangedKey, value); }
		}
		#endregion
		#region ActiveLinkChanged
		/// <include file='SideBarCtl.cs.xml' path='doc/ActiveLinkChangedEvent/*'/>
		[Category("Property Changed")]
		public event DevExpress.SideBar.SideBarLinkEventHandler ActiveLinkChanged
		{
			add { Events.AddHandler(activeLinkChangedKey, value); }
			remove { Events.RemoveHandler(activeLinkChangedKey, value); }
		}
		#endregion
		#region LinkPressed
		/// <include file='SideBarCtl.cs.xml' path='doc/LinkPressedEvent/*'/>
		[Category("Property Changed")]
		public event DevExpress.SideBar.SideBarLinkEventHandler LinkPressed
		{
			add { Events.AddHandler(linkPressedKey, value); }
			remove { Events.RemoveHandler(linkPressedKey, value); }
		}
		#endregion
		#region LinkClicked
		/// <include file='SideBarCtl.cs.xml' path='doc/LinkClicked/*'/>
		[Category("Property Changed")]
		public event DevExpress.SideBar.SideBarLinkEventHandler LinkClicked
		{
			add { Events.AddHandler(linkClickedKey, value); }
			remove { Events.RemoveHandler(linkClickedKey, value); }
		}
		#endregion
		
		#endregion
	}
}
