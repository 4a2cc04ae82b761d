/*
 * Orders arbitrary objects by the culture-sensitive string comparison of their ToString results.
 */
using System.Collections;

namespace ixneVio.ClassLib
{
	public class ArrayListStringComparer : IComparer
	{
		public ArrayListStringComparer(){}

		public int Compare(object x, object y)
		{
			return string.Compare(x.ToString(), y.ToString());
		}
	}
}
