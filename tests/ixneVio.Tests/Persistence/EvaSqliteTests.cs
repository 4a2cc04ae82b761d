/*
 * Maps the Item class onto a SQLite table through attributes; each property reads and writes
 * through the IData field. The tests create, page, filter, change and delete Items through queries
 * and transactions. NewDatabase and Scalar are shared with CommitTests: one makes a database from
 * given DDL, the other reads back one value with plain SQL.
 */
using System;
using System.Data;
using System.IO;
using Finisar.SQLite;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;
using Quavito.Eva.Core.Persistence.Criterions;
using Quavito.Goma;
using Quavito.Goma.Attributes;
using Xunit;
using Application = Quavito.Eva.Core.Application;
using Query = Quavito.Eva.Core.Persistence.Query;

namespace ixneVio.Tests.Persistence
{
	/// <summary>
	/// Links the class to the Item table and to the DbApp application.
	/// </summary>
	[PersistentClass("Item", typeof(Quavito.Goma.InstanceTable))]
	[Table("Item", typeof(Item))]
	[ManagedClass(Application = typeof(Eva.DbApp))]
	public class Item
	{
		[DataField]
		private Quavito.Eva.Core.IData _data;

		[Column("Oid", Oid = true, Mandatory = true)]
		[ManagedField(Mandatory = true)]
		[PersistentField("Oid")]
		private Guid Oid
		{
			get { return (Guid)_data["Oid"]; }
			set { _data["Oid"] = value; }
		}

		[Column("Name", Mandatory = true)]
		[ManagedField(Mandatory = true)]
		[PersistentField("Name")]
		public string Name
		{
			get { return (string)_data["Name"]; }
			set { _data["Name"] = value; }
		}

		[Column("Amount")]
		[ManagedField]
		[PersistentField("Amount")]
		public int Amount
		{
			get { return (int)_data["Amount"]; }
			set { _data["Amount"] = value; }
		}

		[ManagedMethod(MethodType.Delete)]
		public void Delete()
		{
			_data.Delete();
		}
	}

	public class EvaSqliteTests
	{
		internal const string Adapter = "Quavito.Eva.Core.Persistence.DbAdapter.SqlLite";

		/// <summary>A new database file made by the given SQL; its connection string.</summary>
		internal static string NewDatabase(string ddl)
		{
			// A unique file in the temp folder; the DDL runs once with New=True to create it, and
			// the returned string uses New=False, so later openings keep the file.
			string cs = "Data Source=" + Path.Combine(Path.GetTempPath(), "eva" + Guid.NewGuid().ToString("N") + ".db3") + ";New=False;Compress=False;Version=3";
			Scalar(cs.Replace("New=False", "New=True"), ddl);
			return cs;
		}

		/// <summary>The first value the SQL reads; @p0, @p1, ... in it stand for the values.</summary>
		internal static object Scalar(string cs, string sql, params object[] values)
		{
			using (IDbConnection conn = new SQLiteConnection(cs))
			{
				conn.Open();
				IDbCommand cmd = conn.CreateCommand();
				cmd.CommandText = sql;
				// Values bind by position to @p0, @p1 and so on.
				for (int i = 0; i < values.Length; i++)
				{
					IDbDataParameter p = cmd.CreateParameter();
					p.ParameterName = "@p" + i;
					p.Value = values[i];
					cmd.Parameters.Add(p);
				}
				// Each call opens and closes its own connection.
				return cmd.ExecuteScalar();
			}
		}

		private static IQuerySet Find(Application app, int pageSize, int pageNumber, QueryElement criterion)
		{
			Query q = app.CreateQuery(typeof(Item));
			q.Criterion = criterion;
			// Sorting by Name makes the pages predictable.
			q.OrderByFields.AddOrderBy("Name", SortType.Ascending);
			// A pageSize of 0 turns paging off; with size 2, page 2 of a to e holds c and d.
			return pageSize > 0 ? q.Execute(pageSize, pageNumber) : q.Execute();
		}

		private static string Names(IQuerySet items)
		{
			string names = "";
			foreach (Item item in items)
				names += item.Name;
			return names;
		}

		[Fact]
		public void ObjectsAreCreatedFoundPagedChangedAndDeletedOnSqlite()
		{
			string cs = NewDatabase("CREATE TABLE Item (Oid GUID NOT NULL PRIMARY KEY, Name VARCHAR(50) NOT NULL, Amount INTEGER)");
			ApplicationSpace space = new ApplicationSpace(cs, "Test", Adapter);
			Application app = space.GetApplication(typeof(Eva.DbApp));
			Query q = app.CreateQuery(typeof(Item));

			using (ITransaction tx = app.WriteTransaction())
			{
				foreach (string name in new string[] { "a", "b", "c", "d", "e" })
				{
					Item item = (Item)app.CreateInstance(typeof(Item));
					item.Name = name;
					// Amount runs from 0 for a to 4 for e.
					item.Amount = name[0] - 'a';
				}
				tx.Commit();
			}
			using (ITransaction tx = app.WriteTransaction())
			{
				Assert.Equal("cd", Names(Find(app, 2, 2, null)));
				// IsLike on the integer column with 4% matches only 4, which is e.
				Assert.Equal("e", Names(Find(app, 0, 0, q.Field("Amount").IsLike("4%"))));
				// Amount >= 3 gives d and e in Name order; d becomes 40 and e is deleted in the
				// same commit.
				IQuerySet found = Find(app, 0, 0, q.Field("Amount") >= 3);
				Assert.Equal("de", Names(found));
				((Item)found[0]).Amount = 40;
				((Item)found[1]).Delete();
				tx.Commit();
			}
			// Among rows with Amount above 2, only d with 40 is left, which concatenates to d40.
			Assert.Equal("d40", Scalar(cs, "SELECT group_concat(Name || Amount) FROM Item WHERE Amount > 2"));
		}

		[Fact]
		public void ASessionClosesAgainAndBeforeItConnects()
		{
			string cs = NewDatabase("CREATE TABLE Item (Oid GUID NOT NULL PRIMARY KEY, Name VARCHAR(50) NOT NULL, Amount INTEGER)");
			Application app = new ApplicationSpace(cs, "Test", Adapter).GetApplication(typeof(Eva.DbApp));
			// Closing and disposing the application's session, then closing a Session that never
			// connected, must not throw.
			Session session = app.Context.Session;
			session.Close();
			session.Dispose();
			new Session().Close();
		}
	}
}
