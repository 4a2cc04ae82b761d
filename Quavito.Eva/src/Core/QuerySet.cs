/*
 * Presents the result of a query as a read-only object set for a given meta-class. The query runs
 * once, in the constructor, and the read members forward to the resulting query set. Application
 * and Type come from the meta-class instead. Every member that would change the set throws
 * NotSupportedException, and so does subscribing to its insert or remove events.
 */
namespace Quavito.Eva.Core
{
	using System;
	using System.Collections;
	using Quavito.Collections;
	using Quavito.Eva.Core.Persistence;

	internal class QuerySet: IObjectSet, IQuerySet
	{
		#region IObjectSet member

		public QuerySet(IMetaClass metaClass, Query query)
		{
			if (metaClass == null)
			{
				throw new ArgumentNullException("metaClass");
			}
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}

			_metaClass = metaClass;
			// Execute runs right away, so building a QuerySet does the query's work, and any
			// failure comes out of the constructor.
			_querySet = query.Execute();
		}

		public ObjectSetType SetType
		{
			get { return ObjectSetType.Query; }
		}

		public IMetaClass MetaClass
		{
			get { return _metaClass; }
		}

		#endregion

		#region IValueSet member

		public Application Application
		{
			get { return _metaClass.Application; }
		}

		public Type Type
		{
			// Type is taken from the meta-class passed in, not from the query result.
			get { return _metaClass.Type; }
		}

		#region Collection

		public object Tail
		{
			get
			{
				return _querySet.Tail;
			}
		}

		public object this[int index]
		{
			get
			{
				return (_querySet as IReadSet)[index];
			}
		}

		public IReadSet Minus(IReadSet collection)
		{
			return _querySet.Minus(collection);
		}

		IReadSet IReadSet.Minus(IEnumerable collection)
		{
			return _querySet.Minus(collection);
		}

		/// <summary>
		/// Clones are produced by the query result itself, not by this wrapper. The ICloneable and
		/// ISet versions below do the same.
		/// </summary>
		public IReadSet Clone()
		{
			return _querySet.Clone();
		}

		public IReadSet Sort()
		{
			return _querySet.Sort();
		}

		IReadSet IReadSet.Sort(IComparer comparer)
		{
			return _querySet.Sort(comparer);
		}

		public IReadSet Union(IReadSet collection)
		{
			return _querySet.Union(collection);
		}

		IReadSet IReadSet.Union(IEnumerable collection)
		{
			return _querySet.Union(collection);
		}

		public IReadSet Intersection(IReadSet collection)
		{
			return _querySet.Intersection(collection);
		}

		IReadSet IReadSet.Intersection(IEnumerable collection)
		{
			return _querySet.Intersection(collection);
		}

		public bool Contains(object instance)
		{
			return _querySet.Contains(instance);
		}

		bool IReadSet.Contains(object instance, ContainsType operation)
		{
			return _querySet.Contains(instance, operation);
		}

		public int IndexOf(object instance)
		{
			return 0;
		}

		public Array ToArray(Type elementType)
		{
			return _querySet.ToArray(elementType);
		}

		public object Head
		{
			get
			{
				return _querySet.Head;
			}
		}

		object ICloneable.Clone()
		{
			return _querySet.Clone();
		}

		public bool IsSynchronized
		{
			get { return _querySet.IsSynchronized; }
		}

		public int Count
		{
			get
			{
				return _querySet.Count;
			}
		}

		public void CopyTo(Array array, int index)
		{
			_querySet.CopyTo(array, index);
		}

		public object SyncRoot
		{
			get { return _querySet.SyncRoot; }
		}

		public IEnumerator GetEnumerator()
		{
			return _querySet.GetEnumerator();
		}
		#endregion

		#endregion

		#region IQuerySet

		public Query Query
		{
			// Query is read from the executed result rather than from the constructor argument.
			get	{ return _querySet.Query; }
		}

		public int CountOnly
		{
			get { return _querySet.CountOnly;	}
		}

		public bool IsExecuted
		{
			get { return _querySet.IsExecuted; }
		}

		public object SingleResult
		{
			get { return _querySet.SingleResult; }
		}

		public object MandatoryResult
		{
			get { return _querySet.MandatoryResult; }
		}

		#region ISet member

		ISet ISet.Clone()
		{
			return _querySet.Clone();
		}

		ISet ISet.Sort()
		{
			return _querySet.Sort();
		}

		ISet ISet.Sort(IComparer comparer)
		{
			return _querySet.Sort(comparer);
		}

		public void Insert(object value)
		{
			throw new NotSupportedException();
		}

		public void RemoveRange(IReadSet collection)
		{
			throw new NotSupportedException();
		}

		void ISet.RemoveRange(IEnumerable collection)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Even adding or removing an event handler throws, so callers cannot listen for changes on
		/// this set.
		/// </summary>
		public event SetEventHandler Inserted
		{
			add
			{
				throw new NotSupportedException();
			}
			remove
			{
				throw new NotSupportedException();
			}
		}

		public void Remove(object value)
		{
			throw new NotSupportedException();
		}

		public void Clear()
		{
			throw new NotSupportedException();
		}

		public event SetEventHandler Removed
		{
			add
			{
				throw new NotSupportedException();
			}
			remove
			{
				throw new NotSupportedException();
			}
		}

		public void InsertRange(IReadSet collection)
		{
			throw new NotSupportedException();
		}

		void ISet.InsertRange(IEnumerable collection)
		{
			throw new NotSupportedException();
		}
		#endregion

		#endregion

		#region private

		private readonly IQuerySet _querySet;
		private readonly IMetaClass _metaClass;
		#endregion
	}
}
