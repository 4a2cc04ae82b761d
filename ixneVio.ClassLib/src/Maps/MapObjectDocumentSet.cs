/*
 * Keeps MapObjectDocument objects in a typed list in the order they were added; the second
 * constructor adds its required first document, then each of the rest in order.
 */
using System;

namespace ixneVio.ClassLib.Maps
{
	public class MapObjectDocumentSet : System.Collections.CollectionBase
	{
		public MapObjectDocumentSet() {}

		/// <summary>
		/// The set built here holds at least one item, even when docs is empty.
		/// </summary>
		public MapObjectDocumentSet(MapObjectDocument doc, params MapObjectDocument[] docs) {
			Add(doc);

			foreach (MapObjectDocument d in docs) {
				Add(d);
			}
		}

		public void Add(MapObjectDocument mi) {
			InnerList.Add(mi);
		}

		public int IndexOf(MapObjectDocument mi) {
			return InnerList.IndexOf(mi);
		}
		public MapObjectDocument this[int index]
		{
			get
			{
				return (MapObjectDocument) InnerList[index];
			}
			set
			{
				InnerList[index] = value;
			}
		}
	}
}
