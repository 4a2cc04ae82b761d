/*
 * Orders objects by the value of one meta field, read through GetValue. In ascending order, null
 * values come before non-null values. Descending swaps the two values, so the order reverses and
 * nulls come last.
 */
using System;
using System.Collections;

namespace Quavito.Eva.Core
{
	public class FieldComparer : IComparer
	{
		private readonly IMetaField _metaField;
		private readonly SortType _sortType = SortType.Ascending;

		public FieldComparer(IMetaField metaField, SortType sortType) : this(metaField)
		{
			this._sortType = sortType;
		}

		public FieldComparer(IMetaField metaField)
		{
			if (metaField == null)
			{
				throw new ArgumentNullException("metaField");
			}

			// The field's declared type must implement IComparable; otherwise the constructor
			// throws ArgumentException.
			if (!typeof(IComparable).IsAssignableFrom(metaField.Type))
			{
				throw new ArgumentException("");
			}

			this._metaField = metaField;
		}

		#region IComparer Members

		public int Compare(object x, object y)
		{
			// The same reference, including two nulls, compares equal without reading the field.
			if (object.ReferenceEquals(x, y))
			{
				return 0;
			}

			object firstValue = _metaField.GetValue(x);
			object secondValue = _metaField.GetValue(y);

			IComparable firstComparable = null;
			object lastValue = null;

			switch (_sortType)
			{
				case SortType.Ascending:
					firstComparable = firstValue as IComparable;
					lastValue = secondValue;
					break;

				case SortType.Descending:
					firstComparable = secondValue as IComparable;
					lastValue = firstValue;
					break;
			}

			// Example, ascending: x has null and y has 5, so firstComparable is null and lastValue
			// is 5, and -1 puts x first. In descending order, the same pair returns 1, which puts
			// x last.
			if (firstComparable == null && lastValue != null)
			{
				return -1;
			}

			if (firstComparable != null && lastValue == null)
			{
				return 1;
			}

			if (firstComparable == null && lastValue == null)
			{
				return 0;
			}

			// CompareTo receives the other value as an object, so both values must be of types
			// that the comparable accepts.
			return firstComparable.CompareTo(lastValue);
		}

		#endregion
	}
}
