/*
 * Declares a cursor over query result rows that MoveNext advances. It also offers a single-value
 * read, the source query and Close.
 */
namespace Quavito.Eva.Core.Persistence.DbAdapter
{
	public interface IQueryResult
	{
		object SingleValue{get;}

		bool MoveNext();

		/// <summary>
		/// dispose method
		/// </summary>
		void Close();

		BaseQuery Query {get;}

		object[] Current();
	}
}
