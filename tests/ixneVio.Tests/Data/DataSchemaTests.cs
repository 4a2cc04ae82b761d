/*
 * Tests the persistence layer against a SQLite database brought up to the shipped schema.
 * NewDatabase creates the file and runs the Updater over DbSchema.sqlite.SQL, and Open wraps the
 * returned connection string in an Application. Tests create objects inside write transactions and
 * commit them, often reading them back through a second Application opened on the same connection
 * string, so values come from the database rather than from objects held by the first. The
 * round-trip test builds one instance of every table class with Make and links every relation once
 * before committing. Make creates containers first, fills columns with Sample values and fills
 * mandatory references recursively.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Finisar.SQLite;
using ixneVio.Api;
using ixneVio.Data;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;
using Quavito.Eva.Patch;
using Quavito.Goma.Attributes;
using Xunit;
using Application = ixneVio.Data.Application;
using PersistenceException = Quavito.Eva.Core.Persistence.Exception;
using Query = Quavito.Eva.Core.Persistence.Query;

namespace ixneVio.Tests.Data
{
	public class DataSchemaTests
	{
		internal const string Adapter = Persistence.EvaSqliteTests.Adapter;

		/// <summary>
		/// A new database file brought to DbSchema.sqlite.SQL by the Updater, as the configurator does.
		/// </summary>
		internal static string NewDatabase()
		{
			string cs = Persistence.EvaSqliteTests.NewDatabase("SELECT 1");
			// The schema script is read from the test's base directory, so it must be copied next
			// to the test assembly.
			new Updater(Adapter, cs, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DbSchema.sqlite.SQL")).Update();
			return cs;
		}

		internal static Application Open(string cs)
		{
			// Each call builds a new ApplicationSpace, so two Opens on one connection string give
			// separate Application objects.
			return (Application)new ApplicationSpace(cs, "Test", Adapter).GetApplication(typeof(Application));
		}

		[Fact]
		public void SecondAccessRightOfAUserOnTheSameNodeIsRefused()
		{
			Application app = Open(NewDatabase());
			Node node;
			User user;
			using (ITransaction tx = app.WriteTransaction())
			{
				node = (Node)app.CreateInstance(typeof(Node));
				node.Name = "A";
				Node other = node.CreateSubNode();
				other.Name = "B";
				user = node.CreateUser();
				user.Name = "U";
				// The user gets one right on each of two different nodes, and that commit is
				// accepted; only the same user on the same node twice is expected to clash.
				foreach (Node n in new Node[] { node, other })
				{
					AccessRight right = (AccessRight)app.CreateInstance(typeof(AccessRight));
					right.User = user;
					right.Node = n;
				}
				tx.Commit();
			}

			// The duplicate right is committed in a transaction of its own. The failure must be a
			// unique violation wrapping a SQLite exception, which means the database raised it.
			PersistenceException ex = Assert.ThrowsAny<PersistenceException>(delegate
			{
				using (ITransaction tx = app.WriteTransaction())
				{
					AccessRight right = (AccessRight)app.CreateInstance(typeof(AccessRight));
					right.User = user;
					right.Node = node;
					tx.Commit();
				}
			});
			Assert.Equal(ExceptionNumber.UniqueViolation, ex.Number);
			Assert.IsType<SQLiteException>(ex.InnerException);
		}

		private static Quavito.Eva.Core.IData DataOf(object instance)
		{
			// Walks from the runtime type up through its base types and returns the first
			// non-public instance field marked DataField. The loop ends only by finding one, so
			// the instance must carry such a field somewhere in its hierarchy.
			for (Type t = instance.GetType(); ; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.IsDefined(typeof(DataFieldAttribute), false))
						return (Quavito.Eva.Core.IData)f.GetValue(instance);
		}

		private static object Sample(Type type)
		{
			// Every supported column type gets a fixed value that differs from the type's default,
			// so a read-back returning the default would not match.
			if (type == typeof(string)) return "v";
			if (type == typeof(int)) return 7;
			if (type == typeof(long)) return 8L;
			if (type == typeof(bool)) return true;
			if (type == typeof(decimal)) return 1.5m;
			if (type == typeof(DateTime)) return new DateTime(2020, 1, 2, 3, 4, 5);
			if (type == typeof(Guid)) return Guid.NewGuid();
			if (type == typeof(byte[])) return new byte[] { 1, 2, 3 };
			// Any other type is taken to be an enum, since Enum.GetValues throws for anything
			// else. The result is the last value in GetValues order that is at most
			// short.MaxValue: values 0, 1 and 40000 give 1, and an enum with no such value gives
			// null.
			object last = null;
			foreach (object value in Enum.GetValues(type))
				if (Convert.ToInt64(value) <= short.MaxValue)
					last = value; // enum columns are read as Int16
			return last;
		}

		/// <summary>A field whose value the commit checks against its value set: it takes the first value of the set.</summary>
		private static bool CommitChecked(Application app, Type type, string field)
		{
			IMetaFieldCollection fields = app[type].MetaFields;
			return fields.Contains(field) && fields[field].Validators.GetValidatorsByType(Quavito.Eva.ValidatorType.Commit).Length > 0;
		}

		/// <summary>
		/// One instance of the type, made as a part of its container where it has one, with every
		/// column field set and every mandatory reference filled with an instance of its own.
		/// </summary>
		private static object Make(Application app, Type type, Hashtable made)
		{
			// made caches one instance per type, so each table class is made once and references
			// to a type reuse that instance.
			if (made[type] != null) return made[type];
			object instance = null;
			// The first pass finds the first reference marked Part whose type differs from the
			// type itself. The container is made first, recursively, and the instance is created
			// as a part of it. A self-typed part is skipped because made[type] is not yet set, so
			// following it would recurse without end.
			foreach (PropertyInfo p in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				ReferenceAttribute r = (ReferenceAttribute)Attribute.GetCustomAttribute(p, typeof(ReferenceAttribute));
				if (instance == null && r != null && r.Part && p.PropertyType != type)
					instance = app.CreatePart(type, Make(app, p.PropertyType, made));
			}
			// The instance is registered before its fields are filled, so a mandatory reference
			// that leads back to this type gets this instance instead of recursing.
			made[type] = instance = instance ?? app.CreateInstance(type);
			Quavito.Eva.Core.IData data = DataOf(instance);
			foreach (PropertyInfo p in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				PersistentFieldAttribute f = (PersistentFieldAttribute)Attribute.GetCustomAttribute(p, typeof(PersistentFieldAttribute));
				ColumnAttribute c = (ColumnAttribute)Attribute.GetCustomAttribute(p, typeof(ColumnAttribute));
				// Only persistent fields that have a column are set, and the Oid column is
				// skipped.
				if (f == null || c == null || c.Oid)
					continue;
				if (!p.IsDefined(typeof(ReferenceAttribute), false))
					data[f.Name] = CommitChecked(app, type, p.Name) ? app[type].MetaFields[p.Name].GetValueSet(instance).Head : Sample(p.PropertyType);
				// a listener stamps its CoreEventListener when it is committed
				else if ((c.Mandatory || p.PropertyType == typeof(CoreEventListener)) && data[f.Name] == null)
					data[f.Name] = Make(app, p.PropertyType, made);
			}
			return instance;
		}

		[Fact]
		public void EveryTableClassIsWrittenAndReadBack()
		{
			string cs = NewDatabase();
			Application app = Open(cs);
			Hashtable made = new Hashtable();
			// Every type in the data assembly marked Table is covered, so a new table class is
			// tested without changes here.
			Type[] types = Array.FindAll(typeof(Node).Assembly.GetTypes(), t => t.IsDefined(typeof(TableAttribute), false));
			using (ITransaction tx = app.WriteTransaction())
			{
				foreach (Type type in types)
					Make(app, type, made);
				// Relations are linked only after all instances exist, because each link needs the
				// instance of the related type. Only the side marked First adds the link, so each
				// relation is written from one side only.
				foreach (Type type in types)
					foreach (PropertyInfo p in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					{
						RelationAttribute r = (RelationAttribute)Attribute.GetCustomAttribute(p, typeof(RelationAttribute));
						if (r != null && r.TableName != null && r.First)
							DataOf(made[type]).Relations[((PersistentFieldAttribute)Attribute.GetCustomAttribute(p, typeof(PersistentFieldAttribute))).Name].Add(made[r.Type]);
					}
				tx.Commit();
			}

			// A second application reads the data, so the checks see what the database returned,
			// not the instances made above.
			Application other = Open(cs);
			using (app.ReadTransaction())
			using (other.ReadTransaction())
				foreach (Type type in types)
				{
					Quavito.Eva.Core.IData written = DataOf(made[type]);
					Query q = other.CreateQuery(type);
					// Each written instance is looked up by its Oid and must be found exactly
					// once.
					q.Criterion = q.Field("Oid") == written["Oid"];
					IQuerySet found = q.Execute();
					Assert.True(found.Count == 1, type.Name);
					foreach (PropertyInfo p in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					{
						PersistentFieldAttribute f = (PersistentFieldAttribute)Attribute.GetCustomAttribute(p, typeof(PersistentFieldAttribute));
						RelationAttribute r = (RelationAttribute)Attribute.GetCustomAttribute(p, typeof(RelationAttribute));
						object value = f == null ? null : DataOf(found[0])[f.Name];
						// Relations must come back with their single linked entry, and plain
						// columns must equal what was written. Byte arrays are compared by their
						// Base64 text, since Equals on arrays compares references. The type and
						// field name in each message point to the failing column.
						if (r != null && r.TableName != null && r.First)
							Assert.True(((Quavito.Collections.IReadSet)value).Count == 1, type.Name + "." + f.Name);
						else if (f != null && p.IsDefined(typeof(ColumnAttribute), false) && !p.IsDefined(typeof(ReferenceAttribute), false))
							Assert.True(value is byte[] ? Convert.ToBase64String((byte[])value) == "AQID" : Equals(written[f.Name], value), type.Name + "." + f.Name);
					}
				}
		}

		private static Node NewNode(Application app)
		{
			Node node = (Node)app.CreateInstance(typeof(Node));
			node.Name = "N";
			return node;
		}

		[Fact]
		public void ADumpOfAReportLoadedOntoAReportIsRefusedAsHavingNoParentField()
		{
			Application app = Open(NewDatabase());
			Node node;
			Reports report;
			using (ITransaction tx = app.WriteTransaction())
			{
				node = NewNode(app);
				report = node.CreateReports();
				report.Name = "R";
				tx.Commit();
			}
			string file = Path.GetTempFileName();
			using (System.Xml.XmlWriter w = System.Xml.XmlWriter.Create(file))
				new ixneVio.ClassLib.EvaSerializer(app).Serialize(w, report);

			// The dump names no ParentProperty and a report holds no reports, so there is no field to load it through.
			TargetInvocationException ex = Assert.Throws<TargetInvocationException>(() => typeof(ixneVio.ClassLib.EvaSerializer)
				.GetMethod("LoadObject", BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(object), typeof(string) }, null)
				.Invoke(new ixneVio.ClassLib.EvaSerializer(app), new object[] { report, file }));
			// LoadObject is non-public and called through reflection, so its exception arrives
			// wrapped in TargetInvocationException; the inner one must be exactly System.Exception
			// with this message.
			Assert.Equal(typeof(System.Exception), ex.InnerException.GetType());
			Assert.Equal("no matching class for loading", ex.InnerException.Message);
			// The failed load must leave the node with only its one original report.
			using (app.ReadTransaction())
				Assert.Single(node.Reports);
		}

		[Fact]
		public void ALineOrNodeUnderATopLevelOneIsOneLevelDeeper()
		{
			Application app = Open(NewDatabase());
			using (ITransaction tx = app.WriteTransaction())
			{
				Node node = NewNode(app);
				Preislinien line = node.CreatePreislinie();
				line.ParentPreislinie = node.CreatePreislinie();
				// A line under a top-level line and a sub-node of a top-level node are both at
				// level 1, so the top level counts as 0.
				Assert.Equal(1, line.Level);
				Assert.Equal(1, node.CreateSubNode().Level);
			}
		}

		[Fact]
		public void AnAcceptedArticleDetailStaysAcceptedWhenItIsCommitted()
		{
			string cs = NewDatabase();
			Application app = Open(cs);
			ArticleDetail detail;
			using (ITransaction tx = app.WriteTransaction())
			{
				Partner partner = NewNode(app).CreatePartner(PartnerType.TradingPartner);
				partner.Name = "P";
				Article article = partner.MainLocation.CreateArticle();
				article.ArticleNumber = "1";
				detail = article.CreateDetail();
				tx.Commit();
			}
			Guid oid;
			using (ITransaction tx = app.WriteTransaction())
			{
				// The flag is set in a second transaction on a detail that is already committed,
				// so the update of a stored row is tested rather than the first insert.
				detail.BackendAccepted = true;
				detail.BackendAcceptedTime = DateTime.Now;
				oid = detail.Oid;
				tx.Commit();
			}
			// The detail is read back through a new application, so the flag checked is the one
			// stored in the database.
			Application other = Open(cs);
			using (other.ReadTransaction())
				Assert.True(((ArticleDetail)other.FindObject(typeof(ArticleDetail), oid)).BackendAccepted);
		}

		[Fact]
		public void AddressViewsOpenOnAnAddressWithoutUri()
		{
			Application app = Open(NewDatabase());
			using (ITransaction tx = app.WriteTransaction())
			{
				Partner partner = NewNode(app).CreatePartner(PartnerType.TradingPartner);
				// Each listed address type must yield a view even with a null Uri, and the type
				// name in the message tells which one failed.
				foreach (AddressType type in new AddressType[] { AddressType.EMail, AddressType.EdiInt, AddressType.EdifactUNB, AddressType.CustomInterchange,
					AddressType.Harddisk, AddressType.Http, AddressType.Ftp, AddressType.AnsiX12ISA })
				{
					AddressBase address = partner.CreateAddress(type);
					address.Uri = null;
					Assert.True(address.AddressView != null, type.ToString());
				}
			}
		}

		[Fact]
		public void ACustomAddressKeepsALaterIdInItsPlaceAfterAnEmptyOne()
		{
			Application app = Open(NewDatabase());
			using (ITransaction tx = app.WriteTransaction())
			{
				AddressBase address = NewNode(app).CreatePartner(PartnerType.TradingPartner).CreateAddress(AddressType.CustomInterchange);
				CustomAddress view = (CustomAddress)address.AddressView;
				// Id2 is left unset between two set ids. After the Uri is parsed back, the third
				// id must still be third and the second must read as empty.
				view.Id = "a";
				view.Id3 = "c";
				view.Parse(address.Uri);
				Assert.Equal("a", view.Id);
				Assert.Equal("", view.Id2);
				Assert.Equal("c", view.Id3);
			}
		}

		[Fact]
		public void ANewDocumentAfterADeletedOneTakesAnUnusedSequenceNumber()
		{
			string cs = NewDatabase();
			Application app = Open(cs);
			Interchange interchange;
			Guid oid;
			using (ITransaction tx = app.WriteTransaction())
			{
				MessageBox box = NewNode(app).CreateMessageBox();
				box.Name = "In";
				interchange = box.CreateMessage().CreateAttachment().CreateInterchange();
				// Three documents are created; the first is later deleted in a separate committed
				// transaction.
				for (int i = 0; i < 3; i++)
					interchange.CreateDocument();
				oid = interchange.Oid;
				tx.Commit();
			}
			using (ITransaction tx = app.WriteTransaction())
			{
				app.DeleteInstance(interchange.Documents[0]);
				tx.Commit();
			}

			Application other = Open(cs);
			using (ITransaction tx = other.WriteTransaction())
			{
				// The interchange is loaded in a new application, so only the two stored documents
				// are seen. If they had been numbered 1, 2 and 3 with 1 deleted, a number taken as
				// count plus one would be 3 and clash with an existing one.
				Interchange loaded = (Interchange)other.FindObject(typeof(Interchange), oid);
				List<int> used = new List<int>();
				foreach (Document document in loaded.Documents)
					used.Add(document.SequenceNumber);
				Assert.Equal(2, used.Count);
				Assert.DoesNotContain(loaded.CreateDocument().SequenceNumber, used);
			}
		}

		[Fact]
		public void DocumentsViewOfAMessageBoxListsTheNewestFirst()
		{
			string cs = NewDatabase();
			Application app = Open(cs);
			Guid oid;
			using (ITransaction tx = app.WriteTransaction())
			{
				MessageBox box = NewNode(app).CreateMessageBox();
				box.Name = "In";
				for (int i = 0; i < 4; i++)
					box.CreateMessage().CreateAttachment().CreateInterchange().CreateDocument();
				oid = box.Oid;
				tx.Commit();
			}

			Application other = Open(cs);
			using (other.ReadTransaction())
			{
				MsgBoxView view = ((MessageBox)other.FindObject(typeof(MessageBox), oid)).MyView;
				view.ViewType = MsgBoxViewType.Documents;
				Quavito.Collections.IReadSet documents = view.ListObjects;
				Assert.Equal(4, documents.Count);
				// Each listed document must have a strictly later entry date than the one after
				// it, so the list runs newest first; equal dates would fail the strict comparison.
				for (int i = 1; i < 4; i++)
					Assert.True(((Document)documents[i - 1]).EntryDate > ((Document)documents[i]).EntryDate);
			}
		}
	}
}
