/*
 * Keeps sessions keyed by their Name in a Hashtable, rejecting a second session with the same name
 * and refusing to detach a session whose name is not registered.
 */
using System;
using System.Collections;

using Quavito.Services.Exceptions;

namespace Quavito.Eva.Core.Persistence
{
	/// <summary>
	/// Summary description for Sessions.
	/// </summary>
	public class Sessions
	{
		public Sessions()
		{
		}

		public IEnumerator GetEnumerator()
		{
			return _sessions.Values.GetEnumerator();
		}

		/// <summary>
		/// Returns a snapshot list, so callers can iterate it while sessions are attached or
		/// detached.
		/// </summary>
		public ICollection Clone()
		{
			return new ArrayList(_sessions.Values);
		}

		public Session this[string sessionName]
		{
			get
			{
				// An unknown name gives null rather than an exception.
				return _sessions[sessionName] as Session;
			}
		}

		public void Detach(Session session)
		{
			if (!_sessions.Contains(session.Name))
			{
				throw new Exception(ExceptionType.DuplicateElement,
					"Try to remove a not attached session named '" + session.Name + "'.");
			}
			_sessions.Remove(session.Name);
		}

		public void Attach(Session session)
		{
			if (_sessions.Contains(session.Name))
			{
				throw new Exception(ExceptionType.DuplicateElement,
					"A session named '" + session.Name + "' is already attached.");
			}
			_sessions[session.Name] = session;
		}

		private Hashtable _sessions = new Hashtable();
	}
}
