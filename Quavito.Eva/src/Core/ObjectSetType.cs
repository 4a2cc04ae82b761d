/*
 * Lists the kinds of object set: entire, manual and query.
 */
namespace Quavito.Eva.Core
{
	public enum ObjectSetType
	{
		Entire,

		Manual,

		Query,
	}
}
