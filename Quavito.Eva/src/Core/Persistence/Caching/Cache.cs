/*
 * Tracks which data objects, cacheable items, whole meta classes and query results are registered,
 * and undoes those registrations on Clear. Data objects are keyed by hash code with a reference
 * count, so only the first CheckedAdd puts an object into its class cache and only the matching
 * last Remove takes it out. Cacheable items are counted once each through IncrCacheCount, which
 * Clear reverses.
 */
namespace Quavito.Eva.Core.Persistence.Caching
{
	using System;
	using System.Collections;
	using Quavito.Eva.Core.Persistence.Common;

	internal class Cache : ICache
	{
		private readonly Hashtable _cachedMetaClasses	= new Hashtable();
		private readonly Hashtable _cachedItems			= new Hashtable();
		private readonly Hashtable _cacheableItems		= new Hashtable();
		private readonly Hashtable _cachedCounter		= new Hashtable();
		private readonly Hashtable _cachedQueryResults	= new Hashtable();
		private readonly Hashtable _cachedQueryPerMetaClass = new Hashtable();

		internal Cache()
		{
		}
 		/// <summary>
 		/// The ref flag is never read, and the result is true in every case.
 		/// </summary>
 		public virtual bool CheckedAddMetaClass(MetaClass mc, ref bool addToClearCall)
		{
			if(GomaTrace.CachingSwitch.TraceInfo)
				GomaTrace.WriteLine("SetAllObjectsCached: "+mc.Name, GomaTrace.CachingSwitch.Category);
			_cachedMetaClasses[mc] = mc;
			mc.DataCache.SetAllObjectsCached(true);
			return true;
		}

		public virtual bool CheckedAdd(CacheableItem cacheableItem, MetaClass dataCache)
		{
			// Registering an item twice raises its count only once, so the single decrement in
			// Clear balances it.
			if(!_cacheableItems.Contains(cacheableItem))
			{
				_cacheableItems.Add(cacheableItem, cacheableItem);
				cacheableItem.IncrCacheCount();
			}
			return true;
		}

		public virtual bool CheckedAdd(Data cachedItem, MetaClassCache dataCache, ref bool addToClearCall)
		{
			if (cachedItem == null)
			{
				throw new ArgumentNullException("cached Item not set");
			}
			int key = cachedItem.GetHashCode();

			// For example, two adds and then one Remove leave the counter at 1 and the object
			// still in its class cache; a second Remove drops it.
			if(!_cachedItems.Contains(key)) 
			{
				_cachedItems[key]   = cachedItem;
				_cachedCounter[key] = 1;
				dataCache.Add(cachedItem);
			}
			else
			{
				int cnt =(int)_cachedCounter[key];
				_cachedCounter[key]  = ++cnt;
			}
			return true;
		}
		public bool Remove(Data cachedItem)
		{
			if (cachedItem == null)
			{
				throw new ArgumentNullException("cached Item not set");
			}
			int key = cachedItem.GetHashCode();
			if(_cachedItems.Contains(key)) 
			{
				int cnt =(int)_cachedCounter[key];
				if(--cnt == 0)
				{
					_cachedItems.Remove(key);
					_cachedCounter.Remove(key);
					cachedItem.MetaClass.DataCache.Remove(cachedItem);
				}
				else
					_cachedCounter[key] = cnt;
			}
			return true;
		}

		public virtual void Clear()
		{
			foreach (CacheableItem cacheableItem in this._cacheableItems.Values) 
			{
				cacheableItem.DecrCacheCount();
			}
			this._cacheableItems.Clear();
			foreach (Data value in this._cachedItems.Values) 
			{
				value.MetaClass.DataCache.Remove(value);
			}
			foreach (MetaClass metaClass in this._cachedMetaClasses.Values) 
			{
				metaClass.DataCache.SetAllObjectsCached(false);
				if(GomaTrace.CachingSwitch.TraceInfo)
					GomaTrace.WriteLine("Clear cache mc: "+metaClass.Name, GomaTrace.CachingSwitch.Category);
			}
			this._cachedItems.Clear();
			this._cachedCounter.Clear();
		}
		public ArrayList GetQueries(MetaClass metaClass)
		{
			// For an unknown class the returned list is new and not stored, so adding to it has no
			// lasting effect. AddQuery stores its own list in that case.
			if (_cachedQueryPerMetaClass.Contains(metaClass))
				return _cachedQueryPerMetaClass[metaClass] as ArrayList;
			else
				return new ArrayList();
		}
		public void AddQuery(MetaClass metaClass, Query query)
		{
			ArrayList queries = GetQueries(metaClass);
			if (queries==null||queries.Count==0)
			{
				queries = new ArrayList();
				_cachedQueryPerMetaClass[metaClass] = queries;
			}
			queries.Add(query);
		}
		internal bool IsEmpty
		{
			get {	return (_cachedItems.Count == 0 && _cachedMetaClasses .Count == 0);	}
		}
		public object GetQueryResult(Query query)
		{
			// Hashtable lookups return null for a missing key, so null means no stored result in
			// either case.
			if(_cachedQueryResults.Count > 0)
				return _cachedQueryResults[query.HashValue];

			return null;
		}
		public void AddQueryResult(Query query, object result)
		{
			_cachedQueryResults[query.HashValue] = result;
		}
	}
}
