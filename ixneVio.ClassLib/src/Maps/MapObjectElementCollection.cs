using System;

namespace ixneVio.ClassLib.Maps
{
	public class MapObjectElementCollection : System.Collections.CollectionBase
	{
		internal class ElementIndex
		{
			public int IndexLevel;
			public MetaItem IndexItem;
			public int LastInsertionIndex;
			public MapObjectElement LastInsertionElement;
		}

		System.Collections.SortedList _eIndex = new System.Collections.SortedList();

		public MapObjectElementCollection() {}

		/// <summary>
		/// Returns -1 for a root definition, which Add treats as append.
		/// </summary>
		private int FindAddInsertionPoint(MapObjectElement moe) {
			MetaItem mi = moe.MetaItem;

			// If there is no parent meta item, then we are the root of all
			// things.
			if (mi.Parent == null) return -1;

			// Find our meta parent's insertion point.  We will use the 
			// starting point as our base insertion index.
			int startingIndex = mi.Parent.Items.IndexOf(mi);
			int insertionIndex = -1;
			MetaItem prevMi = null;

			// Search from the end of the list to the point where our starting
			// insertion index (meta-parent index) has been found.  On first
			// meta-table mismatch, actually do the insertion index calculation.
			// We can do this because objects are sorted primarily by meta-table
			// and secondarily by key.
			for (int idx = this.InnerList.Count - 1; idx >= 0; idx--) {
				MetaItem fndMi = this[idx].MetaItem;

				// Compares only when the definition changes, so each run of equal definitions is
				// checked once.
				if (prevMi != fndMi) {
					prevMi = fndMi;
					insertionIndex = mi.Parent.Items.IndexOf(fndMi);

					// An element from another parent gets -1, so we insert right after it.
					if (startingIndex >= insertionIndex) return idx + 1;
				}
			}

			// If we got to the end of the list, we have to add to the beginning.
			return 0;
		}

		public void Add(MapObjectElement moe) {
			int idx = FindAddInsertionPoint(moe);

			if (idx != -1) InnerList.Insert(idx, moe);
			else InnerList.Add(moe);
		}

		/// <summary>
		/// Returns an empty array when nothing matches.
		/// </summary>
		public MapObjectElement[] FindAll(string name) {
			System.Collections.ArrayList result = new System.Collections.ArrayList();

			foreach (MapObjectElement moe in this) {
				if (moe.Name == name) result.Add(moe);
			}

			return result.ToArray(typeof(MapObjectElement)) as MapObjectElement[];
		}

		public int IndexOf(MapObjectElement mi) {
			return InnerList.IndexOf(mi);
		}

		public MapObjectElement this[int index]
		{
			get
			{
				return (MapObjectElement) InnerList[index];
			}
			set
			{
				InnerList[index] = value;
			}
		}

		/// <summary>
		/// Places the element exactly at idx, so the caller must keep the grouping by definition.
		/// </summary>
		public void Insert(int idx, MapObjectElement e) {
			InnerList.Insert(idx, e);
		}

		public void Remove(MapObjectElement e) {
			InnerList.Remove(e);
		}

		/// <summary>
		/// Returns the first match, or null.
		/// </summary>
		public MapObjectElement FindElement(MetaItem mi) {
			foreach (MapObjectElement o in this) {
				if (o.MetaItem == mi) return o;
			}

			return null;
		}
	}
}
