/*
 * Loads the objects behind a relation or reference field for all rows of a parent query in one
 * extra query, rather than one query per row. Prefetch queries form a tree rooted at a BaseQuery,
 * and each node copies its parent's criterion, order and paging into a subquery that selects the
 * related objects. Execute runs a node once, fills the parent rows' relation field without further
 * loading, and then runs its children on its own results. Children rely on their parent's _query
 * having been set by then. Relations stored in a mapping table are first read into a map from
 * parent OID to target OIDs.
 */
using System;
using System.Collections;
using Quavito.Services.Exceptions;
using Quavito.Eva.Core.Persistence.Criterions;

namespace Quavito.Eva.Core.Persistence {
  public class PrefetchQuery {
    private readonly MetaClass    _baseMetaClass;
    private readonly object       _parent;

    private bool             _executed = false;
    private MetaField        _prefetchField;
    /// <summary>
    /// Child prefetches keyed by relation field name. The same table is shared with
    /// _selectedFields, so adding a child changes which fields are fetched.
    /// </summary>
    private readonly Hashtable     _prefetchQueries = new Hashtable();

    private MetaReference    _reference;
    private MetaRelation     _relation;
    private MetaClass        _metaClass;
    private Query            _query;
    private readonly SelectedFields _selectedFields;

    public PrefetchQuery(PrefetchQuery prefetchQuery, string relationFieldName) {
      if (prefetchQuery == null) {
        throw new ArgumentNullException("prefetchQuery");
      }
      
      if (relationFieldName == null) {
        throw new ArgumentNullException("relationFieldName");
      }

      _parent = prefetchQuery;
      _baseMetaClass = prefetchQuery._metaClass;
      EvalRelation(relationFieldName);
      _selectedFields = new SelectedFields(null, _metaClass, _relation, _prefetchQueries);
    }

    public PrefetchQuery(BaseQuery baseQuery, string relationFieldName) {
      if (relationFieldName == null) {
        throw new ArgumentNullException("relationFieldName");
      }
      
      if (baseQuery == null) {
        throw new ArgumentNullException("baseQuery");
      }

      _parent = baseQuery;
      // Attaching a new prefetch marks every existing prefetch on the base query unexecuted, so
      // the whole tree runs again.
      baseQuery.SetAllPrefetchUnexecuted();
      _baseMetaClass = baseQuery.MetaClass;
      EvalRelation(relationFieldName);
      _selectedFields = new SelectedFields(null, _metaClass, _relation, _prefetchQueries);
    }

    public PrefetchQuery Prefetch(string relationFieldName) {
      PrefetchQuery prefetchQuery = null;
      // Asking twice for the same field returns the same child instead of adding a second one.
      if (_prefetchQueries.Contains(relationFieldName)) {
        prefetchQuery = _prefetchQueries[relationFieldName] as PrefetchQuery;
      }
      else {
        prefetchQuery = new PrefetchQuery(this, relationFieldName);
        _prefetchQueries[relationFieldName] = prefetchQuery;
      }
    
      return prefetchQuery;
    }

    private IEnumerable ExecuteReference(IEnumerable resultFromParentQuery) {
      Query parentQueryCopy = ParentQueryCopy();

      _query = _reference.ReferencedClass.CreateQuery();
      // Selects referenced objects whose opposite field is among the parent query's results; the
      // loaded relation is returned but not assigned to the parent rows.
      _query.Criterion = Query.OppositeField(_prefetchField).IsIn(parentQueryCopy);

      InstanceRelation iRelation = new InstanceRelation(_metaClass , _query);
      iRelation.LoadRelation();

      return iRelation;
    }

    private IEnumerable ExecuteMappingRelation(IEnumerable resultFromParentQuery) {
      IEnumerable iRelation = null;

      // If no mapping rows link any parent, nothing is queried and null is returned, so no parent
      // row is assigned and no child prefetch runs.
      Hashtable mappingValues = ExecuteMappingRelationLoadTable();
      if (mappingValues.Count > 0) {
        Query parentQueryCopy = ParentQueryCopy();
        _query = _relation.ReferencedClass.CreateQuery();
        _query.Criterion = Query.OppositeField(_prefetchField).IsIn(parentQueryCopy);
        _query.FetchFields.SetFields(_selectedFields.Fields);
        iRelation = _query.Execute(true);

        FillMappingRelation(resultFromParentQuery, mappingValues, iRelation);
      }

      return iRelation;
    }

    private Query ParentQueryCopy() {
      Query parentQueryCopy = _baseMetaClass.CreateQuery();
      // Order and paging are copied along with the criterion, so the subquery covers the same
      // parents the parent query returns, page included.
      parentQueryCopy.Criterion = ParentQuery.Criterion;
      foreach (OrderField orderField in ParentQuery.OrderByFields.Fields) {
        parentQueryCopy.OrderByFields.AddOrderBy(orderField.Field.Name, orderField.SortType);
      }
      parentQueryCopy.PageNumber = ParentQuery.PageNumber;
      parentQueryCopy.PageSize = ParentQuery.PageSize;
      return parentQueryCopy;
    }

    private bool QueryOnFirstColumnMapping() {
      bool query1st;
      MetaRelationship relationship = _relation.Relationship;
      MetaField otherRelationshipField = null;
      MetaField prefetchField = _prefetchField;

      if (_relation.OtherMember != null) {
        otherRelationshipField = _relation.OtherMember.Field;
      }
      
      // For a self-relationship both classes are the same, so the choice rests on which member
      // field is being prefetched or which one is the other side.
      if (ReferenceEquals(relationship.FirstClass, relationship.SecondClass)) {
        if (otherRelationshipField == null) {
          query1st = !ReferenceEquals(relationship.FirstMember.Field, prefetchField);
        }
        else {
          query1st = ReferenceEquals(relationship.FirstMember.Field, otherRelationshipField);
        }
      }
      else {
        // Otherwise the parent side is in the first column unless the prefetched class is the
        // first class. With FirstClass Order, SecondClass Product and Product prefetched, the
        // result is true: parents are in column 0 and targets in column 1.
        query1st = !ReferenceEquals(relationship.FirstClass, _metaClass);
      }
      
      return query1st;
    }

    private Hashtable ExecuteMappingRelationLoadTable() {
      Hashtable mappingValues = new Hashtable();
      MappingTable mapping = _relation.Relationship.MappingTable;
      int iParentColumn, iPrefetchColumn;
      Query parentQueryCopy = ParentQueryCopy();

      if (QueryOnFirstColumnMapping())
      { // query on 1st column
        iParentColumn = 0;
        iPrefetchColumn = 1;
      }
      else
      {// query on 2nd column
        iParentColumn = 1;
        iPrefetchColumn = 0;
      }

      if (mapping == null) {
        throw new Quavito.Services.Exceptions.Exception("Expected mapping table");
      }
      RowQuery rowQuery = new RowQuery(mapping.MetaRelationship.Table, mapping.Columns.Array());
      // Reads only those mapping rows whose parent column holds an OID from the parent query copy.
      SubQuery criterion = new SubQuery(mapping.Columns[iParentColumn],
                                        parentQueryCopy.MetaClass.OidField.Column);
      criterion.IsIn(parentQueryCopy);
      rowQuery.Criterion = criterion;
      DbAdapter.IQueryResult qResult = rowQuery.QueryResult;
     
      try {
        while(qResult.MoveNext()) {
          ArrayList prefetchList;
          // Groups target OIDs by parent OID, so a parent linked to three targets maps to a
          // three-element list.
          object parentColumnValue = qResult.Current()[iParentColumn];
          if (mappingValues.Contains(parentColumnValue)) {
            prefetchList = mappingValues[parentColumnValue] as ArrayList;
          }
          else {
            prefetchList = new ArrayList();
            mappingValues[parentColumnValue] = prefetchList;
          }

          prefetchList.Add(qResult.Current()[iPrefetchColumn]);
        }
      }
      finally {
        // The result is closed even if reading a row throws.
        qResult.Close();
      }
      return mappingValues;
    }

    private IEnumerable ExecuteRelation(IEnumerable resultFromParentQuery) {
      IEnumerable iRelation = null;
      Query parentQueryCopy = ParentQueryCopy();

      // When the other side has no column to filter on, the link has to come from the mapping
      // table.
      if (_relation.OtherMember == null || 
          _relation.OtherMember.Field == null ||
          _relation.OtherMember.Field.Column == null) {

        iRelation = ExecuteMappingRelation(resultFromParentQuery);
      }
      else
      {
        _query = _relation.ReferencedClass.CreateQuery();
        // Selects referenced objects whose back-pointing field holds a parent OID. _selectedFields
        // always includes that field, and FillRelation groups by it.
        _query.Criterion = _query.Field(_relation.OtherMember.Field.Name).IsIn(parentQueryCopy);
        _query.FetchFields.SetFields(_selectedFields.Fields);
        InstanceRelation prefetchData = new InstanceRelation(_metaClass, _query);
        FillRelation(resultFromParentQuery, prefetchData);
        iRelation = prefetchData;
      }

      return iRelation;
    }

    private void FillMappingRelation(IEnumerable resultFromParentQuery, 
                                     Hashtable mappingValues, 
                                     IEnumerable prefetchResult) {
      foreach (InstanceRow row in resultFromParentQuery) {
        ArrayList prefetchEntries = new ArrayList();
        if (mappingValues.Contains(row.OidValue)) {
          ArrayList prefetchList = mappingValues[row.OidValue] as ArrayList;
          foreach (object prefetchOID in prefetchList) {
            // Targets are looked up by OID among the objects the meta class has already loaded,
            // after the query above has run.
            object prefetchInstance = _metaClass.LookupLoadedData(prefetchOID);
            prefetchEntries.Add(prefetchInstance);
          }
        }
        // Every parent row is assigned a list, which is empty when the mapping had no entry for
        // it.
        row.AssignWithoutLoad(_relation, prefetchEntries);
      }
    }

    private void FillRelation(IEnumerable resultFromParentQuery, IEnumerable prefetchResult) {
      Hashtable loadInstance = new Hashtable();
      MetaField otherField = _relation.OtherMember.Field;

      // Groups the prefetched objects by the raw value of their back-pointing field, which matches
      // a parent's OID.
      foreach (object instance in prefetchResult) {
        Data data = _metaClass.GetData(instance);
        object otherValue = otherField.GetRawValue(instance);
        ArrayList dataList;
        if (loadInstance.Contains(otherValue)) {
          dataList = (ArrayList)loadInstance[otherValue];
        }
        else {
          dataList = new ArrayList();
          loadInstance[otherValue] = dataList;
        }

        dataList.Add(data);
      }


 
      foreach (object unknow in resultFromParentQuery) {
        InstanceRow row = (InstanceRow) unknow;
        object selfValue = row.OidValue; 
        if (loadInstance.Contains(selfValue)) {
          ArrayList dataList = loadInstance[selfValue] as ArrayList;
          row.AssignWithoutLoad(_relation, dataList);
        }
        else {
          // Parents with no matching objects are assigned null, not an empty list.
          row.AssignWithoutLoad(_relation, null);
        }
      }
    }

    private void EvalRelation(string relationFieldName) {
      // The field must exist on the base class and carry a MetaReference or a MetaRelation; when
      // both are set, _metaClass comes from the reference.
      _prefetchField = _baseMetaClass.Fields[relationFieldName];
      if (_prefetchField == null) {
        throw new ArgumentException("relationFieldName", "This field was not found in the meta class");
      }
      _reference = _prefetchField.MetaReference;
      _relation = _prefetchField.MetaRelation;
      if (_reference == null && _relation == null) {
        throw new ArgumentException("relationFieldName", "The field is not a relation field");
      }

      if (_reference != null) {
        _metaClass = _reference.ReferencedClass;
      }
      else {
        _metaClass = _relation.ReferencedClass;
      }
    }

    private Query ParentQuery {
      get {
        // A child's parent query is the parent prefetch's _query, which exists only once that
        // parent has executed.
        if (_parent is PrefetchQuery) {
          return (_parent as PrefetchQuery)._query;
        }
        else {
          return (_parent as Query);
        }
      }
    }

    internal bool IsExecuted {
      get { return _executed; }
    }

    internal void SetAllPrefetchUnexecuted() {
      _executed = false;
      foreach (PrefetchQuery childPrefetchQuery in _prefetchQueries.Values) {
        childPrefetchQuery.SetAllPrefetchUnexecuted();
      }
    }

    private void CopyTo(PrefetchQuery targetQuery) {
      foreach (string relationFieldName in _prefetchQueries.Keys) {
        PrefetchQuery childPrefetchQuery = (PrefetchQuery)_prefetchQueries[relationFieldName];
        // Each child is rebuilt under the target and copies its own children, so the whole subtree
        // is duplicated; FetchFields settings are not carried over.
        targetQuery._prefetchQueries[relationFieldName] = childPrefetchQuery.Clone(targetQuery, relationFieldName);
      }
    }

    internal PrefetchQuery Clone(PrefetchQuery basePrefetchQuery, string relationFieldName) {
      PrefetchQuery targetQuery = new PrefetchQuery(basePrefetchQuery, relationFieldName);
      CopyTo(targetQuery);
      return targetQuery;
    }

    internal PrefetchQuery Clone(BaseQuery baseQuery, string relationFieldName) {
      PrefetchQuery targetQuery = new PrefetchQuery(baseQuery, relationFieldName);
      CopyTo(targetQuery);
      return targetQuery;
    }

    internal void Execute(IEnumerable resultFromParentQuery) {
      if (!IsExecuted) {
        InstanceRelation iRelation = null;
        if (_relation != null) {
          iRelation = ExecuteRelation(resultFromParentQuery) as InstanceRelation;
        }
        else {
          iRelation = ExecuteReference(resultFromParentQuery) as InstanceRelation;
        }

        _executed = true;
        foreach (PrefetchQuery childPrefetchQuery in _prefetchQueries.Values) {
          // Children run only when this level produced at least one object.
          if (iRelation != null && iRelation.Count > 0) {
            if (!childPrefetchQuery.IsExecuted) {
              childPrefetchQuery.Execute(iRelation.Elements);
            }
          }
        }
      }
    }

    internal MetaField PrefetchField {
      get { return _prefetchField; }
    }

    public SelectedFields FetchFields {
      get { return _selectedFields; }
    }
  }
}
