using System.Collections.Specialized;

using Quavito.Eva.Core.Persistence.Criterions;

namespace Quavito.Eva.Core.Persistence.DbAdapter
{
	/* Commit and Rollback handling convention
	 * 
	 *	in each DbConnection
	 * 
	 * Commit: finalize changes within a transaction, so that they are visible to others
	 * Rollback: undo changes since the BeginTransaction statement
	 * 
	 * By convention, we're using only a single level of such transactions. After the Commit is executed (exactly at the 
	 * same moment after) by the DBConnection, a new transaction is started. By convention we use a special flag to 
	 * process changes visible to other users without committing the changes to real database (READ_WRITE_TRANSACTION).
	 * 
	 * In special cases we allow nested transactions by convention. This allows us to visible the changes done in 
	 * a service of the application to all other users while we are in a parent transaction, which isn't committed 
	 * currently. The DataLogEntry has to mark deleted objetcs as unloaded and inserted objects as loaded. In the 
	 * most cases we use POST_TRANSACTION_READ (parent TX active), which commits and use the READ-Flag. We decide, 
	 * to throw an exception if the "list nesting" exceed the one level. So we count the nested commit levels in 
	 * the objectspace to support "Commit()" and we don't have to provide a "CommitNested" there.
	 */

	/// <summary>
	/// This is the DbConnection Interface, every DbAdapter have to provide.
	/// </summary>
	public interface IConnection
	{
		/// <summary>
		/// Looks for all parameters needed to set up a database connection.
		/// </summary>
		Capabilities Init(NameValueCollection valueCollection);

		/// <summary>
		/// Execute query and return iterator over result rows.
		/// </summary>
		IQueryResult ExecuteQuery(BaseQuery query);

		/// <summary>
		/// Execute query and return iterator over one field (of type object) from result rows.
		/// </summary>
		IQueryResult ExecuteFunctionQuery(FunctionQuery query);
		
		/// <summary>
		/// Executes the given command
		/// </summary>
		void Execute(string commandText, bool suppressException);

		/// <summary>
		/// Opens the connection; Connected reports whether it is open.
		/// </summary>
		void Connect(string connectionString);

		bool Connected { get; }

		void Disconnect();

		// Transaction-Handling
		/// <summary>
		/// Start a connection gets exceptions during establishing the connection to the datasource.
		/// </summary>
		void BeginTransaction(bool readOnly);

		/// <summary>
		/// Undoes changes since BeginTransaction; by the convention above a new transaction then
		/// starts.
		/// </summary>
		void Rollback();

		void Commit();

		/// <summary>
		/// Factories for writers bound to one table; each result is disposable and should be
		/// disposed after use.
		/// </summary>
		IUpdater CreateUpdater(ITable table);

		/// <summary>
		/// Only the given columns are written by the inserter.
		/// </summary>
		IInserter CreateInserter(ITable table, System.Collections.ICollection insertColumns);

		/// <summary>
		/// Deletor removes the rows matching the where clause.
		/// </summary>
		IDeletor CreateDeletor(ITable table, QueryElement whereClauses);

		/// <summary>
		/// Builder for criteria in this adapter's dialect.
		/// </summary>
		CriterionBuilder Builder{get;}
	}
}
