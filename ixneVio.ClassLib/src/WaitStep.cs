using System;
using System.ComponentModel;

using Quavito.Eva.Core.Persistence;

using ixneVio.Data;
using ixneVio.ClassLib.Channels;
using System.Threading;

namespace ixneVio.ClassLib
{
	/// <summary>
	/// This Job offers the possibility to have a wait statement in a ImpApp Backflow.
	/// It simply waits a specified time.
	/// </summary>
	[Serializable]
	public class WaitStep : JobStep
	{
		[NonSerialized()]
		private ixneVio.BaseLib.LogContext _logContext;
		/// <summary>
		/// Defaults to 300 seconds, which is five minutes.
		/// </summary>
		private int _timeoutInSeconds = 300;

		/// <summary>
		/// Default Ctor.
		/// </summary>
		public WaitStep()
		{

		}

		[Browsable(false)]
		private ixneVio.BaseLib.LogContext Log
		{
			get
			{
				if (_logContext == null)
				{
					_logContext = this.Job.Environment.CreateLogContext("WaitStep", string.Empty);
				}
				return _logContext;
			}
		}

		/// <summary>
		/// Get / Set value for how long to wait
		/// </summary>
		public int TimeoutInSeconds
		{
			get { return _timeoutInSeconds; }
			set { _timeoutInSeconds = value; }
		}

		/// <summary>
		/// Overriden Run method. Simply waits the specified amount of time.
		/// </summary>
		/// <returns></returns>
		override public ActionState Run()
		{
			// The calling thread is blocked for the full wait and cannot be cancelled from here.
			Log.Trace("Waiting {0} seconds", _timeoutInSeconds);
			// Seconds are converted to milliseconds in int arithmetic; a negative result other
			// than -1 makes Thread.Sleep throw, and -1 waits forever.
			Thread.Sleep(_timeoutInSeconds*1000);
			Log.Trace("Wait done");
			return ActionState.Ok;
		}
	}
}
