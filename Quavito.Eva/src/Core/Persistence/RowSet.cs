/*
 * Holds generic table rows and query results. RowDictionary keys rows by primary key, while
 * RowCollection keeps them in insertion order. RowQuery is a BaseQuery over a table's columns.
 * RowSet pairs a Query with a list of data entries, and its enumerator yields only the instances
 * of valid entries.
 */
using System.Collections;
using Quavito.Services.Exceptions;
using Quavito.Eva.Core.Persistence.DbAdapter;
using System.Collections.Specialized;

namespace Quavito.Eva.Core.Persistence {
  /// <summary> Generic row dictionary.
  /// 
  /// This dictionary is used mainly to hold the description in row format
  /// by the interface generic.
  /// 
  /// </summary>
  /// 
  class RowDictionary : IRows, IEnumerable {
    readonly ITable                      table_ = null;
    readonly HybridDictionary                 rows_ = new HybridDictionary();

    public RowDictionary(ITable table) {
      table_ = table;
    }
    
    public IEnumerator GetEnumerator() {
      return rows_.Values.GetEnumerator();
    }
    
    internal IRow this[object primaryKey] {
      get {
        return rows_[primaryKey] as IRow;
      }
    }
    
    /// <summary>
    /// An existing primary key is overwritten rather than stored twice.
    /// </summary>
    internal void insert(object primaryKey, IRow row) {
      rows_[primaryKey] = row;
    }

    internal void remove(object primaryKey) {
      rows_.Remove(primaryKey);
    }

    internal void clear() {
      rows_.Clear();
    }

    public int Count {
      get {
        return rows_.Count;
      }
    }

  }

  /// <summary> Generic row collection.
  /// 
  /// This is a non-indexed row set. This set is used mainly to hold the
  /// generic interface for generation of classes.
  /// 
  class RowCollection : IRows, IEnumerable {
    private readonly ITable             table_ = null;
    private readonly ArrayList                 rows_ = new ArrayList();

    public RowCollection(ITable table) {
      table_ = table;
    }

    public IEnumerator GetEnumerator() {
      return rows_.GetEnumerator();
    }

    /// <summary>
    /// No key is involved, so the same row may be added more than once.
    /// </summary>
    internal void insert(IRow row) {
      rows_.Add(row);
    }

    public int Count {
      get {
        return rows_.Count;
      }
    }
  }
  
  /// <summary> Tabular cursor to generic data.
  /// 
  /// <p>This cursor is used to return generic data in the
  /// form of tables or rows.</>
  /// 
  public class RowQuery : BaseQuery {
    public RowQuery(ITable table, Column[] columns) : base(table, columns) {
    }

    /// <summary>
    /// Selects every column of the table.
    /// </summary>
    public RowQuery(ITable table) : base(table, table.Columns.Array()) {
    }
    
    public static RowSet Execute() {
      return null;
    }
  }

  public class RowSet : IEnumerable {
    readonly Query _query;
    readonly ArrayList _elements = new ArrayList();

    public RowSet(Query query) {
      _query = query;
    }

    public IEnumerator GetEnumerator() {
      return new Enumerator(_elements);
    }

    public Query Query {
      get { return _query; }
    }

    /// <summary>
    /// Counts every stored entry, including those the enumerator would skip.
    /// </summary>
    public int Cardinality {
      get { return _elements.Count; }
    }

    public Column[] Columns() {
      return _query.Columns();
    }

    internal class Enumerator : IEnumerator {
      ArrayList dataInstances_;
      object instance_;
      /// <summary>
      /// Starts before the first entry, as IEnumerator requires.
      /// </summary>
      int dataIndex_ = -1;

      
      public Enumerator(ArrayList dataInstances) {
        dataInstances_ = dataInstances;
      }
      
      object IEnumerator.Current {
        get { return instance_; }
      }
 
      bool IEnumerator.MoveNext() {
        instance_ = null;
        dataIndex_++;
        if (dataInstances_.Count > dataIndex_) {
          IData data;
          do { 
            data = dataInstances_[dataIndex_] as IData;

            // Entries that are invalid or have a null instance are skipped. For [valid A, invalid
            // B, valid C], the first MoveNext yields A, the second passes over B and yields C, and
            // the third returns false.
            if (data.IsValid) {
              instance_ = data.Instance;
            }
            
            if (instance_ != null) {
              break;
            }
            
            dataIndex_ ++;
          }
          while(dataIndex_ < dataInstances_.Count);
        }
        
        // Returns false once the index has run past the end without finding a usable instance.
        return(instance_ != null);
      }

      void IEnumerator.Reset() {
        dataIndex_ = -1;
      }
      
    }
  }

}
