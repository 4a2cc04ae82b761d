using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.IO;

using ixneVio.BaseLib;
using ixneVio.Api;
using ixneVio.Data;


using Quavito.Collections;
using Quavito.Eva.Core;

namespace ixneVio.ClassLib
{
	/// <summary>
	/// Objects of type Job represent a Job within the 
	/// eBIS data transformation system.
	/// Jobs are orchestrated whorkflows of 
	/// JobStep Objects that represent the real work to be 
	/// done. JobSteps are always stored in context of 
	/// a collection of Jobs.
	/// </summary>
	[Serializable()]
    public class Job : WorkflowBox, IJob
	{
		#region subdefinition
        public event RunJobStepHandler OnRunJobStep
        {
            add
            {
                _onRunJobStep += value;
            }
            remove
            {
                _onRunJobStep -= value;
            }
        }
        #endregion

        [NonSerialized]
        private RunJobStepHandler _onRunJobStep;

		#region public properties

        #region managed properties
        [Browsable(false)]
        public string NextJobName
        {
            get
            {
                if (_NextJob != null)
                    return (_NextJob.Name);
                else
                    return string.Empty;
            }
        }

        private JobStep _NextJob;

        [UnSaved]
        [Browsable(false)]
        public JobStep NextJob
        {
            get
            {
                return _NextJob;
            }
            set
            {
                if (_NextJob != value)
                {
                    _NextJob = value;
                    SetChanged();
                }
            }
        }

        [NonSerialized]
        private JobDef _jobDef;

        /// <summary>
        /// JobDef is the structurd information about a job, 
        /// which is stored in the database and may be used to re-create job objects
        /// at runtime or fill a database with defaults for all jobs at installation time.
        /// Setting this property has no effect on the internal structure of the job. 
        /// The main use is to provide an ID for the job such that it is accountable to different 
        /// data nodes in the database.
        /// </summary>
        [UnSaved]
        [Browsable(false)]
        public JobDef JobDef
        {
            get
            {
                return _jobDef;
            }
            set
            {
                _jobDef = value;
            }
        }

        [Browsable(false)]
        [UnSaved]
        public ArrayList InputMessages
        {
            get
            {
                return _InputMessages;
            }
        }

        [Browsable(false)]
        [UnSaved]
        public ArrayList OutputMessages
        {
            get
            {
                return _OutputMessages;
            }
        }

        [NonSerialized]
        private bool _isChanged = false;
        [Browsable(false)]
        public bool IsChanged
        {
            get
            {
                return _isChanged;
            }
        }

        [NonSerialized]
        private bool _isNew = true;
        [Browsable(false)]
        public bool IsNew
        {
            get
            {
                return _isNew;
            }
        }
        #endregion

        #region internal properties
        private WorkflowBoxList _Items = new WorkflowBoxList();
        private ArrayList _InputMessages = new ArrayList();
        private ArrayList _OutputMessages = new ArrayList();

		private string _Author = string.Empty;
		private Version _Version = new Version(1,0,1,1);
		private DateTime _DateCreated = DateTime.Now;
		private	DateTime _LastModified = DateTime.Now;
		#endregion

		#endregion

        /// <summary>
        /// Create an instance of Job
        /// </summary>
        public Job()
        {
            _isNew = true;
        }

        /// <summary>
        /// Create an instance of Job
        /// </summary>
        /// <param name="name">Name for the Job</param>
        public Job(String name)
            : this()
        {
            this.Name = name;
        }

        [Browsable(false)]
        [UnSaved]
        public IeBSession Session
        {
            get
            {
                return Environment.Session;
            }
        }

        [Browsable(false)]
        [UnSaved]
        public Data.Application LocalApp
        {
            get
            {
                if (Environment != null)
                    return Environment.App;
                else
                    return null;
            }
        }
        #region public methods
        ///  <summary>
        /// Mark job as changed.
        /// </summary>
        public void SetChanged()
		{
			// Only the first change after a save bumps the version and stamps LastModified; later
			// calls while IsChanged is set leave both as they are, so a burst of edits counts as
			// one revision.
			if (!_isChanged)
			{
				_isChanged = true;
				_LastModified = DateTime.Now;
                // The revision climbs up to 10001; a change made when it is above 10000 bumps
                // Build instead and restarts Revision at 1, e.g. 1.0.1.10001 becomes 1.0.2.1.
                if (_Version.Revision <= 10000)
                {
                    _Version = new Version(_Version.Major, _Version.Minor, _Version.Build, _Version.Revision + 1);
                }
                else
                {
                    _Version = new Version(_Version.Major, _Version.Minor, _Version.Build + 1, 1);
                }
			}
            // Listeners are notified on every call, including those that did not bump the version.
            RaiseChanged();
        }

		/// <summary>
		/// Save the job to the stream, using Object to XML serialization
		/// </summary>
		/// <param name="s"></param>
		public void Save(Stream s)
		{
			XmlSerializer ser = new XmlSerializer();
			ser.Serialize(s, this);
			// Clearing the flag here means the next change after a save raises the version again.
			_isChanged = false;
		}

		#endregion

        #region event stuff

        #region subdefinition
        private void RaiseChanged()
        {
            if (_onChanged != null)
                _onChanged(this, new EventArgs());
        }
        #endregion

        [NonSerialized]
        private EventHandler _onChanged;

        /// <summary>
        /// fired when job changes
        /// </summary>
        public event EventHandler OnChanged
        {
            add
            {
                _onChanged += value;
            }
            remove
            {
                _onChanged -= value;
            }
        }
        #endregion

        #region public properties
        /// <summary>
		/// Get/Set Author info for this job
		/// </summary>
		public string Author
		{
			get
			{
                // An empty author is filled lazily on first read, from the application user when a
                // LocalApp exists and otherwise from the OS account name. This assignment does not
                // call SetChanged.
                if (_Author == null || _Author.Length == 0)
                {
                    if (LocalApp != null)
                        _Author = LocalApp.User.Name;
                    else
                        _Author = System.Environment.UserName;
                } 
				return _Author;
			}
			set
			{
				if (_Author != value)
				{
					_Author = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Get/Set Version info for this job
		/// </summary>
		public Version Version
		{
			get
			{
				return _Version;
			}
			set
			{
				// Version compares by value, so assigning an equal version neither marks the job
				// changed nor bumps it. When the job is not yet marked changed, SetChanged then
				// bumps the version just assigned, so the stored value ends one revision above it.
				if (_Version != value)
				{
					_Version = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Get/Set DateTime that was used to init the job.
		/// </summary>
		public DateTime DateCreated
		{
			get
			{
                return _DateCreated;
			}
			set
			{
                // No equality check is made here, so any assignment marks the job changed.
                _DateCreated = value;
				SetChanged();
			}
		}

		/// <summary>
		/// Get/Set DateTime of last changes to this job.
		/// Partially always or typically system maintained
		/// </summary>
		public DateTime LastModified
		{
			get
			{
				return _LastModified;
			}
			set
			{
                // SetChanged overwrites LastModified with the current time only when the job was
                // not yet marked changed; otherwise the assigned value stays.
                _LastModified = value;
				SetChanged();
			}
		}

		/// <summary>
		/// Collection of JobSteps that belong to this job.
		/// </summary>
        
        [ListAddMethod("AddItem")]
		[Browsable(false)]
		public WorkflowBoxList Items
		{
			get
			{
				return _Items;
			}
		}


        [NonSerialized]
        private ProcessEnvironment _processEnvironment;
        [UnSaved]
        public ProcessEnvironment Environment
        {
            get
            {
                return _processEnvironment;
            }
            set
            {
                _processEnvironment = value;
            }
        }

		#endregion

		#region job execution
		/// <summary>
		/// Execute the job. Usually done by the system at the decicated time the Job is started.
		/// </summary>
		/// <returns>Returns the state of the last executed JobStep, or Error if an exception occurred.</returns>
		public ActionState Run()
		{
			ActionState actionstate = ActionState.Ok;

            // Environment must be set before Run; the log context and the task list both come from
            // it.
            LogContext lc = Environment.CreateLogContext("RunJob", Name);

            lc.LogTrace("starting Job");
            String sName = this.Name + " [Job]";
            try
            {
                // Steps run as a singly linked chain starting at NextJob. A job with no NextJob
                // runs nothing and returns Ok.
                for (JobStep js = NextJob; js!=null; js = js.NextJob)
                {
                    // The back-reference to this job is set only while the step runs, so that the
                    // step can reach Environment and the output lists through Job.
                    js.Job = this;
                    if (_onRunJobStep != null)
                        _onRunJobStep(this, js);
                    // sName tracks the current step so that the task raised on an exception names
                    // the step that failed; before the first step it names the job.
                    sName = js.Name + " [" + js.GetType().Name + "]";
                    lc.LogTrace("entering JobStep {0}", sName);
                    
                    // Only the result of the last step that ran is returned; an Error from an
                    // earlier step does not stop the chain. Only ExitJob ends it early.
                    actionstate = js.Run();
                    lc.LogTrace("JobStep {0} done; result = {1}", sName, actionstate);
                    // This is skipped when the step throws, so a failing step keeps its Job
                    // reference.
                    js.Job = null;
                    if (actionstate == ActionState.ExitJob)
                    {
                        lc.Info("Exiting Job due to ActionState.ExitJob");
                        break;
                    }
                }
            }
            catch (Exception ex)
            {

                lc.LogException(ex);
                // Exceptions are turned into a JobException task and an Error result and are not
                // rethrown to the caller.
                Environment.AddTask(TaskMessage.GenericException, sName + ": " +  ex.Message);

                actionstate = ActionState.Error;
            }
            CheckMessageStates(lc);
			lc.LogTrace("Job {0} ended; result = {1}", Name, actionstate.ToString());
			return actionstate;
		}


        private void CheckMessageStates(LogContext lc)
        {
        }

		#endregion

		#region Grouped Routing Methods
        [WorkflowEvent(WorkflowDockingDef.Single)]
        public event RunHandler NextStep;

		#endregion

		#region utils

		public void AddItem(WorkflowBox b)
		{
			// The box gets its Job reference when added, so steps can reach the job before any
			// run.
			this.Items.Add(b);

			b.Job = this;
			SetChanged();
		}
		#endregion
        public override string DisplayText
        {
            get
            {
                string fmt = "\n\tJob:\t{0}\n\tAuthor:\t{2}\n\tCreated:\t{1}\n\tLast Modified:\t{3}\n\tVersion:\t{4}\n";
                return string.Format(fmt, new object[] { Name, DateCreated, Author, LastModified, Version });
            }
        }

        /// <summary>
        /// Adds an out pointer from this box. A pointer of type <see cref="RunHandler"/>
        /// sets its destination box as the NextJob.
        /// </summary>
        /// <param name="p">The pointer to add.</param>
        /// <returns></returns>
        public override bool AddOutPointer(WorkflowPointer p)
        {
            base.AddOutPointer(p);
            // Only RunHandler pointers decide where execution starts; other pointer types are
            // passed to the base class only.
            if (p.DelegateType == typeof(RunHandler))
            {
                NextJob = (JobStep)p.DestinationBox;
            }
            return true;
        }

        public override bool RemoveOutPointer(WorkflowPointer p)
        {
            base.RemoveOutPointer(p);
            if (p.DelegateType == typeof(RunHandler))
            {
                // Removing any RunHandler pointer clears the start step, even when it pointed
                // elsewhere.
                NextJob = null;
            }
            return true;
        }
    }

}
