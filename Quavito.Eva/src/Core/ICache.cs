using System;
using Quavito.Eva;
using Quavito.Eva.Core;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Defines the methods that a cache for an <see cref="IMetaClass"/>
	/// must implement.
	/// </summary>
	public interface ICache : IApplicationBoundObject, IDisposable
	{
		/// <summary>
		/// Add the specified managed <paramref name="instance"/>
		/// to this cache.
		/// </summary>
		/// <param name="instance">The instance to be cached.</param>
		void Add(object instance);

		/// <summary>
		/// Add the specified managed <paramref name="instance"/>
		/// to this cache.  Conditionally caches the references of the instance.
		/// </summary>
		/// <param name="instance">The instance to be cached.</param>
		/// <param name="cacheReferences">The bool to indicate whether or not
		/// the instances that it references should also be cached.</param>
		void Add(object instance, bool cacheReferences);

		/// <summary>
		/// Adds the specified managed <paramref name="instances" />
		/// to this cache.
		/// </summary>
		/// <param name="instances">The instances to be cached.</param>
		void AddRange(System.Collections.IEnumerable instances);
		/// <summary>
		/// Overload of AddRange where cacheReferences chooses, as in Add(object, bool), whether
		/// instances referenced by each item are cached too.
		/// </summary>
		void AddRange(System.Collections.IEnumerable instances, bool cacheReferences);

		/// <summary>
		/// Removes the specified managed <paramref name="instance" />
		/// from this cache.
		/// </summary>
		/// <param name="instance">The instance to be removed.</param>
		void Remove(object instance);

		/// <summary>
		/// Removes the specified managed <paramref name="instances" />
		/// from this cache.
		/// </summary>
		/// <param name="instances">The instances to be removed.</param>
		void RemoveRange(System.Collections.IEnumerable instances);

		/// <summary>
		/// Determines if the specified <paramref name="instance" />
		/// exists within this cache.
		/// </summary>
		/// <param name="instance">The instance to seek.</param>
		/// <returns>A <code>Boolean</code> indicating the existence
		/// of the <paramref name="instance" />.</returns>
		bool Contains(object instance);

		/// <summary>
		/// Reevaluates the specifed <paramref name="instance"/> in the cache.
		/// This should be called in response to property that affects
		/// filtering, sorting or index positioning.
		/// </summary>
		/// <param name="instance">The instance to reevaluate.</param>
		void Reevaluate(object instance);

		/// <summary>
		/// Removes all objects from the cache.
		/// </summary>
		void Clear();

		/// <summary>
		/// Chooses whether cached instances are compared with Equals rather than by another
		/// comparison.
		/// </summary>
		bool UseEqualsForCompare { get; set;}

		/// <summary>
		/// The type whose instances this cache holds.
		/// </summary>
		Type CacheType { get; }
	}
}
