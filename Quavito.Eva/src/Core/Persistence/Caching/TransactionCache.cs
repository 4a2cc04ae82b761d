/*
 * A Cache with only a constructor; CacheManager sends query bookkeeping to it.
 */
namespace Quavito.Eva.Core.Persistence.Caching
{
	using Quavito.Eva.Core.Persistence.Common;
	 
	using Quavito.Eva.Core.Persistence.Criterions;
	using Quavito.Goma.Attributes;

 
	internal class TransactionCache: Cache 
	{

		internal TransactionCache()
		{
		}

	
	}

}
