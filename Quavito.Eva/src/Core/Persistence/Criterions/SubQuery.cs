/*
 * Builds a criterion that tests a field of a source class against a nested query over a related
 * target class, for both SQL generation (via the builder visitor and MappingTableSelect) and
 * in-memory evaluation (CompareData). A constructor or initialize first decides which class is the
 * source and which is the target, either from the field's own side or from the opposite side.
 * IsIn, IsEqual (reached through == and !=) or IsEqualOid then installs the nested query. IsIn and
 * IsEqual finish in SetField, which resolves the relationship, the navigate field, the outer
 * column and the nested query's selected column, and may switch to the mapping-table path.
 * CompareData later dispatches on that stored state.
 */
using System;
using System.Collections;
using System.Text;
using Quavito.Collections;
using Quavito.Eva.Core.Persistence;

namespace Quavito.Eva.Core.Persistence.Criterions
{
    public class SubQuery : QueryElement, ICompareInMemory
    {
        /// <summary>
        /// Nested query whose Criterion is tested against target rows in memory and receives the
        /// SetValues/GetValues calls. It stays null until IsIn, IsEqual or IsEqualOid runs, and
        /// Clone, TraceInfo, IsValueEqual and the value methods dereference it.
        /// </summary>
        private Query _subQuery;
        private Column _targetColumn;
        /// <summary>
        /// Outer column compared against the nested query's result. It is set by the column
        /// constructor, by SetField, or by initialize(MetaRelationship) as the oid column of the
        /// non-target class.
        /// </summary>
        private Column _column;
        private MetaClass _targetMetaClass;
        private MetaClass _sourceMetaClass;
        private MetaRelationship _metaRelationship;
        /// <summary>
        /// Oid given to IsEqual or IsEqualOid. In the foreign-key branches, null stands for
        /// "compare with null", where an unset reference or an empty relation counts as a match.
        /// </summary>
        private object _idValue;
        /// <summary>
        /// Field on the source class when the subquery is built from the source side.
        /// _navigateToField is the field on the opposite side, either passed in directly or derived
        /// by SetField from the relationship's other member.
        /// </summary>
        private MetaField _queryFromField;
        private MetaField _navigateToField;
        /// <summary>
        /// True when the relation is evaluated through the relationship's mapping table instead of
        /// a column on either class.
        /// </summary>
        private bool _queryOverMappingTable;
        /// <summary>
        /// Set only by IsEqual. It marks a direct test against one oid or null, as opposed to a
        /// general IsIn.
        /// </summary>
        private bool _fKeySubquery;
        
        /// <summary>
        /// Inverts the result in the reference, relation and foreign-key mapping comparisons; set
        /// by operator !=.
        /// </summary>
        private bool _notEqual;
        /// <summary>
        /// Cache-only target query, built the first time a many-to-many relation is compared in
        /// memory and reused for every later row.
        /// </summary>
        private Query _subQueryResult;

        /// <summary>
        /// Used only by Clone, which assigns the fields itself.
        /// </summary>
        private SubQuery()
        {
        }

        /// <summary>
        /// Column-to-column form. No meta classes are set here, so IsIn selects targetColumn in the
        /// nested query instead of an oid column. If either argument is null it throws
        /// ArgumentNullException naming "column".
        /// </summary>
        internal SubQuery(Column column, Column targetColumn)
        {
            if (column == null || targetColumn == null)
                throw new ArgumentNullException("column");

            _column = column;
            _targetColumn = targetColumn;
        }
        
        /// <summary>
        /// The field's own class becomes the source, and the class its MetaRelation or
        /// MetaReference points to becomes the target.
        /// </summary>
        public SubQuery(MetaField field)
        {
            initialize(field, false);
        }

        internal SubQuery(MetaField field, bool isOppositeField)
        {
            initialize(field, isOppositeField);
        }

        /// <summary>
        /// With isOppositeField true, field belongs to the target class and points back to the
        /// source, so the two roles are swapped. The referenced class comes from MetaRelation when
        /// it is present, otherwise from MetaReference.
        /// </summary>
        internal void initialize(MetaField field, bool isOppositeField)
        {
            if (field == null)
                throw new ArgumentNullException("field");

            if (isOppositeField)
            {
                _navigateToField = field;
                _targetMetaClass = _navigateToField.MetaClass;

                if (_navigateToField.MetaRelation != null)
                    _sourceMetaClass = _navigateToField.MetaRelation.ReferencedClass;
                else
                    _sourceMetaClass = _navigateToField.MetaReference.ReferencedClass;
            }
            else
            {
                _queryFromField = field;
                _sourceMetaClass = _queryFromField.MetaClass;
                
                if (_queryFromField.MetaRelation != null)
                    _targetMetaClass = _queryFromField.MetaRelation.ReferencedClass;
                else
                    _targetMetaClass = _queryFromField.MetaReference.ReferencedClass;
            }
        }

        /// <summary>
        /// Copies every configuration field but not _subQueryResult, so a clone rebuilds its cache
        /// query on its first many-to-many comparison. The nested query goes through Query.Clone
        /// instead of sharing the reference.
        /// </summary>
        internal override QueryElement Clone()
        {
            SubQuery clone = new SubQuery();
            
            clone._column = _column;
            clone._fKeySubquery = _fKeySubquery;
            clone._idValue = _idValue;
            clone._metaRelationship = _metaRelationship;
            clone._navigateToField = _navigateToField;
            clone._notEqual = _notEqual;
            clone._queryFromField = _queryFromField;
            clone._queryOverMappingTable = _queryOverMappingTable;
            clone._sourceMetaClass = _sourceMetaClass;
            clone._subQuery = _subQuery.Clone();
            clone._targetColumn = _targetColumn;
            clone._targetMetaClass = _targetMetaClass;

            return clone;
        }

        /// <summary>
        /// Mapping-table form. Whichever relationship class is not targetMetaClass becomes the
        /// source; for a self relationship both are the same class. No nested query is installed
        /// here.
        /// </summary>
        internal SubQuery(MetaRelationship metaRelationship, MetaClass targetMetaClass, MetaField field)
        {
            _targetMetaClass = targetMetaClass;
            if (metaRelationship.FirstClass == _targetMetaClass)
                _sourceMetaClass = metaRelationship.SecondClass;
            else
                _sourceMetaClass = metaRelationship.FirstClass;

            _navigateToField = field;
            _queryOverMappingTable = true;
            initialize(metaRelationship);
        }

        /// <summary>
        /// Sets uniqueOidSearchNotPossible to false and leaves criterion unchanged, so a subquery
        /// supplies no simple oid criterion of its own.
        /// </summary>
        internal override void GetSimpleOidCriterion(ref Criterion criterion, ref bool uniqueOidSearchNotPossible)
        {
            uniqueOidSearchNotPossible = false;
            return;
        }
        
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #region QueryElement Members

        /// <summary>
        /// Preparation only forwards the search type to the nested query.
        /// </summary>
        public override void Prepare(QueryStateType searchType)
        {
           SetSearchType(searchType);
        }

        #endregion

        //
        // TraceInfo log for toString for debugging
        //
        public override void TraceInfo(StringBuilder builder)
        {
            if (_queryFromField != null)
            {
                builder.Append("QueryFromField:");
                builder.Append(_queryFromField.Name);
            }

            if (_column != null)
                builder.Append(_column.Name);
            builder.Append(" subQuery: ");
            // Requires the nested query to be set.
            _subQuery.TraceInfo(builder);
        }

        #region QueryElement Members

        /// <summary>
        /// Two subqueries are value-equal when both nested criteria are null, or both are non-null
        /// and value-equal. Any other combination, and any argument that is not a SubQuery, gives
        /// false. Outer fields are not compared.
        /// </summary>
        internal override bool IsValueEqual(QueryElement queryElement)
        {
            SubQuery otherSubQuery = queryElement as SubQuery;
            if (!object.ReferenceEquals(otherSubQuery, null))
            {
                if (_subQuery.Criterion == null && otherSubQuery._subQuery.Criterion == null)
                    return true;
                else if (_subQuery.Criterion != null && otherSubQuery._subQuery.Criterion != null)
                    return _subQuery.Criterion.IsValueEqual(otherSubQuery._subQuery.Criterion); 
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Returns a criterion, not a bool: `sub == x` calls IsEqual, which rewrites this
        /// instance's nested query and flags and then returns it. x is an instance of the target
        /// class whose oid is read, or null.
        /// </summary>
        public static QueryElement operator ==(SubQuery subQuery, object theValue)
        {
            return subQuery.IsEqual(theValue, false);
        }

        public static QueryElement operator !=(SubQuery subQuery, object theValue)
        {
            return subQuery.IsEqual(theValue, true);
        }

        /// <summary>
        /// Acts only on mapping-table subqueries that have a fixed oid, registering data in the
        /// relationship's mapping table against _idValue. The flag passed is true when the
        /// relationship's first class is not the target.
        /// </summary>
        public override void AddMappingEntry(Data data)
        {
            if (QueryOverMappingTable)
            {
                if (_idValue != null)
                {
                    MappingTable myMappingTable = _metaRelationship.MappingTable;
                    if (_metaRelationship.FirstClass != _targetMetaClass)
                        myMappingTable.AddExisting(data, _idValue, true);
                    else
                        myMappingTable.AddExisting(data, _idValue, false);
                }
            }
        }

        #region ICompareInMemory Members
        /// <summary>
        /// Reference path. queryValue is the oid stored in the source field. If it is set, an
        /// IsEqual(null) test fails; otherwise the referenced target row is loaded and checked with
        /// the nested criterion. If it is unset, only IsEqual(null) matches. NotEqual inverts the
        /// result, e.g. for Ref == null on a row with Ref=5, foundValue is false, so == gives false
        /// and != gives true.
        /// </summary>
        private bool CompareDataCompareReference(IData data)
        {
            ICompareInMemory criterion = _subQuery.Criterion;

            bool foundValue = false;

            object queryValue = data[_queryFromField];
            if (queryValue != null)
            {
                if (_idValue == null && _fKeySubquery)
                    foundValue = false;
                else
                {
                    IData subData = _targetMetaClass.GetData(queryValue);
                    foundValue = criterion.CompareData(subData);
                }
            }
            else if (FKeySubquery && _idValue == null)
                foundValue = true;

            if (NotEqual)
                return !foundValue;
            else
                return foundValue;
        }

        /// <summary>
        /// Relation path. For IsEqual(null), an empty oid set counts as a match; in every other
        /// case it matches as soon as any member row passes the nested criterion. A null set means
        /// no match before NotEqual inverts it.
        /// </summary>
        private bool CompareDataCompareRelation(IData data)
        {
            ICompareInMemory criterion = _subQuery.Criterion;
            bool foundValue = false;

            ISet relationOid;
            if (_queryFromField != null)
                // one to many
                relationOid = data[_queryFromField] as ISet;
            else
            {
                // many to many
                if (_subQueryResult == null)
                {
                    _subQueryResult = TargetClass.CreateQuery();
                    _subQueryResult.Criterion = _subQuery.Criterion;
                    _subQueryResult.ForceSearchInCacheOnly();
                }
                relationOid = _subQueryResult.Execute(true);
            }

            if (relationOid != null)
            {
                if (FKeySubquery && _idValue == null)
                    foundValue = (0 == relationOid.Count);
                else
                {
                    foreach (object subQueryOid in relationOid)
                    {
                        IData subData = _targetMetaClass.GetData(subQueryOid);
                        if (criterion.CompareData(subData))
                        {
                            foundValue = true;
                            break;
                        }
                    }
                }
            }
            if (NotEqual)
                return !foundValue;
            else
                return foundValue;
        }

        /// <summary>
        /// Picks which mapping-table column belongs to which side. For a self relationship, the
        /// choice depends on which member the field is; otherwise it is true whenever the first
        /// class is not the target. CompareDataCompareMappingRelation and MappingTableSelect both
        /// use it, so they read the columns the same way.
        /// </summary>
        internal bool QueryOnFirstColumnMapping()
        {
            bool queryOnFirstColumn;
            if (Relationship.FirstClass == Relationship.SecondClass)
            {
                if (_queryFromField == null)
                    queryOnFirstColumn = (Relationship.FirstMember.Field != _navigateToField);
                else
                    queryOnFirstColumn = (Relationship.FirstMember.Field == _queryFromField);
            }
            else
                queryOnFirstColumn = (Relationship.FirstClass != TargetClass);
            return queryOnFirstColumn;
        }

        /// <summary>
        /// Mapping-table path. It scans the mapping rows whose toIndex column holds this row's oid.
        /// For IsIn it returns true at the first partner that is in the target cache and passes the
        /// nested criterion, without NotEqual. For IsEqual the flag starts as (_idValue == null)
        /// and the result is flag XOR _notEqual. Example: IsEqual(7) with rows (oid,3) and (oid,7)
        /// sets the flag, so == gives true and != gives false.
        /// </summary>
        private bool CompareDataCompareMappingRelation(IData data)
        {
            InstanceRow myDataSource = data as InstanceRow;
            ICompareInMemory criterion = _subQuery.Criterion;
            MappingTable myMappingTable = _metaRelationship.MappingTable;
            int fromIndex, toIndex;
            // true: this row's oid is in column 0 and the related oid is in column 1; false: the
            // reverse.
            if (QueryOnFirstColumnMapping())
            {
                fromIndex = 1;
                toIndex = 0;
            }
            else
            {
                fromIndex = 0;
                toIndex = 1;
            }
            // Many-To-Many relation
            bool mapingTableFKeyEntryWithNullValueFound = (null == _idValue);
            foreach (IRow mapping in myMappingTable.Rows)
            {
                if (FKeySubquery)
                {
                    // no searchValue is possible - it must be exact one matching FKey
                    if (mapping[myMappingTable.Columns[toIndex]] == myDataSource.OidValue)
                    {
                        // For a null test, any partner row means the relation is not null.
                        if (_idValue == null)
                        {
                            mapingTableFKeyEntryWithNullValueFound = false;
                            break;
                        }
                        else
                        {
                            if (mapping[myMappingTable.Columns[fromIndex]] == _idValue)
                            {
                                mapingTableFKeyEntryWithNullValueFound = true;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    //  search for given oid in mapping table    
                    if (mapping[myMappingTable.Columns[toIndex]] == myDataSource.OidValue)
                    {
                        object queryValue = mapping[myMappingTable.Columns[fromIndex]];
                        IData subData = _targetMetaClass.DataCache[queryValue];
                        if (subData != null)
                            if (criterion.CompareData(subData))
                                return true;
                    }
                }
            }
            if (FKeySubquery)
            {
                if (mapingTableFKeyEntryWithNullValueFound && !_notEqual ||
                    !mapingTableFKeyEntryWithNullValueFound && _notEqual)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Mapping-table subqueries take the mapping path. Otherwise a source field with a
        /// MetaReference takes the reference path, and everything else, including navigate-only
        /// subqueries, takes the relation path.
        /// </summary>
        public override bool CompareData(IData data)
        {
            bool foundValue = false;
            if (!QueryOverMappingTable)
            {
                if (_queryFromField != null && _queryFromField.MetaReference != null)
                    foundValue = CompareDataCompareReference(data);
                else
                    foundValue = CompareDataCompareRelation(data);
            }
            else
                foundValue = CompareDataCompareMappingRelation(data);

            return foundValue;
        }

        /// <summary>
        /// The search runs against the relationship once one has been resolved, and against the
        /// target class before that.
        /// </summary>
        public override object SearchIn
        {
            get
            {
                if (_metaRelationship == null)
                    return _targetMetaClass;
                else
                    return _metaRelationship;
            }
        }

        #endregion

        /// <summary>
        /// Compares the nested query, navigate field and column with ==, and the relationship,
        /// target and source with Equals. A null relationship, target or source on obj throws
        /// NullReferenceException; that exception is caught and gives false, as does an argument
        /// that is not a SubQuery.
        /// </summary>
        public override bool Equals(object obj)
        {
            SubQuery other = obj as SubQuery;
            bool equality = false;

            try
            {
                equality = (other._subQuery == _subQuery &&
                        other._navigateToField == _navigateToField &&
                        other._column == _column &&
                        other._metaRelationship.Equals(_metaRelationship) &&
                        other._targetMetaClass.Equals(_targetMetaClass) &&
                        other._sourceMetaClass.Equals(_sourceMetaClass));
            }
            catch (ApplicationException)
            {
                equality = false;
            }
            catch (NullReferenceException)
            {
                equality = false;
            }

            return equality;
        }
        
        /// <summary>
        /// Installs a target-class query that selects only the oid column, filtered on oid ==
        /// criterionValue, and stores the value. Unlike IsEqual it leaves _fKeySubquery, _notEqual
        /// and SetField untouched, so the relationship and column stay as the constructor set them.
        /// </summary>
        public QueryElement IsEqualOid(object criterionValue)
        {
            Query subQuery = _targetMetaClass.CreateQuery();
            subQuery.SetColumns(new Column[] { _targetMetaClass.OidField.Column });
            subQuery.Criterion &= subQuery.Field(_targetMetaClass.OidField.Name) == criterionValue;
            _subQuery = subQuery;
            _idValue = criterionValue;
            return this;
        }

        /// <summary>
        /// Reads the oid out of the passed target instance through the oid field's GetValue. A null
        /// value leaves the nested query without a criterion and _idValue null, which is the null
        /// test handled by the foreign-key branches.
        /// </summary>
        private QueryElement IsEqual(object criterionValue, bool notEqual)
        {
            _notEqual = notEqual;
            _fKeySubquery = true;
            Query subQuery = _targetMetaClass.CreateQuery();
            subQuery.SetColumns(new Column[] { subQuery.MetaClass.OidField.Column });
            if (criterionValue != null)
            {
                _idValue = criterionValue = _targetMetaClass.Fields[_targetMetaClass.OidField.Name].GetValue(criterionValue);
                subQuery.Criterion &= subQuery.Field(_targetMetaClass.OidField.Name) == _idValue;
            }
            _subQuery = subQuery;
            return SetField();
        }

        internal bool FKeySubquery
        {
            get { return _fKeySubquery; }
        }

        internal bool NotEqual
        {
            get { return _notEqual; }
        }

        /// <summary>
        /// The outer column is the oid column of the relationship class that is not the target. For
        /// a self relationship FirstClass equals the target, so SecondClass's oid column is used.
        /// </summary>
        private void initialize(MetaRelationship metaRelationship)
        {
            _metaRelationship = metaRelationship;
            
            if (_metaRelationship.FirstClass != _targetMetaClass)
                _column = _metaRelationship.FirstClass.OidField.Column;
            else
                _column = _metaRelationship.SecondClass.OidField.Column;
        }

        //
        // SetValues 
        //
        public override void SetValues(IRow row)
        {
            // These value methods delegate to the nested criterion and need one to be set.
            _subQuery.Criterion.SetValues(row);
        }

        public override int SetValues(ArrayList valueList, int startIndex)
        {
            return _subQuery.Criterion.SetValues(valueList, startIndex);
        }

        public override void GetValues(ArrayList addedValues)
        {
            _subQuery.Criterion.GetValues(addedValues);
        }

        /// <summary>
        /// The argument is converted with `as`, so an instance that is not a Query arrives here as
        /// null.
        /// </summary>
        public SubQuery IsIn(Quavito.Goma.Query subQuery)
        {
            return IsIn(subQuery as Query);
        }

        /// <summary>
        /// Overwrites the select list of the caller's query: the target oid column in the
        /// meta-class forms, or targetColumn in the column form.
        /// </summary>
        public SubQuery IsIn(Query subQuery)
        {
            _subQuery = subQuery;
            if (_targetMetaClass != null)
                _subQuery.SetColumns(new Column[] { _subQuery.MetaClass.OidField.Column });
            else
                _subQuery.SetColumns(new Column[] { _targetColumn });

            return SetField();
        }

        /// <summary>
        /// Step one resolves the relationship from whichever field is set; MetaReference wins when
        /// both MetaReference and MetaRelation are present. Step two chooses the outer column and
        /// the nested select column from where the foreign key lives, or switches to the mapping
        /// table when neither side references the other.
        /// </summary>
        private SubQuery SetField()
        {
            if (_queryFromField != null)
            {
                if (_queryFromField.MetaRelation != null)
                    _metaRelationship = _queryFromField.MetaRelation.Relationship;
                if (_queryFromField.MetaReference != null)
                    _metaRelationship = _queryFromField.MetaReference.Relationship;

                // The navigate field is the member whose field is not the query field: the second
                // member when the first is missing or is the query field, otherwise the first.
                if (_metaRelationship.FirstMember == null || _metaRelationship.FirstMember.Field == _queryFromField)
                {
                    if (_metaRelationship.SecondMember != null && _metaRelationship.SecondMember.Field != _queryFromField)
                        _navigateToField = _metaRelationship.SecondMember.Field;
                }
                else if (_metaRelationship.FirstMember != null)
                    _navigateToField = _metaRelationship.FirstMember.Field;
            }
            else if (_navigateToField != null)
            {
                if (_navigateToField.MetaRelation != null)
                    _metaRelationship = _navigateToField.MetaRelation.Relationship;
                if (_navigateToField.MetaReference != null)
                    _metaRelationship = _navigateToField.MetaReference.Relationship;
            }

            if (_metaRelationship != null)
            {
                // The far side's reference: for a relation field it is the opposite reference, and
                // for a navigate field it is the navigate field's own reference.
                MetaReference otherMetaReference = null;
                if (_queryFromField != null && _queryFromField.MetaRelation != null)
                    otherMetaReference = _queryFromField.MetaRelation.OtherReference;
                else if (_navigateToField != null && _navigateToField.MetaReference != null)
                    otherMetaReference = _navigateToField.MetaReference;

                // With no reference on the far side, a near-side reference is a plain foreign key.
                // If neither side holds a reference, the relation goes through the mapping table.
                if (otherMetaReference == null)
                {
                    // transform select element (this subquery) in another select element only if the mapping is 
                    // part of other class (actually it is the same for back references) but another table
                    MetaReference selectElementMetaReference = null;
                    if (_queryFromField != null)
                        selectElementMetaReference = _queryFromField.MetaReference;
                    else if (_navigateToField != null)
                        selectElementMetaReference = _navigateToField.MetaReference;
                    if (selectElementMetaReference != null)
                    {
                        _subQuery.SetColumns(new Column[] { _queryFromField.MetaReference.ReferencedClass.OidField.Column });
                        // A reference field without a column keeps its key on the other table. The
                        // outer column then becomes the source oid, and the nested query selects
                        // the navigate field's column, replacing the select list just set.
                        if (_queryFromField.Column == null)
                        {
                            _column = _queryFromField.MetaClass.OidField.Column;
                            _subQuery.SetColumns(new Column[] { _navigateToField.Column });
                        }
                        else
                            _column = _queryFromField.Column;
                    }
                    else
                    {
                        _queryOverMappingTable = true;
                        initialize(_metaRelationship);
                    }
                }
                // has opposite field a mapping table?
                else if (otherMetaReference.Field.Column == null)
                {
                    _subQuery.SetColumns(new Column[] { _navigateToField.MetaClass.OidField.Column });
                    _column = _queryFromField.Column;
                }
                else // opposite field has mapping table
                {
                    // The far reference has a column: the nested query selects that foreign key,
                    // and the outer column is the source oid.
                    _subQuery.SetColumns(new Column[] { otherMetaReference.Field.Column });
                    if (_queryFromField != null)
                        _column = _queryFromField.MetaClass.OidField.Column;
                    else
                        _column = _sourceMetaClass.OidField.Column;
                }
            }
            return this;
        }

        public bool QueryOverMappingTable
        {
            get { return _queryOverMappingTable; }
        }

        /// <summary>
        /// Every mode has an in-memory branch in CompareData.
        /// </summary>
        public override bool SearchInMemoryPossible
        {
            get { return true; }
        }

        public override void AcceptBuilder(CriterionBuilder builder)
        {
            builder.VisitSubQuery(this);
        }

        public Query Query
        {
            get
            {
                return _subQuery;
            }
        }

        public Column Column
        {
            get
            {
                return _column;
            }
        }

        public MetaClass TargetClass
        {
            get
            {
                return _targetMetaClass;
            }
        }

        public MetaClass SourceClass
        {
            get
            {
                return _sourceMetaClass;
            }
        }

        public MetaRelationship Relationship
        {
            get
            {
                return _metaRelationship;
            }
        }

        /// <summary>
        /// Returns the head of the mapping-table SQL, or null when no relationship exists. The
        /// caller appends the rest. Example: with QueryOnFirstColumnMapping true and table M having
        /// columns A and B, the result is " SELECT A FROM M WHERE B "; without a nested criterion
        /// it is " SELECT A FROM M".
        /// </summary>
        internal string MappingTableSelect()
        {
            MetaRelationship myMetaRelationship = Relationship;
            string select = null;
            if (myMetaRelationship != null)
            {
                ITable myMappingTable = myMetaRelationship.Table;
                Column selectColumn = null, whereColumn = null;
                if (QueryOnFirstColumnMapping())
                {
                    selectColumn = myMappingTable.Columns[0];
                    whereColumn = myMappingTable.Columns[1];

                }
                else
                {
                    selectColumn = myMappingTable.Columns[1];
                    whereColumn = myMappingTable.Columns[0];
                }
                select = " SELECT " + selectColumn.Name + " FROM " + myMappingTable.Name;
                if (_subQuery.Criterion != null)
                    select += " WHERE " + whereColumn.Name + " ";
            }
            return select;
        }

        /// <summary>
        /// Does nothing before a nested query is installed; otherwise it forwards the search type
        /// and re-evaluates logical-delete handling on the nested query.
        /// </summary>
        internal void SetSearchType(QueryStateType searchType)
        {
            if (_subQuery != null)
            {
                _subQuery.SetSearchType(searchType);
                _subQuery.EvalLogicalDeleted();
            }
        }
    }
}
