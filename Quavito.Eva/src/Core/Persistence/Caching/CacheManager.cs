/*
 * Routes cache operations for one context over an ordered list of caches. Items and meta classes
 * go to the first cache that accepts them, query bookkeeping goes to the first TransactionCache,
 * and removal and clearing reach every cache. Add keeps ContextCache entries at the front and
 * TimedCache entries right behind them, so those caches get the first chance to claim an item. A
 * cache that asks to be scheduled is kept in a list sorted by clear time, and StartTransaction
 * clears those whose time has passed.
 */
namespace Quavito.Eva.Core.Persistence.Caching
{
	 
	using System;
	using System.Collections;
	using System.Globalization;
	using Quavito.Eva.Core.Persistence.Common;
	using Quavito.Eva.Core.Persistence.Criterions;

	internal class CacheManager
	{
		
		private Context _context;
		ArrayList _caches = new ArrayList();
		/// <summary>
		/// Sorted ascending by ClearCacheTime, so StartTransaction only has to inspect the front.
		/// </summary>
		readonly ArrayList _clearTimeCaches = new ArrayList();
		/// <summary>
		/// Orders timed caches by clear time, earliest first; equal times compare as 0.
		/// </summary>
		private class TimedCacheComparer : IComparer
		{
			public virtual int Compare(object a, object b)
			{
				TimedCache cacheA = (TimedCache)a;
				TimedCache cacheB = (TimedCache)b;
				if (cacheA.ClearCacheTime > cacheB.ClearCacheTime)
					return 1;
				if (cacheA.ClearCacheTime < cacheB.ClearCacheTime)
					return -1;
				return 0;
			}
		}
		public CacheManager(Context context)
		{
			_context = context;
		}

		public void StartTransaction()
		{
			DateTime dt = DateTime.Now;
			if (GomaTrace.CachingTimedCacheSwitch.TraceInfo)
			    GomaTrace.WriteLine(_context,
			                        "StartTransaction, current time: " +
			                        dt.ToString("mm:ss.fff", CultureInfo.CurrentCulture), GomaTrace.CachingTimedCacheSwitch.Category);
			if (GomaTrace.CachingTimedCacheSwitch.TraceVerbose)
			{
				GomaTrace.WriteLine(_context, "List of caches", GomaTrace.CachingTimedCacheSwitch.Category);
				foreach (TimedCache  cache in _clearTimeCaches)
				{
					GomaTrace.WriteLine(_context,
					                    "Cache of meta class: " + cache.MetaClass.Name + ", clear time: " +
					                    cache.ClearCacheTime.ToString("mm:ss.fff", CultureInfo.CurrentCulture), GomaTrace.CachingTimedCacheSwitch.Category);
				}
			}
			// Clears due caches from the front. With clear times 10:00 and 10:05 and a current
			// time of 10:03, the first is cleared and removed, and the loop stops at the second.
			while (_clearTimeCaches.Count > 0)
			{
				TimedCache  cache = (TimedCache )_clearTimeCaches[0];

				if (cache.ClearCacheTime > dt)
				{
					return;
				}
				
				if (GomaTrace.CachingTimedCacheSwitch.TraceInfo)
					GomaTrace.WriteLine(_context,  "Clear cache of meta class: " + cache.MetaClass.Name + ", clear time: " + 
					                    dt.ToString("mm:ss.fff", CultureInfo.CurrentCulture), GomaTrace.CachingTimedCacheSwitch.Category);
	
				
				cache.Clear();
			
				_clearTimeCaches.RemoveAt(0);
			}
		}

		public void Add(ICache cache)
		{
			if (cache is ContextCache)
			{
				_caches.Insert(0, cache);
				return;
			}
			if (cache is TimedCache )
			{
				// With no ContextCache at the front, the timed cache simply goes first. Otherwise
				// it is placed before the first entry that is not a ContextCache, or appended if
				// all entries are.
				if (_caches.Count == 0 || !(_caches[0] is ContextCache))
				{
					_caches.Insert(0, cache);
					return;
				}
				bool added = false;
				for (int idx = 0; idx < _caches.Count; idx ++)
				{
					if (!(_caches[idx] is ContextCache))
					{
						_caches.Insert(idx, cache);
						added = true;
						break;
					}
				}
				if (!added)
					_caches.Add(cache);
				return;
			}
			// Any other cache type is appended, behind all context and timed caches.
			_caches.Add(cache);
		}

		public void Remove(ICache cache)
		{
			cache.Clear();
			_caches.Remove(cache);
		}

		public void AddMetaClass(MetaClass mc)
		{
			for (int idx = 0; idx < _caches.Count; idx++)
			{
				bool addToClearCall = false;
				ICache cache = (ICache)_caches[idx]; 
				// Null entries are skipped. Only the first accepting cache gets the meta class,
				// and it is scheduled for clearing if it asks to be.
				if (cache != null && cache.CheckedAddMetaClass(mc, ref addToClearCall))
				{
					if (addToClearCall)
					    AddToClearCall(cache);
					return;
				}
			}
			
		}

		public Object GetQueryResult(Query query)
		{			
			// Only the first TransactionCache in the list is consulted; the result is null when
			// there is none.
			for (int idx = 0; idx < _caches.Count; idx++)
			{
				TransactionCache  cache = _caches[idx] as TransactionCache ; 
				if (cache != null)
					return cache.GetQueryResult(query);
			}
			return null;
		}

		public void AddQueryResult(Query query, Object result)
		{
			for (int idx = 0; idx < _caches.Count; idx++)
			{
				TransactionCache  cache = _caches[idx] as TransactionCache ; 
				if (cache != null)
				{
					cache.AddQueryResult(query, result);
					return;
				}
			}
		}

		public ArrayList GetQueries(MetaClass metaClass)
		{
			for (int idx = 0; idx < _caches.Count; idx++)
			{
				TransactionCache  cache = _caches[idx] as TransactionCache ;
				if (cache != null)
					return cache.GetQueries(metaClass);
			}
			// Returns an empty list rather than null when no TransactionCache exists.
			return new ArrayList();
		}

		public void AddQuery(MetaClass metaClass, Query query)
		{
			for (int idx = 0; idx < _caches.Count; idx++)
			{
				TransactionCache  cache = _caches[idx]  as TransactionCache ;
				if (cache != null)
				{
					cache.AddQuery(metaClass, query);
					return;
				}
			}
		}

		public bool CheckedAdd(CacheableItem cacheableItem, MetaClass metaClass)
		{
			for (int idx = 0; idx < _caches.Count; idx++)
			{
				ICache  cache = (ICache )_caches[idx];
				if (cache.CheckedAdd(cacheableItem, metaClass))
					return true;
			}

			return false;
		}

		public bool CheckedAdd(Data cachedItem, MetaClassCache dataCache)
		{
			for (int idx = 0; idx < _caches.Count; idx++)
			{
				ICache  cache = (ICache )_caches[idx];
				bool addToClearCall = false;

				// Listeners are notified through the context only when some cache accepted the
				// item.
				if (cache.CheckedAdd(cachedItem, dataCache, ref addToClearCall))
				{
					if (addToClearCall) AddToClearCall(cache);
					_context.RaiseInstanceCached(null, cachedItem);
					return true;
				}
			}
			return false;
		}

		public void RemoveEntry(Data cachedItem)
		{
			// Unlike adding, removal is offered to every cache.
			foreach (ICache  cache in _caches)
			{
				cache.Remove(cachedItem);
			}
		}

		public void Clear()
		{
			foreach (ICache  cache in _caches)
			{
				cache.Clear();
			}
		}

		void AddToClearCall(ICache cache)
		{
			_clearTimeCaches.Add(cache);
			_clearTimeCaches.Sort(new TimedCacheComparer());
		}
	}
}
