using ixneVio.BaseLib;
using System.Collections;

namespace ixneVio.ClassLib
{
	/// <summary>
	/// Log context that also keeps every entry in memory, so the whole run's log can be handed to
	/// EndRun listeners.
	/// </summary>
	public class ProcessLogContext : LogContext
	{
        private ArrayList _logMessages = new ArrayList();
		
		/// <summary>
		/// current Job executed (if any)
		/// </summary>
		private string _jobName = string.Empty;

		public ProcessLogContext()
		{
		}

		public ProcessLogContext(IStackableLogContext parent) : base(parent)
		{}

		public override void InternalLog(ixneVio.Api.ILogEntry e)
		{
			base.InternalLog(e);
			// Entries accumulate for the lifetime of the context. A new context is created for
			// each run.
			_logMessages.Add(e);
		}

		/// <summary>
		/// eingetragene LogMessages in einer Arraylist
		/// </summary>
		public System.Collections.ArrayList LogMessages
		{
			get { return _logMessages; }
		}

		/// <summary>
		/// current Job executed (if any)
		/// </summary>
		public string JobName
		{
			get { return _jobName; }
			set { _jobName = value; }
		}
	}
}
