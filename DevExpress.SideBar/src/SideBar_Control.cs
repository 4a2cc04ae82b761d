/*
 * Declares the hit-test result kinds, the group and link event arguments with their handler
 * delegates, and the scroll-button kinds.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.SideBar.Objects;
using DevExpress.SideBar.Designer;
using System.Drawing.Design;

namespace DevExpress.SideBar {
	/// <summary>
	/// None is the value HitInfo.Clear sets when nothing was hit.
	/// </summary>
	public enum SideBarHitTest {Group, Link, Links, UpButton, DownButton, None}
	public class SideBarGroupEvent: EventArgs {
		Group group;
		internal SideBarGroupEvent(Group groupArg) { group = groupArg; }
		public Group Group { get { return group; } }
	}
	public delegate void SideBarGroupEventHandler(object sender, SideBarGroupEvent e);
	public class SideBarLinkEvent: EventArgs {
		Link link;
		internal SideBarLinkEvent(Link linkArg) { link = linkArg; }
		public Link Link { get { return link; } }
	}
	public delegate void SideBarLinkEventHandler(object sender, SideBarLinkEvent e);
	/// <summary>
	/// Declared without an access modifier, so it stays internal to the assembly.
	/// </summary>
	enum SideBarScrollButton {Up, Down, None}
}
