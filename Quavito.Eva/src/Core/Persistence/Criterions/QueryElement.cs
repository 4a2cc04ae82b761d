using System.Collections;
using System.Text;

using Quavito.Eva.Core.Persistence;

namespace Quavito.Eva.Core.Persistence.Criterions
{
  /// <summary>
  /// Base class for criterion composition elements.
  /// </summary>
  public abstract class QueryElement : ICompareInMemory
  {
    /// <summary>
    /// multiple setter of &amp; operator
    /// </summary>
    public static QueryElement operator & (QueryElement criterionOne, QueryElement criterionTwo)
    {
      // A null left side lets a chain start from null, e.g. null & a gives a; a null right side is
      // kept inside the operator.
      if (criterionOne == null)
        return criterionTwo;
      return new CriterionOperator(criterionOne, criterionTwo, OperatorType.And);
    }

    /// <summary>
    /// multiple setter of | operator
    /// </summary>
    public static QueryElement operator | (QueryElement criterionOne, QueryElement criterionTwo)
    {
      if (criterionOne == null)
        return criterionTwo;
      return new CriterionOperator(criterionOne, criterionTwo, OperatorType.Or);
    }

    /// <summary>
    /// setter of Not operator
    /// </summary>
    public static QueryElement operator ! (QueryElement criterion1)
    {
      // Not has no second operand, so null is passed for it.
      return new CriterionOperator(criterion1, null, OperatorType.Not);
    }


    /// <summary>
    /// SetValues transfer data from data set into terms.
    /// </summary>
    public abstract int SetValues(ArrayList valueList, int startIndex);

    /// <summary>
    /// GetValues for framework.
    /// </summary>
    public abstract void GetValues(System.Collections.ArrayList addedValues);

    /// <summary>
    /// Write the actual state of the criterion tree into the string builder.
    /// </summary>
    public abstract void TraceInfo(StringBuilder builder);

    /// <summary>
    /// Cloning of criterions.
    /// </summary>
    internal abstract QueryElement Clone();

    /// <summary>
    /// Criterion parser of the sql builder initiala function.
    /// </summary>
    public abstract void AcceptBuilder(CriterionBuilder builder);

    /// <summary>
    /// Internal comparer for the quiery in mapping tables.
    /// </summary>
    internal abstract bool IsValueEqual(QueryElement queryElement);

    /// <summary>
    /// Hook to check for the tree for a simple oid criterion
    /// </summary>
    internal abstract void GetSimpleOidCriterion (ref Criterion criterion, ref bool uniqueOidSearchNotPossible);
    /// <summary>
    /// The SetValues sets the criterion values from a given data row.
    /// This is used for mapping tables only.
    /// </summary>
    public abstract void SetValues(IRow row);

    /// <summary>
    /// Returns meta class on which this criterion operates on.
    /// </summary>
    public abstract object SearchIn
    {
      // Returns the meta class as object, so callers cast it.
      get;
    }

    /// <summary>
    /// Search in memory getter, default value is false.
    /// </summary>
    public virtual bool SearchInMemoryPossible
    {
      // Subclasses opt in; by default a tree must go to the store.
      get
      {
        return false;
      }
    }

    /// <summary>
    /// Search in memory comparer, default value is false.
    /// </summary>
    public virtual bool CompareData(IData data)
    {
      return false;
    }

    /// <summary>
    /// Initial for complex queries.
    /// </summary>
    public virtual void Prepare(QueryStateType searchType)
    {
    }

    /// <summary>
    /// Cache mapping entries if referenced types are defined in class definition.
    /// </summary>
    public virtual void AddMappingEntry(Data data)
    {
    }
  }
}
