using System;
using System.Collections;
using Quavito.Collections;
using Quavito.Services.Exceptions;
using Exception = Quavito.Services.Exceptions.Exception;

namespace Quavito.Eva.Core.Persistence
{
	/// <summary>
	/// The lazily loaded set of objects behind a query result and behind the 1:n / n:m relation field
	/// of one object (its <see cref="Source"/>). The query runs on the first read; enumeration yields
	/// the managed instances, <see cref="Elements"/> their data objects.
	/// </summary>
	public class InstanceRelation : Quavito.Collections.Set, IQuerySet
	{
		private readonly MetaClass _metaClass;
		private readonly MetaRelation _metaRelation;
		private readonly Query _query;
		private readonly Data _source;
		private bool _isLoaded = false;
		private bool _isModified = false;

		/// <summary>
		/// A query result: the objects of <paramref name="metaClass"/> that match the query.
		/// </summary>
		public InstanceRelation(MetaClass metaClass, Query query)
		{
			if (metaClass == null)
				throw new ArgumentNullException("metaClass");
			if (query == null)
				throw new ArgumentNullException("query");
			_metaClass = metaClass;
			_query = query;
		}

		/// <summary>
		/// The relation field <paramref name="metaRelation"/> of <paramref name="source"/>; the query
		/// selects the related objects.
		/// </summary>
		public InstanceRelation(MetaRelation metaRelation, Query query, Data source)
			: this(metaRelation.ReferencedClass, query)
		{
			if (source == null)
				throw new ArgumentNullException("source");
			_metaRelation = metaRelation;
			_source = source;
		}

		#region Properties

		public Data Source
		{
			get { return _source; }
		}

		public MetaRelation MetaRelation
		{
			get { return _metaRelation; }
		}

		public MetaClass MetaClass
		{
			get { return _metaClass; }
		}

		public Query Query
		{
			get { return _query; }
		}

		public bool IsLoaded
		{
			get { return _isLoaded; }
		}

		/// <summary>
		/// The data objects of the elements, loaded if needed; a copy, so callers may change the
		/// relation while walking it.
		/// </summary>
		public ArrayList Elements
		{
			get
			{
				ArrayList elements = new ArrayList(Count);
				foreach (object instance in this)
				{
					elements.Add(_metaClass.GetData(instance));
				}
				return elements;
			}
		}

		#endregion

		#region Loading

		internal void SetIsLoaded()
		{
			_isLoaded = true;
		}

		/// <summary>
		/// Takes the given data objects (null for none) as the loaded content, e.g. from a prefetch.
		/// </summary>
		internal void SetElements(ArrayList elements)
		{
			ArrayList instances = new ArrayList();
			if (elements != null)
			{
				foreach (Data data in elements)
				{
					instances.Add(data.Instance);
				}
			}
			_isLoaded = true;
			Refresh(instances);
		}

		/// <summary>
		/// Runs the query: in the cache when the query is a cache query or all objects of the class are
		/// cached, else in the database, joined with the objects created or changed in this context
		/// and not yet written. Then runs the prefetch queries over the result.
		/// </summary>
		internal void LoadRelation()
		{
			using (_metaClass.InternalContext.TxCheck(TXType.Read))
			{
				ArrayList rows = new ArrayList();
				bool inMemory = _query.CanSearchInMemory;
				if (_query.QuerySearchType == QuerySearchType.CacheQuery || (inMemory && !_query.FillSearchInCache && (_query.AllObjectsCached || _query.SimpleOidSearchOnCachedObject())))
				{
					_query.SearchCached(rows);
				}
				else
				{
					LoadFromDatabase(rows);
					if (inMemory && _query.QuerySearchType == QuerySearchType.DefaultQuery)
					{
						ArrayList local = new ArrayList();
						_query.SearchLocalCreatedChangedDeleted(local, true, true, false);
						foreach (Data data in local)
						{
							if (!rows.Contains(data))
								rows.Add(data);
						}
					}
				}

				ArrayList instances = new ArrayList();
				foreach (Data data in rows)
				{
					switch (data.State)
					{
						case DataState.Deleting:
						case DataState.DeletingCreated:
						case DataState.Deleted:
						case DataState.Invalid:
							break;
						default:
							instances.Add(data.Instance);
							break;
					}
				}
				// Marked loaded first: filling the set asks Contains, which would load again.
				_isLoaded = true;
				_isModified = false;
				Refresh(instances);

				if (!_query.PrefetchWasExecuted && Count > 0)
				{
					_query.PrefetchWasExecuted = true;
					foreach (PrefetchQuery prefetchQuery in _query.PrefetchQueries.Values)
					{
						if (!prefetchQuery.IsExecuted)
							prefetchQuery.Execute(Elements);
					}
				}
			}
		}

		/// <summary>
		/// Reads the rows of the query; a row already loaded in the context is kept (and refreshed if
		/// unchanged), a new one is cached and registered as loaded.
		/// </summary>
		private void LoadFromDatabase(ArrayList rows)
		{
			Column primaryKey = _metaClass.Table.PrimaryKey;
			ArrayList refreshed = null;
			DbAdapter.IQueryResult result = _query.QueryResult;
			try
			{
				while (result.MoveNext())
				{
					object[] values = result.Current();
					InstanceRow row = _metaClass.LookupLoadedData(values[primaryKey.Index]) as InstanceRow;
					if (row == null)
					{
						row = new InstanceRow(_metaClass.Table, values);
						_metaClass.AddLoadedData(row);
					}
					else if (row.Update(values))
					{
						if (refreshed == null)
							refreshed = new ArrayList();
						refreshed.Add(row);
					}
					_metaClass.Context.CacheManagement.CheckedAdd(row, _metaClass.DataCache);
					rows.Add(row);
				}
			}
			finally
			{
				result.Close();
			}
			if (refreshed != null)
				_metaClass.RaiseRefreshedOnObjecs(refreshed);
		}

		private void EnsureLoaded()
		{
			if (!_isLoaded)
				LoadRelation();
		}

		#endregion

		#region Restore and change state

		/// <summary>
		/// A copy of the current content, kept by a restore point of the source.
		/// </summary>
		internal InstanceRelation GetRestoreData()
		{
			InstanceRelation restore = _metaRelation != null
				? new InstanceRelation(_metaRelation, _query, _source)
				: new InstanceRelation(_metaClass, _query);
			restore._isLoaded = _isLoaded;
			restore._isModified = _isModified;
			restore.Refresh(this.ToInternalArray());
			return restore;
		}

		/// <summary>
		/// Puts back the content kept by <see cref="GetRestoreData"/>.
		/// </summary>
		internal void SetRestoreData(InstanceRelation restore)
		{
			_isLoaded = restore._isLoaded;
			_isModified = restore._isModified;
			Refresh(restore.ToInternalArray());
		}

		private ArrayList ToInternalArray()
		{
			ArrayList list = new ArrayList();
			IEnumerator enumerator = base.GetEnumerator();
			while (enumerator.MoveNext())
				list.Add(enumerator.Current);
			return list;
		}

		public bool IsModified()
		{
			return _isModified;
		}

		#endregion

		#region Changing

		/// <summary>
		/// Adds an object. In a relation, the object's reference back to the source is set too, so
		/// both sides stay consistent.
		/// </summary>
		public override void Insert(object instance)
		{
			if (instance == null)
				throw new ArgumentNullException("instance");
			Data data = _metaClass.GetData(instance);
			if (InsertData(data) && _metaRelation != null)
			{
				MetaReference otherReference = _metaRelation.OtherReference;
				if (otherReference != null && !Object.ReferenceEquals(data[otherReference.Field], _source.Instance))
				{
					data[otherReference.Field] = _source.Instance;
				}
			}
		}

		/// <summary>
		/// Removes an object. In a relation, the object's reference back to the source is cleared if it
		/// still points to the source.
		/// </summary>
		public override void Remove(object instance)
		{
			if (instance == null)
				throw new ArgumentNullException("instance");
			Data data = _metaClass.GetData(instance);
			if (RemoveData(data) && _metaRelation != null)
			{
				MetaReference otherReference = _metaRelation.OtherReference;
				if (otherReference != null && Object.ReferenceEquals(data[otherReference.Field], _source.Instance))
				{
					data[otherReference.Field] = null;
				}
			}
		}

		/// <summary>
		/// Adds the data's object in memory and raises the change on the source; false if it was
		/// already there.
		/// </summary>
		protected internal virtual bool InsertData(Data data)
		{
			EnsureLoaded();
			object instance = data.Instance;
			if (base.Contains(instance))
				return false;
			if (_source != null)
			{
				_source.StoreRelation(_metaRelation.Field, this);
				_source.RaiseChanging(this, _metaRelation.Field, ChangeType.Add, instance, instance, _source.Instance);
			}
			base.Insert(instance);
			_isModified = true;
			if (_source != null)
				_source.RaiseChanged(this, _metaRelation.Field, ChangeType.Add, instance, instance, _source.Instance);
			return true;
		}

		/// <summary>
		/// Removes the data's object in memory and raises the change on the source; false if it was
		/// not there.
		/// </summary>
		protected internal virtual bool RemoveData(Data data)
		{
			EnsureLoaded();
			object instance = data.Instance;
			if (!base.Contains(instance))
				return false;
			if (_source != null)
			{
				_source.StoreRelation(_metaRelation.Field, this);
				_source.RaiseChanging(this, _metaRelation.Field, ChangeType.Remove, instance, instance, _source.Instance);
			}
			base.Remove(instance);
			_isModified = true;
			if (_source != null)
				_source.RaiseChanged(this, _metaRelation.Field, ChangeType.Remove, instance, instance, _source.Instance);
			return true;
		}

		#endregion

		#region Reading (loads first)

		public new int Count { get { EnsureLoaded(); return base.Count; } }
		public new object this[int index] { get { EnsureLoaded(); return base[index]; } }
		public new object Head { get { EnsureLoaded(); return base.Head; } }
		public new object Tail { get { EnsureLoaded(); return base.Tail; } }
		public new int IndexOf(object instance) { EnsureLoaded(); return base.IndexOf(instance); }
		public new IReadSet Union(IEnumerable collection) { EnsureLoaded(); return base.Union(collection); }
		public new IReadSet Union(IReadSet collection) { EnsureLoaded(); return base.Union(collection); }
		public new IReadSet Intersection(IEnumerable collection) { EnsureLoaded(); return base.Intersection(collection); }
		public new IReadSet Intersection(IReadSet collection) { EnsureLoaded(); return base.Intersection(collection); }
		public new IReadSet Minus(IEnumerable collection) { EnsureLoaded(); return base.Minus(collection); }
		public new IReadSet Minus(IReadSet collection) { EnsureLoaded(); return base.Minus(collection); }
		public new ISet Sort(IComparer comparer) { EnsureLoaded(); return base.Sort(comparer); }
		public new ISet Sort() { EnsureLoaded(); return base.Sort(); }
		IReadSet IReadSet.Sort(IComparer comparer) { return Sort(comparer); }
		IReadSet IReadSet.Sort() { return Sort(); }
		public new Array ToArray(Type elementType) { EnsureLoaded(); return base.ToArray(elementType); }
		public new void CopyTo(Array array, int index) { EnsureLoaded(); base.CopyTo(array, index); }
		public override ISet Clone() { EnsureLoaded(); return base.Clone(); }
		IReadSet IReadSet.Clone() { return Clone(); }
		object ICloneable.Clone() { return Clone(); }
		public override IEnumerator GetEnumerator() { EnsureLoaded(); return base.GetEnumerator(); }
		protected override bool ContainsIdentity(object instance) { EnsureLoaded(); return base.ContainsIdentity(instance); }
		protected override bool ContainsEquality(object instance) { EnsureLoaded(); return base.ContainsEquality(instance); }

		#endregion

		#region IQuerySet Members

		/// <summary>
		/// The number of matching objects; counted in the database unless already loaded.
		/// </summary>
		public int CountOnly
		{
			get
			{
				if (_isLoaded)
					return base.Count;
				Query countQuery = _query.Clone();
				countQuery.QueryFunctionType = QueryFunctionType.Count;
				using (_metaClass.InternalContext.TxCheck(TXType.Read))
				{
					DbAdapter.IQueryResult result = countQuery.QueryResult;
					try
					{
						return result.MoveNext() ? Convert.ToInt32(result.Current()[0]) : 0;
					}
					finally
					{
						result.Close();
					}
				}
			}
		}

		public bool IsExecuted
		{
			get { return _isLoaded; }
		}

		/// <summary>
		/// The only object, or null if there is none.
		/// </summary>
		public object SingleResult
		{
			get
			{
				if (Count > 1)
					throw new Exception(ExceptionType.InvalidOperation, "Query returned " + Count + " objects of '" + _metaClass.Name + "', one expected.");
				return Head;
			}
		}

		/// <summary>
		/// The only object; there must be exactly one.
		/// </summary>
		public object MandatoryResult
		{
			get
			{
				if (Count != 1)
					throw new Exception(ExceptionType.InvalidOperation, "Query returned " + Count + " objects of '" + _metaClass.Name + "', exactly one expected.");
				return Head;
			}
		}

		#endregion
	}
}
