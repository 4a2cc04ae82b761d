/*
 * Declares a schema table with its columns and lookup of a column by name.
 */
namespace Quavito.Eva.Core.Persistence.DbAdapter.PatchService
{	
	public interface ITable
	{	
		string Name{get;}

		IColumn[] Columns {get;}

		IColumn GetColumnByName(string name);
	}
}
