using System.Drawing;
using System.Windows.Forms;
using DevExpress.SideBar.Objects;

namespace DevExpress.SideBar
{
	public partial class SideBarCtl
	{
		#region InitializeComponent
		/// <summary>
		/// Sets up the collections, the layout cache and the defaults named by the properties'
		/// DefaultValue attributes. Painting is done in code, so no child controls are created.
		/// </summary>
		private void InitializeComponent()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			drawInfo = new DrawInfo();
			groups = new Groups(this);
			items = new Items(this);
			defaultGroupFont = Font;
			defaultItemFont = Font;
			flatStyle = true;
			allowDrag = true;
			allowStuck = true;
			defaultItemInterval = 5;
			dropTargetLineColor = Color.Black;
			activeLinkIndex = -1;
			pressedLinkIndex = -1;
			targetLinkIndex = -1;
			scrollButtonPressed = SideBarScrollButton.None;
		}
		#endregion
	}
}
