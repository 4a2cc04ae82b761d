/*
 * Orders two objects by calling the first one's IComparable.CompareTo, and throws if either is
 * null or the first is not IComparable.
 */
using System;
using System.Collections;


namespace Quavito.Collections {
	
	/// <summary>
	/// Provides a default comparer for comparing IComparable instances.
	/// </summary>
	public class ComparableComparer : IComparer {

		public ComparableComparer() {
		}
		#region IComparer Members

		public int Compare(object x, object y) {
			
			if(x == null) {
				throw new ArgumentNullException("x");
			}
			if(y == null) {
				throw new ArgumentNullException("y");
			}
			IComparable first = x as IComparable;
			if(first == null) {
				throw new ArgumentException("x is not IComparable.");
			}
			// Only x is checked for IComparable; whether y is a compatible type is left to
			// CompareTo to decide.
			return first.CompareTo(y);
		}
		#endregion
	}
}
