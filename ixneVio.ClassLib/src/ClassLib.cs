/*
 * Records an entity-object event as a job output: when HandleEntitiyObject receives such an event,
 * it wraps this box, the EntityObjectHandler delegate type and the event arguments in an
 * EventResultInfo. It then appends that record to the OutputMessages list of the Job this box
 * belongs to. The box's log context is created on first use and then reused.
 */
using System;
using System.ComponentModel;

using ixneVio.BaseLib;
using ixneVio.Data;
using ixneVio.Api;
using ixneVio.ClassLib.Jobs;

using Quavito.Goma;
using Quavito.Collections;
using Quavito.Eva.Core;

namespace ixneVio.ClassLib
{
    [Serializable]
    [WorkflowImage("Jobs.images.EventRouteReceiver.png")]
    [LazySerialize]
    public class EventRouteResultSetter : WorkflowBox
    {
        #region constructors
        public EventRouteResultSetter()
        {
        }

        [Browsable(false)]
        LogContext lc
        {
            get
            {
                // Built on first access only, so every later call shares one log context.
                if (_lc == null)
                {
                    _lc = LogMan.CreateLogContext("EventRouteResultSetter", "");
                }
                return _lc;
            }
        }

        LogContext _lc;
        #endregion
        [WorkflowMethod(typeof(EntityObjectHandler))]
        public void HandleEntitiyObject(object sender, EntityObjectArgs args)
        {
            lc.Action = "HandleEntityObject";
            lc.LogTrace("Setting Result {0}", args.DocObject.GetType());
            // The sender parameter is not stored. The record holds this setter as its source.
            EventResultInfo evr = new EventResultInfo(this, typeof(EntityObjectHandler), args);
            Job.OutputMessages.Add(evr);
            lc.LogTrace("Done setting Result");
        }
    }

    public class EventResultInfo
    {
        public EventResultInfo(EventRouteResultSetter resultSetter,Type t, EventArgs e)
        {
            this.ResultSetter = resultSetter;
            this.Args = e;
            this.EventType = t;
        }
        public Type EventType;
        public EventArgs Args;

        public EventRouteResultSetter ResultSetter;

    }
}
