/*
 * A search adapter that narrows a lookup query with the text typed by the user. When activated,
 * and again whenever the query's class changes, it collects the target class's persistent lookup
 * fields: numeric and string fields go to a like list, date-time fields to a date list. When
 * values are requested, the field's query is cloned and extended with an OR of matches over the
 * included fields; a search argument that reads as a relative or absolute date searches the date
 * fields, anything else becomes a like pattern. The result count is optionally shown against the
 * total possible matches.
 */
using System;
using System.Collections;
using System.Globalization;

using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;
using Quavito.Eva.Core.Persistence.Criterions;
using Quavito.Eva.Gui;
using Quavito.Eva.Gui.XtraAdapters.Controls;
using Quavito.Eva.Gui.XtraAdapters.Search;
using System.Windows.Forms;
using Quavito.Collections;

namespace Quavito.Eva.Gui.XtraAdapters
{  
    public class XtraQuickSearchAdapter : XtraBaseSearchAdapter
    {	
		/// <summary>
		/// The class type of the last dynamic query, kept so that lookup fields are re-evaluated
		/// only when it changes.
		/// </summary>
		private Type _prevDynamicType = null;
		private ArrayList _likeFields = null;
		private ArrayList _dateFields = null;
		
		public XtraQuickSearchAdapter() : base()
		{
		}		

		protected override void OnActivate()
		{
			// Both field lists are filled before the base class activates, since GetPopupControl
			// and GetEnabledStatus read them.
			EvaluateLookupFields(this.TargetClass);
			base.OnActivate();	
		}
		
		protected override ValueHandler GetValueHandler()
		{	
			return new ValueHandler(QuickSearchValueHandler);
		}	
		
		protected void EvaluateLookupFields(IMetaClass targetClass)
		{	
			// The lists are replaced, not cleared, so a null target class leaves both empty.
			_likeFields = new ArrayList();
			_dateFields = new ArrayList();

			if (targetClass != null)
			{
				LookupField field;
				
				foreach (IMetaField metaField in targetClass.MetaFields)
				{
					if (metaField.IsPersistent && metaField.IsLookupField)
					{
						field = new LookupField(metaField);
						
						// A field may land in both lists if it is date-time as well as numeric or
						// string.
						if (metaField.IsNumeric || metaField.IsString)
						{							
							_likeFields.Add(field);
						}

						if (metaField.IsDateTime)
						{							
							_dateFields.Add(field);
						}
					}
				}
			}
		}
		
		protected override Control GetPopupControl()
		{
			ArrayList fieldList = new ArrayList(_likeFields.Count + _dateFields.Count);

			// ensure that date fields are returned in the array first.
			fieldList.AddRange(_dateFields);
			fieldList.AddRange(_likeFields);
	
			LookupField[] fields = (LookupField[])fieldList.ToArray(typeof(LookupField));
			return new QuickSearchPopupControl(fields);
		}
		
		protected override bool GetEnabledStatus()
		{
			// The adapter stays enabled with no lookup fields when it handles dynamic types, whose
			// fields are only known once a query arrives.
			return _likeFields.Count > 0 || _dateFields.Count > 0 || IsHandlingDynamicTypes;
		}	

		protected virtual object QuickSearchValueHandler(IFieldAdapter fieldAdapter)
		{
			if (fieldAdapter == null)
			{
				throw new ArgumentNullException("fieldAdapter");
			}

			IReadSet values = null;

			// An unassigned adapter returns null; otherwise the field's value is taken as an
			// IReadSet.
			if (fieldAdapter.IsAssigned)
			{
				values = (IReadSet)fieldAdapter.MetaField.GetValue(fieldAdapter.DataInstance);
				HandleDynamicTypes(values);
				values = ExtendValueQuery(values);
			}

			return values;
		}

		protected void HandleDynamicTypes(IReadSet values)
		{
			if (IsHandlingDynamicTypes)
			{
				IQuerySet set = values as IQuerySet;

				// Re-evaluation is skipped when the query's class type equals the one seen last
				// time.
				if (set != null && _prevDynamicType != set.Query.MetaClass.Type)
				{
					_prevDynamicType = set.Query.MetaClass.Type;
					EvaluateLookupFields(this.Application[_prevDynamicType]);
				}
			}
		}
		
		protected virtual string GetStringCriterionValue(string searchCriterion)
		{
			// Wildcards become like-pattern characters: "ab*c?" turns into "ab%c_".
			searchCriterion = searchCriterion.Replace("*", "%");
			searchCriterion = searchCriterion.Replace("?", "_");
			
			// this is a work around with CodeGen keywords.
			searchCriterion = searchCriterion.Replace("@", "%");

			// A pattern without any wildcard gets a trailing %, so "abc" matches any value
			// starting with "abc".
			if (searchCriterion.IndexOfAny(new char[]{'%', '_'}) == -1)
			{
				searchCriterion += "%";
			}
			
			return searchCriterion;
		}

		protected bool IsDateCriterionValue(string value)
		{
			bool isDate = false;

			// One character, even "+", "-" or "=", is never treated as a date.
			if (value.Length > 1)
			{
				// relative date value, e.g. -1 or +30
				if (value[0] == '+' || value[0] == '-')
				{
					try
					{
						// Spaces are removed before parsing, so "+ 30" is read as 30.
						int.Parse(value.Replace(" ", ""), CultureInfo.CurrentCulture.NumberFormat);
						isDate = true;
					}
					catch
					{
						isDate = false;
					}
				}

				// absolute date value, e.g. = MM/DD/YYYY
				if (value[0] == '=')
				{
					try
					{
						DateTime.Parse(value.Substring(1), CultureInfo.CurrentCulture.DateTimeFormat);
						isDate = true;
					}
					catch
					{
						isDate = false;
					}
				}
			}

			return isDate;
		}

		/// <summary>
		/// Extends a query for a lookup.
		/// </summary>
		protected virtual IReadSet ExtendValueQuery(IReadSet values)
		{
			IQuerySet set;

			set = values as IQuerySet;

			if (set != null)
			{
				string searchCriterion = this.SearchArgument;
				// The query is cloned so the field's own query keeps its criterion.
				Query query = set.Query.Clone();
	
				QueryElement criterion = null;
				
				// append the query for fields defined as being date format.
				if (_dateFields.Count != 0 && IsDateCriterionValue(searchCriterion))
				{
					criterion = GetDateCriterion(query, searchCriterion);					
				}
				else
				{
					criterion = GetStringCriterion(query, GetStringCriterionValue(searchCriterion));
				}

				// A null criterion, when no field is included, leaves the values unfiltered and
				// the query unexecuted.
				if (criterion != null)
				{					
					if (query.Criterion != null)
					{
						// An existing criterion is ANDed with the new one, which is bracketed so
						// its ORs do not bind to the old terms.
						query.Criterion &= query.Bracket(criterion);
					}
					else
					{
						query.Criterion = criterion;
					}
					
					// A positive MaxFetch limits the number of rows the query returns.
					if (MaxFetch > 0)
					{
						query.Top = MaxFetch;
					}
					
					values = query.Execute();
				}

				UpdateDisplay(values, query);
			}
						
			return values;
		}

		/// <summary>
		/// Updates the display which contains the result of the query and the max fetch parameter.
		/// </summary>
		private void UpdateDisplay(IReadSet values, Query query)
		{			
			if (MaxFetchDisplay != null)
			{				
				string text = "";

				// With MaxFetch of zero or less the display is cleared.
				if (MaxFetch > 0)
				{					
					// display pattern is <num-results> / <num-possibilities>
					
					int count = values.Count;
					int countOnly = 0;
					Query clone = query.Clone();
					
					clone.OrderByFields.RemoveAll();
					// The count query drops ordering and the row limit so it counts every match;
					// 50 rows out of 120 matches display as "50 / 120", and 40 of 40 as "40".
					clone.Top = 0;
					
					countOnly = clone.Execute().CountOnly;

					if (count != countOnly)
					{
						text = count.ToString() + " / " + countOnly.ToString();
					}
					else
					{
						text = count.ToString();
					}
				}

				MaxFetchDisplay.Text = text;
			}
		}

		protected QueryElement GetDateCriterion(Query query, string value)
		{
			DateTime date = GetDateValue(value);
			QueryElement criterion = null;
			IMetaField metaField;
			
			foreach (LookupField field in _dateFields)
			{
				// Only fields marked as included add a term, each ORed to the previous ones.
				if (field.IsIncluded)
				{						
					metaField = field.MetaField;
					
					// -1 [everything TODAY and BEFORE]
					if (value[0] == '-')
					{
						// For "-1" the date is one day before today, and the field must be on or
						// after it.
						criterion |= query.Field(metaField).IsGreaterOrEqual(date);
					}
					
					// +1 [everything FROM TODAY and AFTER]
					if (value[0] == '+')
					{
						// For "+30" the date is 30 days after today, and the field must be on or
						// before it.
						criterion |= query.Field(metaField).IsLessOrEqual(date);
					}
					
					// =date [ON THIS DATE ONLY]
					if (value[0] == '=')
					{
						// An absolute date matches the whole day: from that midnight up to, but
						// not including, the next one.
						criterion |= query.Bracket(query.Field(metaField).IsGreaterOrEqual(date) & query.Field(metaField).IsLess(date.AddDays(1)));
					}
				}
			}
					
			return criterion;
		}
		
		protected QueryElement GetStringCriterion(Query query, string value)
		{			
			QueryElement criterion = null;
			IMetaField metaField;
			
			foreach (LookupField field in _likeFields)
			{
				if (field.IsIncluded)
				{						
					metaField = field.MetaField;
					criterion |= query.Field(metaField).IsLike(value);
				}
			}
			
			return criterion;
		}
		
		protected DateTime GetDateValue(string value)
		{
			DateTime date;
			
			// A sign means a day offset from today; otherwise the text after the leading "=" is
			// parsed as a date.
			if (value[0] == '+' || value[0] == '-')
			{
				int días = int.Parse(value.Replace(" ", ""), CultureInfo.CurrentCulture.DateTimeFormat);
				date = DateTime.Today.AddDays(días); 
			}
			else
			{
				date = DateTime.Parse(value.Substring(1), CultureInfo.CurrentCulture.DateTimeFormat);
			}
			
			return date;
		}
    }
}
