/*
 * Holds a query's ORDER BY list as pairs of meta field and sort type. Fields caches an array copy
 * of the list. Every change through AddOrderBy or RemoveAll clears or replaces that cache and
 * resets the owning query, so the query is rebuilt with the new order.
 */
using System.Collections;

namespace Quavito.Eva.Core.Persistence {
  public class OrderField {
    private MetaField _field;
    private SortType  _sortType;

    public OrderField(MetaField field, SortType sortType) {
      _field = field;
      _sortType = sortType;
    }

    public MetaField Field {
      get { return _field; }
    }

    public SortType SortType {
      get { return _sortType; }
    }
  }

  public class OrderFields {
    readonly ArrayList _orderByFields;
    readonly MetaClass _metaClass;
    OrderField[] _orderFieldArray;
    readonly Query _query;

    public OrderFields(Query query, MetaClass metaClass) {
      _query = query;
      _metaClass = metaClass;
      _orderByFields = new ArrayList();
    }

    public OrderField[] Fields {
      get {
        // The array is rebuilt only after AddOrderBy has nulled the cache; RemoveAll stores an
        // empty array directly.
        if (_orderFieldArray == null) {
          _orderFieldArray = new OrderField[_orderByFields.Count];
          _orderByFields.CopyTo(_orderFieldArray, 0);
        }

        return _orderFieldArray;
      }
    }

    public void AddOrderBy(string fieldName, SortType sortType) {
      // The name is looked up on the meta class when it is added, so the stored order holds the
      // MetaField itself.
      OrderField orderField = new OrderField(_metaClass.Fields[fieldName], sortType);
      _orderByFields.Add(orderField);
      _orderFieldArray = null;
      _query.ResetQuery();
    }

    public void RemoveAll() {
      _orderByFields.Clear();
      _orderFieldArray = new OrderField[0];
      _query.ResetQuery();
    }

    public void CopyTo(OrderFields orderFields) {
      // Appends the same OrderField objects to the target's list, after any entries it already
      // has.
      foreach (OrderField orderField in _orderByFields) {
        orderFields._orderByFields.Add(orderField);
      }
    }

    private OrderFields() {
      //class is not creatable directly
    }
  }
}
