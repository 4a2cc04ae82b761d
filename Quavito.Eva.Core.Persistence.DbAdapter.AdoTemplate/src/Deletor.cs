/*
 * Deletes rows from one table with a DELETE statement whose WHERE part comes from a where-clause
 * element. The command is built on the first execute and then reused, with parameter values
 * refreshed from each row. A cached deletor keeps its command across Dispose, and only
 * RemoveFromCache releases it.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using Quavito.Eva.Core.Persistence;
using Quavito.Eva.Core.Persistence.Common;
using Quavito.Eva.Core.Persistence.Criterions;
using Quavito.Services.Tracing;

namespace Quavito.Eva.Core.Persistence.DbAdapter.AdoTemplate
{
	internal class Deletor : IDeletor
	{
		private readonly QueryElement _whereClauses;
		private readonly ITable _table;
		/// <summary>
		/// When true, Dispose leaves the command alive for reuse, and only RemoveFromCache disposes
		/// it.
		/// </summary>
		private bool _cachedCommand;
		private readonly Connection _connection;
		private IDbCommand _sqlCommand;

		/// <summary>
		/// By the time this runs, SetValues has already loaded the row into the where clauses, so
		/// Build creates the parameters with the first row's values. The transaction is bound only
		/// here, at creation.
		/// </summary>
		private void InitFirstTime(IRow row)
		{
			_sqlCommand = _connection.DbConnection.CreateCommand();
			if (AdapterMain.Configuration.CommandTimeoutInSeconds >= 0)
				_sqlCommand.CommandTimeout = AdapterMain.Configuration.CommandTimeoutInSeconds;

			StringBuilder sqlCommandString = new StringBuilder(256);

			sqlCommandString.Append("DELETE FROM ");
			sqlCommandString.Append(_table.Name);
			sqlCommandString.Append(_connection.Builder.Build(this._whereClauses, new HostVariableContainer(_sqlCommand)));

			_sqlCommand.Transaction = _connection.DbTransaction;
			_sqlCommand.CommandText = sqlCommandString.ToString();
		}

		internal Deletor(Connection connection, ITable table, QueryElement whereClauses, bool cachedCommand)
		{
			_cachedCommand = cachedCommand;
			_whereClauses = whereClauses;
			_connection = connection;
			_table = table;
			_sqlCommand = null;
		}

		void IDisposable.Dispose()
		{
			if (!_cachedCommand)
				Close();
		}

		public void RemoveFromCache()
		{
			Close();
		}

		private void Close()
		{
			if (_sqlCommand != null)
			{
				_sqlCommand.Dispose();
				_sqlCommand = null;
			}
		}

		void IDeletor.Execute(IRows rows)
		{
			foreach(IRow row in rows)
				((IDeletor)this).Execute(row);
		}

		void IDeletor.Execute(IRow row)
		{
			string commandText = "";
			try
			{
				// This must run before either branch, because both the first build and the later
				// GetValues read the values it sets.
				_whereClauses.SetValues(row);
				if (_sqlCommand == null)
					InitFirstTime(row);
				else
				{
					// Parameters are overwritten by position, which relies on GetValues returning
					// values in the same order Build created @Var_n.
					ArrayList parameterObjects = new ArrayList();
					_whereClauses.GetValues(parameterObjects);
					int parameterIndex = 0;
					foreach(object parameterObject in parameterObjects)
					{
						((IDataParameter)_sqlCommand.Parameters[parameterIndex]).Value = parameterObject;
						parameterIndex++;
					}
				}
				if(AdapterTraces.DbAccess.TraceVerbose)
					QuavitoTrace.WriteLine(_sqlCommand.CommandText, "GOMA");
				_sqlCommand.ExecuteNonQuery();
			}
			catch(System.Exception ex)
			{
				_connection.EvalException(ex, row, commandText,_sqlCommand);
			}
		}
	}
}
