/*
 * Builds meta classes for plain managed classes through an Application with no database. The tests
 * drive creation, change validation, relations, deletion, field commands and composite criteria
 * through those meta classes. Each test gets its own TestApp over a new ApplicationSpace from
 * NewApp. Person keeps every value in the IData slot marked DataField. Its attributes give the
 * mandatory Name, the Age range 0 to 150, the Nick initializer and the Friends relation set that
 * the tests check.
 */
using System;
using System.Collections;
using Quavito.Collections;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Formatters;
using Xunit;
using DataField = Quavito.Goma.Attributes.DataFieldAttribute;

namespace ixneVio.Tests.Eva
{
	public class TestApp : Application
	{
		/// <summary>
		/// Minimal Application subclass, named "Test", so the managed classes below can be bound to
		/// an application over a given space.
		/// </summary>
		public TestApp(ApplicationSpace space) : base("Test", space) {}
	}

	[ManagedClass]
	[Formatter(typeof(DefaultClassFormatter), "DescribingField=Name")]
	public class Person
	{
		/// <summary>
		/// Every property reads and writes this data by field name rather than a C# field; the
		/// tests show that a set through it is validated and raises InstanceChanged.
		/// </summary>
		[DataField] private IData _data;
		/// <summary>
		/// Private, so instances come only from app.CreateInstance, whose extra arguments reach the
		/// Initialize method (CreateInstance(typeof(Person), "Ann") gives Name "Ann").
		/// </summary>
		private Person() {}

		[ManagedField(Mandatory = true)]
		public string Name { get { return (string)_data["Name"]; } set { _data["Name"] = value; } }

		/// <summary>
		/// A set outside 0..150 throws ValidateException: 40 is accepted, 200 is rejected.
		/// </summary>
		[ManagedField, ValueRange(LowerBound = 0, UpperBound = 150)]
		public int Age { get { return (int)_data["Age"]; } set { _data["Age"] = value; } }

		/// <summary>
		/// On creation the initializer calls DefaultNick, so a new Person's Nick is "nick".
		/// </summary>
		[ManagedField, Initializer(typeof(MethodInitializer), "Method=DefaultNick;InitializerType=Create")]
		public string Nick { get { return (string)_data["Nick"]; } set { _data["Nick"] = value; } }

		[ManagedField, Relationship(typeof(Person), Relation = true)]
		public ISet Friends { get { return (ISet)_data["Friends"]; } }

		private string DefaultNick() { return "nick"; }

		/// <summary>
		/// Receives the arguments passed to CreateInstance; a call with two ints matches no
		/// Initialize and throws ArgumentException.
		/// </summary>
		[ManagedMethod(MethodType.Initialize)]
		private void Initialize(string name) { Name = name; }

		/// <summary>
		/// Consulted by the meta class's CanDelete, so a person named "keep" cannot be deleted.
		/// </summary>
		[ManagedMethod(MethodType.CanDelete)]
		public bool CanDelete() { return Name != "keep"; }
	}

	/// <summary>
	/// Offers no commands of its own: GetCommands returns null, so a Bench's Tool field shows only
	/// the commands defined on the meta field.
	/// </summary>
	public class Tool : ICommandProvider
	{
		public Quavito.Services.Commands.ICommandCollection GetCommands(CommandRequest request) { return null; }
	}

	[ManagedClass]
	public class Bench
	{
		[DataField] private IData _data;
		private Bench() {}

		[ManagedField]
		public Tool Tool { get { return (Tool)_data["Tool"]; } set { _data["Tool"] = value; } }
	}

	/// <summary>Transient classes: meta class from attributes, life cycle, validation, formatting, without a database.</summary>
	public class TransientTests
	{
		static Application NewApp() { return new TestApp(new ApplicationSpace()); }

		[Fact]
		public void CreateInstanceRunsInitializersAndFormats()
		{
			Application app = NewApp();
			IMetaClass mc = app[typeof(Person)];
			Assert.True(mc.IsTransient);
			// The meta fields follow the declaration order of the ManagedField properties.
			Assert.Equal(new[] { "Name", "Age", "Nick", "Friends" }, PersistentTests.Names(mc.MetaFields));
			ArrayList created = new ArrayList();
			mc.InstanceCreated += delegate(object s, InstanceEventArgs e) { created.Add(e.Instance); };

			Person p = (Person)app.CreateInstance(typeof(Person), "Ann");
			Assert.Equal("Ann", p.Name);
			Assert.Equal("nick", p.Nick);
			// DescribingField=Name makes the Display format of a person just its Name.
			Assert.Equal("Ann", mc.Formatter.Format(FormatType.Display, p));
			Assert.Same(p, created[0]);
			Assert.Throws<ArgumentException>(() => app.CreateInstance(typeof(Person), 1, 2));
		}

		[Fact]
		public void ChangesAreValidatedAndRaised()
		{
			Application app = NewApp();
			IMetaClass mc = app[typeof(Person)];
			Person p = (Person)app.CreateInstance(typeof(Person), "Bob");
			ArrayList changes = new ArrayList();
			mc.InstanceChanged += delegate(object s, InstanceChangedEventArgs e) { changes.Add(e.MetaField.Name + ":" + e.ChangeType); };

			p.Age = 40;
			// 200 is above UpperBound 150; the set throws and raises no change, so the log keeps
			// only the earlier "Age:Set".
			Assert.Throws<ValidateException>(() => p.Age = 200);
			Assert.Equal(new object[] { "Age:Set" }, changes.ToArray());
			// After the rejected set the instance still fails validation until a valid Age (41
			// below) is set.
			Assert.False(mc.ValidateInstance(p, false));
			p.Age = 41;
			Assert.True(mc.CanCommit(p));
			// Name is Mandatory, so a null name blocks the commit.
			p.Name = null;
			Assert.False(mc.CanCommit(p));
		}

		[Fact]
		public void RelationsAndDeletion()
		{
			Application app = NewApp();
			IMetaClass mc = app[typeof(Person)];
			Person a = (Person)app.CreateInstance(typeof(Person), "keep");
			Person b = (Person)app.CreateInstance(typeof(Person), "B");
			// Adding through the data's relation set is what the Friends property then shows.
			mc.GetData(a).Relations["Friends"].Add(b);
			Assert.True(a.Friends.Contains(b));

			// a is named "keep", so its CanDelete method returns false; b's does not.
			Assert.False(mc.CanDelete(a));
			Assert.True(mc.CanDelete(b));
			ArrayList deleted = new ArrayList();
			mc.InstanceDeleted += delegate(object s, InstanceEventArgs e) { deleted.Add(e.Instance); };
			app.DeleteInstance(b);
			// Once deleted, the instance is marked deleted and no longer valid, and
			// InstanceDeleted delivered it.
			Assert.True(mc.IsDeleted(b));
			Assert.False(mc.IsValid(b));
			Assert.Same(b, deleted[0]);
		}

		[Fact]
		public void FieldCommandsOfAnInstanceThatProvidesNoneAreTheDefinedOnes()
		{
			Application app = NewApp();
			IMetaField tool = app[typeof(Bench)].MetaFields["Tool"];
			tool.DefinedCommands.Add(new ixneVio.Tests.Framework.AppendCommand("append"));
			// The defined "append" command is the single command returned, as Tool provides none.
			Assert.Single(tool.GetCommands(app.CreateInstance(typeof(Bench))));
		}

		[Fact]
		public void CompositeCriterionJudgesByTheCriteriaAttachedToIt()
		{
			Application app = NewApp();
			AndCriterion all = new AndCriterion(app);
			// An AND with no criteria accepts everything.
			Assert.True(all.Accept(1));
			all.Criterions.Attach(new OrCriterion(app));
			// An empty OR accepts nothing, so the AND over that one OR now rejects 1.
			Assert.False(all.Accept(1));
		}
	}
}
