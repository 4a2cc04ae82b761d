/*
 * Carries the setup data for a designer frame: the object being edited, a caption and a bitmap.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.SideBar.Designer {
	public class SideBarFrameInit {
		private object editingObject;
		private string caption;
		private Bitmap imgBitmap;
		/// <summary>
		/// Leaves the edited object and bitmap null and the caption empty.
		/// </summary>
		public SideBarFrameInit() : this(null, "", null) {}
		public SideBarFrameInit(string s, Bitmap img) : this(null, s, img) {}
		public SideBarFrameInit(object obj, string s, Bitmap img) {
			editingObject = obj;
			caption = s;
			imgBitmap = img;
		}
		/// <summary>
		/// Only the edited object can be replaced after construction, because caption and bitmap
		/// have no setters.
		/// </summary>
		public object EditingObject {
			get { return editingObject; }
			set { editingObject = value; }
		}
		public string Caption { get { return caption; } }
		public Bitmap ImgBitmap { get { return imgBitmap; } }
	}
}
