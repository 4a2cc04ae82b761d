/*
 * Runs one background job at a time for a session and records the outcome as a persistent process
 * instance. Initialize must be called first, because RunJob's per-run reset uses the application
 * it stores. RunJob resets per-run state under a lock and starts a worker thread. That thread
 * loads the job definition, creates the process instance, locks the input messages and executes
 * the job deserialized from the definition. Afterwards OnInternalEndRun writes the final state,
 * releases the cache and message locks, clears the running flag and notifies subscribers
 * asynchronously. Tasks raised while the job runs can be merged per resolve object, and the worst
 * task message decides success.
 */
using System;
using System.Threading;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using Quavito.Eva;
using Quavito.Eva.Core.Persistence;
using Exception = System.Exception;
using Quavito.Eva.Core;
using ixneVio.Api;
using ixneVio.Data;
using System.IO;
using ixneVio.BaseLib;

namespace ixneVio.ClassLib
{
	/// <summary>
	/// Signature of the end-of-run notification; each subscriber gets the run's log context and
	/// process instance.
	/// </summary>
	public delegate void EndRunHandler(object sender, ProcessRunEventArgs e);

	/// <summary>
	/// Carries the log context and process instance of a finished run. The instance is null when
	/// the job definition could not be found.
	/// </summary>
	public class ProcessRunEventArgs
	{
		public ProcessLogContext LogContext;
		public Data.ProcessInstance Instance;

		public ProcessRunEventArgs()
		{
		}

		public ProcessRunEventArgs(ProcessLogContext logContext, Data.ProcessInstance instance)
		{
			LogContext = logContext;
			Instance = instance;
		}
	}

    // ---------------------------------------------------------
    //  C L A S S   ProcessEnvironment
    // ---------------------------------------------------------
    public class ProcessEnvironment
    {
        // # fields
        private IeBSession _session;
        /// <summary>
        /// Job definition of the main job of the current run, set when it starts; sub jobs leave it
        /// unchanged.
        /// </summary>
        private JobDef _jobDef;
        private Data.Application _app;
        private ProcessLogContext _logContext;
        private Stack _processTraceStack;
        private EndRunHandler _endRun;
        private IAsyncResult _asyncResult;
        /// <summary>
        /// Maps a resolve object to the last task created for it, so that AddTask can merge
        /// repeated tasks; reset for each run.
        /// </summary>
        private Hashtable _taskHash = new Hashtable();
        /// <summary>
        /// Records which objects are already in _objectCache, so that CacheAdd adds each one only
        /// once per run.
        /// </summary>
        private Hashtable _cacheHash = new Hashtable();
        private ProcessingState _processingState;
        private ActionState _processResult;
        private bool _isRunning;
        /// <summary>
        /// Highest TaskMessage raised during the run. It is compared with TaskMessage.WarningStart
        /// to choose the final state.
        /// </summary>
        private TaskMessage _worstTaskMessage;
        private ICache _objectCache;
        private ProcessInstance _processInstance;
        private JobSpec _currentJobSpec;
        /// <summary>
        /// Worker thread started by RunJob; it is reset to null at the start of each run.
        /// </summary>
        private Thread _jobThread;

        // # ctors
        // -----------------------------------------------------
        //   ctor: ProcessEnvironment
        //
        //     This constructor initializes the _session field.
        // -----------------------------------------------------
        public ProcessEnvironment(IeBSession s)
        {
            this._session = s;
        }

        // # properties
        public IeBSession Session
        {
            get { return this._session; }
        }

        public JobDef RunningMainJob
        {
            get { return this._jobDef; }
        }

        public Data.Application App
        {
            get { return _app; }
        }

        public ProcessLogContext CurrentLogContext
        {
            get { return _logContext; }
        }

        public bool IsRunning
        {
            get { return _isRunning; }
        }

        /// <summary>
        /// Returns Guid.Empty until a run has created its process instance.
        /// </summary>
        public Guid ProcessOid
        {
            get
            {
                if (ProcessInstance != null)
                    return ProcessInstance.Oid;
                else
                    return Guid.Empty;
            }
        }

        public ICache ObjectCache
        {
            get { return _objectCache; }
        }

        public ProcessInstance ProcessInstance
        {
            get { return _processInstance; }
        }

        public JobSpec JobSpec
        {
            get { return _currentJobSpec; }
        }

        /// <summary>
        /// Synchronized accessors on an instance lock the instance itself, which is the same lock
        /// that RunJob and Initialize take.
        /// </summary>
        public event EndRunHandler OnEndRun
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this._endRun += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this._endRun -= value; }
        }

        // # methods
        public bool SetLock(string lockKey)
        {
            // The lock is taken in the session with this environment as its owner.
            return Session.SetLock(this, lockKey);
        }

        /// <summary>
        /// Returns as soon as the worker thread is started. The check, reset and running flag are
        /// all set under the lock, so a second caller gets InvalidOperationException while a job
        /// runs.
        /// </summary>
        public void RunJob(JobSpec js)
        {
            lock (this)
            {
                CheckRunning();
                // Needs _app from Initialize; with no application the reset fails before the job
                // starts.
                ReInitialize();
                _processingState = ProcessingState.Running;
                _isRunning = true;

                _logContext.Action = "RunJob";
                _logContext.Trace("Executing background Job: {0}", js.JobName);
                // Passed by field because the thread entry takes no arguments; the worker clears
                // it once the job is done.
                _currentJobSpec = js;

                _jobThread = new Thread(new ThreadStart(RunJobThreadEntry));
                _jobThread.Start();
            }
        }

        public delegate ActionState InternalRunJobDelegate(JobSpec js);

        #region Initialize
        // -----------------------------------------------------
        //   mtd: Initialize
        //
        //     This method enables the user to initialize a
        //     ProcessingEnvironment
        // -----------------------------------------------------
        public void Initialize(Data.Application app)
        {
            // Refuses while a job runs and rejects a null application with ArgumentNullException.
            lock (this)
            {
                CheckRunning();
                if (app == null)
                    throw new System.ArgumentNullException("app");

                this._app = app;
                this._app.Context.StopRefreshPersistentData = true;

                _processingState = ProcessingState.InitializedAndReady;
                _processResult = ActionState.Ok;
            }
        }
        #endregion



        #region ReInitialize
        private void ReInitialize()
        {
            // Each run gets a new log context chained to the session's context, so LogMessages
            // holds only this run's entries.
            _logContext = new ProcessLogContext(_session.LogContext as IStackableLogContext);
            _logContext.Module = "ProcessEnvironment";
            _logContext.Enter("ReInitialize");

            _processTraceStack = new Stack();
            _logContext.Trace("Ready");
            _logContext.Leave();
            // A new cache and hash per run make CacheAdd start empty every time.
            _objectCache = _app.CreateCache();
            _cacheHash = new Hashtable();
            _app.ClearCaches();

            _app.ClientSession = _session;
            _app.Context.StopRefreshPersistentData = true;
            _taskHash = new Hashtable();
            _worstTaskMessage = TaskMessage.None;
            // The result starts as Error, so a run that throws before InternalRunJob returns ends
            // as DoneWithErrors.
            _processResult = ActionState.Error;
            _processInstance = null;

            _processingState = ProcessingState.Preparing;
            _jobThread = null;
            // Handlers are attached for each run and detached in OnInternalEndRun; this pairing
            // keeps them from piling up across runs.
            this._app.Context.TransactionMissingCallback += new TransactionMissingHandler(OnTAMissing);
            this._app.Context.TransactionCouldBeClosedCallback += new TransactionCouldBeClosedHandler(OnTAClose);
            _app.Context.InstanceCached += new InstanceCachedEventHandler(OnInstanceCached);
        }
        #endregion

        private void CheckRunning()
        {
            if (_isRunning)
                throw new InvalidOperationException("ProcessEnvironment is already executing a job!");
        }



        #region Eventhandling
        private void OnInstanceCached(object sender, InstanceCachedEventArgs e)
        {
        }

        /// <summary>
        /// Opens a read transaction when the context reports that one is required and none is open.
        /// </summary>
        private void OnTAMissing(object sender, TransactionMissingEventArgs args)
        {
            if (args.RequireReadTransaction)
                args.Context.ReadTransaction();
        }

        /// <summary>
        /// Only read-only transactions are closed here. If Dispose throws, a forced rollback is
        /// tried, and any failure of that is ignored.
        /// </summary>
        private void OnTAClose(object sender, TransactionCouldBeClosedEventArgs args)
        {
            if (args.Transaction.IsReadOnly)
            {
                try
                {
                    args.Transaction.Dispose();
                }
                catch
                {
                    try
                    {
                        args.Transaction.ForceRollback();
                    }
                    catch
                    {
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// The run counts as successful only when the job result is Ok and no task reached
        /// TaskMessage.WarningStart. For example, an Ok result with a warning task still gives
        /// DoneWithErrors.
        /// </summary>
        private void OnInternalEndRun()
        {
            if (_processResult == ActionState.Ok && _worstTaskMessage < TaskMessage.WarningStart)
            {
                // Processing ok
                _processingState = ProcessingState.SuccessfullyDone;
            }
            else
            {
                // Processing not ok
                _processingState = ProcessingState.DoneWithErrors;
            }

            // Removing with new delegate instances works because delegates compare equal when
            // their target and method match.
            this._app.Context.TransactionMissingCallback -= new TransactionMissingHandler(OnTAMissing);
            this._app.Context.TransactionCouldBeClosedCallback -= new TransactionCouldBeClosedHandler(OnTAClose);
            _app.Context.InstanceCached -= new InstanceCachedEventHandler(OnInstanceCached);

            try
            {
                // If no process instance was created, because the job definition was not found,
                // this access throws. The exception is logged and the rest of the cleanup still
                // runs.
                using (ITransaction t = App.WriteTransaction())
                {
                    _processInstance.State = _processingState;
                    _processInstance.EndDate = DateTime.Now;

                    t.Commit();
                }
            }
            catch (Exception x)
            {
                _logContext.Exception(x);
            }

            if (_objectCache != null)
            {
                _objectCache.Clear();
                _objectCache.Dispose();
                _objectCache = null;
            }

            try
            {
                // Releases every message lock this environment took through LockMessage.
                _session.UnlockMessages(this);
            }
            catch (Exception x)
            {
                _logContext.Exception(x);
            }

            // The flag is cleared before subscribers are called, so a handler can start the next
            // run.
            _isRunning = false;

            if (_endRun != null)
            {
                // BeginInvoke takes a delegate of one subscriber, so each subscriber is invoked
                // on its own.
                foreach (EndRunHandler handler in _endRun.GetInvocationList())
                    handler.BeginInvoke(this, new ProcessRunEventArgs(_logContext, _processInstance), null, null);
            }
        }

        /// <summary>
        /// Body of the worker thread. Exceptions from the job are logged, and the end-of-run
        /// processing runs in any case.
        /// </summary>
        private void RunJobThreadEntry()
        {
            try
            {
                _processResult = InternalRunJob(_currentJobSpec);
            }
            catch (Exception x)
            {
                _logContext.Exception(x);
            }
            _currentJobSpec = null;
            try
            {
                OnInternalEndRun();
            }
            catch (Exception x)
            {
                _logContext.Exception(x);
            }
        }

        /// <summary>
        /// Inside one write transaction, loads the job definition, creates the process instance and
        /// collects the input messages. Message Oids that resolve to nothing are skipped silently,
        /// and messages that cannot be locked are skipped with a warning. A missing definition
        /// returns Error before the commit, and the transaction is then disposed.
        /// </summary>
        private ActionState InternalRunJob(JobSpec js)
        {
            JobDef jd = null;
            ArrayList input_msgs = new ArrayList();

            _logContext.Action = "InternalRunJob";
            _logContext.Trace("Collecting Objects");

            using (ITransaction t = _app.WriteTransaction())
            {
                jd = this.App.FindObject(typeof(JobDef), js.JobOid) as JobDef;

                if (jd == null)
                    return ActionState.Error;

                this.CacheAdd(jd);

                _logContext.Trace("Job: {0}", jd.Name);

                _processInstance = this.App.Node.CreateProcessInstance();
                _processInstance.StartDate = DateTime.Now;
                _processInstance.LastTouched = DateTime.Now;
                _processInstance.Name = jd.Name;
                _processInstance.State = ProcessingState.Running;

                foreach (Guid msg in js.MessageOids)
                {
                    Message m = this.App.FindObject(typeof(Message), msg) as Message;
                    if (m != null)
                    {
                        if (!LockMessage(m))
                        {
                            _logContext.Warning("Unable to lock message {0}: {1} -> skipping it", m.Oid, m.DisplayName);
                            continue;
                        }

                        input_msgs.Add(m);

                        // The delegated job is assigned only when it differs, which avoids a write
                        // to a message that already points at this job.
                        if (m.DelegatedJob != jd)
                            m.DelegatedJob = jd;
                    }
                }
                t.Commit();

                _logContext.Trace("Job {0}: {1} messages collected", jd.Name, input_msgs.Count);
            }

            // The job runs after the collecting transaction has committed, outside of it.
            ActionState jobResult = InternalRunJob(jd, input_msgs);

            // The event that triggered the run is disposed after the job, when it implements
            // IDisposable.
            if (js.Event != null)
            {
                if (js.Event is IDisposable)
                {
                    ((IDisposable)js.Event).Dispose();
                    _logContext.Trace("Disposing event type {0}", js.Event.GetType().Name);
                }
            }
            return jobResult;
        }


        /// <summary>
        /// Sets the main job, attaches the input messages to the process instance in its own
        /// transaction, then runs the job. Any exception turns the result into Error; a
        /// CoreException is also logged as critical.
        /// </summary>
        private ActionState InternalRunJob(JobDef jd, ICollection input_msgs)
        {
            ActionState result = ActionState.Ok;
            _jobDef = jd;

            try
            {
                _logContext.JobName = jd.Name;
                _logContext.Struct("Starting Job {0}", jd.Name);
                _logContext.Info("Number of InputMessages: {0}", input_msgs.Count);

                using (ITransaction t = App.WriteTransaction())
                {
                    foreach (Message m in input_msgs)
                    {
                        _processInstance.AddMessage(m);
                    }

                    t.Commit();
                }

                result = ExecuteJob(jd, input_msgs);

                _logContext.Struct("Job {0} ended, result = {1}", jd.Name, result);
            }
            catch (Quavito.Eva.CoreException x)
            {
                _logContext.Critical("Unexpected Database Commit Exception; will Rollback changes");
                _logContext.Exception(x);
                result = ActionState.Error;
            }
            catch (Exception x)
            {
                _logContext.Exception(x);
                result = ActionState.Error;
            }

            return result;
        }

        /// <summary>
        /// Runs a nested job inside the current run, sharing its log context, cache, tasks and
        /// process instance; RunningMainJob is not changed.
        /// </summary>
        public ActionState RunSubJob(JobDef jd, ICollection input_msgs)
        {
            this.CacheAdd(jd);
            return ExecuteJob(jd, input_msgs);
        }

        public ActionState RunSubJob(Job job, ICollection input_msgs)
        {
            this.CacheAdd(job.JobDef);
            return ExecuteJob(job, input_msgs);
        }

        /// <summary>
        /// The job is deserialized from the definition's bytes on each call, so every execution
        /// works on a new Job object.
        /// </summary>
        private ActionState ExecuteJob(JobDef jd, ICollection input_msgs)
        {
            MemoryStream ms = new MemoryStream(jd.JobBytes);
            ixneVio.BaseLib.XmlSerializer xs = new ixneVio.BaseLib.XmlSerializer();
            ms.Seek(0, SeekOrigin.Begin);
            Job j = xs.Deserialize(ms) as Job;
            ms.Close();

            j.JobDef = jd;
            return ExecuteJob(j, input_msgs);
        }

        /// <summary>
        /// Replaces the job's input list with the given messages and empties its output list. The
        /// Environment is set only around Run. An exception from Run is logged and the result
        /// becomes Error.
        /// </summary>
        private ActionState ExecuteJob(Job j, ICollection input_msgs)
        {
            ActionState result = ActionState.Ok;

            j.InputMessages.Clear();
            j.OutputMessages.Clear();

            if (input_msgs != null && input_msgs.Count > 0)
            {
                j.InputMessages.AddRange(input_msgs);
            }

            try
            {
                DateTime startTime = DateTime.Now;
                long ticksStart = startTime.Ticks;

                j.Environment = this;
                result = j.Run();
                j.Environment = null;

                DateTime stopTime = DateTime.Now;
                // Ticks are 100-nanosecond units, so there are 10,000,000 per second; 25,000,000
                // ticks are logged as 2.5 s.
                double time = (stopTime.Ticks - ticksStart) / 10000000.0;

                _logContext.Trace("Job {0}: execution took {1}s", j.Name, time);
            }
            catch (Exception x)
            {
                _logContext.Error("Job {0}: Exception: {1}", j.Name, x.Message);
                result = ActionState.Error;
            }
            _logContext.Info("Job {0} ended. Result = {1}", j.Name, result);
            return result;
        }

        public bool LockMessage(Message m)
        {
            return _session.LockMessage(this, m);
        }

        #region LogContextManagement
        /// <summary>
        /// Create a new LogContext as child from the current LogContext
        /// </summary>
        /// <returns></returns>
        public LogContext CreateLogContext()
        {
            return _logContext.CreateLogContext();
        }

        /// <summary>
        /// Create a new LogContext as child from the current LogContext with the given module and action
        /// </summary>
        /// <param name="module"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        public LogContext CreateLogContext(string module, string action)
        {
            return _logContext.CreateLogContext(module, action);
        }
        #endregion



        public void ThrowEvent(IListenerEvent eventInfo)
        {
            _session.ThrowEvent(eventInfo);
        }

        /// <summary>
        /// Moves execution to another node inside a write transaction. The current node gives true
        /// at once without a commit. An unknown node, or one whose hierarchy does not contain the
        /// current node, is logged and gives false. Otherwise the application, runtime session and
        /// process instance all switch to the new node.
        /// </summary>
        public bool ChangeExecutionNode(Guid nodeOid)
        {
            using (ITransaction t = App.WriteTransaction())
            {
                if (nodeOid == App.Node.Oid)
                    return true;

                Node evtNode = App.FindObject(typeof(Node), nodeOid) as Node;

                if (evtNode == null)
                {
                    _logContext.Error("Unable to route event to Node Oid {0}", nodeOid);
                    return false;
                }

                if (!evtNode.GetNodeHierarchy(false).Contains(App.Node))
                {
                    _logContext.Error("Access violation in event routing to node {0} which is not a subNode of {1}", evtNode.Name, App.Node.Name);
                    return false;
                }
                App.Node = evtNode;
                App.RuntimeSession.Node = evtNode;
                _processInstance.Node = evtNode;

                t.Commit();
            }
            return true;
        }

        #region Caching
        /// <summary>
        /// The hashtable is keyed by the object itself, so equality follows the object's Equals and
        /// GetHashCode; a repeated object is ignored.
        /// </summary>
        public void CacheAdd(object o)
        {
            if (this._cacheHash[o] != null)
                return;

            this._cacheHash[o] = o;
            this._objectCache.Add(o);
        }

     
		#endregion

		#region Tasking
		/// <summary>
		/// Uses the process instance as the source and the main job definition as the resolve
		/// object. Repeated tasks with the same message therefore merge into one task per job.
		/// </summary>
		public void AddTask(TaskMessage tm, string info)
		{
			this.AddTask(tm, info, this._processInstance, this._jobDef);
		}

		/// <summary>
		/// With no resolve object, such tasks are never merged.
		/// </summary>
		public void AddTask(TaskMessage tm, string info, object sourceObject)
		{
			this.AddTask(tm, info, sourceObject, null);
		}

        /// <summary>
        /// Looks for info in the task's text and returns false when it is missing or no line break
        /// follows it; the caller then appends it on a new line. Otherwise the two characters
        /// before that line break are replaced with " *" and a CRLF. For example, with Info "A",
        /// adding "A" again finds no line break and gives "A\r\nA".
        /// </summary>
        private bool InsertTaskInfo (Task task, String info)
        {
            int pos = task.Info.IndexOf(info);
            if (pos < 0)
                return false;

            int beg = task.Info.IndexOf('\n', pos + 1);
            if (beg < 0)
                return false;

            task.Info = task.Info.Substring(0, beg - 2) + " *\r\n" + task.Info.Substring(beg + 1);
            return true;
        }

        public void AddTask(TaskMessage tm, string info, object sourceObject, object resolvObject)
        {
            this.AddTask(tm, info, sourceObject, resolvObject, null);
        }
        /// <summary>
        /// An enumerable source is expanded, and each element is added as its own source object;
        /// null adds nothing.
        /// </summary>
        private void AddTaskSourceObject(Task t, object sourceObject)
        {
            if (sourceObject == null)
                return;

            if (sourceObject is IEnumerable)
            {
                foreach (object o in sourceObject as IEnumerable)
                    t.AddSourceObject(o);
            }
            else
                t.AddSourceObject(sourceObject);
        }
        /// <summary>
        /// Runs in one write transaction. A task already stored for the same resolve object with
        /// the same TaskMessage takes the new info and source objects, unless a responsible user is
        /// given. In every other case a new task is created for the process instance, with the
        /// given user or the application user as owner. The worst task message is raised when tm is
        /// higher.
        /// </summary>
        public void AddTask(TaskMessage tm, string info, object sourceObject, object resolvObject, User ResponsibleUser)
        {
            using (ITransaction t = this.App.WriteTransaction())
            {
                if (tm > this._worstTaskMessage)
                    this._worstTaskMessage = tm;

                Task task = null;
                if (resolvObject != null)
                    task = this._taskHash[resolvObject] as Task;

                if ((task != null) && (task.TaskMessage == tm) && (ResponsibleUser == null))
                {
                    // do not produce more than one task for an object with the same error
                    if (!InsertTaskInfo(task, info))
                        task.Info += "\r\n" + info;

                    AddTaskSourceObject(task, sourceObject);

                    // A merge is logged at Error level, whatever the task's severity.
                    this.CurrentLogContext.Error("Merging TaskInfo {0}: {1}", tm, info);
                }
                else
                {
                    task = this.App.Node.CreateTask();
                    task.ProcessInstance = this._processInstance;
                    task.TaskMessage = tm;
                    task.Info = info;
                    AddTaskSourceObject(task, sourceObject);

                    task.ResolvObject = resolvObject;
                    if (ResponsibleUser != null)
                        task.ResponsibleUser = ResponsibleUser;
                    else
                        task.ResponsibleUser = App.User;

                    // A new task for the same resolve object replaces the stored one, so later
                    // merges go to the newest task.
                    if (resolvObject != null)
                        this._taskHash[resolvObject] = task;
                }

                if (tm > this._worstTaskMessage)
                    this._worstTaskMessage = tm;

                // The log level follows the message's severity; any severity not listed is logged
                // as an error.
                switch (TaskMessageManager.GetSeverity(tm))
                {
                    case TaskMessageSeverity.Notification:
                        this.CurrentLogContext.Info("Adding Task {0}: {1}", tm, info);
                        break;
                    case TaskMessageSeverity.Warning:
                        this.CurrentLogContext.Warning("Adding Task {0}: {1}", tm, info);
                        break;
                    case TaskMessageSeverity.Error:
                        this.CurrentLogContext.Error("Adding Task {0}: {1}", tm, info);
                        break;
                    default:
                        this.CurrentLogContext.Error("Adding Task {0}: {1}", tm, info);
                        break;
                }
                t.Commit();
            }
        }
        #endregion
    }
}
