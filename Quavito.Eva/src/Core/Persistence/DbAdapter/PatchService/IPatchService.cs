/*
 * Declares schema patch access: listing and renaming tables, and visiting every row of a table.
 */
namespace Quavito.Eva.Core.Persistence.DbAdapter.PatchService
{
	public interface IPatchService
	{
		ITable[] GetTables();

		ITable RenameTable(ITable table, string newName);

		void ForeachRow(ITable table, ProcessRowMethod processor);
	}

	/// <summary>
	/// The row callback returns a bool for each row it receives.
	/// </summary>
	public delegate bool ProcessRowMethod(IRowData data);
}
