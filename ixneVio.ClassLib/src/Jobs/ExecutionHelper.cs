using System;

using ixneVio.Api;
using ixneVio.ClassLib.Jobs;

namespace ixneVio.ClassLib.Jobs
{
    /// <summary>
    /// Helps to delegate events via DynamicInvoke and showing excetions
    /// </summary>
    public class ExecutionHelper
    {
        #region Static Members
        /// <summary>
        /// Run the delegate given with arguemnts;
        /// if sender is not stated, the workflowbox is used as sender
        /// </summary>
        /// <param name="d"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public static bool Execute(WorkflowBox b, Delegate d, EventArgs args)
        {
            return Execute(b, d, b, args);
        }

        public static bool Execute(WorkflowBox b, Delegate d, object sender, EventArgs args)
        {
            ExecutionHelper eh = new ExecutionHelper(b, d);
            return eh.Execute(sender, args);
        }

        #endregion
        #region [members]
        private Delegate _delegate;

        private bool _exceptionStopsExecution;
        private WorkflowBox _executerBox;
        #endregion
        #region Log
        private ILogContext _log;
        private ILogContext Log
        {
            get
            {
                if (_log == null)
                {
                    this._log = this._executerBox.Job.Environment.CreateLogContext("ExecutionHelper", string.Empty);
                }
                return _log;
            }
        }
        #endregion
        #region INIT
        /// <summary>
        /// Starts with exceptions stopping execution; nothing shown changes that, so the first
        /// exception ends the handler loop.
        /// </summary>
        public ExecutionHelper(WorkflowBox b, Delegate d)
        {
            _exceptionStopsExecution = true;
            _executerBox = b;
            this._delegate = d;
        }
        #endregion
        /// <summary>
        /// Executes the stored delegate with the given args.
        /// if an exception occurs or stateful args has an error
        /// errors are logged
        /// </summary>
        /// <param name="args">Delegate Arguments</param>
        /// <returns>true if no errors occured</returns>
        /// <seealso cref="ExecutionHelper.Execute"/>
        /// 
        public bool Execute(Object sender, EventArgs args)
        {
            object[] funcargs = new object[]{sender,args};
            bool no_error_occured = true;
            //statefull args
            IStatefullEventArgs sea = args as IStatefullEventArgs;
            //Invokelist
            foreach (Delegate d in this._delegate.GetInvocationList())
            {
                try
                {
                    d.DynamicInvoke(funcargs);
                    // Stateful args are checked after each handler; the first handler that leaves
                    // an error stops the remaining ones.
                    if (sea != null && sea.HasError)
                    {
                        Log.Error("Stateful args returned an Error: {0}", sea.ErrorInfo);
                        no_error_occured = false;
                        break;
                    }
                }
                catch (Exception e)
                {

                    //we're writing the innerexception, since the outer is type of
                    //targetinvocationexception and has nothing to say but
                    //something happens with the job, however the innerexception
                    //will tell us the real reason
                    if (e.InnerException != null)
                    {
                        // DynamicInvoke wraps handler exceptions in TargetInvocationException, so
                        // the inner exception is logged when present.
                        Log.Exception(e.InnerException);
                    }
                    else
                    {
                        Log.Exception(e);
                    }
                    no_error_occured = false;
                    if (this._exceptionStopsExecution)
                    {
                        Log.Trace("Stopping further execution");
                        break;
                    }
                }
            
            }
            return no_error_occured;
        }

    }
}
