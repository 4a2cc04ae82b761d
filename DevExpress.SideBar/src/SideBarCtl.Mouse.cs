using System.Drawing;
using System.Windows.Forms;
using DevExpress.SideBar.Objects;

namespace DevExpress.SideBar
{
	public partial class SideBarCtl
	{
		#region OnMouseDown
		/// <summary>
		/// Presses the group header, link or scroll button under the pointer and remembers where
		/// the button went down, for the drag threshold in OnMouseMove.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				downPoint = new Point(e.X, e.Y);
				HitInfo hitInfo = GetHitInfo(e.X, e.Y);
				switch (hitInfo.HitTest)
				{
					case SideBarHitTest.Group:
						pressedGroup = hitInfo.Group;
						InvalidateGroup(pressedGroup);
						break;
					case SideBarHitTest.Link:
						PressedLink = hitInfo.Link;
						break;
					case SideBarHitTest.UpButton:
						ScrollButtonPressed = SideBarScrollButton.Up;
						break;
					case SideBarHitTest.DownButton:
						ScrollButtonPressed = SideBarScrollButton.Down;
						break;
				}
			}
			base.OnMouseDown(e);
		}
		#endregion

		#region OnMouseUp
		/// <summary>
		/// Releases what OnMouseDown pressed; when the pointer is still over it, opens the group,
		/// sticks the link (raising LinkClicked) or scrolls the links by one.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			HitInfo hitInfo = GetHitInfo(e.X, e.Y);
			if (pressedGroup != null)
			{
				Group group = pressedGroup;
				pressedGroup = null;
				InvalidateGroup(group);
				if (hitInfo.HitTest == SideBarHitTest.Group && hitInfo.Group == group)
					ActiveGroup = group;
			}
			Link link = PressedLink;
			if (link != null)
			{
				PressedLink = null;
				if (hitInfo.HitTest == SideBarHitTest.Link && hitInfo.Link == link)
					SetStuckLink(link, true);
			}
			SideBarScrollButton button = ScrollButtonPressed;
			if (button != SideBarScrollButton.None)
			{
				ScrollButtonPressed = SideBarScrollButton.None;
				InvalidateButton(button);
				if (ActiveGroup != null && hitInfo.HitTest == SideBarHitTest.UpButton && button == SideBarScrollButton.Up)
					ActiveGroup.TopLinkIndex--;
				if (ActiveGroup != null && hitInfo.HitTest == SideBarHitTest.DownButton && button == SideBarScrollButton.Down)
					ActiveGroup.TopLinkIndex++;
			}
			base.OnMouseUp(e);
		}
		#endregion
	}
}
