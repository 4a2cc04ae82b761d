using System;
using System.Collections;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Represents class comparer.
	/// </summary>
	public class ClassComparer : IComparer
	{
		private readonly IMetaClass _metaClass;
		private readonly ArrayList _comparers = new ArrayList();

		/// <summary>
		/// Creates class comparer.
		/// </summary>
		public ClassComparer(IMetaClass metaClass)
		{
			if(metaClass == null)
				throw new ArgumentNullException("metaClass");

			_metaClass = metaClass; 
		}

		/// <summary>
		/// Adds meta-field criteria.
		/// </summary>
		/// <param name="metaField"></param>
		/// <param name="sortType"></param>
		public void Sort(IMetaField metaField, SortType sortType)
		{
			// The criteria are applied in the order they were added, and later ones break ties
			// left by earlier ones.
			FieldComparer comparer = new FieldComparer(metaField, sortType);
			_comparers.Add(comparer);
		}

		/// <summary>
		/// Adds meta-field criteria.
		/// </summary>
		/// <param name="metaField"></param>
		public void Sort(IMetaField metaField)
		{
			Sort(metaField, SortType.Ascending);
		}

		/// <summary>
		/// Adds meta-field criteria.
		/// </summary>
		/// <param name="fieldName"></param>
		/// <param name="sortType"></param>
		public void Sort(string fieldName, SortType sortType)
		{
			// An unknown field name gives whatever MetaFields returns, and nothing here checks the
			// result.
			IMetaField metaField = _metaClass.MetaFields[fieldName];
			Sort(metaField, sortType);
		}

		/// <summary>
		/// Adds meta-field criteria.
		/// </summary>
		/// <param name="fieldName"></param>
		public void Sort(string fieldName)
		{
			Sort(fieldName, SortType.Ascending);
		}

		/// <summary>
		/// Clears all criteria.
		/// </summary>
		public void Clear()
		{
			_comparers.Clear();
		}

		#region IComparer Members

		/// <summary>
		/// Compares two objects.
		/// </summary>
		/// <param name="x">Object to compare</param>
		/// <param name="y">Object to compare to</param>
		/// <returns>Difference</returns>
		public int Compare(object x, object y)
		{
			// With no criteria every pair compares as equal and the result is 0.
			int diff = 0;
			for(int index = 0; index < _comparers.Count; index++)
			{
				IComparer comparer = (IComparer)_comparers[index];
				diff = comparer.Compare(x, y);
				if(diff != 0)
					break;
			}
			return diff;
		}

		#endregion
	}
}
