// Stands in for Finisar.SQLite.SQLiteDataReader (the members ixneVio calls on it); the reader
// itself is Mono.Data.Sqlite's.
using System;
using System.Data;

namespace Finisar.SQLite
{
	public sealed class SQLiteDataReader : IDisposable
	{
		private readonly IDataReader _inner;

		internal SQLiteDataReader(IDataReader inner)
		{
			_inner = inner;
		}

		public object this[string name]
		{
			get { return _inner[name]; }
		}

		public bool Read()
		{
			return _inner.Read();
		}

		public void Close()
		{
			_inner.Close();
		}

		public void Dispose()
		{
			_inner.Dispose();
		}
	}
}
