/*
 * Counts the cache registrations of an item, which counts as cached while that number is above
 * zero.
 */
namespace Quavito.Eva.Core.Persistence.Caching {
	public abstract class CacheableItem
	{
		private int _cacheCount;
		public int CacheCount 
		{
			get	{	return _cacheCount;	}
		}
		public bool IsCached 
		{
			get {	return _cacheCount > 0;	}
		}
		public void IncrCacheCount()
		{
			_cacheCount++;
		}
		public virtual int DecrCacheCount()
		{
			_cacheCount--;
			return _cacheCount;

		}


	}
}
