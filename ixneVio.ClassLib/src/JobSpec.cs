using System;
using System.Collections;

using ixneVio.BaseLib;
using ixneVio.Data;
using ixneVio.Api;

namespace ixneVio.ClassLib
{
	/// <summary>
	/// Creates a specification setting to run in a JobEnvironment.
	/// </summary>
	public class JobSpec
	{
		private string _jobName;
		private DateTime _requestDate;
		private Guid _jobOid;

		/// <summary>
		/// List of Oids of Messages to process
		/// </summary>
		private ArrayList _messageOids;

		/// <summary>
		/// Optional link to an event that caused this Spec. 
		/// </summary>
		private IListenerEvent _event;

		/// <summary>
		/// RequestDate is fixed here at construction, in local time, not when the job actually
		/// runs.
		/// </summary>
		public JobSpec(string jobName, Guid jobOid)
		{
			_jobName = jobName;
			_jobOid = jobOid;
			_requestDate = DateTime.Now;
		}

		public JobSpec(Guid jobOid)
			: this(string.Empty, jobOid)
		{ }

		public Guid JobOid
		{
			get { return _jobOid; }
			set { _jobOid = value; }
		}

		/// <summary>
		/// Created on first access, so callers can add to it without a null check.
		/// </summary>
		public ArrayList MessageOids
		{
			get
			{
				if (_messageOids == null)
				{
					_messageOids = new ArrayList();
				}
				return _messageOids;
			}
		}

		public IListenerEvent Event
		{
			get { return _event; }
			set { _event = value; }
		}

		public DateTime RequestDate
		{
			get { return _requestDate; }
		}

		public string JobName
		{
			get { return _jobName; }
		}
	}
}
