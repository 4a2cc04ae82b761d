/*
 * Server tests that add an event listener in a write transaction and check its effect after the
 * commit. A schedule event gets its next time computed. A file listener added after the server
 * started fires once the event manager is refreshed. Both tests share one ServerFixture through
 * IClassFixture.
 */
using System;
using System.IO;
using ixneVio.Api;
using ixneVio.Data;
using Quavito.Eva.Core;
using Xunit;
using Application = ixneVio.Data.Application;
using Query = Quavito.Eva.Core.Persistence.Query;

namespace ixneVio.Tests.Server
{
	/// <summary>A commit runs the data model's OnCommit methods and commit validators.</summary>
	public class CommitTests : IClassFixture<ServerFixture>
	{
		readonly ServerFixture _f;

		public CommitTests(ServerFixture f)
		{
			_f = f;
		}

		/// <summary>A new active listener of the type on the node System, running the stored job; set fills in its listener before the commit.</summary>
		static void AddListener(Application app, Type type, string job, Action<IEventListener> set)
		{
			using (ITransaction t = app.WriteTransaction())
			{
				Node node = (Node)Single(app, typeof(Node), "System");
				CoreEventListener cel = node.CreateEventListener(type);
				cel.Name = "New" + type.Name;
				cel.Active = true;
				cel.User = (User)Single(app, typeof(User), "Admin");
				cel.JobDef = (JobDef)Single(app, typeof(JobDef), job);
				set(cel.EventListener);
				// The listener's fields and those set by the callback are committed here together.
				t.Commit();
			}
		}

		/// <summary>
		/// Loads the first object of the type whose Name equals the given name.
		/// </summary>
		static object Single(Application app, Type type, string name)
		{
			Query q = app.CreateQuery(type);
			q.Criterion = q.Field("Name") == name;
			return q.Execute()[0];
		}

		[Fact]
		public void AScheduleEventCommittedWithATimeHasItsNextTime()
		{
			// This time is taken before the commit, so the next time must fall within the hour
			// after it. For a start at 10:20 the expected value is 11:00.
			DateTime before = DateTime.Now;
			Guid schedule = Guid.Empty;
			Application app = _f.Db();
			AddListener(app, typeof(ScheduleEvent), "SetState", l =>
			{
				ScheduleEvent se = (ScheduleEvent)l;
				se.CreateTime().Minute = 0;
				schedule = se.Oid;
			});
			app.Logout();

			DateTime next = (DateTime)_f.Find(typeof(ScheduleEvent), "Oid", schedule, o => ((ScheduleEvent)o).NextTime);
			Assert.Equal(0, next.Minute);
			Assert.InRange(next, before, before.AddHours(1));
		}

		[Fact]
		public void RefreshEventManagerPicksUpAListenerAddedAfterTheStart()
		{
			string dir = Path.Combine(_f.Dir, "in2");
			Directory.CreateDirectory(dir);
			Application app = _f.Db();
			AddListener(app, typeof(FileEventListener), "OnFile", l => ((FileEventListener)l).WatchMask = Path.Combine(dir, "*.txt"));
			app.Logout();

			ISession s = _f.Api.Logon("Admin", "Password");
			// Makes the running event manager load the listener committed above.
			s.RefreshEventManager();
			s.Logoff();
			string file = Path.Combine(dir, "order.txt");
			File.WriteAllText(file, "UNH+1'");
			File.SetLastWriteTime(file, DateTime.Now.AddMinutes(-1));
			// Waits until a process instance named OnFile exists, which shows that the listener
			// ran its job.
			ServerFixture.WaitFor(() => _f.Find(typeof(ProcessInstance), "Name", "OnFile", o => o) != null);
		}
	}
}
