using System;
using System.Data;
using System.Text;
using Quavito.Services.Tracing;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;
using Quavito.Eva.Core.Persistence.DbAdapter.AdoTemplate;
using Quavito.Eva.Core.Persistence.Criterions;

namespace Quavito.Eva.Core.Persistence.DbAdapter.AdoTemplate
{
	/// <summary>
	/// Summary description for Updater.
	/// </summary>
	internal class Updater : IUpdater, IDisposable
	{
		private readonly ITable				_table;
		private readonly Connection			_connection;
		private IDbCommand					_sqlCommand;


		void IDisposable.Dispose()
		{
			if (_sqlCommand != null)
			{
				_sqlCommand.Dispose ();
				_sqlCommand = null;
			}
		}


		internal Updater(Connection connection, ITable table)
		{
			_sqlCommand = connection.DbConnection.CreateCommand ();

			// Zero or a negative setting leaves the provider's default timeout.
			if (AdapterMain.Configuration.CommandTimeoutInSeconds > 0)
			{
				_sqlCommand.CommandTimeout = AdapterMain.Configuration.CommandTimeoutInSeconds;
			}

			_connection = connection;
			_table = table;
		}

		/// <summary>
		/// Updates only the given column of the row, if it is modified, using the where-clauses implemented in a QueryElement.
		/// </summary>
		int IUpdater.Execute(IRow row, Column columnToBeUpdated, QueryElement whereClauses)
		{
			int rc = 0;
			string cmd = "";

			try
			{
				StringBuilder sb = new	StringBuilder (256);
				sb.Append("UPDATE ");
				sb.Append(_table.Name);
				sb.Append(" SET ");

				_sqlCommand.Parameters.Clear();
				HostVariableContainer hostVariables = new HostVariableContainer (_sqlCommand);
				bool first = true;
				foreach (Column column in _table.Columns)
				{
					// At most one column can match, so the SET list has one entry; if it is
					// unmodified no statement is sent.
					if (Object.ReferenceEquals(column, columnToBeUpdated) && row.IsModified(column))
					{
						if (!first)
						{
							sb.Append(", ");
						}
						sb.Append(column.Name);
						sb.Append("=");
						sb.Append(CreateHostVariable(hostVariables, column, row));
						first = false;
					}
				}

				if (first)
				{
					// Do not write dataset back, if nothing has been changed
					return 1;
				}

				sb.Append(" ");

				// --- where clause below ------
				sb.Append(this._connection.Builder.Build (whereClauses, hostVariables));

				cmd = sb.ToString ();
				
				if (AdapterTraces.DbAccess.TraceInfo)
				{
					QuavitoTrace.WriteLine (cmd, "GOMA");
				}
				
				// Assigned on every call because the connection's transaction can change between
				// calls.
				_sqlCommand.Transaction = _connection.DbTransaction;
				_sqlCommand.CommandText = cmd;

				rc = _sqlCommand.ExecuteNonQuery();                
			}
			catch (Exception e)
			{
				// Exceptions are passed to the connection; if it does not rethrow, the method
				// returns 0.
				_connection.EvalException(e, row, cmd, _sqlCommand);
			}
			
			return rc;
		}
		
		
		/// <summary>
		/// Builds a sql query using the information provided by the qualified row and the list with
		/// where-clauses. It appends only the modified fields of the row to the query and not all fields.
		/// </summary>
		int IUpdater.Execute(IRow row, QueryElement whereClauses)
		{
			int rc = 0;
			string cmd = "";

			try
			{
				// The command is reused, so parameters from an earlier call must be removed before
				// adding new ones.
				_sqlCommand.Parameters.Clear();

				StringBuilder sb = new	StringBuilder (256);
				IHostVariableContainer hostVars = new HostVariableContainer (_sqlCommand);
				sb.Append("UPDATE ");
				sb.Append(_table.Name);
				sb.Append(" SET ");
				bool first = true;
				int modifyCount = 0;
                  
				foreach (Column column in _table.Columns)
				{
					if (row.IsModified (column))
					{
						modifyCount++;
						if (!first)
						{
							sb.Append(", ");
						}
						sb.Append(column.Name);
						sb.Append("=");
						sb.Append(CreateHostVariable(hostVars, column, row));
						first = false;
					}
				}

				if (modifyCount == 0)
				{
					// Do not write dataset back, if nothing has been changed
					return 1;
				}
                  
				sb.Append(" ");
				sb.Append(this._connection.Builder.Build (whereClauses, hostVars));

				cmd = sb.ToString ();
				
				if (AdapterTraces.DbAccess.TraceInfo)
				{
					QuavitoTrace.WriteLine (cmd, "GOMA");
				}
				
				_sqlCommand.Transaction = _connection.DbTransaction;
				_sqlCommand.CommandText = cmd;

				rc = _sqlCommand.ExecuteNonQuery();                
			}
			catch (Exception e)
			{
				_connection.EvalException(e, row, cmd, _sqlCommand);
			}
			
			return rc;
		}
		

		/// <summary>
		/// Builds the host variable of a field of the row, in case of inserts and updates.
		/// A null field is written as NULL without a host variable.
		/// </summary>
		private string CreateHostVariable(IHostVariableContainer hostVariableContainer, Column column, IRow row)
		{
			string rc = null;
			TypeConverter converter = _connection.TypeConverter;
	
			if (row.IsNull (column))
			{
				rc = "NULL";
			}
			else
			{
				DbType dbtype = Connection.SystemToDbType (column.Type);
				if (column.IsServerManagedChangeTime)
				{
					if (this._connection.Capabilities.SupportsServerChangedAt)
					{
						// The server supplies the change time itself, so no parameter is added.
						rc = "GETDATE( )";
					}
					else
					{
						// The client clock is used only when the server cannot set the time, so
						// the stored value depends on the client machine.
						rc = hostVariableContainer.AddHostVariableValue (column, converter.SystemToDbType(System.DateTime.Now, column.Type), dbtype);
					}
				}
				else
				{
					rc = hostVariableContainer.AddHostVariableValue (column, converter.SystemToDbType(row[column], column.Type), dbtype);
				}
			}

			return rc;
		}
	}
}
