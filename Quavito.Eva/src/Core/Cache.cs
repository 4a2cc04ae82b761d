using System;
using System.Collections;
using Quavito.Collections;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Provides cache.
	/// </summary>
	public class Cache : ICache, IApplicationBoundObject, IDisposable
	{
		/// <summary>
		/// Creates new cache.
		/// </summary>
		/// <param name="application">Application</param>
		/// <param name="cacheService">Service-providing cache</param>
		/// <param name="cacheType">Type of objects in cache</param>
		public Cache(Application application, ICacheService cacheService, Type cacheType) :
			this(application, cacheService)
		{
			if (cacheType == null)
				throw new ArgumentNullException("cacheType");

			_cacheType = cacheType;
		}

		/// <summary>
		/// Creates new cache.
		/// </summary>
		/// <param name="application"></param>
		/// <param name="cacheType"></param>
		public Cache(Application application, Type cacheType) : 
			this(application)
		{
			if (cacheType == null)
				throw new ArgumentNullException("cacheType");

			_cacheType = cacheType;
		}

		/// <summary>
		/// Creates new cache.
		/// </summary>
		/// <param name="application">Application</param>
		/// <param name="cacheService">Service-providing cache</param>
		public Cache(Application application, ICacheService cacheService) :
			this(application)
		{
			if (cacheService == null)
				throw new ArgumentNullException("cacheService");

			_cacheService = cacheService;
		}

		/// <summary>
		/// Creates new cache.
		/// </summary>
		/// <param name="application">Application</param>
		public Cache(Application application)
		{
			if (application == null)
				throw new ArgumentNullException("application");

			_application = application;
		}

		/// <summary>
		/// Finalizer.
		/// </summary>
		~Cache()
		{
			// Dispose sets _application to null, so this test skips clearing again for a cache
			// that was already disposed.
			if (_application != null)
			{
				// The external service may still be shared with live callers, so it is detached
				// before local clearing and left untouched here.
				_cacheService = null;
				Dispose();
			}
			GC.SuppressFinalize(this);
		}

		#region Class-Scope Variables

		private readonly CacheItemCollection _cacheItems = new CacheItemCollection();

		private ICacheService _cacheService;
		private Application _application;
		private Type _cacheType = null;
		private bool _useEqualsForCompare = false;

		#endregion

		#region ICache Members

		/// <summary>
		/// Application
		/// </summary>
		public Application Application
		{
			get { return _application; }
		}

		/// <summary>
		/// Type of objects in cache, null if poly-type cache.
		/// </summary>
		public Type CacheType
		{
			get { return _cacheType; }
		}

		/// <summary>
		/// Adds instance to cache.
		/// </summary>
		/// <param name="instance">Instance to add</param>
		/// <param name="cacheReferences">Indicates whether references to instance must also be cached</param>
		public void Add(object instance, bool cacheReferences)
		{
			if (instance == null)
				throw new ArgumentNullException("instance");
			// A null cache type marks a cache that accepts objects of any type, and otherwise
			// subclasses of the cache type are also accepted.
			if (_cacheType != null && !_cacheType.IsAssignableFrom(instance.GetType()))
				throw new ArgumentException("Type of instance does not match cache type.", "instance");

			InternalAdd(instance, cacheReferences);
		}

		/// <summary>
		/// Adds instance to cache.
		/// </summary>
		/// <param name="instance">Instance to add</param>
		public virtual void Add(object instance)
		{
			Add(instance, false);
		}

		/// <summary>
		/// Adds range of instances to cache.
		/// </summary>
		/// <param name="instances">Instances to add</param>
		public virtual void AddRange(IEnumerable instances)
		{
			AddRange(instances, false);
		}

		/// <summary>
		/// Adds range of instances to cache.
		/// </summary>
		/// <param name="instances">Instances to add</param>
		/// <param name="cacheReferences">Indicates whether references to instance must also be cached</param>
		public virtual void AddRange(IEnumerable instances, bool cacheReferences)
		{
			if (instances == null)
				throw new ArgumentNullException("instances");

			foreach (object instance in instances)
			{
				Add(instance, cacheReferences);
			}
		}

		/// <summary>
		/// Removes instance from cache.
		/// </summary>
		/// <param name="instance">Instance to remove</param>
		public virtual void Remove(object instance)
		{
			if (instance == null)
				throw new ArgumentNullException("instance");

			InternalRemove(instance);
		}

		/// <summary>
		/// Removes range of instances to cache.
		/// </summary>
		/// <param name="instances">Instances to remove</param>
		public virtual void RemoveRange(IEnumerable instances)
		{
			if (instances == null)
				throw new ArgumentNullException("instances");

			foreach (object instance in instances)
			{
				Remove(instance);
			}
		}

		/// <summary>
		/// Determines whether cache contains specified instance.
		/// </summary>
		/// <param name="instance">Instance to find</param>
		/// <returns>True if contained, false otherwise</returns>
		public bool Contains(object instance)
		{
			if (instance == null)
				throw new ArgumentNullException("instance");

			return (GetCacheItem(instance) != null);
		}

		/// <summary>
		/// Reevaluates references to instance.
		/// </summary>
		/// <param name="instance">Instance to reevaluate</param>
		public virtual void Reevaluate(object instance)
		{
			throw (new NotSupportedException());
		}

		/// <summary>
		/// Clears all items from cache.
		/// </summary>
		public void Clear()
		{
			do
			{
				// The loop works on a copy because dereferencing removes items from _cacheItems.
				CacheItemCollection items = _cacheItems.Clone();
				int remainingCount = items.Count;
				foreach (CacheItem item in items)
				{
					if (item.IsPrimary)
					{
						// Primary items are released first, so their dependent items drop their
						// reference counts through them.
						DereferenceCacheItem (item);
						remainingCount--;
					}
				}
				// When no primary item could be released in a pass, every remaining item is
				// dereferenced directly so the loop still makes progress.
				if (remainingCount == items.Count)
				{
					foreach (CacheItem item in items)
					{
						DereferenceCacheItem (item);
					}
				}
			} while (_cacheItems.Count > 0);
			if (_cacheService != null)
			{
				// The external service is cleared after the local items, which covers instances
				// that were never tracked here.
				_cacheService.Clear();
			}
		}

		/// <summary>
		/// Disposes cache.
		/// </summary>
		public void Dispose()
		{
			Clear();
			_application = null;
			_cacheService = null;
			_cacheType = null;
		}

		#endregion

		/// <summary>
		/// Internally adds instance to cache
		/// </summary>
		/// <param name="instance">Instance to add</param>
		/// <param name="cacheReferencedInstances">Determines whether referenced instances of instance must also be cached</param>
		/// <returns>Cache item holding instance</returns>
		/// <exception cref="ArgumentNullException">Thrown if instance is null</exception>
		protected virtual CacheItem InternalAdd(object instance, bool cacheReferencedInstances)
		{
			// Adding an instance that is already cached raises its reference count, so it takes
			// one Remove for each Add to evict it.
			return ReferenceCacheItem(instance, true);
		}

		/// <summary>
		/// Internally removes instance from cache
		/// </summary>
		/// <param name="instance">Instance to remove</param>
		/// <exception cref="ArgumentNullException">Thrown if instance is null</exception>
		/// <exception cref="ArgumentException">Thrown if instance cannot be removed</exception>
		protected virtual void InternalRemove(object instance)
		{
			CacheItem item = GetCacheItem(instance);
			if (item == null)
				throw new ArgumentException("Can not remove instance from cache.", "instance");
			if (item.IsPrimary == false)
				throw new ArgumentException("Removal of non primary cache item not supported.", "instance");

			DereferenceCacheItem(item);
		}

		/// <summary>
		/// Associates cache item that wraps instance
		/// </summary>
		/// <param name="instance">Instance to wrap</param>
		/// <param name="isPrimary">Indicates whether cache item is primary cache item</param>
		/// <returns>Associated cache item</returns>
		/// <exception cref="ArgumentNullException">Thrown if instance is null</exception>
		protected CacheItem ReferenceCacheItem(object instance, bool isPrimary)
		{
			if (instance == null)
				throw new ArgumentNullException("instance");

			CacheItem cacheItem = GetCacheItem(instance);
			if (cacheItem != null)
			{
				// An item can be promoted from secondary to primary, and it is never demoted.
				if (!cacheItem.IsPrimary)
				{
					if (isPrimary)
						cacheItem.IsPrimary = true;
				}
				cacheItem.IncReference();
			}
			else
			{
				cacheItem = new CacheItem(instance, isPrimary);
				if (_cacheService != null)
				{
					// The service is told only on the first reference, so it sees each instance
					// once.
					_cacheService.Add(instance);
				}
				_cacheItems.Add(cacheItem);
			}

			return cacheItem;
		}

		/// <summary>
		/// Gets cache item for instance
		/// </summary>
		/// <param name="instance">Instance</param>
		/// <returns>Cache item if found, null otherwise</returns>
		/// <exception cref="ArgumentNullException">Thrown if instance is null</exception>
		protected CacheItem GetCacheItem(object instance)
		{
			CacheItem cacheItem = null;
			if (instance == null)
				throw new ArgumentNullException("instance");

			// The Equals search is linear in the cache size, while the default lookup uses the
			// Hashtable key, which depends on Equals and GetHashCode of the instance.
			if (_useEqualsForCompare)
			{
				foreach (CacheItem item in _cacheItems)
				{
					if (instance.Equals(item.Instance))
					{
						cacheItem = item;
						break;
					}
				}
			}
			else
			{
				cacheItem = _cacheItems[instance];
			}

			return cacheItem;
		}

		/// <summary>
		/// De-references cache item
		/// </summary>
		/// <param name="instance">Instance to un-ref</param>
		/// <exception cref="ArgumentNullException">Thrown if instance is null</exception>
		/// <exception cref="ArgumentException">Thrown if item for instance cannot be found</exception>
		protected void DereferenceCacheItem(object instance)
		{
			if (instance == null)
				throw new ArgumentNullException("instance");

			CacheItem cacheItem = GetCacheItem(instance);
			if (cacheItem == null)
				throw new ArgumentException("Can not de-reference cache item.", "instance");
			DereferenceCacheItem(cacheItem);
		}

		/// <summary>
		/// De-references cache item
		/// </summary>
		/// <param name="cacheItem">Cache item</param>
		/// <exception cref="ArgumentNullException">Thrown if cacheItem is null</exception>
		protected void DereferenceCacheItem(CacheItem cacheItem)
		{
			if (cacheItem == null)
				throw new ArgumentNullException("cacheItem");

			// Dependent items are released only when this item's count reaches zero.
			if (cacheItem.DecReference() == 0)
			{
				foreach (CacheItem dependentCacheItem in cacheItem.DependentItems)
				{
					DereferenceCacheItem(dependentCacheItem);
				}
				if (_cacheService != null)
				{
					_cacheService.Remove(cacheItem.Instance);
				}
				_cacheItems.Remove(cacheItem);
				cacheItem.Dispose();
			}
		}

		/// <summary>
		/// Gets or sets value indicating whether to use <code>Equals</code> method for compare.
		/// </summary>
		public bool UseEqualsForCompare
		{
			get { return _useEqualsForCompare; }
			set { _useEqualsForCompare = value; }
		}
	}

	/// <summary>
	/// Item holding cache information about cached object.
	/// </summary>
	public sealed class CacheItem : IDisposable
	{
		/// <summary>
		/// Creates new cache item
		/// </summary>
		/// <param name="instance">Instance that item wraps</param>
		/// <param name="isPrimary">Determines whether cache item is primary cache item for instance</param>
		/// <exception cref="ArgumentNullException">Thrown if instance is null</exception>
		public CacheItem(object instance, bool isPrimary)
		{
			if (instance == null)
				throw new ArgumentNullException("instance");

			_instance = instance;
			_isPrimary = isPrimary;
		}

		#region Class-Scope Variables

		private object _instance;
		private CacheItemCollection _cacheItems = new CacheItemCollection();
		/// <summary>
		/// A new item starts with one reference, which stands for the reference of the caller that
		/// created it.
		/// </summary>
		private int _referenceCount = 1;
		private bool _isPrimary = false;

		#endregion

		/// <summary>
		/// Instance that item wraps
		/// </summary>
		public object Instance
		{
			get { return _instance; }
		}

		/// <summary>
		/// Determines whether cache item is a primary cache item for instance.
		/// </summary>
		public bool IsPrimary
		{
			get { return _isPrimary; }
			// The setter ignores the value given and always sets true, so IsPrimary = false has no
			// effect.
			set { _isPrimary = true; }
		}

		/// <summary>
		/// Collection of items that depend on this item.
		/// </summary>
		public CacheItemCollection DependentItems
		{
			get { return _cacheItems; }
		}

		/// <summary>
		/// Increments reference count of item
		/// </summary>
		/// <returns>Current reference count</returns>
		public int IncReference()
		{
			return (_referenceCount += 1);
		}

		/// <summary>
		/// Decrements reference count of item
		/// </summary>
		/// <returns>Current reference count</returns>
		public int DecReference()
		{
			return _referenceCount -= 1;
		}

		#region IDisposable Members

		/// <summary>
		/// Disposes instance.
		/// </summary>
		public void Dispose()
		{
			_cacheItems.Clear();
			_cacheItems = null;
			_instance = null;
			GC.SuppressFinalize(this);
		}

		#endregion
	}

	/// <summary>
	/// Collection of cache items
	/// </summary>
	public class CacheItemCollection : ICollection
	{
		private readonly Hashtable _cacheItems;

		/// <summary>
		/// Creates new cache items collection.
		/// </summary>
		public CacheItemCollection() :
			this(new Hashtable())
		{
		}

		/// <summary>
		/// Internal ctor.
		/// </summary>
		/// <param name="cacheItems">Cache items</param>
		private CacheItemCollection(Hashtable cacheItems)
		{
			_cacheItems = cacheItems;
		}

		/// <summary>
		/// Adds cache item instance to collection
		/// </summary>
		/// <param name="cacheItem">Cache item to add</param>
		public void Add(CacheItem cacheItem)
		{
			if (cacheItem == null)
				throw new ArgumentNullException("cacheItem");

			// Items are keyed by their instance, so adding a second item for the same instance
			// replaces the first.
			_cacheItems[cacheItem.Instance] = cacheItem;
		}

		/// <summary>
		/// Removes cache item instance from collection
		/// </summary>
		/// <param name="cacheItem">Cache item to remove</param>
		public void Remove(CacheItem cacheItem)
		{
			if (cacheItem == null)
				throw new ArgumentNullException("cacheItem");

			_cacheItems.Remove(cacheItem.Instance);
		}

		/// <summary>
		/// Determines whether collection contains item that wraps instance
		/// </summary>
		/// <param name="instance">Instance</param>
		/// <returns>True if contained, false otherwise</returns>
		public bool Contains(object instance)
		{
			return _cacheItems.ContainsKey(instance);
		}

		/// <summary>
		/// Returns cache item that wraps instance
		/// </summary>
		/// <param name="instance">Instance</param>
		/// <returns>Cache item, null if not contained</returns>
		/// <exception cref="ArgumentNullException">Thrown if instance is null</exception>
		public CacheItem this[object instance]
		{
			get 
			{ 
				if (instance == null)
					throw new ArgumentNullException("instance");

				return (CacheItem) _cacheItems[instance];
			}
		}

		/// <summary>
		/// Clones cache item collection
		/// </summary>
		/// <returns>Cloned cache item collection</returns>
		public CacheItemCollection Clone()
		{
			// This is a shallow clone in which the items are shared and only the table is new.
			return (new CacheItemCollection((Hashtable) _cacheItems.Clone()));
		}

		/// <summary>
		/// Clears cache item collection
		/// </summary>
		protected internal void Clear()
		{
			_cacheItems.Clear();
		}

		#region ICollection Members

		/// <summary>
		/// Gets a value indicating whether access to the cache-item collection is synchronized (thread-safe).
		/// </summary>
		public bool IsSynchronized
		{
			get { return _cacheItems.IsSynchronized; }
		}

		/// <summary>
		/// Count of items in cache item collection
		/// </summary>
		public int Count
		{
			get { return _cacheItems.Count; }
		}

		/// <summary>
		/// Copies cache items to array
		/// </summary>
		/// <param name="array">Array</param>
		/// <param name="index">Index</param>
		public void CopyTo(Array array, int index)
		{
			_cacheItems.Values.CopyTo(array, index);
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the cache-item collection.
		/// </summary>
		public object SyncRoot
		{
			get { return _cacheItems.SyncRoot; }
		}

		/// <summary>
		/// Gets the enumerator
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return _cacheItems.Values.GetEnumerator();
		}

		#endregion
	}
}
