using System;

using ixneVio.Data;
using ixneVio.BaseLib;

namespace ixneVio.ClassLib
{
    /// <summary>A route receiver does the job that a JobExecuter does but receives </summary>
    /// <remarks>evtl not to use ofr subjobs; since subjob output messages are ignored by parent</remarks>
    [Serializable]
    [LazySerializeAttribute]
    [WorkflowImage("Jobs.images.EventRouteReceiver.png")]
    public class EventRouteReceiver : JobStep
    {
        #region INIT
        public EventRouteReceiver()
            : base()
        { }
        #endregion
        
        #region [PROPERTY] lc {System.BowsableAttribute(false)]}
        [System.ComponentModel.Browsable(false)]
        private LogContext lc
        {
            get
            {
                if (_lc == null)
                {
                    _lc = LogMan.CreateLogContext("EventRouteReceiver", "");
                }
                return _lc;
            }
        }
        private LogContext _lc;//cache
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
        #endregion
        
        /// <summary>
        /// Delegate all Inputmessages to their slected hanlders
        /// </summary>
        /// <returns></returns>
        public override ActionState Run()
        {
            ActionState result = ActionState.Ok;
            lc.Action = "RunAndDispatch";
            lc.LogTrace("Starting delegation; {0} objects to dispatch.", Job.InputMessages.Count);
            // The foreach casts each input message to EventRouteInfo, so any other kind of message
            // in the input list throws an invalid cast.
            foreach(EventRouteInfo eri in Job.InputMessages)
            {
                if(eri.EventType == typeof(ixneVio.ClassLib.Jobs.MapObjectDocumentHandler)
                    && this.OnMapObjectDocument != null)
                {
                    //execute the event
                    Jobs.MapObjectDocumentRunner.Run(
                        OnMapObjectDocument,
                        this,
                        eri.Args as Jobs.MapObjectDocumentArgs);
                    // The result is overwritten by each map-document message, so a later success
                    // can hide an earlier error from the same run.
                    result = (eri.Args as Jobs.MapObjectDocumentArgs).ResultState;
                    continue;
                }
                if (eri.EventType == typeof(ixneVio.ClassLib.Jobs.EntityObjectHandler)
                    && this.OnEntityObject != null)
                {
                    if (!Jobs.ExecutionHelper.Execute(this,OnEntityObject, eri.Args))
                    {
                        // Entity-object errors are sticky: once set to Error the result is only
                        // changed again by a later map-document message.
                        result = ActionState.Error;
                    }
                    continue;
                }
                //else
                lc.LogTrace("Skipping unknown or unassigned Event {0}", eri.EventType.Name);
            }
            lc.LogTrace("End. Result = {0}", result);
            return result;
        }
    }
}
