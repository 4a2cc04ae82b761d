// Stands in for Finisar.SQLite.SQLiteException: an error the database reported, with its message.
using System;
using System.Data.Common;

namespace Finisar.SQLite
{
	[Serializable]
	public sealed class SQLiteException : DbException
	{
		public SQLiteException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
