/*
 * Runs the remotable server object behind the API: its constructor prepares the message store, the
 * temp folder and the database application, then starts an event manager on its own thread. Logon
 * checks a user name and password and hands back an ApiSession, which is kept in a list until its
 * logoff event calls Logoff, which removes it, releases its locks and clears caches. Object locks
 * go through a LockManager under a lock on that manager, and counter values through a
 * CounterManager created on first use. Shutdown stops the event manager, forces every open session
 * off and disconnects the object from remoting.
 */
using System;
using System.Collections;
using System.Threading;
using System.Runtime.Remoting;
using Quavito.Goma;
using Quavito.Eva.Core;
using ixneVio.ClassLib;
using ixneVio.Data;
using LogContext = ixneVio.BaseLib.LogContext;

namespace ixneVio.Server {

    /// <summary>
    /// As a MarshalByRefObject, remote callers reach this one instance through a proxy, so the
    /// session list, locks and event manager are shared by all clients.
    /// </summary>
    public class ApiServer : MarshalByRefObject, ixneVio.Api.IServer
	{
        public string FilePath;

        /// <summary>
        /// Filled by Logon and emptied by Logoff; Shutdown drains it until no session is left.
        /// </summary>
        private ArrayList _OpenSessions;

        /// <summary>
		/// Holds the LogContext.
		/// </summary>
		private LogContext _Log;
		public ixneVio.Api.ILogContext LogContext {
			get { return _Log; }
		}

		private ApplicationSpace _appSpace;
		public ApplicationSpace AppSpace {
			get { return _appSpace; }
		}

		private Data.Application _app;
		public Data.Application App {
			get { return _app; }
		}

		private MessageStore _messageStore;
		public MessageStore MessageStore {
			get { return _messageStore; }
		}

		private EventManager _eventManager;
		/// <summary>
		/// Runs _eventManager.Run and is replaced each time the event manager is started again.
		/// </summary>
		private Thread _eventManagerThread;

		private LockManager _lockManager;
	    /// <summary>
	    /// Not built in the constructor; the counter methods create it on first use.
	    /// </summary>
	    private CounterManager _counterManager;

		// Constructor
		public ApiServer()
		{
			_Log=ixneVio.BaseLib.LogMan.CreateLogContext("ApiServer","Constructor");

			_Log.LogTrace("Initializing MessageStore");
			_messageStore=new MessageStore(this);
			_messageStore.Initialize();

			// basic checks 
			if(!System.IO.Directory.Exists(ServerConfig.TempFilePath))
			{
				if(System.IO.Directory.CreateDirectory(ServerConfig.TempFilePath)==null)_Log.Error("Unable to create TempFilePath: {0}", ServerConfig.TempFilePath);
			}

			_Log.LogTrace("Init Database Connection");
			_appSpace=new ApplicationSpace(ServerConfig.ConnectionString, "ixneVio.Server", ServerConfig.ConnectionAdapter);
			// Called on the new space before the application object is fetched from it.
			ApplicationSpace.ClearApplicationSpace(_appSpace);
			_app=AppSpace.GetApplication(typeof(Data.Application)) as Data.Application;

            CheckInitialData();

			_OpenSessions = new ArrayList();
		    _lockManager = new LockManager();
			// Started last, once the application, sessions list and lock manager exist, because
			// Initialize is handed this server.
			StartupEventManager();

			_Log.LogInfo("ApiServer Started");
		}

		// never time out ServerObject
		public override Object InitializeLifetimeService()
		{
			return null;
		}

		#region eventmanager handling
		/// <summary>
		/// StartupEventManager shuts down any running manager first, so this yields a fresh
		/// instance and thread.
		/// </summary>
		public void RestartEventManager()
		{
			StartupEventManager();
		}

		public void RefreshEventManager()
		{
			// Needs a running manager; after ShutdownEventManager the field is null.
			_eventManager.Refresh();
		}

		private void StartupEventManager()
		{
			// is there an eventmanager
			if(_eventManager!=null)
			{
				_Log.LogTrace("Restarting EventManager");
				ShutdownEventManager();
			}
			else _Log.LogTrace("Initialising EventManager");

			_eventManager = new EventManager();
			_eventManager.Initialize(this);

			_Log.LogTrace("Starting Threaded EventManager");
			_eventManagerThread = new Thread(new ThreadStart(_eventManager.Run));
			_eventManagerThread.Start();
		}
		
		private void ShutdownEventManager()
		{
			if(_eventManager==null) return;

			_Log.LogTrace("Shutting down EventManager");
			_eventManager.Finalize();
			// Finalize is expected to make Run return; the thread gets 10000 ms (10 seconds)
			// before it is aborted.
			if(!_eventManagerThread.Join(10000))
			{
				_Log.LogTrace("EventManager does not react; killing thread");
				_eventManagerThread.Abort();
			}
			// Clearing both fields makes a later start take the initialising branch and a second
			// shutdown return at once.
			_eventManager=null;
			_eventManagerThread=null;
			_Log.LogTrace("EventManager down");
		}
		#endregion

		#region persistence check
		private void CheckInitialData()
		{
		}

		/// <summary>
		/// Returns before reading the file when AutoRegister_ebSlots is false. Only the line right
		/// after a "[Slot_" header is checked for "Type=": "[Slot_3]" then "Type=X" stores key "3]"
		/// with value "X", since Substring(6) keeps the closing bracket. A duplicate header
		/// overwrites the earlier entry.
		/// </summary>
		private void CheckImport_ebSlots()
		{
			if(ServerConfig.AutoRegister_ebSlots==false)return;
			// load ebSlots/EBWin.ini
			Hashtable slotColl = new Hashtable();
			System.IO.StreamReader sr = new System.IO.StreamReader(@"./ebSlots/EBWin.ini");
			string s = sr.ReadLine();
			while(s!=null)
			{
				if(s.StartsWith("[Slot_"))
				{
					string t = sr.ReadLine();
					if(t!=null && t.StartsWith("Type="))
					{
						slotColl[s.Substring(6)]=t.Substring(5);
					}
				}
				s=sr.ReadLine();
			}
			sr.Close();
			
			if(slotColl.Count==0)return;

			using(ITransaction trans = _app.WriteTransaction())
			{
				trans.Commit();
			}
		}

		/// <summary>
		/// In one write transaction, finds or creates the "System" node, then creates the "Admin"
		/// user with a fixed password and full creation and edit rights on that node; an existing
		/// Admin is left unchanged.
		/// </summary>
		private void CheckNodeAndUser()
		{
			using(ITransaction trans = App.WriteTransaction())
			{
				Quavito.Goma.Query q = App.CreateQuery(typeof(Node));
				q.Criterion = q.Field("Name")=="System";
				Quavito.Eva.Core.Persistence.IQuerySet qRes = q.Execute();
				Node n = null;
				if(qRes.Count < 1)
				{
					n = App.CreateInstance(typeof(Node)) as Node;
					n.Name="System";
				}
				else n = qRes[0] as Node;

				q = App.CreateQuery(typeof(User));
				q.Criterion=q.Field("Name")=="Admin";
				qRes = q.Execute();
				User u = null;
				if(qRes.Count < 1)
				{
					u = App.CreateInstance(typeof(User)) as User;
					u.Name = "Admin";
					u.Node = n;
					u.Password = "Password";

					AccessRight r = App.CreateInstance(typeof(AccessRight)) as AccessRight;
					r.User = u;
					r.Node = n;
					r.CanCreateNodes = true;
					r.CanCreateUsers = true;
					r.CanCreateJobs = true;
					r.CanEditJobs = true;
				}
				trans.Commit();
			}
		}

		#endregion

		#region public API interface

		/// <summary>
		/// Always throws; over remoting the exception reaches the calling client.
		/// </summary>
		public void ThrowBack(string message)
		{
			throw new Exception(message);
		}

		public void GCCollect()
		{
			GC.Collect();
		}

		public string Hostname { get { return  System.Environment.MachineName; } }

		public ixneVio.Api.ISession Logon(string uname, string pass)
		{
		    // Logon, Logoff and the counter methods all lock on this server, so they run one at a
		    // time.
		    lock (this)
		    {
		        Guid sessionRef;
		        _Log.Action = "Logon";

		        _Log.LogTrace("Logon-Request by User {0}", uname);

		        using (ITransaction trans = App.WriteTransaction())
		        {
		            Quavito.Goma.Query q = App.CreateQuery(typeof (User));
		            q.Criterion = q.Field("Name") == uname;
		            Quavito.Eva.Core.Persistence.IQuerySet qRes = q.Execute();

		            // An unknown user and a wrong password both return null; leaving the using
		            // block then disposes the transaction without committing.
		            if (qRes.Count == 0)
		            {
		                _Log.LogWarning("Logon Failed: {0}: No such user", uname);
		                return null;
		            }

		            User u = qRes[0] as User;

		            if (pass != u.Password)
		            {
		                _Log.LogWarning("Logon Failed: {0}: No such user or password", u.Name);
		                return null;
		            }

		            // The runtime session's Reference Guid becomes the session id, committed
		            // before the ApiSession wraps it.
		            RuntimeSession rts = App.CreateNewRuntimeSession(u);

		            sessionRef = rts.Reference;

		            trans.Commit();
		        }

		        ApiSession s = new ApiSession(this, sessionRef);

		        // Lets a session that logs itself off come back through Logoff and be removed from
		        // the list.
		        s.OnLogoff += OnLogoff;

		        _OpenSessions.Add(s);

		        _Log.LogInfo("Logon suceeded, Session Id={0}", sessionRef);
		        return s;
		    }
		}

		#region IServer Members

		/// <summary>
		/// Adds a custom event to the system.
		/// </summary>
		/// <param name="eventInfo"></param>
		public void AddEvent(ixneVio.Api.IListenerEvent eventInfo)
		{
			_eventManager.QueueCustomEvent(eventInfo);
		}

		#endregion

	#region locking handling

		public bool LockMessage(ApiSession s, ixneVio.ClassLib.ProcessEnvironment pe, ixneVio.Data.Message msg)
		{
			// Gives an id such as the full Message type name, a colon and the Oid, the same form
			// UnlockMessage builds.
			string objectId = typeof(ixneVio.Data.Message).FullName + ":" + msg.Oid;
			return LockObject(s, pe, objectId);
		}

		public bool LockObject(ApiSession s, ixneVio.ClassLib.ProcessEnvironment pe, string objectId)
		{
			lock(_lockManager)
			{
				// Recording both the session and the process environment as owner keys lets either
				// of them release the lock later through UnlockObjectsByKey.
				string key1 = typeof(ApiSession).FullName + ":" + s.Reference;
				string key2 = typeof(ixneVio.ClassLib.ProcessEnvironment).FullName + ":" + pe.ProcessOid;

				return _lockManager.Lock(objectId, new string[] { key1, key2 });
			}
		}

		public bool UnlockMessage(ixneVio.Data.Message msg)
		{
			string objectId = typeof(ixneVio.Data.Message).FullName + ":" + msg.Oid;
			return UnlockObject(objectId);
		}

		public bool UnlockObject(string s)
		{
			lock(_lockManager)
			{
				return _lockManager.Unlock(s);
			}
		}

		public int UnlockObjectsBySession(ApiSession s)
		{
			// Built exactly like key1 in LockObject, so it matches locks taken by this session.
			return UnlockObjectsByKey(typeof(ApiSession).FullName + ":" + s.Reference);
		}

		public int UnlockObjectsByProcessEnviromnent(ProcessEnvironment pe)
		{
			return UnlockObjectsByKey(typeof(ProcessEnvironment).FullName + ":" + pe.ProcessOid);
		}

		public int UnlockObjectsByKey(string key)
		{
			lock(_lockManager)
			{
				return _lockManager.UnlockByKey(key);
			}
		}

	#endregion

	    /// <summary>
	    /// Gets the next value of a counter.
	    /// </summary>
	    /// <returns>The next value.</returns>
        internal long GetNextCounterValue(Guid nodeOid, string counterName, string refInstanceKey, out bool newCounterInstanceAdded)
        {
            // The null check runs outside the lock; only the counter call itself is serialized.
            if (_counterManager == null)
            {
                _counterManager = new CounterManager(_app);
            }

            lock (this)
            {
                return _counterManager.GetNextCounterValue(nodeOid, counterName, refInstanceKey, out newCounterInstanceAdded);
            }
        }

        internal long GetCurrentCounterValue(Guid nodeOid, string counterName, string refInstanceKey)
        {
            if (_counterManager == null)
            {
                _counterManager = new CounterManager(_app);
            }

            lock (this)
            {
                return _counterManager.GetCurrentCounterValue(nodeOid, counterName, refInstanceKey);
            }
        }


		internal void Logoff(ApiSession s)
		{
		    lock (this)
		    {
		        _Log.Action = "Logoff";
		        // The session is dropped from the list before its locks are released and the
		        // caches cleared.
		        _OpenSessions.Remove(s);
		        UnlockObjectsBySession(s);
		        _app.ClearCaches();
		        _appSpace.ClearCaches();
		    }
		}

		private void OnLogoff(object Sender, SessionLogoffArgs args)
		{
			Logoff(args.Session);
		}

		#endregion // api interface


		#region server stop tasks
		public void Shutdown()
		{
            ShutdownEventManager();
            // ForceLogoff should remove the session through the logoff event; if it is still
            // listed it is removed here so the loop always moves on.
            while (_OpenSessions.Count > 0)
			{
                ApiSession s = _OpenSessions[0] as ApiSession;
				s.ForceLogoff();
                if (_OpenSessions.Contains(s))
				{
					// if a session will not be closed, we have a serious serious serios problem.
					// this never shoud happen
					_Log.Error("Session {0} killed", s.Reference);
                    _OpenSessions.Remove(s);
				}
			}
			// After this, remote calls no longer reach this instance.
			RemotingServices.Disconnect(this);
		}		
		#endregion 		// server stop tasks
	}
#region other
	/// <summary>
	/// Carries the session that logged off to the OnLogoff handler, which passes it to Logoff.
	/// </summary>
	public class SessionLogoffArgs
	{
		public ApiSession Session;
		public SessionLogoffArgs(ApiSession s) { Session = s; }
	}

#endregion // other class definitions
}
