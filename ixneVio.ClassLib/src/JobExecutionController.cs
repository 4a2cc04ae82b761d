/*
 * Lets only one job run under a given lock key at a time by taking a lock through the job
 * environment before the rest of the job goes on. Run picks the key, falling back to the job
 * definition's object id, and calls GetLock. GetLock either gives up after one refused attempt or
 * retries once per second until the timeout. When the lock cannot be taken, the step logs it, can
 * add a task in its own write transaction, and returns ExitJob or Error according to Behaviour.
 */
using System;

using ixneVio.Data;
using Quavito.Eva.Core;
using ixneVio.Api;
using ixneVio.BaseLib;
using System.Threading;

namespace ixneVio.ClassLib
{
    /// <summary>
    /// Control the Execution of the Job being part of:
    /// => only one job at a time
    /// </summary>
    /// <remarks>This job step will lock the job or an optional key that should be given by a user.
    /// After he job has run the lock will be released.
    /// One possibility to iplement a mutex-queue</remarks>
    [Serializable]
    public class JobExecutionController : JobStep
    {
        /// <summary>
        /// ExitJob gives up on the first refused lock and ends the job; WaitTimeout keeps retrying
        /// and returns Error after the timeout. ExitJob is the first member, so an unset Behaviour
        /// field means ExitJob.
        /// </summary>
        public enum BehaviourType
        {
            ExitJob,WaitTimeout
        }

        [NonSerialized]
        private LogContext _logContext;
        private string _lockSemaphoreKey;
        #region public properties
        /// <summary>
        /// The user defined Key
        /// </summary>
        [System.ComponentModel.Description("The user defined key of this lock operation. " +
        "If none is specified the Jobdefinition ObjectId will be taken at runtime.")]
        public string LockSemaphoreKey
        {
            get { return _lockSemaphoreKey; }
            set { _lockSemaphoreKey = value; }
        }

        private BehaviourType _behaviour;

        public BehaviourType Behaviour
        {
            get { return _behaviour; }
            set { _behaviour = value; }
        }

        private bool _throwTask;

        /// <summary>
        /// If set a task is added when the lock cannot be set
        /// </summary>
        public bool ThrowTask
        {
            get { return _throwTask; }
            set { _throwTask = value; }
        }
        /// <summary>
        /// Used only with WaitTimeout; it counts one-second sleeps between attempts, not the time
        /// spent inside SetLock.
        /// </summary>
        private int _timeoutInSeconds = 300;

        public int TimeoutInSeconds
        {
            get { return _timeoutInSeconds; }
            set { _timeoutInSeconds = value; }
        }

        #endregion
        #region Log
        [System.ComponentModel.Browsable(false)]
        private LogContext Log
        {
            get
            {
                if (_logContext == null)
                {
                    _logContext = this.Job.Environment.CreateLogContext("JobExecutionController", string.Empty);
                }
                return _logContext;
            }
        }
        #endregion
        public JobExecutionController():base()
        { }

        public override ActionState Run()
        {
            if (this.LockSemaphoreKey == null || this.LockSemaphoreKey == string.Empty)
            {
                // The fallback is written back into the property, so later runs of the same
                // instance keep using this key.
                this.LockSemaphoreKey = this.Job.JobDef.Oid.ToString();
            }
            
            bool semaphoreAvailable = GetLock();
            if (semaphoreAvailable)
            {
                return ActionState.Ok;
            }
           
            Log.Info("Unable to set lock {0}",LockSemaphoreKey);
            if (ThrowTask)
            {
                using (ITransaction t = this.Job.LocalApp.WriteTransaction())
                {
                    // The task is added inside its own write transaction, which is committed
                    // before the step returns.
                    this.Job.Environment.AddTask(TaskMessage.ONLINEJOB_ALREADY_EXISTS, "Could not set lock " + LockSemaphoreKey);
                    t.Commit();
                }
            }

            if (this.Behaviour == BehaviourType.ExitJob)
            {
                return ActionState.ExitJob;
            }
            else
            {
                return ActionState.Error;
            }
        }

        private bool GetLock()
        {

            int secondsWaited = 0;
            //start of loop
            bool lockIsSet = false;
            // Each pass makes one SetLock attempt; the switch below decides whether a refusal ends
            // the loop or leads to another try.
            while (!lockIsSet)
            {
                lockIsSet = this.Job.Environment.SetLock(LockSemaphoreKey);
                if (lockIsSet)
                {
                    Log.Trace("Lock {0} set!", LockSemaphoreKey);
                    break;
                }
                switch (this.Behaviour)
                {
                    case BehaviourType.ExitJob:
                        return false;

                    case BehaviourType.WaitTimeout:
                        //wait
                        Thread.Sleep(1000);
                        secondsWaited++;
                        // The test is strictly greater than, so with the default of 300 the lock
                        // is tried 301 times with about 301 seconds of sleep. A timeout of 0 still
                        // gives one attempt followed by one second of sleep before giving up.
                        if (secondsWaited > _timeoutInSeconds)
                        {
                            Log.Warning("Timeout trying to lock key {0}", LockSemaphoreKey);
                            return false;
                        }
                        break;
                }
            }//end of loop
            return lockIsSet;
        }
    }
}
