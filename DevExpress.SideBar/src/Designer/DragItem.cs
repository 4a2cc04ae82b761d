/*
 * Pairs a list view's selected indexes with an Items collection and resolves them on demand into
 * an array of Item objects, with a flag marking the drag as inner.
 */
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.SideBar.Objects;
namespace DevExpress.SideBar.Designer {
	public class DragItem {
		private ListView.SelectedIndexCollection indexes;
		private Items items;
		private bool inner;
		public DragItem(ListView.SelectedIndexCollection indexes, Items items) : this(indexes, items, false) {
		}
		public DragItem(ListView.SelectedIndexCollection indexes, Items items, bool inner) {
			this.indexes = indexes;
			this.items = items;
			this.inner = inner;
		}
		public bool Inner { get { return inner; } }
		/// <summary>
		/// A new array is built from the current indexes on each read, and an empty selection gives
		/// an empty array.
		/// </summary>
		public Item[] Item {
			get {
				Item[] item = new Item[indexes.Count];
				for(int i = 0; i < indexes.Count; i ++) item[i] = items[indexes[i]];
				return item;
			}
		}
	}
}
