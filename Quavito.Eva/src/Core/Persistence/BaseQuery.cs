using System;
using System.Diagnostics;
using System.Collections;
using System.Text;
using Quavito.Eva.Core.Persistence.DbAdapter;
using Quavito.Eva.Core.Persistence.Criterions;
using Quavito.Eva.Core.Persistence.Common;

namespace Quavito.Eva.Core.Persistence {
	/// <summary>
	/// Base class for all query objects.	
	/// </summary>
	public abstract class BaseQuery {
	
		/// <summary>
		/// Columns used in the search condition. SetColumns and CopyTo can replace this array, and
		/// SelectColumns falls back to it when no columns were selected explicitly.
		/// </summary>
		private Column[]             _columns;
		private readonly ITable      table_;
		private Column[]             _selectColumns;
		private bool                 _forceFillCache;
		private QueryElement         _criterion;
		private bool                 _cache;
	

		public	virtual	MetaClass MetaClass {
			get { return null; }
		}

		/// <summary>
		/// Cache key for this query. It holds only the table name and the criterion, so two queries
		/// that differ only in selected columns, paging or prefetches give the same value.
		/// </summary>
		public string HashValue {
			get {	
			StringBuilder builder =  new StringBuilder();			
			builder.Append("select * from ");
			builder.Append(Table.Name);
			if (_criterion != null) {
				CriterionBuilder criterionBuilder = Context.Session.Connection.Builder;
				// The criterion is built with no host variable container, so its values go into
				// the string itself and queries with different values give different keys.
				builder.Append(criterionBuilder.Build(_criterion, null));
			}
			return builder.ToString();
			}
		}

		public string TraceInfo() {
			StringBuilder queryInfo = new StringBuilder();
			TraceInfo (queryInfo);
			return queryInfo.ToString();
		}

		public void TraceInfo(StringBuilder builder) { 
			CriterionBuilder criterionBuilder = Context.Session.Connection.Builder;
			builder.Append(criterionBuilder.BuildSelect(this, null));
			// The hash code is appended only when the trace switch is verbose. This lets trace
			// lines be matched to one query instance.
			if (GomaTrace.TraceHashCode.TraceVerbose) { 
				builder.Append("; Query-HashCode: ");
				builder.Append(GetHashCode().ToString());
			}
		}

// ReSharper disable InconsistentNaming
		private int 				 _pageSize = 0;
		private int 				 _pageNumber = 0;
		private QueryFunctionType    _functionType = QueryFunctionType.Query;
		private QuerySearchType      _searchType = Eva.QuerySearchType.DefaultQuery;
		private Hashtable			 _prefetchQueries = new Hashtable();
		private readonly Hashtable	 _hiddenColumns =  new Hashtable();
		/// <summary>
		/// Starts as true, so a new query does not count as having pending prefetches until
		/// SetAllPrefetchUnexecuted is called.
		/// </summary>
		private bool				 _prefetchWasExecuted = true;

// ReSharper restore InconsistentNaming


		internal BaseQuery(ITable table, Column[] columns) {
			_columns = columns;
			table_ = table;	
			_forceFillCache = false;
			
		}

		internal bool PrefetchWasExecuted {
			get {
				return _prefetchWasExecuted;
			}
			set {
				_prefetchWasExecuted = value;
			}
		}

		/// <summary>
		/// Marks this query and, recursively, every prefetch query under it as not yet executed.
		/// </summary>
		internal void SetAllPrefetchUnexecuted(){
			_prefetchWasExecuted = false;
			foreach (PrefetchQuery query in _prefetchQueries.Values) {
				query.SetAllPrefetchUnexecuted();
			}
		}

	
		/// <summary>
		/// Returns the columns used in the search condition.
		/// </summary>
		/// <returns>
		/// A reference to an array of columns.
		/// </returns>
		public Column[] Columns() {
			return _columns;
		}



		/// <summary>
		/// Returns the columns to be selected explicitly.
		/// Returns the search columns if no columns were selected explicitly.
		/// </summary>
		/// <returns>
		/// A reference to an array of columns.
		/// </returns>
		public Column[] SelectColumns() {
			if (_selectColumns == null) {
				return _columns;
			}
			return _selectColumns;
		}

	
	/// <summary>
        /// Sets the columns to be selected explicitly. If null is passed, the columns
        /// used in the search criteria (<c>Columns</c>) are selected.
        /// Columns used in the search criteria that are not selected are marked as hidden.
        /// </summary>
        /// <param name="columns"> The columns to be loaded.</param>
		internal void SelectColumns(Column[] columns) {
			if (columns == null) {
				_selectColumns = _columns;
			}else {
				_selectColumns = columns;
			}
			_hiddenColumns.Clear();
			foreach(Column column in  _columns) {
				_hiddenColumns[column.Index] = true;
			}
			foreach(Column column in  _selectColumns) {
				_hiddenColumns[column.Index] = false;
			}
		}

		/// <summary>
		/// Returns whether the column with the passed index is hidden, because it is not selected 
		/// and is loaded into a data instance.
		/// </summary>
		public bool IsColumnHidden(int columnIndex) {
			// Contains is checked first because an index that was never recorded is not hidden.
			// Casting a missing Hashtable entry to bool would throw.
			return _hiddenColumns.Contains(columnIndex) && ((bool)_hiddenColumns[columnIndex]);
		}

	
	/// <summary>
	/// Prefetch queries are keyed by relation field name. Asking again for the same field returns
	/// the existing PrefetchQuery instead of adding a second one.
	/// </summary>
	public PrefetchQuery Prefetch(string relationFieldName) {
		PrefetchQuery targetQuery = null;
		
		if (_prefetchQueries.Contains(relationFieldName)) {
			targetQuery = _prefetchQueries[relationFieldName] as PrefetchQuery;
		}else{
			targetQuery = new PrefetchQuery(this,relationFieldName);
			_prefetchQueries[relationFieldName] = targetQuery;
		}
		return targetQuery;
	}

	internal Hashtable PrefetchQueries {
		get{
			return _prefetchQueries;
		}
	}
	
	internal void  SetColumns(Column[] columnArray) {
		foreach (Column column in columnArray) {
 		}
		_columns = columnArray;
	}
	
/// <summary>
/// Gets/Sets the <c>QueryElement</c> used in the search condition.
/// </summary>
/// <value>A reference to a <c>QueryElement</c>.</value>
 public virtual	QueryElement Criterion {
	get { 
		return _criterion;
	}
	set { 
		// check, if the Criterion was already assigned 
		if (_criterion != null) {
			if (value == null) {
				throw new ArgumentNullException("value", "Do not set Criterion to 'null'. Use method ClearCriterions() instead.");
			}
			CriterionOperator oper = value as CriterionOperator;
			if (oper == null) {
				throw new ArgumentException("Criterion was already assigned using operator =. Please check if you intended to use &= or |=. Otherwise reset present criterion by calling ClearCriterions() first.", "value");
			}
		}
		this._criterion = value; 
	}
}

	/// <summary>
	/// Internal path that skips the reassignment checks made by the Criterion setter.
	/// </summary>
	internal void SetCriterion(QueryElement value) { 
		this._criterion = value; 
	}	
	
	
	
	/// <summary>
	/// Custom: cache search.
	/// Gibt an, ob die im Cache des Context enthaltenen Abbilder der Datenbankobjekte verwendet werden sollen.
	/// </summary>
	public bool Cached {
		get { return _cache; }
		set { _cache = value; }
	}

	/// <summary>
	/// Returns true, if all possible objects (e.g data read from the database) are cached.
	/// It also requires, that the class is a cachedclass (opposed to a sessionclass).
	/// </summary>
	public bool AllObjectsCached {
		get {
			// Starts from the class-level flag. Any IsIn, EmptyIsIn or SubQuery element in the
			// criterion tree then turns the result false.
			bool returnValue = MetaClass != null && MetaClass.AllObjectsCached;
			CheckAllObjectsCachedOfIsInQueries(this.Criterion, 
				ref returnValue);
			return returnValue;
		}
	}

	/// <summary>
	/// Recursive method
	/// </summary>
	private void CheckAllObjectsCachedOfIsInQueries(
		QueryElement queryElement,
		ref bool currentReturnValue) {
		if (currentReturnValue && queryElement != null) {
			if (currentReturnValue) {
				CriterionOperator criterionOper 
					= queryElement as CriterionOperator;
				if (!ReferenceEquals(null, criterionOper)) {
					CheckAllObjectsCachedOfIsInQueries(
						criterionOper.LeftSide, 
						ref currentReturnValue);
					if (currentReturnValue) {
						CheckAllObjectsCachedOfIsInQueries(
							criterionOper.RightSide,
							ref currentReturnValue);
					}
				}
			}
			if (currentReturnValue) {
				Criterion crit = queryElement as Criterion;
				if (!ReferenceEquals(null, crit)) {
					if (((crit.CriterionType == CriterionType.IsIn) 
						|| (crit.CriterionType == CriterionType.EmptyIsIn))) {
						currentReturnValue = false; 
					}
				}
			}
			if (currentReturnValue) {
				SubQuery subQuery 
					= queryElement as SubQuery;
				if (!ReferenceEquals(null, subQuery)) {
					currentReturnValue = false;
				}
			}
		}
	}

	/// <summary>
	/// Returns true, if the query is not paged and 
	/// all parts of its criterion can be evaluated in memory.
	/// </summary>
	public bool CanSearchInMemory {
		get {
			bool returnValue = true;
			// A page size of 0 or 1 still allows an in-memory search. Only a size above 1 forces
			// the database.
			if (PageSize > 1) {
				returnValue = false;
			}else{
				InternalCanSearchInMemory(Criterion, ref returnValue);
			}
			return returnValue;
		}
	}

	/// <summary>
	/// Recursive method
	/// </summary>
	private void InternalCanSearchInMemory(
		QueryElement queryElement,
		ref bool currentReturnValue) {
		if (currentReturnValue && queryElement != null) {
			if (currentReturnValue) {
				CriterionOperator criterionOper 
					= queryElement as CriterionOperator;
				if (!ReferenceEquals(null, criterionOper)) {
					InternalCanSearchInMemory(
						criterionOper.LeftSide, 
						ref currentReturnValue);
					if (currentReturnValue) {
						InternalCanSearchInMemory(
							criterionOper.RightSide,
							ref currentReturnValue);
					}
				}
			}
			if (currentReturnValue) {
				currentReturnValue = queryElement.SearchInMemoryPossible;
			}
		}
	}

	/// <summary>
	/// Returns the number of objects in a page, that 
	/// are to be read or returned.
	/// </summary>
	public int PageSize {
		get {
			return _pageSize;
		}
		set {
			_pageSize = value;
			// Setting the page size to 0 turns paging off and also resets the page number.
			if (_pageSize == 0) {
				_pageNumber = 0;
			}
		}
	}

	/// <summary>
	/// Returns the number of the page, that is/was being
	/// read or returned.
	/// </summary>
	public int PageNumber {
		get {
			return _pageNumber;
		}
		set {
			_pageNumber = value;
		}
	}

	// ReSharper disable once InconsistentNaming
	internal bool SimpleOidSearchOnCachedObject()
	{
	    bool returnValue = false;
	    if (_criterion != null) {
		Criterion criterion = null;
		bool isSimpleOidCriterion = true;
		_criterion.GetSimpleOidCriterion(ref criterion, ref isSimpleOidCriterion);
		if (isSimpleOidCriterion && !ReferenceEquals(criterion, null) && criterion.CriterionType == CriterionType.Equal) {
		    // Nur auf dieser Metaklasse muss geprüft werden, weil Oid und alle nummerischen Attribute nur einmal definiert werden können,
		    // und zwar auf der Basisklasse, welche gleich der Metaklasse zu diesem Feld ist.
		    Data instance = criterion.Field.MetaClass.LookupLoadedData(criterion.Value);
		    if (instance != null) {
			returnValue = instance.IsCached;
		    }
		}
	    }
	    return returnValue;
	}

	/// <summary>
	/// Warning: This property must not be used, since the possible enumeration 
	///			 values for QuerySearchType are not compatible with the possible
	///			 values for this obsolete bool property.
	/// </summary>
	[Obsolete("Please use QuerySearchType")]
	public bool SearchInCacheOnly {
		get {
			return (QuerySearchType == QuerySearchType.CacheQuery);
		}
		set { 
			if (value) {
				QuerySearchType = Eva.QuerySearchType.CacheQuery;
			}else{
				QuerySearchType = Eva.QuerySearchType.DefaultQuery;
			}
		}
	}
	
	/// <summary>
	/// Forces the following query to search the cache only.
	/// </summary>
	internal void ForceSearchInCacheOnly() {
		_searchType = QuerySearchType.CacheQuery;
	}

	/// <summary>
	/// Method must not be used anymore. Please use property QuerySearchType instead.
	/// </summary>
	internal void SetSearchInCacheOnly() {
		_searchType = QuerySearchType.CacheQuery;
	}

	/// <summary>
	/// Set Flag indicating that even if the query allows a search in the cache,
	/// the query has really to be searched in the database and all retrieved 
	/// Datas have to be inserted in the cache.
	/// </summary>
	public bool FillSearchInCache {
		get {
			return _forceFillCache;
		}
		set {
			_forceFillCache = value;
		}
	}



	public QueryFunctionType QueryFunctionType {
	    get {
		return _functionType;
	    }
	    set {
		_functionType = value;
	    }
	}

	public QuerySearchType QuerySearchType {
		get {
			return _searchType;
		}
		set {
			_searchType = value;
		}
	}


		///<summary>
		/// The context of this query.
		/// </summary>
		public	Context	Context { get { return table_.Context; } }

		/// <summary>
		/// The table of this query.
		/// </summary>
		public	ITable Table { get { return table_; } }


		protected	internal	virtual	void PrepareQuery() {}

		internal void CopyTo(BaseQuery targetQuery) {
			targetQuery._pageSize = _pageSize;
			targetQuery._pageNumber = _pageNumber;
			targetQuery._functionType = _functionType;
			targetQuery._searchType = _searchType;
			// The columns array is cloned so the target does not share it. SelectColumns then
			// rebuilds the target's hidden-column map, and a null selection there falls back to
			// the cloned columns.
			targetQuery._columns = (Column[])_columns.Clone();
			targetQuery.SelectColumns(_selectColumns);
			if (_criterion != null) {
				targetQuery._criterion = _criterion.Clone() ;
			}
			foreach (string fieldName in	PrefetchQueries.Keys) {
				PrefetchQuery query = (PrefetchQuery)PrefetchQueries[fieldName];
				// Each prefetch is cloned with the target as its parent, so the copied tree points
				// to the new query.
				targetQuery._prefetchQueries[fieldName] = query.Clone(targetQuery, fieldName) ;
			}
			
		}
	
		internal IQueryResult QueryResult{
			get {
				// PrepareQuery runs before tracing and the access event, so both show the final
				// query.
				PrepareQuery();
				if (Context.AccessAdapterRegistered) {
					StringBuilder queryString =  new StringBuilder();
					TraceInfo(queryString);
					AdapterAccessEventArgs args = new AdapterAccessEventArgs(AdapterAccessType.Read, "Query: " + queryString.ToString());
					Context.RaiseAccessAdapter(this,args);
				}
				if (GomaTrace.AdapterAccessReadSwitch.TraceVerbose) { 
					StringBuilder traceBuilder  = new StringBuilder();
					traceBuilder.Append("Execute query: ");
					TraceInfo(traceBuilder);
					GomaTrace.WriteLine(Context, traceBuilder.ToString(), GomaTrace.AdapterAccessTag);					
				}
				return Context.Session.Connection.ExecuteQuery(this);
			}
			
		}
	}
}
