/*
 * Represents one comparison on a single mapped column. The comparison operators and IsXxx setters
 * store an operator type and a value converted to the column's CLR type, then return the criterion
 * itself so it can be combined through QueryElement's & and | operators. Relation fields, and
 * is-in on a query, are handed to SubQuery instead. The stored operator and value serve a
 * CriterionBuilder visiting the criterion, CompareData matching an in-memory instance, and
 * TraceInfo writing log text. SetValues and GetValues move the single value in and out of a value
 * list by position.
 */
using System;
using System.Collections;
using System.Text;


namespace Quavito.Eva.Core.Persistence.Criterions
{

  /// <summary>
  /// Class for search for fields.
  /// </summary>
  public class Criterion : QueryElement
  {
    internal MetaField  Field
    {
      get
      {
        return this.field_;
      }
    }

    /// <summary>
    /// The overloaded == and != build query elements rather than returning bool, which is why the
    /// class tests Criterion references with object.ReferenceEquals; criterion == null would call
    /// IsEqual(null) and give an is-null term.
    /// </summary>
    public static QueryElement operator == (Criterion criterion, object theValue)
    {
      return criterion.IsEqual(theValue);
    }

    public static QueryElement operator != (Criterion criterion, object theValue)
    {
      return criterion.IsNotEqual(theValue);
    }

    /// <summary>
    /// The ordering operators only set the operator type and the converted value; unlike == and !=
    /// they neither redirect relation fields to SubQuery nor map referenced instances to oids.
    /// </summary>
    public static QueryElement operator < (Criterion criterion, object theValue)
    {
      return criterion.IsLess(theValue);
    }

    public static QueryElement operator > (Criterion criterion, object theValue)
    {
      return criterion.IsGreater(theValue);
    }

    public static QueryElement operator <= (Criterion criterion, object theValue)
    {
      return criterion.IsLessOrEqual(theValue);
    }

    public static QueryElement operator >= (Criterion criterion, object theValue)
    {
      return criterion.IsGreaterOrEqual(theValue);
    }

    /// <summary>
    /// Builds a criterion from the far side of a reference or relation: the column comes from the
    /// other member's field, the given field is kept as oppositeField_ and field_ stays null. With
    /// no other member field, column_ stays null.
    /// </summary>
    internal Criterion(MetaField field, bool oppositeField)
    {
      if (field.MetaReference != null)
      {
        if (field.MetaReference.OtherMember != null 
          && field.MetaReference.OtherMember.Field != null)
        {
          column_ = field.MetaReference.OtherMember.Field.Column;
        }
      }
      else if (field.MetaRelation != null && field.MetaRelation.OtherMember != null && field.MetaRelation.OtherMember.Field != null)
      {
        column_ = field.MetaRelation.OtherMember.Field.Column;
      }
      this.oppositeField_ = field;
    }

    /// <summary>
    /// Starts from the column constructor, so a criterion without a column throws
    /// ArgumentNullException here; the clone refers to the same value object and the same is-in
    /// list as this criterion.
    /// </summary>
    internal override QueryElement Clone()
    {
      Criterion clone = new Criterion(column_);
      clone.field_ = field_;
      clone.value_ = value_;
      clone.isInValues_ = isInValues_;
      clone.criterionOperatorType_ = criterionOperatorType_;
      clone.comparedWithField_ = this.comparedWithField_;

      return clone;
    }
    /// <summary>
    /// Constructor
    /// </summary>
    public Criterion(MetaField field)
    {
      // field_ is set only here and by Clone; a criterion built from a column alone takes the
      // column-name path in TraceInfo and is never reported as a simple oid criterion.
      this.column_ = field.Column;
      this.field_ = field;
    }

    internal Criterion(Column column)
    {
      if (column == null)
        throw new ArgumentNullException("column");

      column_ = column;
    }

    internal override void GetSimpleOidCriterion (ref Criterion criterion, ref bool uniqueOidSearchNotPossible)
    {
      // A criterion that cannot be searched in memory clears the caller's flag and leaves the ref
      // criterion unchanged.
      if (!this.SearchInMemoryPossible)
      {
        uniqueOidSearchNotPossible = false;
        return ;
      }
      // Only while the flag is still set, a non-is-in comparison on a primary-key column whose
      // field's class has an oid field is handed back through the ref parameter as the oid
      // criterion.
      if (uniqueOidSearchNotPossible
        && this.criterionOperatorType_ != CriterionType.IsIn
        && this.column_.PrimaryKey
        && this.field_ != null
        && this.field_.MetaClass.OidField != null)
      {
        criterion = this;
      }
    }

    internal override bool IsValueEqual(QueryElement queryElement)
    {
      Criterion subCriterion = queryElement as Criterion;

      // Two elements match when they share the same column object and operator and
      // CompareCriterionValue accepts the other's value; is-in criteria never match, because
      // CompareCriterionValue returns false for them.
      if (!object.ReferenceEquals(subCriterion, null)
        && this.column_ == subCriterion.column_
        && this.criterionOperatorType_ == subCriterion.criterionOperatorType_
        && this.CompareCriterionValue(subCriterion.Value))
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// The SetValues sets the criterion values from a given data row.
    /// This is used for mapping tables only.
    /// </summary>
    public override void SetValues(IRow row)
    {
      if (this.column_ == null)
        throw new Quavito.Services.Exceptions.Exception(Quavito.Services.Exceptions.ExceptionType.InvalidOperation, "Column not set");

      // The row value is assigned first and then converted by verifyType, so a row value of 7L on
      // an Int32 column becomes 7.
      this.Value = row[this.column_];
      this.verifyType();
    }


    /// <summary>
    /// Implements calls of abstract base method for IRow interfaces.
    /// </summary>
    public override void GetValues(System.Collections.ArrayList addedValues)
    {
      // Adds exactly one value, matching SetValues(ArrayList, int), which consumes exactly one.
      addedValues.Add(this.Value);
    }

    /// <summary>
    /// SetValues transfer data from data set into terms.
    /// </summary>
    public override int SetValues(ArrayList valueList, int startIndex)
    {
        // Consumes one slot and returns the next index: startIndex 2 reads valueList[2] and
        // returns 3. An index past the end makes ArrayList throw ArgumentOutOfRangeException.
        this.Value = valueList[startIndex];
        this.verifyType();
        ++startIndex;
        return startIndex;    
    }

    /// <summary>
    /// parser class for the criteria must visit this criterion instance.
    /// </summary>
    public override void AcceptBuilder(CriterionBuilder builder)
    {
      builder.VisitCriterion(this);
    }

    /// <summary>
    /// Actual criterion value.
    /// </summary>
    public object Value
    {
      get
      {
        return this.value_;
      }
      set
      {
        this.value_ = value;
      }
    }

    /// <summary>
    /// Values of an is-in criterion.
    /// </summary>
    public IEnumerable IsInValues
    {
      get
      {
        return this.isInValues_;
      }
    }

    /// <summary>
    /// Search in memory getter is true.
    /// </summary>
    public override bool SearchInMemoryPossible
    {
      get
      {
        return true;
      }
    }

    public override object SearchIn
    {
      get
      {
        return this.column_.MetaField.MetaClass;
      }
    }

    internal bool CompareIsInData(IData data)
    {
      object value;

      if (this.isInValues_ != null)
      {
        value = data[this.column_.MetaField];
        if (value != null)
        {
          // For a foreign key the field value is passed to the referenced class's GetData and the
          // oid field of the result is compared, which matches the oids that IsIn stores for
          // reference fields.
          if (this.column_.ForeignKey)
          {
            MetaClass rc = this.column_.MetaField.MetaReference.ReferencedClass;

            value = rc.GetData(value)[rc.OidField];
          }

          foreach (object isInValue in this.isInValues_)
          {
            if (this.column_.MetaField.Compare(value, isInValue) == 0)
              return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Text output to trace criterions.
    /// </summary>
    public override void TraceInfo(StringBuilder builder)
    {
      MetaField field = null;

      if (this.field_ == null)
      {
        field = this.field_;
      }
      else if (this.column_ != null)
      {
        field = this.column_.MetaField;
      }

      if (field != null)
      {
        builder.Append("Field:'");
        builder.Append(this.field_.Name);
        builder.Append("'");
      }
      else
      {
        builder.Append("Field:'");
        builder.Append(this.column_.Name);
        builder.Append("'");
      }

      // Is-in terms list their values comma-separated and stop there, for example Field:'Id' is in
      // (1, 2, 3); no operator or value follows.
      if(CriterionType.IsIn == this.criterionOperatorType_)
      {
        builder.Append(" is in (");

        bool first = true;

        foreach(object elem in this.isInValues_)
        {
          if(!first)
          {
            builder.Append(", ");
          }
          builder.Append(elem.ToString());
          first = false;
        }

        builder.Append(")");
        return ;
      }

      switch(this.criterionOperatorType_)
      {
        case CriterionType.Null:
          builder.Append(" is Null");
          break;
        case CriterionType.NotNull:
          builder.Append(" is Not Null");
          break;
        case CriterionType.Equal:
          builder.Append(" == ");
          break;
        case CriterionType.NotEqual:
          builder.Append(" != ");
          break;
        case CriterionType.Greater:
          builder.Append(" > ");
          break;
        case CriterionType.GreaterOrEqual:
          builder.Append(" >= ");
          break;
        case CriterionType.Less:
          builder.Append(" < ");
          break;
        case CriterionType.LessOrEqual:
          builder.Append(" <= ");
          break;
        default:
          builder.Append(" unexpected criterion: ");
          builder.Append(this.criterionOperatorType_.ToString());
          break;
      }
      if(this.Value == null)
      {
        builder.Append(" null ");
        return ;
      }

      // Values of string-typed columns are written in quotes and all others through ToString, for
      // example Field:'Name' == "Smith" versus Field:'Count' > 5.
      switch (Type.GetTypeCode(this.column_.Type))
      {
        case TypeCode.String:
          builder.Append("\"");
          builder.Append(this.Value.ToString());
          builder.Append("\"");
          break;
        default:
          builder.Append(this.Value.ToString());
          break;
      }
    }
    internal bool CompareCriterionValue(object value)
    {
      // Is-in terms are never value-equal; Null and NotNull carry no value, so any two such terms
      // on the same column match.
      if (CriterionType.IsIn == this.criterionOperatorType_)
        return false;

      switch (this.criterionOperatorType_)
      {
        case CriterionType.Null:
        case CriterionType.NotNull:
          return true;
        default:
          // Other operators compare through the column's field, where 0 means the stored and the
          // given value are equal.
          if (column_.MetaField.Compare(this.Value, value) == 0)
          {
            return true;
          }
          break;
      }
      return false;
    }
    /// <summary>
    /// Test in data if the conditions are true.
    /// </summary>
    public override bool CompareData(IData data)
    {
      bool returnValue = false;

      if (CriterionType.IsIn == this.criterionOperatorType_)
      {
        return  this.CompareIsInData(data);
      }

      int compareResult;
      InstanceRow data1;

      switch(this.criterionOperatorType_)
      {
        // Null and NotNull test the instance's field value, not the raw column value.
        case CriterionType.Null:
          returnValue = data[this.column_.MetaField] == null;
        break;
        case CriterionType.NotNull:
          returnValue = data[this.column_.MetaField] != null;
        break;

        default:

          // Starts at -1, so a foreign-key comparison with exactly one null side counts as
          // unequal: Equal gives false and NotEqual gives true.
          compareResult = -1;

          // The raw column value from the instance row is used for the both-null check and for
          // foreign keys. There it is compared directly with Value, which IsEqual and IsNotEqual
          // set to an oid when given an instance of the referenced class.
          data1 = data as InstanceRow;

          object objectValue1 = data1[this.column_];

          if (MarkerType.IsStandardMark(objectValue1))
          {
            objectValue1 = data[this.column_.MetaField];
            objectValue1 = data1[this.column_];
          }

          // A field compare, set up by IsEqual or verifyType, compares two fields of the same
          // instance and ignores Value.
          if (comparedWithField_ != null)
          {
            object objectValue2 = data[this.column_.MetaField];
            object valueCompareField = data[comparedWithField_];

            compareResult = this.column_.MetaField.Compare(objectValue2, valueCompareField);
          }
          else if (this.Value == null && objectValue1 == null)
          {
            compareResult = 0;
          }
          else if (column_.ForeignKey)
          {
            if (objectValue1 != null && Value != null)
              compareResult =column_.MetaField.Compare(objectValue1, Value);
            else if (objectValue1 == null && Value == null)
              compareResult = 0;
          }
          else
          {
            // Plain columns compare the field value with Value: a field value of 12 against a
            // Value of 10 gives 1, which satisfies Greater and GreaterOrEqual.
            object objectValue2 = data[this.column_.MetaField];
            compareResult = this.column_.MetaField.Compare(objectValue2, this.Value);
          }

          {
            // The checks test for exactly 1 and -1, so Greater and Less match only when
            // MetaField.Compare returns those values. EmptyIsIn and Invalid never match.
            switch(this.criterionOperatorType_)
            {
              case CriterionType.Equal:
                returnValue = 0 == compareResult;
                return returnValue;
              case CriterionType.NotEqual:
                returnValue = 0 != compareResult;
                return returnValue;
              case CriterionType.Greater:
                returnValue = 1 == compareResult;
                return returnValue;
              case CriterionType.GreaterOrEqual:
                returnValue = (1 == compareResult || 0 == compareResult);
                return returnValue;
              case CriterionType.Less:
                returnValue = -1 == compareResult;
                return returnValue;
              case CriterionType.LessOrEqual:
                returnValue = (-1 == compareResult || 0 == compareResult);
                return returnValue;
              case CriterionType.EmptyIsIn: // Not Matchable !!!!
                returnValue = false;
                return returnValue;
            }
          }
          break;
      }

      return returnValue;
    }

    /// <summary>
    /// Setter for less terms.
    /// </summary>
    public QueryElement IsLess(object criterionValue)
    {
      // Each setter overwrites the previous value and operator on this same object and returns it,
      // so reusing one Criterion in a second term also changes the first.
      this.Value = criterionValue;

      this.criterionOperatorType_= CriterionType.Less;
      // verifyType runs after the operator is set and may turn a Criterion value into a field
      // compare, leaving Value null.
      this.verifyType();
      return this;
    }

    /// <summary>
    /// Setter for greater terms.
    /// </summary>
    public QueryElement IsGreater(object criterionValue)
    {
      this.Value = criterionValue;
      this.criterionOperatorType_ = CriterionType.Greater;
      this.verifyType();
      return this;
    }

    /// <summary>
    /// Setter for less or equal terms.
    /// </summary>
    public QueryElement IsLessOrEqual(object criterionValue)
    {
      this.Value = criterionValue;
      this.criterionOperatorType_ = CriterionType.LessOrEqual;
      this.verifyType();
      return this;
    }

    /// <summary>
    /// Setter for greater or equal terms.
    /// </summary>
    public QueryElement IsGreaterOrEqual(object criterionValue)
    {
      this.Value = criterionValue;
      this.criterionOperatorType_ = CriterionType.GreaterOrEqual;
      this.verifyType();
      return this;
    }


    /// <summary>
    /// Setter for not equal terms.
    /// </summary>
    public QueryElement IsNotEqual(object criterionValue)
    {
      // A relation field is not a single column, so the term is delegated to a SubQuery and this
      // criterion stays unchanged.
      if (this.field_ != null && this.field_.MetaRelation != null)
      {
        return new SubQuery(this.field_) != criterionValue;
      }

      // != null means is-not-null; Value keeps whatever it held before.
      if(criterionValue == null)
      {
        this.criterionOperatorType_ = CriterionType.NotNull;
      }
      else
      {
        this.criterionOperatorType_ = CriterionType.NotEqual;
        
        Type valueType = criterionValue.GetType();

        // A value of another type on a foreign-key column is taken as an instance of the
        // referenced class: its class is looked up in the column's context by the value's type,
        // and that instance's oid is stored.
        if (this.column_.Type.Equals(valueType) == false
          && this.column_.ForeignKey)
        {
          MetaClass mc =  this.column_.Context.Classes[valueType];

          this.Value = mc.GetOid(criterionValue);
        }
        else
        {
          this.Value = criterionValue;
        }
        this.verifyType();
      }

      return this;
    }

    /// <summary>
    /// Setting the type directly skips value conversion and the relation and null handling that the
    /// setters do.
    /// </summary>
    public CriterionType CriterionType
    {
      get
      {
        return this.criterionOperatorType_;
      }
      set
      {
        this.criterionOperatorType_ = value;
      }
    }

    public String ColumnName
    {
      get { return column_.Name; }
    }
    /// <summary>
    /// Actual column getter.
    /// </summary>
    public Column  Column
    {
      get { return column_; }
    }

    public MetaField CompareWithField
    {
      get
      {
        if (this.comparedWithField_ != null)
        {
          return this.comparedWithField_;
        }
        return null;
      }
    }
    /// <summary>
    /// Setter for equal terms.
    /// </summary>
    public QueryElement IsEqual(object criterionValue)
    {
      // A criterion already used on either side of a field compare cannot also take a value.
      if (isFieldCompare_)
        throw new Quavito.Services.Exceptions.Exception(Quavito.Services.Exceptions.ExceptionType.InvalidOperation, "The criterion is used in a field compare operation and in a value compare operation, e.g.: query.Field(\"Int16Value\") == query.Field(\"Int32Value\") == 20");

      if (this.field_ != null && this.field_.MetaRelation != null)
      {
        return new SubQuery(this.field_) == criterionValue;
      }

      if(criterionValue == null)
      {
        this.criterionOperatorType_= CriterionType.Null;
      }
      else
      {
        this.criterionOperatorType_= CriterionType.Equal;

        // Comparing with another Criterion makes this a field compare: the other field is
        // remembered, Value is not set, and both sides are marked, so a later value comparison on
        // either side throws.
        Criterion valueCriterion = criterionValue as Criterion;
        if (!object.ReferenceEquals(valueCriterion, null))
        {
          this.comparedWithField_ = valueCriterion.field_;
          this.isFieldCompare_ = true;
          valueCriterion.isFieldCompare_ = true;
        }
        else
        {
          Type valueType = criterionValue.GetType();

          if (this.column_.Type.Equals(valueType) == false 
            && this.column_.ForeignKey)
          {
            MetaClass mc =  this.column_.Context.Classes[valueType];

            this.Value = mc.GetOid(criterionValue);
          }
          else
          {
            this.Value = criterionValue;
          }
          this.verifyType();
        }
      }

      return this;
    }

    /// <summary>
    /// Setter for like terms.
    /// </summary>
    public QueryElement IsNotLike(string expression)
    {
      if (expression == null)
        throw new ArgumentNullException("expression");

      if (this.Column == null)
        throw new System.InvalidOperationException("Column not set.");

      // Like terms are built on a new IsLikeCriterion for the same column; this criterion is not
      // changed.
      return new IsLikeCriterion(this.Column).IsNotLike(expression);
    }

    /// <summary>
    /// Setter for like terms.
    /// </summary>
    public QueryElement IsLike(string expression)
    {
      if (expression == null)
        throw new ArgumentNullException("expression");

      if (this.Column == null)
        throw new System.InvalidOperationException("Column not set.");

      return new IsLikeCriterion(this.Column).IsLike(expression);
    }

    /// <summary>
    /// Setter for Null expressions.
    /// </summary>
    public QueryElement IsNull()
    {
      // Value is not cleared; CompareData ignores it for Null and NotNull.
      this.criterionOperatorType_ = CriterionType.Null;

      return this;
    }

    /// <summary>
    /// Setter for Not Null expressions.
    /// </summary>
    public QueryElement IsNotNull()
    {
      this.criterionOperatorType_= CriterionType.NotNull;

      return this;
    }

    /// <summary>
    /// Setter for  expressions.
    /// </summary>
    public QueryElement IsIn(System.Collections.IEnumerable values)
    {
      if (values == null)
        throw new ArgumentNullException("values");


      // For a relation, the values become an oid is-in query on the other class, wrapped in a
      // SubQuery. From the far side (oppositeField_) that query runs on the opposite field's own
      // class.
      MetaClass subClass = null;
      if (this.field_ != null && this.field_.MetaRelation != null)
      {
        subClass = this.field_.MetaRelation.ReferencedClass;
      }

      if (this.oppositeField_ != null && this.oppositeField_.MetaRelation != null)
      {
        subClass = this.oppositeField_.MetaClass;
      }

      if (subClass != null)
      {
        Query subQuery;
        subQuery = subClass.CreateQuery();
        subQuery.Criterion = subQuery.Field(subClass.OidField).IsIn(values);
        if (this.oppositeField_ != null)
        {
          return new SubQuery(this.oppositeField_, true).IsIn(subQuery);
        }
        else
        {
          return new SubQuery(this.field_).IsIn(subQuery);
        }
      }

      ArrayList list = new ArrayList();

      // For a reference, each value must be exactly of the referenced type, so an instance of a
      // subclass fails the type check; each value is replaced by its oid.
      if (this.field_ != null && this.field_.MetaReference != null)
      {
        subClass = this.field_.MetaReference.ReferencedClass;
      }

      if (this.oppositeField_ != null && this.oppositeField_.MetaReference != null)
      {
        subClass = this.oppositeField_.MetaClass;
      }

      if (subClass != null)
      {
        foreach (object value in values)
        {
          if (value.GetType() != subClass.Type)
            throw new System.ArgumentException("Parameter types must match type referenced by field.");

          list.Add(subClass.GetOid(value));
        }
      }
      else
      {
        foreach (object value in values)
        {
          // Primary-key columns take Guid values as they are and turn any other value into an oid
          // through the field's class. Other columns need the exact column type, so an Int64 value
          // for an Int32 column throws ArgumentException.
          if (this.column_.PrimaryKey && this.field_ != null)
          {
            MetaClass mc = this.field_.MetaClass;

            if (value.GetType() != typeof(System.Guid))
            {
              list.Add(mc.GetOid(value));
            }
            else
            {
              list.Add(value);
            }
          }
          else if (value.GetType() == this.column_.Type)
          {
            list.Add(value);
          }
          else
          {
            throw new System.ArgumentException("Can not resolve all given elements.");
          }
        }
      }

      // An empty result becomes EmptyIsIn, which CompareData never matches; the is-in list keeps
      // its previous content in that case.
      if (list.Count > 0)
      {
        this.criterionOperatorType_ = CriterionType.IsIn;
        this.isInValues_ = list;
      }
      else
      {
        this.criterionOperatorType_ = CriterionType.EmptyIsIn;
      }
      
      return this;
    }

    /// <summary>
    /// Setter for  expressions.
    /// </summary>
    public QueryElement IsIn(Quavito.Goma.Query query)
    {
      // The as-cast yields null for an object that is not a persistence Query, and the overload
      // then rejects it with ArgumentNullException.
      return this.IsIn(query as Query);
    }

    /// <summary>
    /// Setter for  expressions.
    /// </summary>
    public QueryElement IsIn(Query query)
    {
      QueryElement queryElement = null;

      if (query == null)
        throw new ArgumentNullException("query");

      // Reference and relation fields are delegated to a SubQuery. Any other field, or a criterion
      // with neither field, executes the query at once and uses its results as the value list.
      if (this.field_ != null)
      {
        if (this.field_.MetaReference != null || this.field_.MetaRelation != null)
        {
          queryElement = new SubQuery(this.field_).IsIn(query);
        }
      }
      else if (this.oppositeField_ != null)
      {
        if (this.oppositeField_.MetaReference != null || this.oppositeField_.MetaRelation != null)
        {
          queryElement = new SubQuery(this.oppositeField_, true).IsIn(query);
        }
      }

      if (queryElement == null)
        queryElement = this.IsIn(query.Execute());

      return queryElement;
    }
    
    
    public override int GetHashCode()
     {
         return base.GetHashCode();
     }

    /// <summary>
    /// Null and non-Criterion arguments are unequal; otherwise Value is compared with the object ==
    /// operator (by reference), together with operator type and column.
    /// </summary>
    public override bool Equals(object obj)
    {
      Criterion criterion = obj as Criterion;

      if (object.ReferenceEquals(criterion, null))
        return false;

      bool result = false;

      try
      {
        result = criterion.Value == this.Value
                 && criterion.criterionOperatorType_ == this.criterionOperatorType_
                 && criterion.column_ == this.column_ ;
      }
      catch (System.ApplicationException)
      {
        result = false;
      }

      return result;
    }

    /// <summary>
    /// Checker for value terms.
    /// </summary>
    private void verifyType()
    {
      // A Criterion passed as value turns this into a field compare, as IsEqual does, and skips
      // conversion.
      Criterion valueCriterion = Value as Criterion;
      if (!object.ReferenceEquals(valueCriterion, null))
      {
        this.comparedWithField_ = valueCriterion.field_;
        this.Value = null;
        this.isFieldCompare_ = true;
        valueCriterion.isFieldCompare_ = true;
        return;
      }
      try
      {
        // Converts Value to the column's CLR type for decimal, the three integer sizes, string and
        // bool; other types such as Guid or DateTime stay unchanged. For example, "42" on an Int32
        // column becomes 42 using the current culture, and Convert turns a null value on a numeric
        // or bool column into 0 or false.
        switch (Type.GetTypeCode(this.column_.Type))
        {
          case TypeCode.Decimal:
            Value = Convert.ToDecimal(Value, System.Globalization.CultureInfo.CurrentCulture);
            break;

          case TypeCode.Int16:
            Value = Convert.ToInt16(Value, System.Globalization.CultureInfo.CurrentCulture);
            break;

          case TypeCode.Int32:
            Value = Convert.ToInt32(Value, System.Globalization.CultureInfo.CurrentCulture);
            break;

          case TypeCode.Int64:
            Value = Convert.ToInt64(Value, System.Globalization.CultureInfo.CurrentCulture);
            break;

          case TypeCode.String:
            Value = Value.ToString();
            break;

          case TypeCode.Boolean:
            Value = Convert.ToBoolean(Value, System.Globalization.CultureInfo.CurrentCulture);
            break;
        }
      }
      catch (Quavito.Services.Exceptions.Exception)
      {
        throw new Quavito.Services.Exceptions.Exception(default(Quavito.Services.Exceptions.ExceptionType), "Invalid value '" + this.Value.ToString() + "' of type '" + this.Value.GetType().FullName + "' for field '" + this.column_.MetaField.MetaClass.Type.FullName + "." + this.column_.MetaField.Name + "'. Expect type of: " + this.column_.Type.ToString());
      }
    }

    private object                value_;
    /// <summary>
    /// Converted values or oids for IsIn; not replaced when the list comes out empty.
    /// </summary>
    private ArrayList             isInValues_;
    private Column                column_;
    private MetaField             field_;
    /// <summary>
    /// Set only by the internal far-side constructor; when set, IsIn goes to a SubQuery flagged as
    /// opposite.
    /// </summary>
    private MetaField             oppositeField_;
    /// <summary>
    /// Stays Invalid until a setter runs; CompareData then returns false and TraceInfo writes
    /// "unexpected criterion".
    /// </summary>
    private CriterionType         criterionOperatorType_ = CriterionType.Invalid;
    private bool                  isFieldCompare_ = false;
    /// <summary>
    /// The field on the other side of a field compare; when set, CompareData ignores Value.
    /// </summary>
    private MetaField             comparedWithField_;
  }
}
