/*
 * Inserts rows into one table with an INSERT built once in the constructor, then rebinds its
 * parameters from each row. Server-managed create-time columns use GETDATE() when the capabilities
 * support it, and they then have no parameter. SelectedColumnsEqual compares column sequences by
 * identity so a command can be matched to a column set. A cached inserter keeps its command across
 * Dispose.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using Quavito.Eva.Core.Persistence;
using Quavito.Eva.Core.Persistence.Common;

namespace Quavito.Eva.Core.Persistence.DbAdapter.AdoTemplate
{
	internal class Inserter : IInserter
	{
		/// <summary>
		/// When true, Dispose leaves the command alive, and only RemoveFromCache releases it.
		/// </summary>
		private bool _cachedCommand;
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

		private readonly Connection _connection = null;
		private IDbCommand _sqlCommand = null;
		private ICollection _insertColumns = null;
		
		internal Inserter(Connection connection, ITable table, ICollection insertColumns, bool cachedCommand)
		{
			StringBuilder sqlCommandString = new StringBuilder();
			bool first = true;

			_insertColumns = insertColumns;
			_connection = connection;
			_cachedCommand = cachedCommand;
			_sqlCommand = connection.DbConnection.CreateCommand();
			if (AdapterMain.Configuration.CommandTimeoutInSeconds > 0)
				_sqlCommand.CommandTimeout = AdapterMain.Configuration.CommandTimeoutInSeconds; 

			sqlCommandString.Append("INSERT INTO ");
			sqlCommandString.Append(table.Name);
			sqlCommandString.Append(" (");
			foreach (Column column in insertColumns)
			{
				if (first == false)
					sqlCommandString.Append(", ");
				sqlCommandString.Append(column.Name);
				first = false;
			}
			sqlCommandString.Append(") VALUES (");
			first = true;

			foreach(Column column in _insertColumns)
			{
				if (first == false)
					sqlCommandString.Append(", ");
				else
					first = false;
				if (column.IsServerManagedCreateTime)
				{
					if (_connection.Capabilities.SupportsServerChangedAt)
					{
						sqlCommandString.Append("GETDATE( )");
						continue;
					}
					else
					{
						string varName = "@" + column.Name; 
						sqlCommandString.Append(varName);
						IDbDataParameter parameter = _sqlCommand.CreateParameter();
						parameter.DbType = Connection.SystemToDbType(column.Type);
						parameter.ParameterName = varName;
						_sqlCommand.Parameters.Add(parameter);
					}
				}
				else
				{
					string varName = "@" + column.Name;
					sqlCommandString.Append(varName);
					IDbDataParameter parameter = _sqlCommand.CreateParameter();
					parameter.DbType = Connection.SystemToDbType(column.Type);
					parameter.ParameterName = varName;
					_sqlCommand.Parameters.Add(parameter);
				}
			}
				
			sqlCommandString.Append(")");
			
			_sqlCommand.CommandText = sqlCommandString.ToString();
		}

		/// <summary>
		/// Matches only when counts agree and every column is the same object in the same order.
		/// columnsEnumerator is reset first, so a used enumerator can be passed.
		/// </summary>
		internal bool SelectedColumnsEqual(int columnCount, IEnumerator columnsEnumerator)
		{
			if (columnCount != _insertColumns.Count)
				return false;
			columnsEnumerator.Reset();
			IEnumerator insertColumnsEnumerator = _insertColumns.GetEnumerator();
			while (columnsEnumerator.MoveNext())
			{
				if (!insertColumnsEnumerator.MoveNext())
					return false;
				if (!object.ReferenceEquals(columnsEnumerator.Current, insertColumnsEnumerator.Current))
					return false;
			}
			return true;
		}

		void IInserter.Execute(IRows rows)
		{
			((IInserter)this).Execute(rows, false);
		}

		/// <summary>
		/// With ignoreDuplicateKey set, a row whose failure's inner message contains "duplicate
		/// key" is skipped and the rest continue. Any other failure stops the loop and is rethrown.
		/// </summary>
		void IInserter.Execute(IRows rows, bool ignoreDuplicateKey)
		{
			foreach(IRow row in rows)
			{
				try
				{
					((IInserter)this).Execute(row);
				} 
				catch(System.Exception ex)
				{
					if ( !ignoreDuplicateKey )
						throw;
					if ( ex.InnerException.Message.IndexOf( "duplicate key" ) < 0)
						throw;
				}
			}
		}

		void IInserter.Execute( IRow row )
		{
			try 
			{
				_sqlCommand.Transaction = _connection.DbTransaction;
				TypeConverter converter = _connection.TypeConverter;
				int parameterIndex = 0;
				foreach (Column column in _insertColumns)
				{
					// The same test as in the constructor skips these columns without advancing
					// parameterIndex, which keeps the row's values aligned with the parameters the
					// constructor created.
					if (column.IsServerManagedCreateTime && _connection.Capabilities.SupportsServerChangedAt)
						continue;
					IDbDataParameter parameter = _sqlCommand.Parameters[parameterIndex] as IDbDataParameter;
					// A null column is sent as DBNull; other values go through the type converter.
					if (row.IsNull(column))
						parameter.Value = DBNull.Value;
					else
					{
						parameter.Value = converter.SystemToDbType(row[column], column.Type);
						if(AdapterTraces.DbAccess.TraceVerbose)
							AdapterTraces.DbAccess.WriteLine(parameter.ParameterName +" = " + row[column].ToString());
					}
					parameterIndex++;
				}
				if(AdapterTraces.DbAccess.TraceInfo)
					AdapterTraces.DbAccess.WriteLine(_sqlCommand.CommandText);
				_sqlCommand.ExecuteNonQuery();
			}
			catch(System.Exception ex)
			{
				_connection.EvalException(ex, row, _sqlCommand.CommandText, _sqlCommand);
			}
		}
	}
}
