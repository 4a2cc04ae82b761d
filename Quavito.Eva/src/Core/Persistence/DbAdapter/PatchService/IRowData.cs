/*
 * Declares one row's values, read either by column name or by column object.
 */
namespace Quavito.Eva.Core.Persistence.DbAdapter.PatchService
{	
	public interface IRowData
	{	
		object this[string columnName] {get;}

		object this[IColumn column] {get;}

		IColumn[] Columns {get;}
	}
}
