using System;
using ixneVio.Api;
using ixneVio.BaseLib;
using ixneVio.Data;
using System.ComponentModel;
using System.Collections;
namespace ixneVio.ClassLib
{
    /// <summary>
    /// Creates a subjob and passes the, by the mainjob collected messages (as workspace)
    /// to this subjob.
    /// Output messages of the subjob are (if option selected) passed back to mainjob workspace.
    /// If MergeOutputMessages is set to false one doesnt see a runtime listing of the subjobs;
    /// since the description is taken from mainjobs executer box.
    /// Special Messages/Events (defined in ixneVio.ClassLib.Jobs) will be passed as Event:
    /// => If an matching event gets triggert from external jobwriter/box/entry everything will jump into
    /// the designated event-method</summary>
    [Serializable]
    [DefaultPropertyAttribute("ExecuteJob")]
    public class JobExecuter : JobStep
    {
        #region [PROPERTY]ExecuteJobState
        private Data.JobDef _jd;
        private Job _job;
        private LogContext _lc;
        private bool _setupCached;

        #endregion

        public JobExecuter()
        { }
        private string _executeJob;
        /// <summary>
        /// if execute job
        /// </summary>
        [TypeConverter(typeof(JobDefListTypeConverter))]
        [Description("The Job that will be responsible for the messages afterwards")]
        public string ExecuteJob
        {
            get
            {
                return _executeJob;
            }
            set
            {
                this._executeJob = value;
            }
        }
        private bool _mergeOutputMessages;
        /// <summary>
        /// if submessages are created this indicates that they should be merged to outputmessagelist
        /// or that hte subjob should handle them
        /// </summary>
        [Description("if SubJob creates new messages;route these back to mainJobs's OutputMessageList for later delegation")]
        public bool MergeOutputMessages
        {
            get
            {
                return _mergeOutputMessages;
            }
            set
            {
                _mergeOutputMessages = value;
            }
        }

        /// <summary>
        /// Load Job Definition
        /// </summary>
        /// <returns></returns>
        private Data.JobDef GetJobDef()
        {
            Data.JobDef j = null;
            j = App.FindObject(App.Node.AccessableJobs, "Name", this.ExecuteJob) as Data.JobDef;
            if (j == null)
            {
                using (Quavito.Eva.Core.ITransaction t = this.Job.LocalApp.WriteTransaction())
                {
                    Job.Environment.AddTask(TaskMessage.MissingJobDefinition,
                        "Unable to find Job " + this.ExecuteJob, //Message
                        Job.Environment.RunningMainJob,
                        Job.Environment.RunningMainJob);
                    t.Commit();
                }
                return null;
            }

            Job.Environment.CacheAdd(j);
            return j;
        }

        /// <summary>
        /// Runs the subjob without preselected messages
        /// </summary>
        /// <returns></returns>
        public override ActionState Run()
        {
            return this.ExecuteSubJob(null);
        }

        /// <summary>
        /// Handles Messages from other formucals; the cached job definition will be used
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        [WorkflowMethod(typeof(MessagesSelected))]
        public void MessageSelection(object prevSelector, MessageSelectionArgs args)
        {
            // The result is dropped here, since this workflow method returns nothing.
            this.ExecuteSubJob(args.Messages);
        }
        /// <summary>
        /// Wraps the call to the subjob; for use from Run() and from Msg-Selection
        /// </summary>
        /// <param name="msgs">Arraylist with Input Messages for the subjob</param>
        private ActionState ExecuteSubJob(ArrayList msgs)
        {
            // A null message list becomes an empty list so the sub-job always gets a list.
            ArrayList m = new ArrayList();
            if (msgs != null)
            {
                m = msgs;
            }
            // The definition is cached after the first success; when not found the lookup, and its
            // task, are repeated on every run.
            if (_jd == null)
            {
                _jd = GetJobDef();
            }
            if (_jd == null)
            {
                return ActionState.Error;
            }
            SetupCache();
            //before adding we have to clear the outputmessage list of the subJob
            _job.OutputMessages.Clear();
            _lc = Job.Environment.CreateLogContext("JobExecuter", _job.Name);
            if (msgs != null)
            {
                _lc.LogInfo("{0} messages handled and moved to {1}",
                msgs.Count, _job.Name);
            }

            _lc.LogTrace("Executing Job {0}",_job.Name);
            ActionState subJobResult = Job.Environment.RunSubJob(_job, m);
            if (subJobResult == ActionState.Error)
            {
                return ActionState.Error;
            }
            if (this.MergeOutputMessages && _job.OutputMessages.Count > 0)
            {
                _lc.LogTrace("Merging {0} output messages", _job.OutputMessages.Count);
                foreach (object c in _job.OutputMessages)
                {

                    {
                        // The Contains check keeps the same message object from being added to the
                        // main job's output list twice.
                        if (!Job.OutputMessages.Contains(c))
                        {
                            Job.OutputMessages.Add(c);
                        }

                    }
                }
            }
            return subJobResult;
        }

        #region [Cache]
        /// <summary>
        /// Bad style; try to avoid
        /// </summary>
        private void SetupCache()
        {
            if (_setupCached)
            {
                return;
            }
            
                // The job object held by the definition is used directly, not a copy, so runs
                // share its state.
                _job = (_jd.Job as Job);
                _job.JobDef = _jd;
                this._setupCached = true;
        }
        #endregion
    }
}
