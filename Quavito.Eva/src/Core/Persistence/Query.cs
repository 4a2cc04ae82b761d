/*
 * Builds and runs queries over one meta class's table, adding a logical-delete filter to the
 * caller's criterion before execution and taking it off again on reset. PrepareQuery first picks
 * the columns to fetch, then ANDs a delete-flag criterion onto Criterion. It saves the original
 * criterion so that ResetQuery can restore it. Setting Criterion or Top, or calling
 * ClearCriterions, runs ResetQuery, which also drops the cached result. Execute keeps one
 * InstanceRelation per page size and page number. The in-memory searches filter cached or locally
 * changed Data rows with the criterion and sort them with a nested comparer driven by the order
 * fields.
 */
using System;
using System.Collections;
using System.Globalization;
using Quavito.Services.Exceptions;
using Quavito.Eva.Core.Persistence.Common;
using Quavito.Eva.Core.Persistence.Criterions;

namespace Quavito.Eva.Core.Persistence {
    /// <summary>
    /// Query interface class for the persistence framework.
    /// </summary>
    public class Query : BaseQuery, Goma.Query {

        private readonly MetaClass _metaClass;
        private readonly SelectedFields _selectedFields;
        private readonly OrderFields _orderByFields;
        /// <summary>
        /// Chooses how delete flags are filtered (Active, All or otherwise); it is ignored when a
        /// reload row is set.
        /// </summary>
        private QueryStateType _searchType;
        /// <summary>
        /// When set, the delete filter copies this row's own flag values instead of following the
        /// search type.
        /// </summary>
        private InstanceRow _reloadRow;
        /// <summary>
        /// Result of the last Execute; null means the next Execute builds a new one.
        /// </summary>
        private InstanceRelation _executedQuery;
        /// <summary>
        /// Guards against ANDing the delete filter onto the criterion twice when PrepareQuery runs
        /// again.
        /// </summary>
        private bool _deleteFieldsCriterionEvaluated;
        private bool _dontEvalForPreselect;
        /// <summary>
        /// Criterion as it was before the delete filter was merged in; the separate flag is needed
        /// because the saved value may itself be null.
        /// </summary>
        private QueryElement _criterionBeforeExecute;
        private bool _criterionBeforeExecuteSet;

        #region relationship

        /// <summary>
        /// Allows you to use Criterions on relationships.
        /// </summary>
        /// <param name="relationshipName">Name of Relationship.</param>
        /// <param name="targetMetaClass">The target <see cref="MetaClass">meta class</see> of a relationship.</param>
        /// <param name="thisField">The this field of a query.</param>
        public SubQuery Relationship(string relationshipName, MetaClass targetMetaClass, MetaField thisField) {
            // The relationship is looked up on this query's class first and only then on the
            // target class; if neither has it, the query throws.
            MetaRelationship metaRelationship = MetaClass.Relationships[relationshipName];

            if (metaRelationship == null) {
                metaRelationship = targetMetaClass.Relationships[relationshipName];

                if (metaRelationship == null) {
                    throw new Exception(ExceptionType.PersistenceError, 1, "Error during Criterion definition. Relationship '" + relationshipName + "' does not exist in class '" + MetaClass.Name + "' or in class '" + targetMetaClass.Name + "'.");
                }
            }

            return new SubQuery(metaRelationship, targetMetaClass, thisField);
        }

        #endregion

        #region Query

        /// <summary>
        /// SearchType over logical deleted instances property.
        /// </summary>
        public QueryStateType SearchType {
            get {
                return _searchType;
            }
        }

        /// <summary>
        /// The criterion of a query.
        /// </summary>
        /// <value>The QueryElement.</value>
        public override QueryElement Criterion {
            get {
                return base.Criterion;
            }
            set {
                // Setting through the property always resets, so any merged delete filter and
                // executed result are discarded.
                SetCriterion(value, true);
            }
        }

        /// <summary>
        /// The reset must come first: it restores the criterion saved before execution, and
        /// clearing afterwards makes sure that restored value does not survive.
        /// </summary>
        public void ClearCriterions() {
            ResetQuery();
            SetCriterion(null);
        }

        /// <summary>
        /// Sets the criterion.
        /// </summary>
        /// <param name="criterion">The criterion.</param>
        /// <param name="resetQuery">if set to <c>true</c> [reset query].</param>
        internal void SetCriterion(QueryElement criterion, bool resetQuery) {
            // Internal callers pass false when installing the merged delete filter, because a
            // reset would throw away the criterion they just saved.
            if (resetQuery) {
                ResetQuery();
            }

            base.Criterion = criterion;
        }

        /// <summary>
        /// Chooses the fetched columns first, then merges the delete-flag filter into the
        /// criterion.
        /// </summary>
        protected internal override void PrepareQuery() {
            EvalSelectedFields();
            EvalLogicalDeleted();
        }

        internal void EvalLogicalDeleted() {
            if (_reloadRow != null) {
                EvalLogicalDeleted4ReloadQuery();
            } else {
                EvalLogicalDeleted4Query();
            }

        }

        /// <summary>
        /// For a reload, each logical-delete field must equal the row's own value, so the reloaded
        /// instance is found again whatever its state.
        /// </summary>
        private void EvalLogicalDeleted4ReloadQuery() {
            if (_deleteFieldsCriterionEvaluated) {
                return;
            }
            bool flag;
            foreach (MetaField metaField in MetaClass.LogicalDeleteFields) {
                // Only a real boolean true counts as set; false, null or a non-bool value all take
                // the else branch.
                flag = _reloadRow[metaField.Column] is bool && (bool)_reloadRow[metaField.Column];
                if (flag) {
                    _deleteFieldsCriterion &= Field(metaField) == flag;
                } else {
                    // An unset flag matches either false or null. For example, a flag holding
                    // false gives (field == false | field == null) inside a brace.
                    _deleteFieldsCriterion &= CriterionOperator.Brace(new Criterion(metaField) == flag | new Criterion(metaField) == null);
                }
            }
            _criterionBeforeExecuteSet = true;
            _criterionBeforeExecute = Criterion;
            if (Criterion == null) {
                SetCriterion(_deleteFieldsCriterion, false);
            } else {
                // Both sides are braced so that an OR inside the caller's criterion cannot bind
                // across the added AND.
                SetCriterion(CriterionOperator.Brace(Criterion) & CriterionOperator.Brace(_deleteFieldsCriterion), false);
            }
            _deleteFieldsCriterionEvaluated = true;
        }

        /// <summary>
        /// With search type All no filter is added, but the evaluated flag is still set so this
        /// check is skipped next time.
        /// </summary>
        private void EvalLogicalDeleted4Query() {
            if (!_deleteFieldsCriterionEvaluated) {
                if (_searchType != QueryStateType.All) {
                    if (Criterion != null) {
                        // The caller's criterion gets the search type even when the class does not
                        // delete instances logically.
                        Criterion.Prepare(_searchType);
                    }
                    if (MetaClass.DeleteInstancesLogical) {
                        foreach (MetaField metaField in MetaClass.LogicalDeleteFields) {
                            // Active requires every delete flag to be not true; any other non-All
                            // type requires it to be true. With two flags in Active mode the
                            // result is (f1 != true) & (f2 != true).
                            if (_searchType == QueryStateType.Active) {
                                _deleteFieldsCriterion &= Field(metaField) != true;
                            } else {
                                _deleteFieldsCriterion &= Field(metaField) == true;
                            }
                        }
                        _criterionBeforeExecuteSet = true;
                        _criterionBeforeExecute = Criterion;
                        if (Criterion == null) {
                            SetCriterion(_deleteFieldsCriterion, false);
                        } else {
                            SetCriterion(CriterionOperator.Brace(Criterion) & CriterionOperator.Brace(_deleteFieldsCriterion), false);
                        }
                    }
                }
                _deleteFieldsCriterionEvaluated = true;
            }
        }

        #endregion

        #region Selected Fields

        /// <summary>
        /// Rebuilds the column list on each call from the base query's current columns.
        /// </summary>
        internal void EvalSelectedFields() {
            ArrayList columnList = new ArrayList();

            foreach (Column column in Columns()) {
                // Columns that map to no field of this class are always kept; field columns are
                // kept only if selected.
                if (!MetaClass.Fields.Contains(column.MetaField)) {
                    columnList.Add(column);
                    continue;
                }
                if (_selectedFields.IsSelected(column.MetaField.Name)) {
                    columnList.Add(column);
                }
            }
            // For any search type other than Active, the delete-flag columns are added whether or
            // not they were selected.
            if (_searchType != QueryStateType.Active) {
                foreach (MetaField metaField in MetaClass.LogicalDeleteFields) {
                    columnList.Add(metaField.Column);
                }
            }

            // Copied into a typed array because SelectColumns takes Column[].
            Column[] columns = new Column[columnList.Count];
            columnList.CopyTo(columns, 0);

            SelectColumns(columns);
        }

        /// <summary>
        /// Gives back the fields that should be fetched, when the query was performed.
        /// Valid only before execution!
        /// </summary>
        public SelectedFields FetchFields {
            get {
                return _selectedFields;
            }
        }

        #endregion

        #region Order Fields

        public OrderFields OrderByFields {
            get {
                return _orderByFields;
            }
        }

        #endregion

        #region OR Brackets

        /// <summary>
        /// Wraps the element in a brace so it keeps its grouping when combined with other
        /// operators.
        /// </summary>
        public QueryElement Bracket(QueryElement embeddedElement) {
            return CriterionOperator.Brace(embeddedElement);
        }

        #endregion

        #region Relation

        /// <summary>
        /// Only a field that has no column and has a MetaRelation passes; unknown or column-backed
        /// names throw.
        /// </summary>
        [Obsolete("Please do not use this Property.")]
        public SubQuery Relation(string attribute) {
            MetaField metaField = _metaClass.Fields[attribute];

            if (metaField == null) {
                throw new Exception(ExceptionType.PersistenceError, 1, "Error during Criterion definition. Persistent attribute '" + attribute + "' does not exist in class '" + _metaClass.Name + "'.");
            }

            if ((metaField.Column != null) || (metaField.MetaRelation == null)) {
                throw new Exception(ExceptionType.PersistenceError, 1, "Error during Criterion definition. Persistent attribute '" + attribute + "' of class '" + _metaClass.Name + "' is not a relation attribute.");
            }

            return new SubQuery(metaField);
        }

        #endregion

        /// <summary>
        /// Puts the query back to its unexecuted state. The next PrepareQuery then rebuilds the
        /// delete filter from the restored criterion, and prefetches run again.
        /// </summary>
        internal void ResetQuery() {
            _executedQuery = null;
            _deleteFieldsCriterion = null;
            _deleteFieldsCriterionEvaluated = false;
            if (_criterionBeforeExecuteSet) {
                SetCriterion(_criterionBeforeExecute);
                _criterionBeforeExecuteSet = false;
                _criterionBeforeExecute = null;
            }
            SetAllPrefetchUnexecuted();
        }

        /// <summary>
        /// Builds a Criterion on the field with the extra constructor argument set to true; a null
        /// field throws.
        /// </summary>
        internal static Criterion OppositeField(MetaField metaField) {
            if (metaField == null) {
                throw new ArgumentNullException("metaField");
            }
            return new Criterion(metaField, true);
        }

        /// <summary>
        /// Only stores the value; a delete filter that has already been merged stays until
        /// ResetQuery runs.
        /// </summary>
        internal void SetSearchType(QueryStateType searchType) {
            _searchType = searchType;
        }

        #region internals

        /// <summary>
        /// A reload query is always Active, so EvalSelectedFields adds no delete-flag columns, and
        /// the reload-row branch decides the filter.
        /// </summary>
        public Query(MetaClass metaClass, InstanceRow reloadRow)
            : this(metaClass, QueryStateType.Active, reloadRow) {
        }

        public Query(MetaClass metaClass, QueryStateType searchType)
            : this(metaClass, searchType, null) {
        }

        #region privates

        /// <summary>
        /// Starts null and is built up by the &amp;= steps during evaluation; ResetQuery sets it
        /// back to null.
        /// </summary>
        private QueryElement _deleteFieldsCriterion = null;

        /// <summary>
        /// The base query starts with every column of the class's table; SelectedFields shares the
        /// base query's PrefetchQueries.
        /// </summary>
        private Query(MetaClass metaClass, QueryStateType searchType, InstanceRow reloadRow)
            : base(metaClass.Table, metaClass.Table.Columns.Array()) {

            _metaClass = metaClass;
            _searchType = searchType;
            _reloadRow = reloadRow;
            _selectedFields = new SelectedFields(this, _metaClass, null, PrefetchQueries);
            _orderByFields = new OrderFields(this, _metaClass);
        }

        #endregion

        #endregion

        #region Goma.Query Members

        /// <summary>
        /// Gives back the <see cref="MetaClass"/> of a query.
        /// </summary>
        /// <value><see cref="MetaClass"/> of a query.</value>
        public override MetaClass MetaClass {
            get {
                return _metaClass;
            }
        }

        /// <summary>
        /// The Returns an Criterion that is bound to a query over property name. 
        /// </summary>
        /// <param name="attribute">The meta field.</param>
        /// <returns>Object with overloaded operators.</returns>
        public Criterion Field(string attribute) {
            // Names are resolved against this query's meta class; an unknown name throws a
            // persistence exception instead of returning null.
            MetaField metaField = MetaClass.Fields[attribute];

            if (metaField == null) {
                throw new Exception(ExceptionType.PersistenceError, 1, "Error during Criterion definition. Persistent attribute '" + attribute + "' does not exist in class '" + MetaClass.Name + "'.");
            }

            return Field(metaField);
        }

        /// <summary>
        /// The Returns an Criterion that is bound to a query over metaField Field. 
        /// </summary>
        /// <param name="metaField">The meta field.</param>
        /// <returns></returns>
        public Criterion Field(MetaField metaField) {
            if (metaField == null) {
                throw new ArgumentNullException("metaField");
            }
            return new Criterion(metaField);
        }

        /// <summary>
        /// The Returns an Criterion that is bound to a query over metaField Field. 
        /// </summary>
        /// <param name="metaField">The iterface <see cref="IMetaField"/> of a meta field.</param>
        /// <returns>An instance of <see cref="Criterion"/> criterion.</returns>
        public Criterion Field(IMetaField metaField) {
            // Resolved again by name against this query's class, so a field of another class maps
            // to the same-named field here, or throws.
            if (metaField == null) {
                throw new ArgumentNullException("metaField");
            }

            return Field(metaField.Name);
        }

        /// <summary>
        /// The clone keeps the search type but not the reload row. Base state is copied, then
        /// Cached, order fields and selected fields; the executed result and delete-filter fields
        /// start fresh.
        /// </summary>
        public Query Clone() {
            Query retValue = new Query(_metaClass, _searchType);
            CopyTo(retValue);
            retValue.Cached = Cached;
            _orderByFields.CopyTo(retValue._orderByFields);
            _selectedFields.CopyTo(retValue._selectedFields);
            return retValue;
        }

        #endregion

        #region IQuery Members

        public IQuerySet Execute() {
            return Execute(PageSize, PageNumber);
        }

        public int Top {
            get {
                // Past the first page, paging is not a plain top-N, so 0 is reported.
                if (PageNumber > 1) {
                    return 0;
                }
                return PageSize;
            }
            set {
                // Setting Top always goes back to page 1 and resets, so a cached result for other
                // paging is dropped.
                PageNumber = 1;
                PageSize = value;
                ResetQuery();
            }
        }

        public IQuerySet Execute(int pageSize, int pageNumber) {
            // A change to either paging value drops the cached result. For example, Execute(20,1)
            // twice returns the same object, but Execute(20,2) then builds a new one.
            if (PageSize != pageSize || PageNumber != pageNumber) {
                PageSize = pageSize;
                PageNumber = pageNumber;
                _executedQuery = null;
            }

            if (_executedQuery == null) {
                // Each new result object is registered with the context's changed-data manager.
                _executedQuery = new InstanceRelation(_metaClass, this);
                _metaClass.Context.ChangedDataManager.AddQueryExecuted(this);
            }

            return _executedQuery;
        }

        public IQuerySet Execute(bool immediately) {
            Execute();
            // Only loads when asked to and when not already loaded; otherwise loading is left to
            // the result object.
            if (immediately && !_executedQuery.IsLoaded) {
                _executedQuery.LoadRelation();
            }
            return _executedQuery;
        }

        /// <summary>
        /// Appends matching valid cached rows to the given list. With no criterion every valid row
        /// matches; otherwise CalcCachedData narrows the candidates before each one is compared.
        /// </summary>
        internal void SearchCached(ArrayList array) {
            bool isChanged = false;

            if (Criterion == null) {
                foreach (Data row in MetaClass.DataCache.CachedData) {
                    if (row.IsValid) {
                        isChanged = true;
                        array.Add(row);
                    }
                }
            } else {
                // The criterion must support in-memory comparison; if the conversion yields null,
                // the query throws.
                ICompareInMemory iCompare = Criterion;

                if (iCompare == null) {
                    throw new Exception(ExceptionType.PersistenceError, 1, "Search in memory is activated but criterion '" + Criterion.ToString() + "' does not support interface Criterions.ICompareInMemory.");
                }

                ArrayList listOfCachedData = new ArrayList(MetaClass.DataCache.CalcCachedData(Criterion));
                if (GomaTrace.CacheAccessQuerySwitch.TraceVerbose) {
                    GomaTrace.WriteLine(Context, "Execute query in cache, " + listOfCachedData.Count.ToString(CultureInfo.CurrentCulture) + " instances to be compared", GomaTrace.AdapterAccessTag);
                }
                foreach (Data row in listOfCachedData) {
                    if (row.IsValid) {
                        if (iCompare.CompareData(row)) {
                            isChanged = true;
                            array.Add(row);
                        }
                    }
                }
            }

            // Sorting runs only when rows were added, but then covers the whole list, including
            // entries that were already in it.
            if (isChanged) {
                SortInMemory(array);
            }
        }

        /// <summary>
        /// Only stored and exposed here.
        /// </summary>
        internal bool DontEvalForPreselect {
            get {
                return _dontEvalForPreselect;
            }
            set {
                _dontEvalForPreselect = value;
            }
        }

        /// <summary>
        /// Appends local rows in the Changed, Created or Deleting state, each gated by its flag;
        /// rows in any other state are skipped. With no criterion, every row in an enabled state
        /// matches.
        /// </summary>
        internal void SearchLocalCreatedChangedDeleted(ArrayList array, bool findCreated, bool findChanged, bool findDeleted) {
            ICompareInMemory iCompare = null;
            if (Criterion != null) {
                iCompare = Criterion;

                if (iCompare == null) {
                    throw new Exception(ExceptionType.PersistenceError, 1, "Search in memory is activated but criterion '" + Criterion.ToString() + "' does not support interface Criterions.ICompareInMemory.");
                }
            }

            bool isChanged = false;
            Hashtable changedCreatedSet = _metaClass.Context.ChangedDataManager.ChangedData(_metaClass);
            // A class with no local changes can yield null, which leaves the list untouched.
            if (changedCreatedSet != null) {
                foreach (Data row in changedCreatedSet.Values) {
                    switch (row.State) {
                        case DataState.Changed:
                            if (findChanged) {
                                if (iCompare == null || iCompare.CompareData(row)) {
                                    isChanged = true;
                                    array.Add(row);
                                }
                            }
                            break;
                        case DataState.Created:
                            if (findCreated) {
                                if (iCompare == null || iCompare.CompareData(row)) {
                                    isChanged = true;
                                    array.Add(row);
                                }
                            }
                            break;
                        case DataState.Deleting:
                            if (findDeleted) {
                                if (iCompare == null || iCompare.CompareData(row)) {
                                    isChanged = true;
                                    array.Add(row);
                                }
                            }
                            break;
                    }
                }
            }

            if (isChanged) {
                SortInMemory(array);
            }
        }

        /// <summary>
        /// Orders the rows by the query's order fields. ArrayList.Sort is not stable, so rows equal
        /// on every order field may change their relative order.
        /// </summary>
        private void SortInMemory(ArrayList array) {
            FastDataComparer fastDataSortComparer = new FastDataComparer(_orderByFields);
            array.Sort(fastDataSortComparer);
        }

        class FastDataComparer : IComparer {
            private readonly OrderFields _orderFields;

            public FastDataComparer(OrderFields fields) {
                _orderFields = fields;
            }

            #region IComparer Members

            /// <summary>
            /// The first order field with a nonzero comparison decides the result, and a descending
            /// field flips its sign. For example, with Name ascending and Age descending, equal
            /// names leave Age to decide, and a negative Age result becomes positive. If all fields
            /// compare equal, or there are no order fields, 0 is returned.
            /// </summary>
            public int Compare(object x, object y) {
                int retValue = 0;
                Data dataX = (Data)x;
                Data dataY = (Data)y;
                OrderField orderField = null;
                foreach (OrderField field in _orderFields.Fields) {
                    MetaField metaField = field.Field;
                    retValue = metaField.Compare(dataX, dataY);
                    if (retValue != 0) {
                        orderField = field;
                        break;
                    }
                }
                if (retValue != 0) {
                    switch (orderField.SortType) {
                        case SortType.Ascending:
                            break;
                        case SortType.Descending:
                            retValue = retValue * -1;
                            break;
                        default:
                            break;
                    }
                }
                return retValue;
            }

            #endregion
        }
        #endregion
    }
}
