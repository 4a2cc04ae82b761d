/*
 * Event data pairing a metadata item with the map object instance inserted for it.
 */
using System;
using ixneVio.Api;

namespace ixneVio.ClassLib.Maps
{
	public class ObjectInsertedEventArgs : EventArgs 
	{
		public MetaItem MetaItem;
		public IMapObjectItem ObjectInstance;


		public ObjectInsertedEventArgs(MetaItem mi, IMapObjectItem moi) {
			this.MetaItem = mi;
			this.ObjectInstance = moi;
		}
		

	}
}
