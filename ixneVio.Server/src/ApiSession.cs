/*
 * Serves a remotable client session. The constructor builds a private application space and
 * attaches the given session reference in a committed write transaction; the node and user come
 * from the resulting runtime session. Job requests pass through RunJobSpec, which creates a
 * process environment on first use and either runs the job at once or queues it. The environment's
 * end-of-run event records statistics and starts the next queued job. Logoff waits while work is
 * pending, then finishes the runtime session, raises OnLogoff and tears down the space; locks and
 * counters are delegated to the server.
 */
using System;
using System.Collections;

using Quavito.Eva.Core;
using Quavito.Collections;
using Quavito.Goma;

using ixneVio.Data;
using ixneVio.BaseLib;
using ixneVio.Api;
using ixneVio.ClassLib;

using Application = ixneVio.Data.Application;

namespace ixneVio.Server
{
	/// <summary>
	/// Several members lock on the instance itself; InternalExecuteJob nests the environment lock
	/// inside it, and CheckRunQueue and HasJobs take the environment lock before the queue's
	/// SyncRoot.
	/// </summary>
	[Serializable]
	public class ApiSession : MarshalByRefObject, IeBSession, ISession
	{		
		ILogContext _log;
		SessionLogoffHandler _onLogoff;
		ApiServer _Server;

		ApplicationSpace _appSpace;
		Application _app;
		RuntimeSession _rtSession;

        /// <summary>
        /// Holds JobSpec requests waiting for the process environment; counted, enqueued and
        /// dequeued under its SyncRoot in the methods below.
        /// </summary>
        Queue _jobQueue = new Queue();
        /// <summary>
        /// Null until the first job request, and set back to null by ForceLogoff.
        /// </summary>
        ProcessEnvironment _processEnvironment;
		/// <summary>
		/// Set by Logoff when work is pending; the end-of-run handler checks it once the queue has
		/// drained.
		/// </summary>
		bool _deferredLogoff = false;

		/// <summary>
		/// These statistics describe the most recent run that ended with a process instance and are
		/// overwritten by SetStatistics.
		/// </summary>
		int _statNumMessages;
		int _statNumDocuments;
		int _statNumTasks;
		int _statNumErrors;
		string[]  _statTaskInfos;

		/// <summary>
		/// Write transaction shared by all messages created between StartMessageCreation and
		/// FinishMessageCreation; null when no batch is open.
		/// </summary>
		ITransaction _msgTransaction;
		int _msgsInserted;

		/// <summary>
		/// Both accessors lock on the instance so subscribers can change while jobs end on other
		/// threads.
		/// </summary>
		public event SessionLogoffHandler OnLogoff
		{
			add
			{
				lock(this)
				{
					_onLogoff += value;
				}
			}
			remove
			{
				lock(this)
				{
					_onLogoff -= value;
				}
			}
		}

		public ApiSession(ApiServer s, Guid session_ref)
		{
			_Server = s;

			LogContext.Trace("Initializing DbContext");
			_appSpace = GetNewAppSpace();

			LogContext.Trace("Attaching Session {0}", session_ref);					
			_app		= GetNewApp(_appSpace, session_ref);
			_rtSession	= _app.RuntimeSession;

			LogContext.Trace("ApiSession created");
		}	

		ApplicationSpace GetNewAppSpace()
		{
			// A fresh Guid in the name gives each session its own space, which is cleared straight
			// after creation.
			ApplicationSpace app = new ApplicationSpace(ServerConfig.ConnectionString, "ixneVio.Session" + Guid.NewGuid().ToString(), ServerConfig.ConnectionAdapter);
			ApplicationSpace.ClearApplicationSpace(app);
			return app;
		}

		Application	GetNewApp(ApplicationSpace spc, Guid session_ref)
		{
			// The message store must be set before SessionAttach runs inside the write
			// transaction.
			Application app = spc.GetApplication(typeof(Application)) as Application;
			app.MessageStore = _Server.MessageStore;
			using (ITransaction tranx = app.WriteTransaction())
			{
				app.SessionAttach(session_ref);
				tranx.Commit();
			}
			return app;
		}

		/// <summary>
		/// A null lease keeps the remote object alive until Cleanup disconnects it.
		/// </summary>
		public override object InitializeLifetimeService() 
		{ 
			return null; 
		} 

		void RaiseLogoff()
		{
			if (_onLogoff == null) return;
			
			SessionLogoffArgs args = new SessionLogoffArgs(this);
			_onLogoff(this, args);
		}

		public IeBSession CloneSession()
		{
			// Logs on again with the stored user name and password, giving a separate session with
			// its own spaces and queue.
			return _Server.Logon(this.RtSession.User.Name, this.RtSession.User.Password) as ApiSession;
		}

		public ApplicationSpace AppSpace { get { return _appSpace; } }
		public Application App { get { return _app; } }
		public RuntimeSession RtSession { get { return _rtSession; } }
		public Node Node { get { return _rtSession.Node; } }
		public Guid Reference { get { return _rtSession.Reference; } }
		public User User { get { return _rtSession.User; } }	

		public string ClientConnectionString { get { return ServerConfig.ClientConnectionString; } }
		public string ClientConnectionAdapter { get { return ServerConfig.ClientConnectionAdapter; } }

		//Task API

		public string GetRunningProcessName()
		{
			// Returns an empty string when no environment exists or nothing is running.
			if (_processEnvironment == null || !_processEnvironment.IsRunning)
				return string.Empty;

			return _processEnvironment.CurrentLogContext.JobName;
		}

		public int GetNumRequestsInQueue()
		{
			int num;

			lock(_jobQueue.SyncRoot)
			{
				num = _jobQueue.Count;
			}

			return num;
		}

		public void RunJob(Guid jobOid, ICollection messageOids)
		{
			RunJob(string.Empty, jobOid, messageOids);
		}

		public void RunJob(string jobName, Guid jobOid, ICollection messageOids)
		{
			JobSpec js = new JobSpec(jobName, jobOid);
			// A null collection leaves the job with no message Oids.
			if (messageOids != null) js.MessageOids.AddRange(messageOids);
			RunJobSpec(js);
		}

		public void RunEventJob(string jobName, Guid jobOid, IListenerEvent lEvent)
		{
			JobSpec js = new JobSpec(jobName, jobOid);
			js.Event = lEvent;
			RunJobSpec(js);
		}

		public System.IO.Stream GetReadStreamFor(Guid oidAttachment)
		{
			using (App.ReadTransaction())
			{
				Attachment attachment = App.FindObject(typeof(Attachment), oidAttachment) as Attachment;
				// The stream is opened inside the read transaction; null is returned when no
				// attachment has that Oid.
				if (attachment != null)
					return attachment.OpenReadStream();				
			}
			return null;
		}

		public bool SetLock(string lockKey)
		{
			// Passes the session's own environment, which is still null before the first job
			// request.
			return _Server.LockObject(this, _processEnvironment, lockKey);
		}

		public bool SetLock(ProcessEnvironment pe, string lockKey)
		{
			return _Server.LockObject(this, pe, lockKey);
		}

		public bool ClearLock(string lockKey)
		{
			return _Server.UnlockObject(lockKey);
		}

		public bool LockMessage(ProcessEnvironment pe, Message msg)
		{
			return _Server.LockMessage(this, pe, msg);
		}

		public bool UnlockMessage(Message msg)
		{
			return _Server.UnlockMessage(msg);
		}

		public int UnlockSessionMessages()
		{
			return _Server.UnlockObjectsBySession(this);
		}

		public int UnlockMessages(ProcessEnvironment pe)
		{
			return _Server.UnlockObjectsByProcessEnviromnent(pe);
		}

		void RunJobSpec(JobSpec js)
		{
			if (_processEnvironment == null)
			{
				_processEnvironment = new ProcessEnvironment(this);
				// The environment works on a second application space attached to the same session
				// reference, not on the session's _app.
				_processEnvironment.Initialize(GetNewApp(GetNewAppSpace(), _rtSession.Reference));
				_processEnvironment.OnEndRun += new EndRunHandler(_processEnvironment_OnEndRun);
			}

			lock (this)
			{
				// A job starts at once only when nothing is queued and nothing runs, so a new
				// request never overtakes queued ones.
				if (_jobQueue.Count == 0 && !_processEnvironment.IsRunning)
				{
					InternalExecuteJob(js);
				}
				else
				{
					//just enqueue
					EnqueueRequest(js);
				}
			}
		}

		void InternalExecuteJob(JobSpec js)
		{
			lock(_processEnvironment)
			{
				_processEnvironment.RunJob(js);
			}
		}

		void EnqueueRequest(JobSpec js)
		{
			lock (_jobQueue.SyncRoot)
			{
				_jobQueue.Enqueue(js);
			}
			// Starts the queue head if the environment is idle; with one older job queued and
			// nothing running, that older job runs first.
			CheckRunQueue();
		}

		void _processEnvironment_OnEndRun(object sender, ProcessRunEventArgs args)
		{
			// A run whose job definition is gone ends without a process instance.
			if (args.Instance != null)
				SetStatistics(args.Instance);

			bool ranFromQueue = false;

			lock(this)
			{
				// True only when another queued job was started by this run's end.
				ranFromQueue = CheckRunQueue();
			}

			// A deferred logoff happens only after the last queued job has ended.
			if (!ranFromQueue && _deferredLogoff)
			{
				InternalLogoff();
			}
		}

		/// <summary>
		/// Returns true only after dequeuing and starting a job; it gives up while a run is active
		/// or the queue is empty. The job starts outside both locks.
		/// </summary>
		bool CheckRunQueue()
		{
			JobSpec js = null;

			lock(_processEnvironment)
			{
				if (_processEnvironment.IsRunning) return false;

				lock (_jobQueue.SyncRoot)
				{
					if (_jobQueue.Count == 0) return false;
					else
					{
						js = _jobQueue.Dequeue() as JobSpec;
					}
				}
			}

			LogContext.Info("Starting job {0} from queue. Request Time was {1}", js.JobName, js.RequestDate);
			InternalExecuteJob(js);

			return true;
		}

		public bool HasJobs()
		{
			if (_processEnvironment == null) return false;

			lock(_processEnvironment)
			{
				if (_processEnvironment.IsRunning) return true;

				lock (_jobQueue.SyncRoot)
				{
					if (_jobQueue.Count != 0) return true;
				}
			}

			return false;
		}

		void SetStatistics(ProcessInstance pi)
		{
			// Counts are read through the instance's own application under a read transaction that
			// is disposed even if counting throws.
			ITransaction tranx = pi.Application.ReadTransaction();
			try
			{
				_statNumMessages = pi.Messages.Count;
				_statNumDocuments = 0;
				foreach(Message msg in pi.Messages)
				{
					foreach(Attachment att in msg.Attachments)
					{
						foreach(Interchange ich in att.Interchanges)
						{
							// Documents are summed across every message, attachment and
							// interchange; interchanges of 3 and 1 documents give 4.
							_statNumDocuments += ich.Documents.Count;
						}
					}
				}

				_statNumTasks = pi.Tasks.Count;
				_statNumErrors = 0;

				ArrayList infoList = new ArrayList();

				foreach(Task t in pi.Tasks)
				{			
					// Tasks whose message is at or above ErrorStart count as errors.
					if (t.TaskMessage >= TaskMessage.ErrorStart) _statNumErrors++;
					
					string title = t.DisplayName;

					infoList.Add(title);
					
					// Each info line is indented with a tab under its task title; title "Import"
					// with info "a\nb" yields "Import", "\ta", "\tb".
					foreach (string itm in t.Info.Split(new char[]{'\n'}))
					{					
						infoList.Add("\t" + itm);
					}
				}

				_statTaskInfos = infoList.ToArray(typeof(string)) as string[];
			}
			finally
			{
				if (tranx != null) tranx.Dispose();
			}
		}
		#region Statistics
        public int StatNumMessages { get { return _statNumMessages; } }
		public int StatNumDocuments { get { return _statNumDocuments; } }
		public int StatNumTasks	{ get { return _statNumTasks; } }
		public int StatNumErrors { get { return _statNumErrors; } }

		/// <summary>
		/// Null until a run has ended with a process instance.
		/// </summary>
		public string[] GetTaskInfo() { return _statTaskInfos; }
		#endregion
		#region Message Inserts

		public void StartMessageCreation()
		{
			// An open batch is committed first, so calling Start twice commits the earlier
			// messages.
			if (_msgTransaction != null) FinishMessageCreation();

			LogContext.Trace("Starting message insertion");
			_msgsInserted = 0;
			_msgTransaction	= _app.WriteTransaction();
		}

		public void FinishMessageCreation()
		{
			if (_msgTransaction == null) return;
			LogContext.Trace("Ending message insertion; committing {0} messages", _msgsInserted);
			// A failed commit is logged and rethrown; either way the transaction is disposed and
			// the batch state reset.
			try
			{
				_msgTransaction.Commit();
			}
			catch (Exception e)
			{
				LogContext.Exception(e);
				throw;
			}
			finally
			{
				_msgTransaction.Dispose();
				_msgTransaction = null;
				_msgsInserted	= 0;
			}
		}

		public IMessage CreateMessage(string msgBox)
		{
			// The box is looked up by name among the node's message boxes; this method opens no
			// transaction itself.
			MessageBox box = this.App.FindObject(this.Node.MessageBoxes, "Name", msgBox) as MessageBox;
			if (box == null)
				throw new ArgumentException("cannot find a Messagebox named " + msgBox, msgBox);
				
			Message msg	=	box.CreateMessage();
			// The count is only reported in the trace when the batch commits.
			_msgsInserted++;
			return msg;
		}
		#endregion


		public ixneVio.Api.ILogContext LogContext
		{
			get
			{
				// Creates a default log context on first read when none was assigned.
				if (_log == null) _log = new LogContext("ApiSession", "AutoContext");
				return _log;
			}
			set
			{
				_log = value;
			}
		}


		//API INTERFACE
		#region API

		public bool[] SendObjects(ICollection list, bool async)
		{
			
			return null;
		}
		public bool RunJob(string JobName)
		{
			return RunJob(JobName, (ICollection)null);
		}

		public bool RunJob(string JobName, ICollection msgOids)
		{
			
			JobDef job = null;

			using (App.ReadTransaction())
			{
				// Only jobs in the node's accessible jobs are found; false means no match, while
				// true means the job was started or queued, not finished.
				job = this.App.FindObject(App.Node.AccessableJobs, "Name", JobName) as JobDef;
			}
			if (job == null) return false;

			RunJob(JobName, job.Oid, msgOids);
			return true;			
		}

		public bool RunJob(string JobName, IListenerEvent listenerEvent)
		{
			
			JobDef job = null;

			using (App.ReadTransaction())
			{
				job = this.App.FindObject(App.Node.AccessableJobs, "Name", JobName) as JobDef;
			}
			if (job == null) return false;

			RunEventJob(JobName, job.Oid, listenerEvent);
			return true;	
		}
		
		public void Logoff()
		{
			lock (this)
			{
				// Pending work turns the call into a deferred logoff carried out by the end-of-run
				// handler.
				if ((_processEnvironment != null && _processEnvironment.IsRunning) || _jobQueue.Count > 0)
				{
					this._deferredLogoff = true;
					return;
				}
				else
				{
					InternalLogoff();					
				}
			}
		}

		public void ForceLogoff()
		{
			lock (this)
			{
				if (_processEnvironment != null)
				{
					// Unhooking the handler stops a running job from starting queued jobs or a
					// deferred logoff; removal matches by target and method.
					_processEnvironment.OnEndRun -= new EndRunHandler(_processEnvironment_OnEndRun);
					_processEnvironment = null;
				}
				InternalLogoff();
			}
		}
		#region Session Manipulation

		public void ChangeSessionNode(string nodeName)
		{
			// Blank names and the current node name are ignored.
			if (nodeName == null || nodeName.Trim() == string.Empty) return;

			if (nodeName == this.NodeName) return;

			using (ITransaction t = this.App.WriteTransaction())
			{
				Query query	= App.CreateQuery(typeof(Node));
				query.Criterion	&= query.Field("Name") == nodeName;
				
				// The node changes only when a node with that name exists; otherwise the
				// transaction is disposed without commit.
				if (query.Execute().Count > 0)
				{				
					_rtSession.Node = query.Execute()[0] as Node;
					t.Commit();
				}
			}			
		}
		#endregion

		#region Session Properties
		public string NodeName
		{
			get
			{
				using (this.App.ReadTransaction())
				{
					return _rtSession.Node.Name;
				}
			}
		}

		public string UserName
		{
			get
			{
				using(this.App.ReadTransaction())
				{
					return _rtSession.User.Name;
				}
			}
		}

		public string[] GetAccessibleNodeNames()
		{
			using (this.App.ReadTransaction())
			{
				// Only the current node's name is returned.
				return new string[]{_rtSession.Node.Name};
			}
		}


		public string[] GetJobNames()
		{
			using(this.App.ReadTransaction())
			{
				// The array is sized from the count read inside the same read transaction.
				string[] names = new string[App.Node.Jobs.Count];
				int ix = 0;
				foreach (JobDef jd in App.Node.Jobs)
				{
					names[ix++] = jd.Name;
				}

				return names;
			}
		}
		public string[] GetMessageBoxes()
		{
			using(this.App.ReadTransaction())
			{
				string[] names = new string[App.Node.MessageBoxes.Count];
				int ix = 0;
				foreach (MessageBox mb in App.Node.MessageBoxes)
				{
					names[ix++] = mb.Name;
				}

				return names;
			}
		}

		#endregion
		#region Counters

		public long GetCurrentCounterValue(string counterName)
		{
			// Counters without an instance key use "Default".
			return GetCurrentCounterValue(counterName, "Default");
		}

		public long GetCurrentCounterValue(string counterName, string refInstanceKey)
		{
			Guid nodeOid = Guid.Empty;
			using (this.App.ReadTransaction())
			{
				// The node Oid is read under a read transaction; the server call runs after it
				// closes.
				nodeOid = this.Node.Oid;
			}
			return _Server.GetCurrentCounterValue(nodeOid, counterName, refInstanceKey);
		}

		public long GetNextCounterValue(string counterName)
		{
			return GetNextCounterValue(counterName, "Default");
		}

		public long GetNextCounterValue(string counterName, string refInstanceKey)
		{
			bool dummy;
			// The flag telling whether a new counter instance was added is discarded here.
			return GetNextCounterValue(counterName, refInstanceKey, out dummy);
		}

		public long GetNextCounterValue(string counterName, string refInstanceKey, out bool newCounterInstanceAdded)
		{
			Guid nodeOid = Guid.Empty;
			using (this.App.ReadTransaction())
			{
				nodeOid = this.Node.Oid;
			}
			return _Server.GetNextCounterValue(nodeOid, counterName, refInstanceKey, out newCounterInstanceAdded);
		}
		#endregion
		#region General Operations
		public IServer Server
		{
			get
			{
				return _Server;
			}
		}

		public void RefreshEventManager()
		{
			_Server.RefreshEventManager();
		}

		public void ThrowEvent(IListenerEvent eventInfo)
		{
			_Server.AddEvent(eventInfo);
		}
		#endregion
		#region Task API
		public Guid CreateTask(TaskMessage tm, string msg)
		{

			Guid task_oid = Guid.Empty;
			using (ITransaction tranx = App.WriteTransaction())
			{
				Task t			= App.Node.CreateTask();
				t.TaskMessage	= tm;
				t.Info			= msg;
				
				// The Oid is taken before commit and returned once the task is saved.
				task_oid		= t.Oid;
				
				tranx.Commit();
				
			}
			return task_oid;
		}

		public bool CheckIfTaskIsOpen(Guid taskOid)
		{
			using(App.ReadTransaction())
			{
				Task t	= this.App.FindObject(typeof(Task), taskOid) as Task;
				if (t == null) return false;
				// Unknown and finished tasks both report false.
				if (t.Done) return false;
				return true;
			}
		}
		#endregion
		#region Internal Operations
		void InternalLogoff()
		{
			lock(this)
			{
                using (ITransaction tranx = this.App.WriteTransaction())
                {
                    // The end date and Finished state are committed before subscribers are told.
                    _rtSession.EndDate = DateTime.Now;
                    _rtSession.State = SessionState.Finished;
                    tranx.Commit();
                }

				try
				{
					RaiseLogoff();
				}
				catch (Exception e)
				{
					// Handler exceptions are logged so cleanup still runs.
					_log.Exception(e);
				}

				Cleanup();
			}
		}

		void Cleanup()
		{
			if (this._app != null)
			{
				this._app.ClearCaches();
				if (this._app.IsConnected)
					this._app.Logout();
				
			}

			if (_appSpace != null)
			{ 
				// The application's service is removed before the space's caches are cleared and
				// the space itself is cleared.
				_appSpace.RemoveService(_app.GetType());
				_appSpace.ClearCaches();
                ApplicationSpace.ClearApplicationSpace(this._appSpace);
			}			

			this._appSpace	= null;
			this._app		= null;

			// After disconnecting, remoting no longer routes calls to this object.
			System.Runtime.Remoting.RemotingServices.Disconnect(this); 
			System.GC.Collect();
		}
		#endregion
		#endregion
	}
}
