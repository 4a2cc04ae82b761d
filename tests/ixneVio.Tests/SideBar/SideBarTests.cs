/*
 * Drives the side bar control with synthetic left clicks. A subclass reaches the protected mouse
 * handlers and scans for the point where a group or link is hit. The tests check the events
 * raised, the stuck link, and that the designer windows open.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SideBar;
using DevExpress.SideBar.Designer;
using DevExpress.SideBar.Objects;
using Quavito.Gui.Controls;
using Xunit;

namespace ixneVio.Tests.SideBar
{
	/// <summary>Presses and releases the left button as a user's click does.</summary>
	public class ClickSideBar : SideBarCtl
	{
		public void ClickAt(Point pt)
		{
			OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0));
			OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0));
		}

		/// <summary>
		/// Scans the column x = 10 from top to bottom. It returns the first point whose hit is of
		/// the given kind on the target link or group, or Point.Empty when there is none.
		/// </summary>
		public Point Find(SideBarHitTest test, object target)
		{
			for (int y = 0; y < Height; y++)
			{
				HitInfo hit = GetHitInfo(10, y);
				if (hit.HitTest == test && (hit.Link == target || hit.Group == target)) return new Point(10, y);
			}
			return Point.Empty;
		}
	}

	[Collection("WinForms")]
	public class SideBarTests
	{
		[Fact]
		public void ClicksOpenGroupAndRaiseLinkClicked()
		{
			using (Form form = new Form())
			{
				ClickSideBar bar = new ClickSideBar();
				bar.Size = new Size(150, 300);
				form.Controls.Add(bar);
				form.Show();
				Group first = bar.Groups[bar.Groups.Add()];
				Group second = bar.Groups[bar.Groups.Add()];
				Item item = bar.Items.Add();
				Item disabled = bar.Items.Add();
				disabled.Enabled = false;
				Link link = second.Links.Add(item);
				Link off = second.Links.Add(disabled);
				// The first group added starts out active.
				Assert.Same(first, bar.ActiveGroup);

				ArrayList log = new ArrayList();
				bar.ActiveGroupChanged += delegate(object s, SideBarGroupEvent e) { log.Add(e.Group); };
				bar.LinkClicked += delegate(object s, SideBarLinkEvent e) { log.Add(e.Link); };

				// Each Find runs after the previous click, so the links are looked for in the
				// layout with the second group open.
				bar.ClickAt(bar.Find(SideBarHitTest.Group, second));
				bar.ClickAt(bar.Find(SideBarHitTest.Link, link));
				bar.ClickAt(bar.Find(SideBarHitTest.Link, off));
				// Clicking the disabled link raises nothing, so only the group change and the
				// enabled link are logged.
				Assert.Equal(new object[] { second, link }, log.ToArray());
				Assert.Same(link, bar.StuckLink);
			}
		}

		[Fact]
		public void DesignerWindowsAndLogoPanelOpen()
		{
			SideBarCtl bar = new SideBarCtl();
			bar.Groups[bar.Groups.Add()].Links.Add(bar.Items.Add());
			using (frmEditor editor = new frmEditor())
			using (frmAbout about = new frmAbout("XtraSideBar"))
			using (Form host = new Form())
			{
				editor.InitControl(bar);
				LinkDesigner links = new LinkDesigner();
				links.InitFrame(new SideBarFrameInit(bar, "Link Designer", null));
				host.Controls.Add(links);
				host.Controls.Add(new LogoPanel());
				editor.Show();
				about.Show();
				host.Show();
				// The editor hosts the MainDesigner as the first child of its first control.
				Assert.IsType<MainDesigner>(editor.Controls[0].Controls[0]);
				Assert.True(editor.Visible && about.Visible && host.Visible);
				editor.Close();
				about.Close();
				host.Close();
			}
		}
	}
}
