/*
 * Builds a SQLite file with three tables and dumps it with DumpDB into XML files in the same
 * folder. It then changes and deletes rows and loads the dump back into the file. The checks
 * expect the original rows in place of the changed ones.
 */
using System;
using System.Data;
using System.IO;
using DBDumpLib;
using Finisar.SQLite;
using Xunit;

namespace ixneVio.Tests.Persistence
{
	public class DumpDBTests
	{
		private static object Scalar(SQLiteConnection conn, string sql)
		{
			IDbCommand cmd = conn.CreateCommand();
			cmd.CommandText = sql;
			return cmd.ExecuteScalar();
		}

		[Fact]
		public void DumpWritesEveryTableAndLoadsItBackInPlaceOfTheRows()
		{
			string dir = Path.Combine(Path.GetTempPath(), "dump" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string file = Path.Combine(dir, "db.db3");
			// New=True creates the file; the folder it sits in also receives the dump files and is
			// not removed afterwards.
			using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + file + ";New=True;Compress=True;Version=3"))
			{
				conn.Open();
				IDbCommand cmd = conn.CreateCommand();
				cmd.CommandText = "CREATE TABLE Node (Oid GUID NOT NULL PRIMARY KEY, Name VARCHAR(50), Level INTEGER);"
					+ "CREATE TABLE Partner (Oid GUID NOT NULL PRIMARY KEY, Name VARCHAR(50));"
					+ "CREATE TABLE Log (Id INTEGER PRIMARY KEY AUTOINCREMENT, Text VARCHAR(50));"
					+ "INSERT INTO Log (Text) VALUES ('a');INSERT INTO Log (Text) VALUES ('b');"
					+ "INSERT INTO Node VALUES (@a, 'root', 0);INSERT INTO Node VALUES (@b, NULL, 1);"
					+ "INSERT INTO Partner VALUES (@a, 'p')";
				// The same @a value keys the root node and the partner, so after reloading the
				// Partner Oid can be matched to the root node.
				IDbDataParameter a = cmd.CreateParameter(), b = cmd.CreateParameter();
				a.ParameterName = "@a"; a.Value = Guid.NewGuid(); cmd.Parameters.Add(a);
				b.ParameterName = "@b"; b.Value = Guid.NewGuid(); cmd.Parameters.Add(b);
				cmd.ExecuteNonQuery();

				DumpDB dump = new DumpDB(DumpDB.DatabaseType.SQLite, null, file, null, null);
				dump.WriteDump(dir);
				Assert.True(File.Exists(Path.Combine(dir, "Node.xml")));
				Assert.True(File.Exists(Path.Combine(dir, "Partner.xml")));

				cmd.Parameters.Clear();
				// Changes every Level and empties Partner and Log; the reload must give back
				// Levels 0 and 1 and still exactly two nodes.
				cmd.CommandText = "UPDATE Node SET Level = 5; DELETE FROM Partner; DELETE FROM Log";
				cmd.ExecuteNonQuery();
				new DumpDB(DumpDB.DatabaseType.SQLite, null, file, null, null).WriteDumpToSQLiteDB(dir);

				Assert.Equal(2L, Scalar(conn, "SELECT count(*) FROM Node"));
				Assert.Equal(1L, Scalar(conn, "SELECT count(*) FROM Node WHERE Oid = (SELECT Oid FROM Partner) AND Name = 'root' AND Level = 0"));
				// A NULL Name must come back as NULL, not as an empty string.
				Assert.Equal(1L, Scalar(conn, "SELECT count(*) FROM Node WHERE Name IS NULL AND Level = 1"));
				// Both Log rows return with their texts.
				Assert.Equal("a,b", Scalar(conn, "SELECT group_concat(Text) FROM Log"));
			}
		}
	}
}
