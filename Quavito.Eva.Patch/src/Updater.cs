using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Persist = Quavito.Eva.Core.Persistence;

using TX = Quavito.Eva.Core.Persistence.Transaction;
using TXMode = Quavito.Eva.TXMode;
using Quavito.Eva.Core.Persistence.DbAdapter;
using Quavito.Eva.Core.Persistence.DbAdapter.PatchService;

namespace Quavito.Eva.Patch
{
	public class Updater
	{
		private Persist.Session _session;
		private IPatchService _patchService = null;
		private string _ddlFile = "";

		public Updater(string adapter, string connectionString, string ddlFile)
		{
			OpenConnection(adapter, connectionString);
			_ddlFile = ddlFile;
		}

		public void Update()
		{
			Update(null);
		}

		public void Update(IProgress progressIndicator)
		{
			// The finally block re-enables constraints and disconnects even when a rename, the DDL
			// or a copy throws; the transaction is then disposed without Commit.
			EnableConstraints(false);
			
			try
			{
                using (TX tx = _session.DefaultContext.WriteTransaction(TXMode.Immediately))
                {
                    IConnectionEx connEx = _session.Connection as IConnectionEx;
                    if (connEx == null)
                    {
                        throw new ArgumentException("The adapter does not support the IConnectionEx interface", "adapterName");
                    }

                    Hashtable renamedTables = new Hashtable();

                    // form the list of tables to patch
                    ITable[] tables = GetUpdateTables();

                    foreach (ITable table in tables)
                    {
                        // rename the existing table
                        if (progressIndicator != null)
                        {
                            progressIndicator.Info("RenameTable table " + table.Name);
                        }

                        // A GUID's "D" form is 36 chars with hyphens; swapping them for 'X' keeps
                        // the name free of characters that would need quoting in an identifier,
                        // and fresh per table so two renames never collide.
                        string temporaryName = Guid.NewGuid().ToString().Replace("-", "X");
                        ITable renamedTable = PatchService.RenameTable(table, temporaryName);
                        // Keyed by the pre-rename name, which the DDL is expected to recreate; the
                        // value is the table object under its new temporary name.
                        renamedTables[table.Name] = renamedTable;
                    }

                    // execute the ddl
                    ExecuteDDL(connEx);

                    // generate a list of new table - old table pairs
                    tables = GetUpdateTables();     // the updated tables, new copy

                    ArrayList tablesToCopy = new ArrayList();
                    foreach (ITable updatedTable in tables)
                    {
                        // Only tables present both before and after the DDL get their data copied;
                        // tables the script adds start empty, and tables it leaves out are still
                        // dropped below.
                        if (renamedTables.ContainsKey(updatedTable.Name))
                        {
                            tablesToCopy.Add(updatedTable);
                        }
                    }

                    // use the renamedTables list to form the INSERT INTO statements
                    foreach (ITable updatedTable in tablesToCopy)
                    {
                        if (progressIndicator != null)
                        {
                            progressIndicator.Info("INSERT INTO " + updatedTable.Name);
                        }

                        // The column list is built from the new table's order but used on both
                        // sides, so INSERT and SELECT line up by name, not by position.
                        string columnList = GetMatchingColumns(
                            (ITable)renamedTables[updatedTable.Name], updatedTable);

                        StringBuilder selectIntoSql = new StringBuilder();
                        selectIntoSql.Append("INSERT INTO [");
                        selectIntoSql.Append(updatedTable.Name);
                        selectIntoSql.Append("] (");
                        selectIntoSql.Append(columnList);
                        selectIntoSql.Append(") SELECT ");
                        selectIntoSql.Append(columnList);
                        selectIntoSql.Append(" FROM [");
                        selectIntoSql.Append(((ITable)renamedTables[updatedTable.Name]).Name);
                        selectIntoSql.Append("]");
                        connEx.Execute(selectIntoSql.ToString(), false);
                    }

                    // drop the renamed tables
                    foreach (ITable table in renamedTables.Values)
                    {
                        if (progressIndicator != null)
                        {
                            progressIndicator.Info("DROP TABLE " + table.Name);
                        }

                        connEx.Execute("DROP TABLE [" + table.Name + "]", false);
                    }

                    tx.Commit();
                }
			}
			finally
			{
				EnableConstraints(true);
				Disconnect();
			}
		}

		private void OpenConnection(string adapterName, string connectionString)
		{
			_session = new Persist.Session();
			_session.Connect(connectionString, adapterName);

			IConnection conn = _session.Connection;

			IConnectionEx connEx = conn as IConnectionEx;
			// A null connection passes this check; Update rejects it later when it casts again.
			if (conn != null && connEx == null)
			{
				throw new ArgumentException(
					"The adapter does not support the IConnectionEx interface", "adapterName");
			}
		}

		/// <summary>
		/// Whole lines that are blank, exactly "GO" or start with "--" are skipped and the rest are
		/// joined with "\n" and run as a single batch.
		/// </summary>
		private void ExecuteDDL(IConnectionEx connEx)
		{
			// read the DDL's from file
			StringBuilder ddlContent = new StringBuilder();
			string line;
			using (StreamReader sr = File.OpenText(_ddlFile))
			{
				do
				{
					line = sr.ReadLine();

					if (line == null)
					{
						break;
					}

					line = line.Trim();

					// issue SQL statement
					if (line.Length > 0 && line != "GO" && !line.StartsWith("--"))
					{
	                    ddlContent.Append(line + "\n");
					}

				}
				while (line != null);
			}

			// strip out blank lines, strip out comments

			line = ddlContent.ToString();

            try
            {
                connEx.Execute(ddlContent.ToString(), false);
            }
            catch 
			{
				// The error is shown to the user and then rethrown so Update still unwinds and
				// skips Commit.
				MessageBox.Show("Error Executing DDL: Perhaps there are unchecked DROP Statements which may lead to errors");
				throw;
			}
		}

		/// <summary>
		/// Returns the bracketed, comma-separated names found in both tables, e.g. oldTable {A,B,C}
		/// and newTable {C,A,D} gives "[C],[A]". When nothing matches the result is empty.
		/// </summary>
		private string GetMatchingColumns(ITable oldTable, ITable newTable)
		{
			StringBuilder sb = new StringBuilder();

			Hashtable htColumns = new Hashtable();
			foreach (IColumn column in oldTable.Columns)
			{
				htColumns[column.Name] = column;
			}

			bool first = true;
			foreach (IColumn column in newTable.Columns)
			{
				if (htColumns.ContainsKey(column.Name))
				{
					if (first)
					{
						first = false;
					}
					else
					{
						sb.Append(",");
					}

					sb.Append("[" + column.Name + "]");
				}
			}

			return sb.ToString();
		}

        private void Disconnect()
		{
			_session.Disconnect();
			_session = null;
		}

		private void EnableConstraints(bool enable)
		{
		}

		private ITable[] GetUpdateTables()
		{                   
            return PatchService.GetTables();
		}

		/// <summary>
		/// Created on first use and cached; stays null while the connection does not implement
		/// IConnectionEx.
		/// </summary>
		private IPatchService PatchService
		{
			get
			{
				if (_patchService == null)
				{
					IConnectionEx connEx = _session.Connection as IConnectionEx;
					if (connEx != null)
					{
						_patchService = connEx.GetPatchService();
					}
				}

				return _patchService;
			}
		}
	}

	/// <summary>
	/// Provides basic progress report functionality to indicate what
	/// the application is doing
	/// </summary>
	public interface IProgress
	{
		/// <summary>
		/// Indicates the operation should be aborted.
		/// </summary>
		bool Cancel
		{
			get;
			set;
		}

		/// <summary>
		/// Provides status report so the user or caller understands where the operation is at.
		/// </summary>
		void Info(string info);
	}
}
