using System;
using System.Collections;
using Quavito.Collections;
using Quavito.Eva.Core.Persistence.DbAdapter;
namespace Quavito.Eva.Core.Persistence
{
	/// <summary>
	/// Query on functions of fields, e.g. count, sum, min, max
	/// </summary>
	public class FunctionQuery : Query
	{
		private MetaClass metaClass_;
		private readonly ArrayList functionColumns_ = new ArrayList();

		internal FunctionQuery(MetaClass metaClass) : base(metaClass, QueryStateType.All)
		{
			metaClass_ = metaClass;
		}

		/// <summary>
		/// Executes the query and returns the function results.
		/// </summary>
		public IReadSet Execute()
		{
			return new FunctionQueryResults(this.MetaClass, this);
		}

		/// <summary>
		/// Adds a function column and updates the selected columns.
		/// </summary>
		public FunctionQuery AddColumn(FunctionQueryColumn functionQueryColumn)
		{
			functionColumns_.Add(functionQueryColumn);
			// The selected columns are rebuilt from all function columns on every add, so their
			// order always matches FunctionColumns and the result array indexes.
			Column[] columns = new Column[functionColumns_.Count];
			for (int i = 0; i < functionColumns_.Count; i++)
			{
				FunctionQueryColumn col = functionColumns_[i] as FunctionQueryColumn;
				columns[i] = col.MetaField.Column;
			}
			SetColumns(columns);
			return this;
		}

		/// <summary>
		/// Creates a function column for the named field.
		/// </summary>
		public FunctionQueryColumn FunctionField(string fieldName, QueryFunction queryFunction)
		{
			return new FunctionQueryColumn(this.MetaClass.Fields[fieldName], queryFunction);
		}

		/// <summary>
		/// The function columns of this query.
		/// </summary>
		public ArrayList FunctionColumns { get { return functionColumns_; } }

		/// <summary>
		/// The meta class queried.
		/// </summary>
		public override MetaClass MetaClass { get { return metaClass_; } }
	}

	/// <summary>
	/// A field combined with the function applied to it.
	/// </summary>
	public class FunctionQueryColumn
	{
		private MetaField metaField_;
		private QueryFunction queryFunction_;

		public FunctionQueryColumn(MetaField metaField, QueryFunction queryFunction)
		{
			queryFunction_ = queryFunction;
			metaField_ = metaField;
		}

		public MetaField MetaField { get { return metaField_; } }

		public QueryFunction QueryFunction { get { return queryFunction_; } }
	}

	/// <summary>
	/// One row of function query values.
	/// </summary>
	public class FunctionQueryResult
	{
		private object[] values_;

		public FunctionQueryResult(object[] values)
		{
			values_ = new object[values.Length];
			values.CopyTo(values_, 0);
		}

		public object this[int index] { get { return values_[index]; } }
	}

	/// <summary>
	/// Loosely listed list of results for a query on function, e.g. count, sum, min, max
	/// </summary>
	public sealed class FunctionQueryResults : Quavito.Collections.ReadSet
	{
		private readonly Persistence.FunctionQuery _query;
		private readonly MetaClass metaClass_;

		public FunctionQueryResults(MetaClass metaClass,Persistence.FunctionQuery query)
		{
			metaClass_ = metaClass;
			_query = query;
			Fetch();
		}

		/// <summary>
		/// Get data from the database and modify it based on local objects.
		/// </summary>
		private void Fetch()
		{
			using (metaClass_.InternalContext.TxCheck(TXType.Read))
			{
				// Simulate a single query for accesscontrol/logging purposes.
				if (metaClass_.Context.AccessAdapterRegistered)
				{
					AdapterAccessEventArgs e=new AdapterAccessEventArgs(AdapterAccessType.Read,"ExecuteFunctionQuery");
					e.FunctionQuery = true;
					metaClass_.Context.RaiseAccessAdapter(this,e);
				}

				// Fetch a reader and save the first row in memory
				// (returning an IEnumerable would destory the closing of the reader)
				IQueryResult sqlResult=metaClass_.Context.Session.Connection.ExecuteFunctionQuery(_query);
				object[] functionFirstValueArray=null;
				try
				{
					if (sqlResult.MoveNext())
					{
						functionFirstValueArray = sqlResult.Current();
						// The clone keeps the row after the reader is closed and lets the
						// in-memory correction change it without touching the reader's buffer.
						functionFirstValueArray = (object[]) functionFirstValueArray.Clone();
					}
				}
				finally
				{
					// The reader is closed even if reading the row throws; with no row the array
					// stays null and is passed on as null.
					sqlResult.Close();
				}
                
				// If custom query, don't search memory. It's a waste of time.
				switch(_query.QuerySearchType)
				{
					case QuerySearchType.DefaultQuery:
					case QuerySearchType.CacheQuery:
						// Only default and cache queries are corrected with local objects; any
						// other search type returns the database values unchanged.
						SearchInCache(functionFirstValueArray);
						break;
				}

				// Pass the result to readset (for iteration)
				base.Insert(new FunctionQueryResult(functionFirstValueArray));
			}			
		}

		private void SearchInCache(object[] sourceResult)
		{
			if (_query.CanSearchInMemory)
			{
				ArrayList list=new ArrayList();
				// Created, changed and deleted unsaved objects are all collected, so each one
				// adjusts the database row once.
				_query.SearchLocalCreatedChangedDeleted(list,true,true,true);
				foreach(Data e in list)
				{
					CheckDataAgainst(sourceResult,e);
				}
			}
		}

		// Substract/Add and handle nulls.
		private object AddSubst(bool subst,object val1,object val2)
		{
			// With no current value the new value is taken as is, so a sum that was null starts at
			// the local value rather than at zero.
			object rowSum=val2;
			// Does this column already have a value, means don't start at 0.
			if (val1!=null)	
			{
				// Integer types are widened to Int64 and Single to Double, so the result type can
				// differ from the column type.
				switch(Type.GetTypeCode(val1.GetType()))
				{
					case TypeCode.Int16:	
					case TypeCode.Int32:	
					case TypeCode.Int64:
						if (subst)
							rowSum=Convert.ToInt64(val1)-Convert.ToInt64(val2);
						else
							rowSum=Convert.ToInt64(val1)+Convert.ToInt64(val2);
						break;
					case TypeCode.Decimal:
						if (subst)
							rowSum=Convert.ToDecimal(val1)-Convert.ToDecimal(val2);
						else
							rowSum=Convert.ToDecimal(val1)+Convert.ToDecimal(val2);
						break;
					case TypeCode.Single:
					case TypeCode.Double:	
						if (subst)
							rowSum=Convert.ToDouble(val1)-Convert.ToDouble(val2);
						else
							rowSum=Convert.ToDouble(val1)+Convert.ToDouble(val2);
						break;
					default:	throw new Quavito.Services.Exceptions.Exception("Unexpected type");
				}
			}
			return rowSum;
		}
			
		/// <summary>
		/// Values are matched to columns by position, which relies on the row having the same order
		/// as FunctionColumns.
		/// </summary>
		private void CheckDataAgainst(object[] sourceResult, Data data)
		{
			int index=0;
			foreach(FunctionQueryColumn col in _query.FunctionColumns)
			{
				switch(col.QueryFunction)
				{
					case QueryFunction.Count:
						switch(data.State)
						{
							// A created object adds one and a deleted object removes one, e.g. a
							// database count of 5 with one created object gives 6; changed objects
							// leave the count as is.
							case DataState.Created:
								long count=Convert.ToInt64(sourceResult[index]);
								count++;
								sourceResult[index]=count;
								break;
							case DataState.Deleted:
								count=Convert.ToInt64(sourceResult[index]);
								count--;
								sourceResult[index]=count;
								break;
						}
						break;
					case QueryFunction.Sum:
						sourceResult[index]=RecalcSum(col,sourceResult[index],data);
						break;
					default:
						sourceResult[index]=CompareMinMax(col,sourceResult[index],data);
						break;
				}
				index++;
			}
		}

		/// <summary>
		/// Sum uses original values to undo what the database already holds: a change from 10 to 15
		/// on a sum of 100 gives 100 - 10 + 15 = 105.
		/// </summary>
		private object RecalcSum(FunctionQueryColumn col,object currentValue,Data data)
		{
			object newResultValue;
			switch(data.State)
			{
				case DataState.Created:
					newResultValue=AddSubst(false,currentValue,data[col.MetaField]);
					break;
				case DataState.Changed:
					newResultValue=AddSubst(true,currentValue,data.OriginalValue(col.MetaField));
					newResultValue=AddSubst(false,newResultValue,data[col.MetaField]);
					break;
				case DataState.Deleting:
					newResultValue=AddSubst(true,currentValue,data.OriginalValue(col.MetaField));
					break;
				default:
					// Any state other than created, changed or deleting stops the whole query with
					// an exception.
					throw new Quavito.Services.Exceptions.Exception("Unexpected state: "+data.State.ToString());
			}
			return newResultValue;
		}

		/// <summary>
		/// Min and max can only widen with the current local value; a deleted or changed object
		/// that held the extreme is not taken out.
		/// </summary>
		private object CompareMinMax(FunctionQueryColumn col,object sourceResult,Data data)
		{
			IComparable sourceAsCompare=sourceResult as IComparable;
			IComparable datavalueAsCompare=data[col.MetaField] as IComparable;
			object newResultValue=sourceResult;
			if (datavalueAsCompare!=null)
			{
				// A null database result, as with no matching rows, is replaced by the first local
				// value.
				if (sourceAsCompare==null)
				{
					newResultValue=datavalueAsCompare;
				}
				else
				{
					// Both values must be of comparable types; CompareTo throws when they differ.
					int compareResult=datavalueAsCompare.CompareTo(sourceAsCompare);
					switch(col.QueryFunction)
					{
						case QueryFunction.Min:
							if (compareResult<0)
								newResultValue=datavalueAsCompare;
							break;
						case QueryFunction.Max:
							if (compareResult>0)
								newResultValue=datavalueAsCompare;
							break;
					}
				}
			}
			return newResultValue;
		}

		public Query Query {get{return _query;} }

	}
}
