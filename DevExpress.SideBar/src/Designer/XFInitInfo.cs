/*
 * Holds a static table of designer frames, each row giving a fully qualified frame type name, two
 * labels and an integer.
 */
using System.Windows.Forms;
using DevExpress.SideBar.Designer;

namespace DevExpress.SideBar.Designer {
	public class XFInitInfo {
		public static object[,] XFrames = { 
										      { "DevExpress.SideBar.Designer.MainDesigner", "Main", "Designer", 0},
										      { "DevExpress.SideBar.Designer.LinkDesigner", "Main", "Link Designer", 1}
											};
		static XFInitInfo() {
		}
	}
}
