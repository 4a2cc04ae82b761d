/*
 * Declares an enumerable group of rows that reports its count.
 */
using System.Collections;

namespace Quavito.Eva.Core.Persistence
{
	public interface IRows : IEnumerable
	{
		int Count {get;}
	}
}
