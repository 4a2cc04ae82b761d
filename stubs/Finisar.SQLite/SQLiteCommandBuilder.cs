// Stands in for Finisar.SQLite.SQLiteCommandBuilder: Mono.Data.Sqlite's command builder over the
// adapter's select command.
using System.Collections;
using System.Data;
using Mono.Data.Sqlite;

namespace Finisar.SQLite
{
	public sealed class SQLiteCommandBuilder
	{
		private readonly SqliteCommandBuilder _inner;
		internal readonly ArrayList Built = new ArrayList();

		public SQLiteCommandBuilder(SQLiteDataAdapter adapter)
		{
			// Mono's builder serves a new adapter, not the one passed in, so that adapter gets
			// only the commands set on it, unlike an ADO.NET builder, which supplies them itself.
			_inner = new SqliteCommandBuilder(new SqliteDataAdapter(((SQLiteCommand)adapter.SelectCommand).Inner));
			adapter.Builder = this;
		}

		public IDbCommand GetInsertCommand()
		{
			return Hand(_inner.GetInsertCommand());
		}

		public IDbCommand GetUpdateCommand()
		{
			return Hand(_inner.GetUpdateCommand());
		}

		public IDbCommand GetDeleteCommand()
		{
			return Hand(_inner.GetDeleteCommand());
		}

		private IDbCommand Hand(IDbCommand command)
		{
			Built.Add(command);
			return command;
		}
	}
}
