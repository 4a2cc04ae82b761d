/*
 * Maps dimension numbers to int values using a Hashtable; Add overwrites any existing value for
 * the same dimension.
 */
using System.Collections;

namespace Quavito.Eva.Core
{
	public class Dimensions
	{
		private readonly Hashtable _values = new Hashtable();

		public Dimensions()
		{
		}

		public int this[int dimension]
		{
			get
			{
				// For a dimension never added, the Hashtable returns null, and unboxing null to
				// int throws NullReferenceException.
				return (int) _values[dimension];
			}
		}

		public int Count
		{
			get
			{
				return _values.Count;
			}
		}

		public void Add(int dimension, int value)
		{
			_values[dimension] = value;
		}

		public void Remove(int dimension)
		{
			_values.Remove(dimension);
		}
	}
}
