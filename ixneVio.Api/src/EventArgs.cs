using System;


namespace ixneVio.Api
{
	/// <summary>
	/// Carries one log entry to OnLogMessage handlers, which may be remote.
	/// </summary>
	[Serializable]
	public class LogMessageEventArgs : EventArgs
	{
		private ILogEntry _entry;

		public LogMessageEventArgs(ILogEntry entry)
		{
			_entry = entry;
		}

		public ILogEntry Entry
		{
			get { return _entry; }
		}
	}

	/// <summary>
	/// Progress change of a log context: Info tells the kind of change, PercentDone the 0..100
	/// value.
	/// </summary>
	[Serializable]
	public class LogProgressEventArgs : EventArgs
	{
		private ILogContext _context;
		private ProgressInfo _info;
		private int _percentDone;
		private string _name;

		public LogProgressEventArgs(ILogContext lc, ProgressInfo pi)
			: this(lc, pi, 0, string.Empty)
		{
		}

		public LogProgressEventArgs(ILogContext lc, ProgressInfo pi, int percent, string name)
		{
			_context = lc;
			_info = pi;
			_percentDone = percent;
			_name = name;
		}

		public ProgressInfo Info
		{
			get { return _info; }
		}

		public int PercentDone
		{
			get { return _percentDone; }
		}
	}

	[Serializable]
	public class BeginChangeSetEventArgs : EventArgs
	{
		private bool _autoRelease;

		public BeginChangeSetEventArgs(bool autoRelease)
		{
			_autoRelease = autoRelease;
		}
	}
}
