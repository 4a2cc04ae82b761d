/*
 * Checks the Eva persistence layer against SQLite through managed classes whose fields, keys and
 * relations are declared by attributes. Each class keeps its values in an IData store indexed by
 * field name. The fixture opens a fresh database file for each test and logs out and deletes it
 * afterwards. The tests cover the meta model built from the attributes, defaults read under
 * another culture, logging in again, criteria turned into SQL, lazy loading of query results and
 * relations, reloading by a composite key, and storing association links.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;
using Finisar.SQLite;
using Quavito.Collections;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;
using Quavito.Eva.Core.Persistence.Criterions;
using Quavito.Goma.Attributes;
using Xunit;
using Application = Quavito.Eva.Core.Application;
using IData = Quavito.Eva.Core.IData;
using MetaClass = Quavito.Eva.Core.Persistence.MetaClass;

namespace ixneVio.Tests.Eva
{
	[ManagedClass(Application = typeof(DbApp))]
	public class DbApp : Application
	{
		[DataField] IData _data;
		public DbApp(string name, ApplicationSpace space) : base(name, space) {}
	}

	/// <summary>
	/// Each commit runs the Check method through the validator attribute.
	/// </summary>
	[ManagedClass(Application = typeof(DbApp)), PersistentClass("Folder", typeof(Quavito.Goma.InstanceTable)), Table("Folder", typeof(Folder))]
	[Validator(typeof(MethodClassValidator), ValidatorType.Commit, "Method=Check")]
	public class Folder
	{
		[DataField] IData _data;
		private Folder() {}

		[ManagedField, PersistentField("Oid"), Column("Oid", Oid = true, Mandatory = true)]
		public Guid Oid { get { return (Guid)_data["Oid"]; } set { _data["Oid"] = value; } }

		/// <summary>
		/// Name is mandatory and unique, and longer values are cut to 5 characters: "abcdefgh"
		/// becomes "abcde", as MetaModelFollowsTheAttributes checks.
		/// </summary>
		[ManagedField(Mandatory = true), PersistentField("Name"), Column("Name", Mandatory = true, DimensionOne = 5, OversizeAction = OversizeActionType.Cut), Constraint("UNIQUE_Folder_Name", ConstraintTypes.Unique)]
		public string Name { get { return (string)_data["Name"]; } set { _data["Name"] = value; } }

		/// <summary>
		/// Parent is stored in Parent_oid and is the reference side of FolderChildrenFolderParent,
		/// paired with Children.
		/// </summary>
		[ManagedField, PersistentField("Parent"), Column("Parent_oid"), Reference("FolderChildrenFolderParent", typeof(Folder), Part = true), Relationship(typeof(Folder), Part = true, Reference = true, PairField = "Children")]
		public Folder Parent { get { return (Folder)_data["Parent"]; } set { _data["Parent"] = value; } }

		/// <summary>
		/// Children has no table of its own; it is found through the children's Parent_oid.
		/// </summary>
		[ManagedField, PersistentField("Children"), Relation("FolderChildrenFolderParent", typeof(Folder), Aggregation = true), Relationship(typeof(Folder), Container = true, Relation = true, PairField = "Parent")]
		public IReadSet Children { get { return (IReadSet)_data["Children"]; } }

		/// <summary>
		/// Tags is the first side of a many-to-many association kept in the Folder_Tag table;
		/// Tag.Folders is its second side.
		/// </summary>
		[ManagedField, PersistentField("Tags"), Relation("FolderTagsTagFolders", typeof(Tag), "Folder_Tag", Association = true, First = true), Relationship(typeof(Tag), Relation = true)]
		public IReadSet Tags { get { return (IReadSet)_data["Tags"]; } }

		/// <summary>
		/// Throws on commit when Name is "bad".
		/// </summary>
		public void Check() { if (Name == "bad") throw new ValidateException("bad"); }
	}

	[ManagedClass(Application = typeof(DbApp)), PersistentClass("Tag", typeof(Quavito.Goma.InstanceTable)), Table("Tag", typeof(Tag))]
	public class Tag
	{
		[DataField] IData _data;
		private Tag() {}

		[ManagedField, PersistentField("Oid"), Column("Oid", Oid = true, Mandatory = true)]
		public Guid Oid { get { return (Guid)_data["Oid"]; } set { _data["Oid"] = value; } }

		[ManagedField, PersistentField("Folders"), Relation("FolderTagsTagFolders", typeof(Folder), "Folder_Tag", Association = true, Second = true), Relationship(typeof(Folder), Relation = true)]
		public IReadSet Folders { get { return (IReadSet)_data["Folders"]; } }
	}

	[ManagedClass(Application = typeof(DbApp)), PersistentClass("Shelf", typeof(Quavito.Goma.InstanceTable)), Table("Shelf", typeof(Shelf))]
	public class Shelf
	{
		[DataField] IData _data;
		private Shelf() {}

		[ManagedField, PersistentField("Oid"), Column("Oid", Oid = true, Mandatory = true)]
		public int Oid { get { return (int)_data["Oid"]; } set { _data["Oid"] = value; } }

		[ManagedField, PersistentField("Labels"), Relation("ShelfLabelsLabelShelves", typeof(Label), "Shelf_Label", Association = true, First = true), Relationship(typeof(Label), Relation = true)]
		public IReadSet Labels { get { return (IReadSet)_data["Labels"]; } }
	}

	[ManagedClass(Application = typeof(DbApp)), PersistentClass("Label", typeof(Quavito.Goma.InstanceTable)), Table("Label", typeof(Label))]
	public class Label
	{
		[DataField] IData _data;
		private Label() {}

		[ManagedField, PersistentField("Oid"), Column("Oid", Oid = true, Mandatory = true)]
		public int Oid { get { return (int)_data["Oid"]; } set { _data["Oid"] = value; } }

		[ManagedField, PersistentField("Shelves"), Relation("ShelfLabelsLabelShelves", typeof(Shelf), "Shelf_Label", Association = true, Second = true), Relationship(typeof(Shelf), Relation = true)]
		public IReadSet Shelves { get { return (IReadSet)_data["Shelves"]; } }
	}

	[ManagedClass(Application = typeof(DbApp)), PersistentClass("Slot", typeof(Quavito.Goma.InstanceTable)), Table("Slot", typeof(Slot))]
	public class Slot
	{
		[DataField] IData _data;
		private Slot() {}

		/// <summary>
		/// Row and Pos together form the key; neither is unique on its own.
		/// </summary>
		[ManagedField, PersistentField("Row"), Column("Row", Oid = true, Mandatory = true)]
		public int Row { get { return (int)_data["Row"]; } set { _data["Row"] = value; } }

		[ManagedField, PersistentField("Pos"), Column("Pos", Oid = true, Mandatory = true)]
		public int Pos { get { return (int)_data["Pos"]; } set { _data["Pos"] = value; } }

		[ManagedField, PersistentField("Name"), Column("Name")]
		public string Name { get { return (string)_data["Name"]; } set { _data["Name"] = value; } }
	}

	[ManagedClass(Application = typeof(DbApp)), PersistentClass("Fee", typeof(Quavito.Goma.InstanceTable)), Table("Fee", typeof(Fee))]
	public class Fee
	{
		[DataField] IData _data;
		private Fee() {}

		[ManagedField, PersistentField("Oid"), Column("Oid", Oid = true, Mandatory = true)]
		public Guid Oid { get { return (Guid)_data["Oid"]; } set { _data["Oid"] = value; } }

		/// <summary>
		/// Default and null values are given as strings; the culture test expects them read with a
		/// dot as the decimal separator.
		/// </summary>
		[ManagedField, PersistentField("Amount", DefaultValue = "1.5", NullValue = "0.5"), Column("Amount")]
		public double Amount { get { return (double)_data["Amount"]; } set { _data["Amount"] = value; } }

		/// <summary>
		/// Read month first, as January 2, 2024, whatever the current culture.
		/// </summary>
		[ManagedField, PersistentField("Due", DefaultValue = "01/02/2024"), Column("Due")]
		public DateTime Due { get { return (DateTime)_data["Due"]; } set { _data["Due"] = value; } }
	}

	/// <summary>Persistent classes over the SQLite adapter: the meta model from the attributes, criteria as SQL, loading of query results and relations.</summary>
	public class PersistentTests : IDisposable
	{
		/// <summary>
		/// xUnit creates a new instance for each test, so each test gets its own database file.
		/// </summary>
		readonly string _file = Path.Combine(Path.GetTempPath(), "eva-" + Guid.NewGuid().ToString("N") + ".db");
		readonly Application _app;

		public PersistentTests()
		{
			// New=True starts a new database file.
			ApplicationSpace space = new ApplicationSpace("Data Source=" + _file + ";New=True;Version=3", "test", Persistence.EvaSqliteTests.Adapter);
			_app = space.GetApplication(typeof(DbApp));
		}

		public void Dispose()
		{
			// Logs out before deleting the database file.
			_app.Logout();
			File.Delete(_file);
		}

		/// <summary>
		/// Keeps the fields in the order the collection yields them.
		/// </summary>
		internal static string[] Names(IMetaFieldCollection fields)
		{
			ArrayList names = new ArrayList();
			foreach (IMetaField f in fields) names.Add(f.Name);
			return (string[])names.ToArray(typeof(string));
		}

		[Fact]
		public void MetaModelFollowsTheAttributes()
		{
			IMetaClass mc = _app[typeof(Folder)];
			Assert.True(mc.IsPersistent);
			// Fields appear in declaration order, and only Oid is a key field.
			Assert.Equal(new[] { "Oid", "Name", "Parent", "Children", "Tags" }, Names(mc.MetaFields));
			Assert.Equal(new[] { "Oid" }, Names(mc.ObjectIdFields));

			IMetaField name = mc.MetaFields["Name"];
			Assert.True(name.IsMandatory && name.IsUnique && name.IsString);
			Assert.Equal("UNIQUE_Folder_Name", mc.MetaConstraints[0].Name);

			IMetaField parent = mc.MetaFields["Parent"], children = mc.MetaFields["Children"];
			Assert.True(parent.IsReference && parent.Relationship.IsPart);
			Assert.Same(mc, parent.Relationship.TargetClass);
			Assert.True(children.IsRelation && children.Relationship.IsContainer);
			Assert.Single(mc.Validators.GetValidatorsByType(ValidatorType.Commit));

			MetaClass internalClass = _app.Context.Classes[typeof(Folder)];
			Assert.Equal("Folder", internalClass.Table.Name);
			MetaRelationship tags = internalClass.Relationships["FolderTagsTagFolders"], childrenRelationship = internalClass.Relationships["FolderChildrenFolderParent"];
			Assert.Same(internalClass, tags.FirstClass);
			Assert.Same(_app.Context.Classes[typeof(Tag)], tags.SecondClass);
			Assert.Equal("Folder_Tag", tags.Table.Name);
			Assert.Same(internalClass, childrenRelationship.FirstClass);
			// The parent-children relationship has no link table, unlike Folder_Tag.
			Assert.Null(childrenRelationship.Table);
			Assert.Equal("abcde", internalClass.Fields["Name"].Validate("abcdefgh"));
			// With a dimension of 0 the value is no longer cut.
			internalClass.Fields["Name"].ColumnInfo.DimensionOne = 0;
			Assert.Equal("abcdefgh", internalClass.Fields["Name"].Validate("abcdefgh"));
		}

		[Fact]
		public void DefaultValuesWrittenInCodeReadTheSameInAnotherCulture()
		{
			CultureInfo culture = CultureInfo.CurrentCulture;
			// German formatting uses a comma for decimals and day-first dates, so parsing "1.5" or
			// "01/02/2024" by the current culture would give other values.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				// A second space on the same file, without New=True.
				Application app = new ApplicationSpace("Data Source=" + _file + ";Version=3", "culture", Persistence.EvaSqliteTests.Adapter).GetApplication(typeof(DbApp));
				using (app.WriteTransaction())
				{
					Fee fee = (Fee)app.CreateInstance(typeof(Fee));
					Assert.Equal(1.5, fee.Amount);
					Assert.Equal(new DateTime(2024, 1, 2), fee.Due);
				}
				Assert.Equal(0.5, app.Context.Classes[typeof(Fee)].Fields["Amount"].NullValue);
				app.Logout();
			}
			finally { CultureInfo.CurrentCulture = culture; }
		}

		[Fact]
		public void LoggingInAgainFiresCommittedOnceAndKeepsTheApplicationInItsSpace()
		{
			string cs = _app.ApplicationSpace.DefaultConnectionString;
			int committed = 0;
			_app.Committed += delegate { committed++; };
			// Logs in again while already logged in; one commit must still fire Committed once.
			_app.Login(cs, "test", Persistence.EvaSqliteTests.Adapter);
			_app.WriteTransaction().Commit();
			Assert.Equal(1, committed);
			_app.Logout();
			_app.Login(cs, "test", Persistence.EvaSqliteTests.Adapter);
			// After logging out and in again, the space still returns the same application object.
			Assert.Same(_app, _app.ApplicationSpace.GetApplication(typeof(DbApp)));
		}

		[Fact]
		public void CriteriaBecomeSql()
		{
			Query q = _app.CreateQuery(typeof(Folder));
			// In C#, == binds tighter than & and |, so the Parent test is built first; Bracket
			// adds the parentheses around the OR.
			q.Criterion = q.Bracket(q.Field("Name") == "a" | q.Field("Name").IsLike("b%")) & q.Field("Parent") == null;
			q.OrderByFields.AddOrderBy("Name", SortType.Descending);
			CriterionBuilder builder = _app.Context.Session.Connection.Builder;
			// The spacing, including double spaces, is exactly what the builder emits.
			Assert.Equal("SELECT Oid, Name, Parent_oid FROM Folder  WHERE (Name = 'a' OR Name LIKE 'b%') AND Parent_oid is null  Order By Name Desc",
				builder.BuildSelect(q, null));
		}

		[Fact]
		public void LikeCriterionEqualsOnlyALikeOnTheSameColumnAndValue()
		{
			Query q = _app.CreateQuery(typeof(Slot));
			// IsValueEqual is not public, so it is called through reflection.
			System.Reflection.MethodInfo isValueEqual = typeof(QueryElement).GetMethod("IsValueEqual", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			QueryElement like = q.Field("Name").IsLike("x%");
			Assert.True((bool)isValueEqual.Invoke(like, new object[] { q.Field("Name").IsLike("x%") }));
			Assert.False((bool)isValueEqual.Invoke(like, new object[] { q.Field("Pos").IsLike("x%") }));
			Assert.False((bool)isValueEqual.Invoke(like, new object[] { q.Field("Name") == "x%" }));
			// A StringCriterion built directly from a meta field is compared both with one on
			// another column and with a criterion from q.Field.
			QueryElement older = new StringCriterion(_app.Context.Classes[typeof(Slot)].Fields["Name"]).IsLike("x%");
			Assert.False((bool)isValueEqual.Invoke(older, new object[] { new StringCriterion(_app.Context.Classes[typeof(Slot)].Fields["Pos"]).IsLike("x%") }));
			Assert.False((bool)isValueEqual.Invoke(older, new object[] { like }));
		}

		[Fact]
		public void UnbracketedOrUnderAndOrNotKeepsItsGroupInSql()
		{
			Query q = _app.CreateQuery(typeof(Folder));
			// The OR keeps its parentheses in SQL without Bracket, because it stands under an AND.
			q.Criterion = (q.Field("Name") == "a" | q.Field("Name") == "b") & q.Field("Parent") == null;
			CriterionBuilder builder = _app.Context.Session.Connection.Builder;
			Assert.Equal("SELECT Oid, Name, Parent_oid FROM Folder  WHERE (Name = 'a' OR Name = 'b') AND Parent_oid is null ", builder.BuildSelect(q, null));
			// NOT wraps the whole AND group.
			q.Criterion = !(q.Field("Name") == "a" & q.Field("Parent") == null);
			Assert.Equal("SELECT Oid, Name, Parent_oid FROM Folder  WHERE  NOT (Name = 'a' AND Parent_oid is null )", builder.BuildSelect(q, null));
		}

		[Fact]
		public void QueryResultsAndRelationsLoadLazily()
		{
			Guid root = Guid.NewGuid(), child = Guid.NewGuid(), tag = Guid.NewGuid();
			// Tables and rows are made with raw SQL before any Eva access, so everything read
			// below comes from the database.
			using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + _file + ";New=True;Version=3"))
			{
				conn.Open();
				IDbCommand cmd = conn.CreateCommand();
				cmd.CommandText = "CREATE TABLE Folder (Oid GUID NOT NULL PRIMARY KEY, Name VARCHAR(5) NOT NULL, Parent_oid GUID);" +
					"CREATE TABLE Tag (Oid GUID NOT NULL PRIMARY KEY);CREATE TABLE Folder_Tag (Folder_oid GUID, Tag_oid GUID);" +
					"INSERT INTO Folder VALUES (@root, 'root', NULL);INSERT INTO Folder VALUES (@child, 'child', @root);" +
					"INSERT INTO Tag VALUES (@tag);INSERT INTO Folder_Tag VALUES (@root, @tag);";
				IDbDataParameter rootId = cmd.CreateParameter(), childId = cmd.CreateParameter(), tagId = cmd.CreateParameter();
				rootId.ParameterName = "@root"; rootId.Value = root; cmd.Parameters.Add(rootId);
				childId.ParameterName = "@child"; childId.Value = child; cmd.Parameters.Add(childId);
				tagId.ParameterName = "@tag"; tagId.Value = tag; cmd.Parameters.Add(tagId);
				cmd.ExecuteNonQuery();
			}
			using (_app.ReadTransaction())
			{
				Query q = _app.CreateQuery(typeof(Folder));
				q.Criterion = q.Field("Name") == "root";
				IQuerySet result = q.Execute();
				// Execute alone does not run the query; reading SingleResult does.
				Assert.False(result.IsExecuted);
				Assert.Equal(1, result.CountOnly);
				Folder r = (Folder)result.SingleResult;
				Assert.True(result.IsExecuted);
				Assert.Equal(root, r.Oid);

				Folder c = (Folder)r.Children[0];
				Assert.Equal(child, c.Oid);
				// Navigating back from the child returns the same Folder instance that the query
				// returned.
				Assert.Same(r, c.Parent);
				Assert.Single(r.Children);
				Assert.Equal(tag, ((Tag)r.Tags.Head).Oid);
				// The association can be navigated from both sides and gives back the same
				// instances.
				Assert.Same(r, ((Tag)r.Tags.Head).Folders.Head);
			}
		}

		[Fact]
		public void NotLoadedFieldsReloadFromTheRecordOfTheWholeKey()
		{
			// Both rows share Pos 5 and differ only by Row, so Name can only be reloaded correctly
			// by the whole key (Row 2, Pos 5), which gives "y".
			Persistence.EvaSqliteTests.Scalar("Data Source=" + _file + ";New=True;Version=3",
				"CREATE TABLE Slot (Row INTEGER, Pos INTEGER, Name VARCHAR(5));INSERT INTO Slot VALUES (1, 5, 'x');INSERT INTO Slot VALUES (2, 5, 'y');");
			using (_app.ReadTransaction())
			{
				Query q = _app.CreateQuery(typeof(Slot));
				q.Criterion = q.Field("Row") == 2;
				q.FetchFields.SetFields("Row", "Pos");
				Assert.Equal("y", ((Slot)q.Execute().SingleResult).Name);
			}
		}

		[Fact]
		public void LinksWhoseOidsRunTogetherAreAllStored()
		{
			// Shelves 1 and 12 and labels 3 and 23 are chosen so that "1" + "23" and "12" + "3"
			// both read "123"; both links must still be stored as separate rows.
			Persistence.EvaSqliteTests.Scalar("Data Source=" + _file + ";New=True;Version=3",
				"CREATE TABLE Shelf (Oid INTEGER NOT NULL PRIMARY KEY);CREATE TABLE Label (Oid INTEGER NOT NULL PRIMARY KEY);" +
				"CREATE TABLE Shelf_Label (Shelf_oid INTEGER, Label_oid INTEGER);" +
				"INSERT INTO Shelf VALUES (1);INSERT INTO Shelf VALUES (12);INSERT INTO Label VALUES (3);INSERT INTO Label VALUES (23);");
			using (ITransaction tx = _app.WriteTransaction())
			{
				IMetaClass mc = _app[typeof(Shelf)];
				mc.GetData(Find(typeof(Shelf), 1)).Relations["Labels"].Add(Find(typeof(Label), 23));
				mc.GetData(Find(typeof(Shelf), 12)).Relations["Labels"].Add(Find(typeof(Label), 3));
				tx.Commit();
			}
			// Ordered by shelf, the two link rows read "1-23,12-3".
			Assert.Equal("1-23,12-3", Persistence.EvaSqliteTests.Scalar("Data Source=" + _file + ";Version=3",
				"SELECT group_concat(Shelf_oid || '-' || Label_oid) FROM (SELECT * FROM Shelf_Label ORDER BY Shelf_oid)"));
		}

		/// <summary>
		/// Returns the single instance of type whose Oid equals oid.
		/// </summary>
		object Find(Type type, int oid)
		{
			Query q = _app.CreateQuery(type);
			q.Criterion = q.Field("Oid") == oid;
			return q.Execute().SingleResult;
		}
	}
}
