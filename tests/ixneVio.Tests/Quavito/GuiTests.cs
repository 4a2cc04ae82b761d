/*
 * Tests three Quavito GUI helpers: a context menu built from a command collection, a grayscale
 * bitmap conversion, and the screen point chosen for a popup below or above its parent.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Gui;
using Quavito.Gui.Menu;
using Quavito.Services.Commands;
using Xunit;

namespace ixneVio.Tests.Framework
{
	/// <summary>
	/// An AppendCommand that also holds child commands, which the menu creator shows as a submenu.
	/// </summary>
	public class GroupCommand : AppendCommand, ICommandContainer
	{
		readonly CommandCollection _commands = new CommandCollection();
		public GroupCommand(string id) : base(id) {}
		public ICommandCollection Commands { get { return _commands; } }
	}

	[Collection("WinForms")]
	public class GuiTests
	{
		/// <summary>
		/// Reads the texts of a menu's direct items in order, so a separator shows up as "-".
		/// </summary>
		static string[] Texts(Menu menu)
		{
			ArrayList texts = new ArrayList();
			foreach (MenuItem item in menu.MenuItems) texts.Add(item.Text);
			return (string[])texts.ToArray(typeof(string));
		}

		/// <summary>
		/// Sorted by category with a separator between categories, unavailable commands left out,
		/// containers as submenus, owner-drawn; a click runs the command in the menu's context.
		/// </summary>
		[Fact]
		public void ContextMenuFromCommandsRunsCommand()
		{
			CommandCollection commands = new CommandCollection();
			AppendCommand b = new AppendCommand("b");
			b.Category = 1;
			AppendCommand hidden = new AppendCommand("c");
			hidden.Available = false;
			GroupCommand group = new GroupCommand("a");
			group.Commands.Add(new AppendCommand("sub"));
			commands.Add(b);
			commands.Add(hidden);
			commands.Add(group);

			ArrayList root = new ArrayList();
			ContextMenu menu = new ContextMenuCreator().Create(commands, new CommandContext(root, new[] { "t" }));
			// Expects group a first, then a separator, then b from category 1, with the
			// unavailable c left out.
			Assert.Equal(new[] { "a", "-", "b" }, Texts(menu));
			Assert.Equal(new[] { "sub" }, Texts(menu.MenuItems[0]));
			Assert.True(menu.MenuItems[0].MenuItems[0].OwnerDraw);

			// Item 2 is b, because item 1 is the separator. The test expects the click to add the
			// context's "t" to root.
			menu.MenuItems[2].PerformClick();
			Assert.Equal(new object[] { "t" }, root.ToArray());
		}

		[Fact]
		public void GrayscaleKeepsTransparentPixels()
		{
			Bitmap bmp = new Bitmap(2, 1);
			bmp.SetPixel(0, 0, Color.FromArgb(255, 90, 120, 150));
			bmp.SetPixel(1, 0, Color.FromArgb(0, 10, 20, 30));
			Bitmap gray = BitmapConverter.Grayscale(bmp);
			// 120 is the plain mean of 90, 120 and 150, and alpha 255 is kept.
			Assert.Equal(Color.FromArgb(255, 120, 120, 120).ToArgb(), gray.GetPixel(0, 0).ToArgb());
			Assert.Equal(0, gray.GetPixel(1, 0).A);
			// The source bitmap still has its red of 90, so Grayscale returns a new bitmap.
			Assert.Equal(90, bmp.GetPixel(0, 0).R);
		}

		/// <summary>
		/// A popup opens two pixels below its parent; one too tall for the screen flips above it.
		/// </summary>
		[Fact]
		public void PopupPointBelowOrAboveParent()
		{
			using (Form form = new Form())
			{
				TextBox parent = new TextBox();
				parent.Location = new Point(10, 10);
				form.Controls.Add(parent);
				form.StartPosition = FormStartPosition.Manual;
				form.Location = new Point(0, 0);
				form.Show();
				Point below = form.PointToScreen(new Point(parent.Left, parent.Bottom + 2));

				Control child = new Control();
				child.Size = new Size(20, 20);
				Assert.Equal(below, new RegionValidator().GetValidPoint(parent, child));
				child.Height = SystemInformation.VirtualScreen.Height;
				// Worked through: below.Y is the parent's bottom plus 2, so this value is the
				// parent's top minus the child's height minus 1. That puts the screen-tall child
				// just above the parent.
				Assert.Equal(below.Y - child.Height - parent.Height - 3, new RegionValidator().GetValidPoint(parent, child).Y);
			}
		}
	}
}
