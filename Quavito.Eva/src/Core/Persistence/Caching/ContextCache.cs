/*
 * Claims only items and meta classes whose cache strategy is Context and stores them through the
 * Cache base class. Returning true stops CacheManager from offering them to later caches.
 */
namespace Quavito.Eva.Core.Persistence.Caching
{
	using Quavito.Eva.Core.Persistence.Common;
	using Quavito.Eva.Core.Persistence.Criterions;

  
	internal class ContextCache: Cache 
	{

		public override bool CheckedAdd(CacheableItem cacheableItem, MetaClass dataCache)
		{
			if (dataCache.CacheStrategy.CacheStrategyType == Quavito.Goma.Attributes.CacheStrategyType.Context)
			{
				base.CheckedAdd(cacheableItem, dataCache);
				return true;
			}
			return false;
		}

		public override bool CheckedAdd(Data cachedItem, MetaClassCache dataCache, ref bool addToClearCall)
		{
			// Tests the item's own meta class; the dataCache argument only passes through to the
			// base class.
			if (cachedItem.MetaClass.CacheStrategy.CacheStrategyType  == Quavito.Goma.Attributes.CacheStrategyType.Context)
			{
				base.CheckedAdd(cachedItem, dataCache, ref addToClearCall);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Sets no clearing flag itself.
		/// </summary>
		public override bool CheckedAddMetaClass(MetaClass mc, ref bool addToClearCall)
		{
			if (mc.CacheStrategy.CacheStrategyType == Quavito.Goma.Attributes.CacheStrategyType.Context)
			{
				base.CheckedAddMetaClass(mc, ref addToClearCall);
				return true;
			}
			return false;
		}
		

	}

}
