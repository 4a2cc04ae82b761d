/*
 * Holds one immutable log record with level, module, action, message, indent and the local time it
 * was created, and formats it as a single text line. It is marked serializable, and its values are
 * set only through the constructor.
 */
using System;
using System.Text;
using ixneVio.Api;

namespace ixneVio.BaseLib
{
	[Serializable()]
	public class LogEntry : ILogEntry
	{
		private LogMsgType _logType;
		private DateTime _time;
		private string _module;
		private string _action;
		private string _message;
		private int _indent;

		public LogEntry()
		{
			// The timestamp is taken at construction, so it records when the entry was built
			// rather than when it is written out.
			_time = DateTime.Now;
		}

		public LogEntry(LogMsgType logType, string module, string action, string message, int indent)
			: this()
		{
			_logType = logType;
			_module = module;
			_action = action;
			_message = message;
			_indent = indent;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			// Fields come out in order: sortable date-time, level padded to 8, module and action
			// padded to 20 each, each followed by a bar, then two spaces per indent level before
			// the message.
			sb.AppendFormat("{0:s}| ", _time);
			sb.AppendFormat("{0,-8}| ", _logType.ToString());
			sb.AppendFormat("{0,-20}| {1,-20}| ", _module, _action);
			if (Indent > 0)
				sb.Append(new String(' ', Indent*2));

			sb.Append(_message);

			return sb.ToString();
		}
		#region Properties
		public LogMsgType LogType
		{
			get { return _logType; }
		}

		public DateTime Time
		{
			get { return _time; }
		}

		public string Module
		{
			get { return _module; }
		}

		public string Action
		{
			get { return _action; }
		}

		public string Message
		{
			get { return _message; }
		}

		public int Indent
		{
			get { return _indent; }
		}
		#endregion
	}
}
