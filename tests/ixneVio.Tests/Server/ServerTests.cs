/*
 * Integration tests that seed a small database, start a ServerApp on it and drive it through an
 * IServer remoting proxy. xUnit builds one ServerFixture for the test class and shares it with
 * every test. Its constructor seeds all data in one write transaction, then points the static
 * ServerConfig at the database and a temp folder, picks a free port and starts the server. Dispose
 * stops the server. Tests log on through Api to get ISession objects, check results by reading the
 * database with Find or raw SQL, and poll with WaitFor where the server works asynchronously.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Text;
using System.Threading;
using ixneVio.Api;
using ixneVio.ClassLib;
using ixneVio.Data;
using ixneVio.Server;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;
using Xunit;
using Application = ixneVio.Data.Application;
using DataSchemaTests = ixneVio.Tests.Data.DataSchemaTests;
using EvaSqliteTests = ixneVio.Tests.Persistence.EvaSqliteTests;
using Query = Quavito.Eva.Core.Persistence.Query;

namespace ixneVio.Tests.Server
{
	/// <summary>
	/// A database made as Configure makes it (schema, node System, user Admin), with a message box, a second node,
	/// a counter, two stored jobs and a file listener; a server started on it and reached over remoting on 127.0.0.1.
	/// </summary>
	public class ServerFixture : IDisposable
	{
		/// <summary>
		/// A unique temp folder for each fixture; it holds the watched "in" folder, the message
		/// store and the server's temp files.
		/// </summary>
		public readonly string Dir = Path.Combine(Path.GetTempPath(), "ixsrv" + Guid.NewGuid().ToString("N"));
		public readonly string Cs = DataSchemaTests.NewDatabase();
		public readonly ServerApp Server;
		public readonly IServer Api;

		public ServerFixture()
		{
			// one remoting channel a process: the client tests' server goes first
			Client.ClientServer.Stop();
			Directory.CreateDirectory(Path.Combine(Dir, "in"));
			Application app = Db();
			using (ITransaction t = app.WriteTransaction())
			{
				Node node = (Node)app.CreateInstance(typeof(Node));
				node.Name = "System";
				User user = (User)app.CreateInstance(typeof(User));
				user.Name = "Admin";
				user.Node = node;
				user.Password = "Password";
				AccessRight ar = (AccessRight)app.CreateInstance(typeof(AccessRight));
				ar.User = user;
				ar.Node = node;
				// Admin gets every create and edit right on System, the node it logs on to.
				ar.CanCreateNodes = ar.CanCreateUsers = ar.CanCreateJobs = ar.CanEditJobs = true;
				((Node)app.CreateInstance(typeof(Node))).Name = "Other";
				node.CreateMessageBox().Name = "Inbox";
				CounterDef cd = node.CreateCounter();
				cd.Name = "Orders";
				// Each new counter key starts at 100 and each further call adds 5.
				cd.FirstValue = 100;
				cd.Increment = 5;

				Job job = new Job("SetState");
				MessageStateSetter step = new MessageStateSetter();
				step.StateToSet = MessageState.Processed;
				job.AddItem(step);
				// The pointer joins the job's first default out dock to the step's first default
				// in dock, linking the state setter into the SetState job.
				job.AddOutPointer(new WorkflowPointer("NextStep", WorkflowBox.GetDefaultOutDockingDefs(job, true)[0], WorkflowBox.GetDefaultInDockingDefs(step, true)[0]));
				JobDef jd = NewJobDef(node, user, job);
				// jd is reassigned here, so the listener below is bound to the OnFile job, not to
				// SetState.
				jd = NewJobDef(node, user, new Job("OnFile"));

				CoreEventListener cel = node.CreateEventListener(typeof(FileEventListener));
				cel.Name = "Files";
				cel.Active = true;
				cel.User = user;
				cel.JobDef = jd;
				((FileEventListener)cel.EventListener).WatchMask = Path.Combine(Path.Combine(Dir, "in"), "*.txt");
				t.Commit();
			}
			// The seeding application is logged out before the server starts, so the server reads
			// only committed data.
			app.Logout();

			ServerConfig.ConnectionString = Cs;
			ServerConfig.ConnectionAdapter = DataSchemaTests.Adapter;
			ServerConfig.MessageStorePath = Path.Combine(Dir, "MessageStore");
			ServerConfig.TempFilePath = Path.Combine(Dir, "temp");
			// Binding to port 0 makes the OS pick a free port; the listener is stopped again so
			// the server can bind that port itself.
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			ServerConfig.RemotingPort = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			Server = new ServerApp();
			Assert.True(Server.Start());
			// The proxy URL uses the same port and URI that were just put into ServerConfig for
			// the server.
			Api = (IServer)RemotingServices.Connect(typeof(IServer), "tcp://127.0.0.1:" + ServerConfig.RemotingPort + "/" + ServerConfig.RemotingUri);
		}

		static JobDef NewJobDef(Node node, User owner, Job job)
		{
			JobDef jd = node.CreateJobDef();
			jd.Owner = owner;
			jd.Job = job;
			jd.SaveJob();
			return jd;
		}

		/// <summary>A fresh application on the test database, sharing no cache with the server.</summary>
		public Application Db()
		{
			// A new Guid in the name gives each call its own ApplicationSpace, so reads here do
			// not come from a cache.
			return (Application)new ApplicationSpace(Cs, "ServerTests" + Guid.NewGuid(), DataSchemaTests.Adapter).GetApplication(typeof(Application));
		}

		/// <summary>What get reads from the first object whose field has the value, or null when there is none.</summary>
		public object Find(Type type, string field, object value, Func<object, object> get)
		{
			Application app = Db();
			object found = null;
			// get runs inside the read transaction, so it can read fields of the loaded object
			// before the logout.
			using (app.ReadTransaction())
			{
				Query q = app.CreateQuery(type);
				q.Criterion = q.Field(field) == value;
				IQuerySet qs = q.Execute();
				if (qs.Count > 0) found = get(qs[0]);
			}
			app.Logout();
			return found;
		}

		public static void WaitFor(Func<bool> done)
		{
			// Polls up to 300 times at 100 ms, about 30 seconds; the final assert makes a timeout
			// fail the test.
			for (int i = 0; i < 300 && !done(); i++) Thread.Sleep(100);
			Assert.True(done());
		}

		public void Dispose()
		{
			Server.Stop();
		}
	}

	public class ServerTests : IClassFixture<ServerFixture>
	{
		readonly ServerFixture _f;

		public ServerTests(ServerFixture f)
		{
			_f = f;
		}

		[Fact]
		public void LogonGivesASessionOnTheUsersNodeAndNullForAWrongPassword()
		{
			// A wrong password and an unknown user both yield null rather than an exception.
			Assert.Null(_f.Api.Logon("Admin", "wrong"));
			Assert.Null(_f.Api.Logon("Nobody", "Password"));
			ISession s = _f.Api.Logon("Admin", "Password");
			Assert.Equal("System", s.NodeName);
			Assert.Equal("Admin", s.UserName);
			Assert.Equal(new[] { "Inbox" }, s.GetMessageBoxes());
			string[] jobs = s.GetJobNames();
			// Sorted because the order of the returned names is not fixed by this test.
			Array.Sort(jobs);
			Assert.Equal(new[] { "OnFile", "SetState" }, jobs);
			s.ChangeSessionNode("Other");
			Assert.Equal("Other", s.NodeName);
			Assert.Empty(s.GetMessageBoxes());
			s.Logoff();
		}

		[Fact]
		public void ACreatedMessageKeepsItsBodyInTheStoreAndAStoredJobRunsOnIt()
		{
			ISession s = _f.Api.Logon("Admin", "Password");
			s.StartMessageCreation();
			IMessage m = s.CreateMessage("Inbox");
			IAttachment a = m.CreateAttachment();
			a.Filename = "order.edi";
			using (Stream w = a.OpenCreationStream())
				w.Write(Encoding.ASCII.GetBytes("UNH+1'"), 0, 6);
			// The month and ids are captured before the commit to build the store path below:
			// MessageStore/node.box/yyyyMM/attachment oid in N format with a .dat extension.
			string month = m.EntryDate.ToString("yyyyMM");
			Guid msg = m.Oid, att = a.Oid;
			s.FinishMessageCreation();
			// the commit puts the message in Entry; no one gives the attachment a size, so the sum is 0, not NULL
			Assert.Equal((long)MessageState.Entry, EvaSqliteTests.Scalar(_f.Cs, "SELECT State FROM Message WHERE Oid = @p0", msg));
			Assert.Equal(0L, EvaSqliteTests.Scalar(_f.Cs, "SELECT Size FROM Message WHERE Oid = @p0", msg));

			Assert.True(File.Exists(Path.Combine(_f.Dir, "MessageStore/System.Inbox/" + month + "/" + att.ToString("N") + ".dat")));
			using (StreamReader r = new StreamReader(((IeBSession)s).GetReadStreamFor(att)))
				Assert.Equal("UNH+1'", r.ReadToEnd());

			// An unknown job name returns false instead of throwing.
			Assert.False(s.RunJob("NoSuchJob"));
			Assert.True(s.RunJob("SetState", new Guid[] { msg }));
			// the statistics are set after the job has ended, from its end-run event
			ServerFixture.WaitFor(() => !s.HasJobs() && s.StatNumMessages == 1);
			Assert.Equal(0, s.StatNumErrors);
			Assert.Equal(MessageState.Processed, _f.Find(typeof(Message), "Oid", msg, o => ((Message)o).State));

			// a lock is held by the session that set it until it is cleared
			ISession other = _f.Api.Logon("Admin", "Password");
			other.RunJob("SetState");
			ServerFixture.WaitFor(() => !other.HasJobs());
			Assert.True(s.SetLock("order-1"));
			// A session may set a lock it already holds.
			Assert.True(s.SetLock("order-1"));
			Assert.False(other.SetLock("order-1"));
			Assert.True(s.ClearLock("order-1"));
			// Clearing a lock that is no longer held returns false.
			Assert.False(s.ClearLock("order-1"));
			Assert.True(other.SetLock("order-1"));
			other.Logoff();
			s.Logoff();
		}

		[Fact]
		public void AnAttachmentTakesASecondNewVersionAndKeepsItsOriginal()
		{
			Application app = _f.Db();
			// A local MessageStore on this application, so the attachment versions are written
			// without going through the server.
			MessageStore store = new MessageStore(null);
			store.Initialize();
			app.MessageStore = store;
			using (ITransaction t = app.WriteTransaction())
			{
				Query q = app.CreateQuery(typeof(MessageBox));
				q.Criterion = q.Field("Name") == "Inbox";
				Attachment att = ((MessageBox)q.Execute()[0]).CreateMessage().CreateAttachment();
				foreach (string version in new[] { "UNH+1'", "UNH+2'", "UNH+3'" })
				{
					// Only the first write uses the creation stream; later writes add new
					// versions, and DisposeCreationStream closes each one before the next.
					Stream w = version == "UNH+1'" ? att.OpenCreationStream() : att.OpenNewVersionCreationStream();
					w.Write(Encoding.ASCII.GetBytes(version), 0, 6);
					att.DisposeCreationStream();
				}
				using (StreamReader r = new StreamReader(att.OpenReadStream()))
					Assert.Equal("UNH+3'", r.ReadToEnd());
				using (StreamReader r = new StreamReader(att.OpenOriginalReadStream()))
					Assert.Equal("UNH+1'", r.ReadToEnd());
			}
			app.Logout();
		}

		[Fact]
		public void CountersTasksAndThrownEventsGoThroughTheSession()
		{
			ISession s = _f.Api.Logon("Admin", "Password");
			bool added;
			// Key A first yields 100 with added true, then 105 with added false; the current value
			// stays 105, and key B starts again at 100.
			Assert.Equal(100, s.GetNextCounterValue("Orders", "A", out added));
			Assert.True(added);
			Assert.Equal(105, s.GetNextCounterValue("Orders", "A", out added));
			Assert.False(added);
			Assert.Equal(105, s.GetCurrentCounterValue("Orders", "A"));
			Assert.Equal(100, s.GetNextCounterValue("Orders", "B"));
			// An unknown counter name throws.
			Assert.ThrowsAny<System.Exception>(() => s.GetNextCounterValue("NoCounter"));

			Guid task = s.CreateTask(TaskMessage.ErrorStart, "check order");
			Assert.True(s.CheckIfTaskIsOpen(task));
			// A random Guid is not reported as an open task.
			Assert.False(s.CheckIfTaskIsOpen(Guid.NewGuid()));

			// an event nobody takes up is disposed by the EventManager
			DisposableEvent e = new DisposableEvent();
			s.ThrowEvent(e);
			ServerFixture.WaitFor(() => e.Disposed);
			s.Logoff();
		}

		[Fact]
		public void LogoffEndsTheRuntimeSession()
		{
			IeBSession s = (IeBSession)_f.Api.Logon("Admin", "Password");
			Guid reference = s.Reference;
			s.Logoff();
			// Logoff marks the RuntimeSession Finished and sets an EndDate within the last minute.
			Assert.Equal(SessionState.Finished, _f.Find(typeof(RuntimeSession), "Oid", reference, o => ((RuntimeSession)o).State));
			Assert.True((DateTime)_f.Find(typeof(RuntimeSession), "Oid", reference, o => ((RuntimeSession)o).EndDate) > DateTime.Now.AddMinutes(-1));
		}

		[Fact]
		public void AFileInAListenersFolderStartsItsJob()
		{
			string file = Path.Combine(Path.Combine(_f.Dir, "in"), "order.txt");
			File.WriteAllText(file, "UNH+1'");
			File.SetLastWriteTime(file, DateTime.Now.AddMinutes(-1));
			// A ProcessInstance named OnFile shows that the file listener started its job.
			ServerFixture.WaitFor(() => _f.Find(typeof(ProcessInstance), "Name", "OnFile", o => o) != null);
		}

		/// <summary>
		/// MarshalByRefObject makes the server call Dispose on this very object over remoting, so
		/// Disposed becomes visible in the test process.
		/// </summary>
		class DisposableEvent : MarshalByRefObject, IListenerEvent, IDisposable
		{
			public bool Disposed;

			public void Dispose()
			{
				Disposed = true;
			}
		}
	}
}
