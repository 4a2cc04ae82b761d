/*
 * Declares a table row with per-column values, modified and null checks, a row state and a
 * dimension.
 */
namespace Quavito.Eva.Core.Persistence
{
	public interface IRow
	{
		bool IsModified(Column column);

		bool IsNull(Column column);

		object this[Column column] {get;set;}

		Column[] Columns();

		ITable Table {get;}

		RowState State {get;}

		int Dimension {get;}
	}
}
