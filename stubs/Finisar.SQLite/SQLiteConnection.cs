// Stands in for Finisar.SQLite.SQLiteConnection (the Finisar.SQLite ADO.NET provider cannot be had):
// hands on to Mono.Data.Sqlite, which ships with Mono and uses the system's libsqlite3.
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace Finisar.SQLite
{
	public sealed class SQLiteConnection : DbConnection
	{
		private readonly SqliteConnection _inner = new SqliteConnection();
		private string _connectionString;

		public SQLiteConnection(string connectionString)
		{
			ConnectionString = connectionString;
		}

		internal SqliteConnection Inner
		{
			get { return _inner; }
		}

		/// <summary>
		/// Finisar's keys: Data Source, Version, New (True creates the file, False wants an existing
		/// one) and Compress (nothing in sqlite3 answers to it).
		/// </summary>
		public override string ConnectionString
		{
			get { return _connectionString; }
			set
			{
				DbConnectionStringBuilder finisar = new DbConnectionStringBuilder();
				finisar.ConnectionString = value;
				SqliteConnectionStringBuilder sqlite = new SqliteConnectionStringBuilder();
				object setting;
				if (finisar.TryGetValue("Data Source", out setting))
					sqlite.DataSource = (string)setting;
				if (finisar.TryGetValue("Version", out setting))
					sqlite.Version = System.Convert.ToInt32(setting);
				sqlite.FailIfMissing = !(finisar.TryGetValue("New", out setting) && System.Convert.ToBoolean(setting));
				_inner.ConnectionString = sqlite.ConnectionString;
				_connectionString = value;
			}
		}

		public override string Database { get { return _inner.Database; } }
		public override string DataSource { get { return _inner.DataSource; } }
		public override string ServerVersion { get { return _inner.ServerVersion; } }
		public override ConnectionState State { get { return _inner.State; } }

		public override void ChangeDatabase(string databaseName)
		{
			_inner.ChangeDatabase(databaseName);
		}

		public override void Open()
		{
			_inner.Open();
		}

		public override void Close()
		{
			_inner.Close();
		}

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			return _inner.BeginTransaction(isolationLevel);
		}

		protected override DbCommand CreateDbCommand()
		{
			return new SQLiteCommand(null, this);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				_inner.Dispose();
			base.Dispose(disposing);
		}
	}
}
