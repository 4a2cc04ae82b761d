/*
 * Models a LIKE or NOT LIKE condition on one column, with the pattern held in SQL wildcards once *
 * and ? are translated. The SQL builder reads Column, Value, IsNumeric and NotLike to write the
 * clause. CompareData evaluates the same pattern in memory through a regular expression that is
 * compiled on first use and cached. Both SetValues overloads, IsLike and IsNotLike clear that
 * cache whenever they replace the pattern, so the next comparison rebuilds it.
 */
using System;
using Quavito.Services.Exceptions;
using Quavito.Eva.Core.Persistence.DbAdapter;

namespace Quavito.Eva.Core.Persistence.Criterions
{
	public class IsLikeCriterion : QueryElement, ICompareInMemory 
	{
		private string _criterionValue; 
		private Column _column;
		/// <summary>
		/// This is true for the numeric column types accepted by Initialize, and the SQL builder
		/// then converts the column to text before applying LIKE.
		/// </summary>
		private bool _isNumeric;
		private bool _notLike;
        private System.Text.RegularExpressions.Regex _regex;


		public override void GetValues(System.Collections.ArrayList addedValues)
		{
			addedValues.Add(_criterionValue);
		}

		/// <summary>
		/// Loads the pattern from the row's value for this column. That value must be a string or
		/// null, or the cast throws.
		/// </summary>
		public override void SetValues(IRow row)
		{
			if (_column == null)
			{
				throw new Quavito.Services.Exceptions.Exception(ExceptionType.General, "Column not set");
			}
		
			_regex = null;
			_criterionValue = (string)row[_column];
		}


		/// <summary>
		/// Reads one pattern at startIndex and returns the following index for the next criterion
		/// in the list. The pattern is taken as given, without the * and ? translation.
		/// </summary>
		public override int SetValues(System.Collections.ArrayList valueList, int startIndex)
		{
			if (valueList == null)
			{
				throw new System.ArgumentNullException ("valueList");
			}

			_regex = null;

			_criterionValue = (string)valueList[startIndex];

			return startIndex + 1;
		}


		internal override QueryElement Clone()
		{
			IsLikeCriterion elem = new IsLikeCriterion(_column);
			
			elem._criterionValue = _criterionValue;
			elem._isNumeric = _isNumeric;
			elem._notLike = _notLike;
            // The copy shares the compiled regex, which still fits because the pattern is copied
            // along with it.
            elem._regex = _regex;

			return elem;
		}


		public IsLikeCriterion(MetaField metaField)
		{
			if (metaField == null)
			{
				throw new System.ArgumentNullException ("metaField");
			}
			if (metaField.Column == null)
			{
				throw new System.ArgumentException("IsLikeCriterion requires persistent column.");
			}
			Initialize(metaField.Column);	
		}
		public IsLikeCriterion(Column column)
		{
			if (column == null)
			{
				throw new System.ArgumentNullException ("column");
			}

			Initialize(column);	
		}
		/// <summary>
		/// Only string and the numeric types short, int, long, decimal, float and double are
		/// accepted, and any other column type throws.
		/// </summary>
		protected void Initialize(Column column)
		{	
			if (column == null)
			{
				throw new System.ArgumentNullException ("column");
			}

			_column = column;

			if (column.Type == typeof(string))
			{
				return;	
			}
			
			_isNumeric = true;
			if(column.Type == typeof(short))
			{
				return;
			}
			if(column.Type == typeof(int))
			{
				return;
			}
			if(column.Type == typeof(long))
			{
				return;
			}

			if(column.Type == typeof(decimal))
			{
				return;
			}

			if(column.Type == typeof(float))
			{
				return;
			}

			if(column.Type == typeof(double))
			{
				return;
			}
			
			throw new Quavito.Services.Exceptions.Exception("LIKE is not allowed on column of type: " + _column.Type.FullName);
		}

		public IsLikeCriterion IsNotLike(string criterionValue) 
		{
			if (criterionValue == null)
			{
				throw new System.ArgumentNullException("criterionValue");
			}

            // * becomes % and ? becomes _, so "ab*c?" turns into "ab%c_".
            string newCriterionValue = criterionValue.Replace("*", "%");
            newCriterionValue = newCriterionValue.Replace("?", "_");
            _regex = null;
			_criterionValue = newCriterionValue;
			_notLike = true;

			return this; 
		}

		public IsLikeCriterion IsLike(string criterionValue) 
		{
			if (criterionValue == null)
			{
				throw new System.ArgumentNullException("criterionValue");
			}
            string newCriterionValue = criterionValue.Replace("*", "%");
            newCriterionValue = newCriterionValue.Replace("?", "_");
			_regex = null;
			_criterionValue = newCriterionValue;

			return this; 
		}

		public override void AcceptBuilder(CriterionBuilder builder)
		{
			if (builder == null)
			{
				throw new System.ArgumentNullException ("builder");
			}
			builder.VisitIsLikeCriterion(this);
		}
        

		public Column Column
		{
			get
			{
				return _column;
			}
		}

		public override void TraceInfo(System.Text.StringBuilder builder)
		{
			if (builder == null)
			{
				throw new System.ArgumentNullException ("builder");
			}

			builder.Append(_column.MetaField.Name);
			builder.Append(" like ");
			builder.Append(_criterionValue.ToString());
		}

		public override bool CompareData(IData data)
		{
			object dataValue = data[_column.MetaField];
			// A null field value matches only when no pattern is set.
			string dataValueString = dataValue == null ? null : dataValue.ToString();

			if (dataValueString == null) 
			{
                return Value == null;
			}
            
            if (_regex == null)
            {
                // Regex.Escape leaves % and _ untouched, so after escaping they can be mapped to
                // .* and . in turn. For example, "a_b%" becomes "a.b.*".
                string pattern = System.Text.RegularExpressions.Regex.Escape(Value).Replace("%", ".*");				
                pattern = pattern.Replace("_", ".");
                // The regex is anchored at both ends, so "ab%" matches "abc" but "ab" does not
                // match "abx".
                _regex = new System.Text.RegularExpressions.Regex("^" + pattern + "$");
            }
            
            bool result = _regex.IsMatch(dataValueString);
            if (_notLike)
            {
            	return !result;
            }
            return result;
		} 

		public string Value
		{
			get
			{
				return _criterionValue;
			}
		}

		internal override void GetSimpleOidCriterion(ref Criterion criterion, ref bool uniqueOidSearchNotPossible)
		{
			// Sets the flag to SearchInMemoryPossible, which this class reports as true, so an
			// enclosing And chain keeps its flag set.
			uniqueOidSearchNotPossible = SearchInMemoryPossible;
		}

		internal override bool IsValueEqual(QueryElement queryElement)
		{
			// Only a like criterion on the same column with the same value gives true.
			if ((queryElement is IsLikeCriterion) && (_column == ((IsLikeCriterion)queryElement)._column))
			{
				if (_criterionValue != ((IsLikeCriterion)queryElement)._criterionValue)				
				{
					return false;
				}
				return true;
			}

			return false;
		}

		public override void AddMappingEntry(Data data)
		{
		}

		/// <summary>
		/// The searched class is the one that owns the column's meta field.
		/// </summary>
		public override object SearchIn
		{
			get
			{
				return _column.MetaField.MetaClass;
			}
		}

		public bool IsNumeric
		{
			get
			{
				return _isNumeric;
			}
		}

		public bool NotLike
		{
			get
			{
				return _notLike;
			}
		}

		public override bool SearchInMemoryPossible
		{
			get
			{
				return true;
			}
		}

		public override void Prepare(QueryStateType searchType)
		{
		}
	}
}
