// Stands in for Finisar.SQLite.SQLiteCommand: hands on to Mono.Data.Sqlite.SqliteCommand and reports
// the database's errors as Finisar.SQLite.SQLiteException.
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace Finisar.SQLite
{
	public sealed class SQLiteCommand : DbCommand
	{
		private readonly SqliteCommand _inner = new SqliteCommand();
		private SQLiteConnection _connection;

		public SQLiteCommand()
		{
		}

		public SQLiteCommand(string commandText, SQLiteConnection connection)
		{
			CommandText = commandText;
			DbConnection = connection;
		}

		public override string CommandText
		{
			get { return _inner.CommandText; }
			set { _inner.CommandText = value; }
		}

		public override int CommandTimeout
		{
			get { return _inner.CommandTimeout; }
			set { _inner.CommandTimeout = value; }
		}

		public override CommandType CommandType
		{
			get { return _inner.CommandType; }
			set { _inner.CommandType = value; }
		}

		public override bool DesignTimeVisible
		{
			get { return _inner.DesignTimeVisible; }
			set { _inner.DesignTimeVisible = value; }
		}

		public override UpdateRowSource UpdatedRowSource
		{
			get { return _inner.UpdatedRowSource; }
			set { _inner.UpdatedRowSource = value; }
		}

		protected override DbConnection DbConnection
		{
			get { return _connection; }
			set
			{
				_connection = (SQLiteConnection)value;
				_inner.Connection = _connection == null ? null : _connection.Inner;
			}
		}

		protected override DbParameterCollection DbParameterCollection
		{
			get { return _inner.Parameters; }
		}

		protected override DbTransaction DbTransaction
		{
			get { return _inner.Transaction; }
			set { _inner.Transaction = (SqliteTransaction)value; }
		}

		public override void Cancel()
		{
			_inner.Cancel();
		}

		public override void Prepare()
		{
			_inner.Prepare();
		}

		protected override DbParameter CreateDbParameter()
		{
			return _inner.CreateParameter();
		}

		public override int ExecuteNonQuery()
		{
			try
			{
				return _inner.ExecuteNonQuery();
			}
			catch (SqliteException ex)
			{
				throw new SQLiteException(ex.Message, ex);
			}
		}

		public override object ExecuteScalar()
		{
			try
			{
				return _inner.ExecuteScalar();
			}
			catch (SqliteException ex)
			{
				throw new SQLiteException(ex.Message, ex);
			}
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			try
			{
				return _inner.ExecuteReader(behavior);
			}
			catch (SqliteException ex)
			{
				throw new SQLiteException(ex.Message, ex);
			}
		}

		/// <summary>
		/// The reader returned here offers only Read, Close, Dispose and a by-name indexer, not the
		/// typed getters and by-ordinal access of a full ADO.NET data reader.
		/// </summary>
		public new SQLiteDataReader ExecuteReader()
		{
			return new SQLiteDataReader(ExecuteDbDataReader(CommandBehavior.Default));
		}

		internal SqliteCommand Inner
		{
			get { return _inner; }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				_inner.Dispose();
			base.Dispose(disposing);
		}
	}
}
