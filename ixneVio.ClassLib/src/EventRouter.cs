using System;
using System.Collections.Generic;
using System.IO;

using ixneVio.Data;
using ixneVio.BaseLib;
using System.Collections;

namespace ixneVio.ClassLib
{
    /// <summary>
    /// Workflow box that hands an event to the job named in RouteToJob as a sub-job, collects the
    /// EventResultInfo objects it leaves in its output messages, and fires its own chained event
    /// with them.
    /// </summary>
    [Serializable]
    [WorkflowImage("Jobs.images.EventRouter.png")]
    [System.ComponentModel.DefaultProperty("RouteToJob")]
    public class EventRouter : WorkflowBox
    {
        #region [PROPERTY] lc {System.BowsableAttribute(false)]}
        [System.ComponentModel.Browsable(false)]
        private LogContext lc
        {
            get
            {
                if (_lc == null)
                {
                    _lc = Job.Environment.CreateLogContext("EventRouter", "");
                }
                return _lc;
            }
        }
        #endregion

        #region INIT
        public EventRouter()
            : base()
        {
            //default behaviour run against localEnvironment, builds into Mainjobs OuptutMessages
            MergeOutputMessages = true;
        }
        #endregion
        #region [PROPERTIES]
        private LogContext _lc;
        private string _RouteToJob;
        /// <summary>
        /// The name of the job that this event should be routed to for delegation
        /// </summary>
        [System.ComponentModel.Description("The Job that will receive the Event(s) routed")]
        [System.ComponentModel.TypeConverterAttribute(typeof(JobDefListTypeConverter))]
        public string RouteToJob
        {
            get { return _RouteToJob; }
            set { _RouteToJob = value; }
        }

        private bool _mergeOutputMessages;
        /// <summary>
        /// If true MergeOutputMessages will add all messages from the called Job's OutputMessages 
        /// back with it's own message list. If true, be aware that messages might get executed/handled
        /// messages/twice
        /// </summary>
        [System.ComponentModel.Description("if SubJob creates new messages;route these back to mainJobs's OutputMessageList for later delegation")]
        public bool MergeOutputMessages
        {
            get { return _mergeOutputMessages; }
            set { _mergeOutputMessages = value; }
        }

        #endregion

        #region OnMapObjectDocument
        /// <summary>
        /// This Event will be triggert from another job on it's blackbox object
        /// </summary>
        /// <remarks>
        /// This Event will be triggert from another job on it's blackbox object
        /// </remarks>
        [WorkflowEvent(WorkflowDockingDef.Multiple)]
        public event ixneVio.ClassLib.Jobs.MapObjectDocumentHandler OnMapObjectDocument;

        [WorkflowMethod(typeof(ixneVio.ClassLib.Jobs.MapObjectDocumentHandler))]
        public void MapObjectDocumentH(object Sender, ixneVio.ClassLib.Jobs.MapObjectDocumentArgs e)
        {
            lc.Action = "OnMapObjectDocumentH";
            lc.LogTrace("Started");
            System.Collections.Generic.List<EventResultInfo> resultObjects = null;
            // The route result is checked first; the chained event only runs if the sub-job did
            // not fail and the args carry no error of their own.
            ActionState rtjResult = this.RouteEvent(typeof(Jobs.MapObjectDocumentHandler), e, out resultObjects);

            if (rtjResult == ActionState.Error)
            {
                // A failed route is written back into the args so the triggering job sees the
                // error even though this handler returns nothing.
                e.ResultState = ActionState.Error;
                return;
            }
            
            // Nothing is attached to the chained event, or the sub-job already marked the args as
            // failed, so there is nothing further to run.
            if (e.ResultState == ActionState.Error || OnMapObjectDocument == null)
            {
                return;
            }
           
            lc.LogTrace("Running chained event");
            OnMapObjectDocument(this, e);
            rtjResult = e.ResultState;
            lc.LogTrace("Chain event done, Result = {0}", rtjResult);
        }
        #endregion

        #region OnEntityObject
        /// <summary>
        /// This Event will be triggert from another job on it's blackbox object
        /// </summary>
        /// <remarks>
        /// This Event will be triggert from another job on it's blackbox object
        /// </remarks>
        [WorkflowEvent(WorkflowDockingDef.Multiple)]
        public event ixneVio.ClassLib.Jobs.EntityObjectHandler OnEntityObject;
        #region HandleEntitiyObject(object sender, ixneVio.ClassLib.Jobs.EntityObjectArgs args)
        [WorkflowMethod(typeof(ixneVio.ClassLib.Jobs.EntityObjectHandler))]
        public void HandleEntitiyObject(object sender, ixneVio.ClassLib.Jobs.EntityObjectArgs args)
        {
            
            lc.Action = "HandleEntityObject";
            lc.LogTrace("Started");
            List<EventResultInfo> resultObjects = null;
            ActionState result = this.RouteEvent(typeof(Jobs.EntityObjectHandler), args, out resultObjects);
            
            if(result == ActionState.Error || OnEntityObject == null)
            {
                return;
            }

            // Each result object from the sub-job fires the chained event once with its own args;
            // with no results the chained event is not fired at all.
            if (resultObjects != null)
            {
                foreach (EventResultInfo e in resultObjects)
                {
                    lc.LogTrace("Running chained event");
                    if(!Jobs.ExecutionHelper.Execute(this,OnEntityObject,e.Args))
                        {
                            // A failing handler only marks the result; the loop keeps going with
                            // the remaining result objects.
                            result = ActionState.Error;
                    }
                    lc.LogTrace("Chain event done, Result = {0}",result);
                }
            }
            lc.LogTrace("EventRouter ended, Result = {0}",result);
        }
        #endregion
        #endregion
    
        
        /// <summary>
        /// Runs the cached sub-job with a single EventRouteInfo as its input and returns the
        /// sub-job's state. resultInfos stays null unless the sub-job left messages behind.
        /// </summary>
        protected ActionState RouteEvent
            (Type event_type,EventArgs e, out List<EventResultInfo> resultInfos)
        {
            //must be stefull events, 
            //at subject is unknown here, we could later on check if StateFull = false
            //to throw an exception (inheritance)
            SetupCache();
            resultInfos = null; 
            lc.LogTrace("Route to {0}",_job.Name);
            //create task on me and delegate to subjob
            ArrayList Events = new ArrayList();
            //before adding we have to clear the outputmessage list of the subJob
            EventRouteInfo eri = new EventRouteInfo(this, event_type, e);
            Events.Add(eri);
            // The sub-job instance is cached and reused, so messages left from an earlier route
            // would otherwise be read again as results of this one.
            _job.OutputMessages.Clear();
            ActionState subJobResult = this.Job.Environment.RunSubJob(_job, Events);
            lc.LogTrace("RouteToJob {0} done, result = {1}",_job.Name,subJobResult);
            if (subJobResult == ActionState.Error)
            {
                return ActionState.Error;
            }
            if (_job.OutputMessages.Count > 0)
            {
                resultInfos = new List<EventResultInfo>();
                foreach(object c in _job.OutputMessages){
                    // Exact type match: subclasses of EventResultInfo are not taken as results and
                    // fall through to the merge branch.
                    if(c.GetType() == typeof(EventResultInfo))
                    {
                        lc.LogTrace("Obtaining Result");
                        resultInfos.Add(c as EventResultInfo);
                    }

                    else if (MergeOutputMessages    //yes we want to see and
                        && !this.Job.OutputMessages.Contains(c))    //merge a destination message
                   //not more than once!!!
                    {
                        lc.LogTrace("Merging output message");
                        this.Job.OutputMessages.Add(c);
                    }
                }
            }
            // Cleared again so the cached sub-job does not hold on to this run's messages until
            // the next route.
            _job.OutputMessages.Clear();//evtl save deserialization... dont need to leave
            //an evantresultinfo if one doesnt want it since they are stored in the error object
            lc.LogTrace("RouteEvent ended, result = {0}",subJobResult);
            return subJobResult;
        }

        #region [Cache]
        /// <summary>
        /// The cache fields are not serialized, so after deserialization the job definition is
        /// looked up and the sub-job rebuilt on the next route.
        /// </summary>
        [NonSerialized]
        private bool _setupCached;
        [NonSerialized]
        private ixneVio.Data.JobDef _jobDef;
        [NonSerialized]
        private Job _job;
        private void SetupCache()
        {
            if (_setupCached)
            {
                return;
            }
            using (Quavito.Eva.Core.ITransaction t = this.Job.LocalApp.ReadTransaction())
            {
                _jobDef =
                    App.FindObject(App.Node.AccessableJobs, "Name", RouteToJob)
                        as JobDef;
                if (_jobDef == null)
                {
                    // An unknown RouteToJob throws here, before anything is routed.
                    throw new Exception("Cannot find Job " + RouteToJob);
                }
                // Each EventRouter deserializes its own Job from the stored definition bytes, so
                // the sub-job it runs is its own instance.
                MemoryStream ms = new MemoryStream(_jobDef.JobBytes);
                XmlSerializer formatter = new XmlSerializer();
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                _job = formatter.Deserialize(ms) as Job;
                ms.Close();
                _job.JobDef = _jobDef;
                this._setupCached = true;
            }

        }
        #endregion
    }
}
