/*
 * Groups cached Data objects by the raw value of one field, built lazily on the first lookup and
 * dropped by Clear so that the next lookup rebuilds it.
 */
namespace Quavito.Eva.Core.Persistence.Caching
{
	using Quavito.Eva.Core.Persistence.Common;

	using System;
	using System.Collections;
	
		
	/// <summary>
	/// </summary>
	internal class CacheIndex
	{
		private Hashtable _dataCache = null;
		private readonly MetaField _field;
		
		public CacheIndex(MetaField field)
		{
			_field = field;
		}

		internal ICollection CheckIndex(Hashtable allData, Object value)
		{
			// The map is reused until Clear is called, even if allData has changed since it was
			// built.
			if (_dataCache == null)
			{
				if (GomaTrace.CacheAccessQuerySwitch.TraceVerbose)
					GomaTrace.WriteLine("calc index on field: " + _field.Name ,GomaTrace.AdapterAccessTag);
								
				_dataCache = new Hashtable();

				foreach (Data data in allData.Values)
				{
					Object objToSort = data.GetRawData(_field);
					ArrayList entries = _dataCache[objToSort] as ArrayList ;
					if (entries == null)
					{
						entries = new ArrayList();
						_dataCache[objToSort] = entries;
					}
					entries.Add(data);
				}
			}

			// Null when no object holds this value.
			return _dataCache[value]  as ICollection ;
		}

		internal void Clear()
		{
			_dataCache = null;
		}
	}

}
