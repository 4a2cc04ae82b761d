namespace Quavito.Eva.Core.Persistence.Criterions
{
	using System;
	using System.Collections;
	using System.Text.RegularExpressions;
	using Quavito.Services.Exceptions;
	using Quavito.Eva.Core.Persistence.DbAdapter;

	/// <summary>
	/// Older LIKE filter; AcceptBuilder writes nothing, so it only takes effect when records are
	/// compared in memory.
	/// </summary>
	[Obsolete("Use IsLikeCriterion")]
	public class StringCriterion : QueryElement, ICompareInMemory
	{
		public override void GetValues(System.Collections.ArrayList addedValues)
		{
			addedValues.Add(_criterionValue);
		}


		public StringCriterion(MetaField field)
			: this(field.Column)
		{
		}


		public override void SetValues(IRow row)
		{
			if (_column == null)
			{
				throw new Quavito.Services.Exceptions.Exception(ExceptionType.General, "Column not set");
			}
		
			_criterionValue = (string)row[_column];
		}


		public StringCriterion(Column column)
		{
			if (column == null)
			{
				throw new System.ArgumentNullException ("column");
			}

			_column = column;
		}


		internal override void GetSimpleOidCriterion(ref Criterion criterion, ref bool uniqueOidSearchNotPossible)
		{
			uniqueOidSearchNotPossible = SearchInMemoryPossible;
		}


		internal override QueryElement Clone()
		{
			StringCriterion elem = new StringCriterion(_column);

			elem._criterionValue = _criterionValue;
			elem._fieldOperator = _fieldOperator;
			return elem;
		}


		public override int SetValues(ArrayList valueList, int startIndex)
		{
			_criterionValue = (string)valueList[startIndex];

			return startIndex + 1;
		}


		public StringCriterion IsLike(string criterionValue) 
		{
			_criterionValue = criterionValue;
			_fieldOperator = StringCriterionType.Like;
			return this; 
		}


		internal override bool IsValueEqual(QueryElement queryElement)
		{
			if ((queryElement is StringCriterion) && (_column == ((StringCriterion)queryElement)._column))
			{
				// On the same column, values count as different only when the operators are equal.
				if ((_fieldOperator == ((StringCriterion)queryElement)._fieldOperator) && (_criterionValue != ((StringCriterion)queryElement)._criterionValue))
				{
					return false;
				}
				return true;
			}

			return false;
		}


		public override void AcceptBuilder(CriterionBuilder builder)
		{
		}


		public override void TraceInfo(System.Text.StringBuilder builder)
		{
			builder.Append(_column.MetaField.Name);
			builder.Append(" like ");
			builder.Append(_criterionValue.ToString());
		}


		public override bool CompareData(IData data)
		{
			string dataValueString = data[_column.MetaField] as string;

			if (dataValueString == null) 
			{
				return (Value == null);
			}

			if (Value == null)
			{
				return false;
			}

			// Here '?' maps to "." and '_' stays a plain character, and the regex is not anchored,
			// so a match anywhere in the string counts.
			string pattern = Regex.Escape(Value).Replace("%", ".*");				
			pattern = pattern.Replace("\\?", ".");				

			return Regex.IsMatch(dataValueString, pattern);
		} 


		public override void AddMappingEntry(Data data)
		{
		}


		public override object SearchIn
		{
			get
			{
				return _column.MetaField.MetaClass;
			}
		}


		public StringCriterionType CriterionType
		{
			get
			{
				return _fieldOperator;
			}
		}


		public string Value
		{
			get
			{
				return _criterionValue;
			}
		}


		public override bool SearchInMemoryPossible
		{
			get
			{
				return true;
			}
		}


		public Column Column
		{
			get
			{
				return _column;
			}
		}
		public override void Prepare(QueryStateType searchType)
		{
		}

		private string _criterionValue; 
		private Column _column;
		private StringCriterionType _fieldOperator = StringCriterionType.Invalid;
	}
}
