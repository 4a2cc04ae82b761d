/*
 * Declares an internal cache that can add data items, cacheable items or whole meta classes, each
 * add reporting a bool. Items can be removed one at a time or the whole cache cleared.
 */
using Quavito.Eva.Core.Persistence;
using Quavito.Eva.Core.Persistence.Criterions;

namespace Quavito.Eva.Core.Persistence.Caching
{
	internal interface ICache
	{
		/// <summary>
		/// Cache: Add an instance
		/// </summary>
		bool CheckedAdd(Data item, MetaClassCache dataCache, ref bool addToClearCall);
        
		bool CheckedAdd(CacheableItem cacheableItem, MetaClass dataCache);
        
		bool Remove(Data cachedItem);
        
		bool CheckedAddMetaClass(MetaClass mc, ref bool addToClearCall);
        
		void Clear();
	}
}
