/*
 * Runs the schema updater on throwaway SQLite databases. One test moves a table to a new DDL
 * script and checks which tables and values remain. The other makes the copy fail and checks that
 * every table is left untouched.
 */
using System.IO;
using Quavito.Eva.Patch;
using Xunit;

namespace ixneVio.Tests.Persistence
{
	public class UpdaterTests
	{
		[Fact]
		public void UpdaterTakesTheDatabaseToTheNewDdlAndKeepsTheDataOfStayingColumns()
		{
			string cs = EvaSqliteTests.NewDatabase(
				"CREATE TABLE Node (Oid GUID NOT NULL PRIMARY KEY, Name VARCHAR(50), Data BLOB, Gone INTEGER, Level INTEGER);"
				+ "CREATE TABLE Dropped (Oid GUID);"
				+ "INSERT INTO Node VALUES (X'00112233445566778899AABBCCDDEEFF', 'root', X'0102', 7, 3)");
			string ddl = Path.GetTempFileName();
			// The script mixes a comment line and a GO separator. Gone and the table Dropped
			// vanish, Added appears, Name widens to NOT NULL and Amount gains a default of 1.5.
			File.WriteAllText(ddl, "-- new schema\nCREATE TABLE Node (Oid GUID NOT NULL PRIMARY KEY, Amount DECIMAL(10,3) DEFAULT 1.5,\n"
				+ "  Name VARCHAR(80) NOT NULL, Data BLOB, Level INTEGER DEFAULT -1, CONSTRAINT UNIQUE_Node_Name UNIQUE (Name));\nGO\n"
				+ "CREATE TABLE Added (Oid GUID NOT NULL PRIMARY KEY)\n");

			new Updater(EvaSqliteTests.Adapter, cs, ddl).Update();

			Assert.Equal("Added,Node", EvaSqliteTests.Scalar(cs, "SELECT group_concat(name) FROM (SELECT name FROM sqlite_master WHERE type = 'table' ORDER BY name)"));
			// Traced for the one row: the Oid in hex, "root", Data as 0102, Level still 3 rather
			// than its new default -1, and Amount filled from its default as 1.5.
			Assert.Equal("00112233445566778899AABBCCDDEEFFroot010231.5", EvaSqliteTests.Scalar(cs, "SELECT hex(Oid) || Name || hex(Data) || Level || Amount FROM Node"));
		}

		[Fact]
		public void AnUpdateThatFailsHalfWayLeavesTheTablesAsTheyWere()
		{
			string cs = EvaSqliteTests.NewDatabase(
				"CREATE TABLE Node (Oid GUID NOT NULL PRIMARY KEY, Name VARCHAR(50));"
				+ "CREATE TABLE Other (Oid GUID);"
				+ "INSERT INTO Node VALUES (X'01', 'A');INSERT INTO Node VALUES (X'02', 'A')");
			string ddl = Path.GetTempFileName();
			// Both rows share the name A, so copying them under the new UNIQUE constraint on Name
			// must fail.
			File.WriteAllText(ddl, "CREATE TABLE Node (Oid GUID NOT NULL PRIMARY KEY, Name VARCHAR(50) UNIQUE);\n"
				+ "CREATE TABLE Other (Oid GUID)\n");

			Assert.ThrowsAny<Quavito.Eva.Core.Persistence.Exception>(() => new Updater(EvaSqliteTests.Adapter, cs, ddl).Update());

			// Other is still listed and both rows survive, so the failed update changed no table.
			Assert.Equal("Node,Other", EvaSqliteTests.Scalar(cs, "SELECT group_concat(name) FROM (SELECT name FROM sqlite_master WHERE type = 'table' ORDER BY name)"));
			Assert.Equal("01A02A", EvaSqliteTests.Scalar(cs, "SELECT group_concat(hex(Oid) || Name, '') FROM Node"));
		}
	}
}
