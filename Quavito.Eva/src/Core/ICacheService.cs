using Quavito.Eva;
using Quavito.Eva.Core;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Routes single instances to the cache for their type and clears every cache it holds.
	/// </summary>
	public interface ICacheService : IApplicationBoundObject
	{
		/// <summary>
		/// Add the specified managed <paramref name="instance" />
		/// to the corresponding cache within the service.
		/// </summary>
		/// <param name="instance">The instance to be cached.</param>
		void Add(object instance);

		/// <summary>
		/// Remove the specified managed <paramref name="instance" />
		/// from the corresponding cache within the service.
		/// </summary>
		/// <param name="instance">The instance to be cached.</param>
		void Remove(object instance);

		/// <summary>
		/// Removes all objects from all <see cref="Cache">Caches</see>
		/// contained within the service.
		/// </summary>
		void Clear();
	}
}
