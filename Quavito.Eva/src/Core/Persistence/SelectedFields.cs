/*
 * Tracks which fields of a meta class a query or prefetch fetches. Callers edit a set of names,
 * and each change marks the state unevaluated and resets the owning query when there is one.
 * EvalFields lazily adds the fields the loader needs and then snapshots the set into the array
 * that Fields returns. Those fields are the OID, the relation's back-pointing field and each
 * column-backed prefetch field. Evaluation also runs again whenever the shared prefetch table has
 * a different count than at the last evaluation.
 */
using System;
using System.Collections;

namespace Quavito.Eva.Core.Persistence {
  public class SelectedFields {
    private readonly MetaClass                _metaClass;
    private readonly MetaRelation             _relation;
    private readonly Hashtable              _prefetchQueries;
    private readonly Query                    _query;
    private Hashtable              _selectedFields = new Hashtable();
    private int _prefetchQueriesDuringLastEvaluation = 0;

    private bool                   _evaluated = false;
    private string[]               _evaluatedSelectedFields = null;
    private bool                   _allFieldsSelected = false;

    internal SelectedFields(Query query, 
                            MetaClass metaClass, 
                            MetaRelation relation, 
                            Hashtable prefetchQueries) {
      _metaClass = metaClass;
      _prefetchQueries = prefetchQueries;
      _relation = relation;
      _query = query;
      // Every field starts out selected.
      AddAllFields();
    }

    public void SetFields(params string[] selectedFields) {
      if (selectedFields == null) {
        throw new ArgumentNullException("selectedFields");
      }

      _selectedFields.Clear();
      foreach (string fieldName in selectedFields) {
        // SetFields replaces the whole set and accepts only meta fields, whereas AddFields also
        // allows table column names.
        if (_metaClass.Fields[fieldName] == null) {
          throw new System.ArgumentException("selectedFields", "Field named '" + fieldName + "' does not exists in meta class '" + _metaClass.Type.FullName + "'.");
        }
        _selectedFields[fieldName] = fieldName;
      }

      ResetState();
    }

    public void AddField(string fieldName) {
      AddFields(fieldName);
      ResetState();
    }

    public void AddFields(params string[] selectedFields) {
      if (selectedFields == null) {
        throw new ArgumentNullException("selectedFields");
      }

      foreach (string fieldName in selectedFields) {
        if (_metaClass.Fields[fieldName] == null) {
          bool aggregationColumn = false;
          // A name that is not a field is still accepted when the class has composed meta classes
          // and its table has a column of that name.
          if (_metaClass.ComposedMetaClasses.Count > 0) {
            if (_metaClass.Table.Columns[fieldName] != null) {
              aggregationColumn = true;
            }
          }
          if (!aggregationColumn) throw new System.ArgumentException("selectedFields", "Field named '" + fieldName + "' does not exists in meta class '" + _metaClass.Type.FullName + "'.");
        }
        _selectedFields[fieldName] = fieldName;
      }
      ResetState();
    }

    public bool IsSelected(string fieldName) {
      EvalFields();
      // Because EvalFields runs first, required fields such as the OID report as selected even if
      // they were never added.
      return _selectedFields.Contains(fieldName);
    }

    public void RemoveField(string fieldName) {
      InternalRemoveField(fieldName);
    }

    public void RemoveFields(params string[] selectedFields) {
      InternalRemoveField(selectedFields);
    }

    private void InternalRemoveField(params string[] selectedFields) {
      if (selectedFields == null) {
        throw new ArgumentNullException("selectedFields");
      }

      foreach (string fieldName in selectedFields) {
        // An unknown name throws, but only after the earlier names in the array have been removed.
        if (_metaClass.Fields[fieldName] == null) {
          throw new System.ArgumentException("selectedFields", "Field named '" + fieldName + "' does not exists in meta class '" + _metaClass.Type.FullName + "'.");
        }
        _selectedFields.Remove(fieldName);
      }

      ResetState();
    }

    public void AddAllFields() {
      foreach (MetaField mField in _metaClass.Fields) {
        AddField(mField.Name);
      }
      // The snapshot is taken here too, though ResetState still forces a fresh evaluation on next
      // use.
      _evaluatedSelectedFields = new string[_selectedFields.Count];
      _selectedFields.Values.CopyTo(_evaluatedSelectedFields, 0);
      ResetState();
    }

    public void CopyTo(SelectedFields selectedFields) {
      // Copies only the names; the target is re-evaluated on its next use.
      selectedFields._selectedFields = (Hashtable) _selectedFields.Clone();
      selectedFields.ResetState();
    }

    public void RemoveAllFields() {
      _selectedFields.Clear();
      ResetState();
    }

    public bool AllFieldsSelected {
      get {
        EvalFields();
        return _allFieldsSelected;
      }
    }

    internal void EvalFields() {
      // The prefetch count is compared as well, so a child added through PrefetchQuery.Prefetch,
      // which does not reset this object, still triggers evaluation.
      if (!_evaluated || _prefetchQueriesDuringLastEvaluation != _prefetchQueries.Count) {
        // Required fields go into the name set itself and are put back on every evaluation, so
        // removing them has no lasting effect.
        _selectedFields[_metaClass.OidField.Name] = _metaClass.OidField.Name;
        if (_relation != null && _relation.OtherMember != null && _relation.OtherMember.Field != null) {
          string otherMemberName = _relation.OtherMember.Field.Name;
          _selectedFields[otherMemberName] = otherMemberName;
        }

        foreach (PrefetchQuery prefetchQuery in _prefetchQueries.Values) {
          if (prefetchQuery.PrefetchField.Column != null) {
            _selectedFields[prefetchQuery.PrefetchField.Name] = prefetchQuery.PrefetchField.Name;
          }
        }
        _evaluatedSelectedFields = new string[_selectedFields.Count];
        _selectedFields.Values.CopyTo(_evaluatedSelectedFields, 0);
        _evaluated = true;
        _prefetchQueriesDuringLastEvaluation = _prefetchQueries.Count;
        // Only counts are compared: SetFields("Name") on a class with five fields leaves Name plus
        // the OID, two of five, so the result is false.
        _allFieldsSelected = _selectedFields.Count == _metaClass.Fields.Count;
      }
    }

    public string[] Fields {
      get {
        EvalFields();
        return _evaluatedSelectedFields;
      }
    }

    private void ResetState() {
      // This is null for prefetch queries, which build this object without a Query.
      if (_query != null) {
        _query.ResetQuery();
      }
      _evaluated = false;
    }
  }
}
