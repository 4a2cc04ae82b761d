/*
 * Caches the objects of a single meta class with Timed strategy and carries the time at which
 * CacheManager should clear it. The clear time is reset to now plus the configured seconds
 * whenever an item or the meta class arrives while the cache is empty. The period therefore runs
 * from the first entry rather than from construction.
 */
namespace Quavito.Eva.Core.Persistence.Caching
{
	 
	using System;
	using Quavito.Eva.Core.Persistence.Common;
	using Quavito.Goma.Attributes;

	
	internal class TimedCache: Cache
	{
		DateTime _nextClearCacheTime;
		MetaClass _metaClass;
		int _cacheTimeInSeconds;

		
		internal TimedCache(MetaClass metaClass, int cacheTimeInSeconds)
		{
			_metaClass = metaClass;
			_cacheTimeInSeconds = cacheTimeInSeconds;
			_nextClearCacheTime = DateTime.Now.AddSeconds(_cacheTimeInSeconds);
		}

		public override void Clear()
		{
			base.Clear ();
		}
		
		public override bool CheckedAdd(CacheableItem cacheableItem, MetaClass metaClass)
		{
			// Matches the meta class by reference. This overload resets the clear time but does
			// not ask CacheManager to schedule clearing.
			if (ReferenceEquals(metaClass, _metaClass) && 
				metaClass.CacheStrategy.CacheStrategyType == CacheStrategyType.Timed)
			{
				if (IsEmpty)
				{
					_nextClearCacheTime = DateTime.Now.AddSeconds(_cacheTimeInSeconds);
				}
				base.CheckedAdd(cacheableItem, metaClass);
				return true;
			}
			return false;
		}

		public override bool CheckedAdd(Data cachedItem, MetaClassCache dataCache, ref bool addToClearCall)
		{
			MetaClass  metaClass = cachedItem.MetaClass;
			if (ReferenceEquals(metaClass, _metaClass) &&  cachedItem.MetaClass.CacheStrategy.CacheStrategyType == CacheStrategyType.Timed)
			{
				if (IsEmpty)
				{
					_nextClearCacheTime = DateTime.Now.AddSeconds(_cacheTimeInSeconds);
					// With 60 seconds and a first item at 10:00:00, the cache is scheduled for
					// clearing at 10:01:00.
					addToClearCall = true;
				}
				base.CheckedAdd(cachedItem, dataCache, ref addToClearCall);
				return true;
			}
			return false;
		}

		public override bool CheckedAddMetaClass(MetaClass mc, ref bool addToClearCall)
		{
			if (ReferenceEquals(mc, _metaClass) && mc.CacheStrategy.CacheStrategyType == CacheStrategyType.Timed)
			{
				if (IsEmpty)
			    {
			        _nextClearCacheTime = DateTime.Now.AddSeconds(_cacheTimeInSeconds);
			        addToClearCall = true;
			    }
				base.CheckedAddMetaClass (mc, ref addToClearCall);
				return true;
			}
			return false;
		}

	
	 
		public DateTime ClearCacheTime
		{
			get
			{
				return _nextClearCacheTime;
			}
		}
	
		internal MetaClass MetaClass
		{
			get
			{
				return _metaClass;
			}
		}

	}

}
