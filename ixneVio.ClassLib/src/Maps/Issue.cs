/*
 * Holds one reported problem: a severity level, a message, an optional object for resolving it,
 * and that level mapped onto a log message type.
 */
using ixneVio.Api;

namespace ixneVio.ClassLib.Maps
{
	public class Issue
	{
		public IssueLevel	Level;
		public string		Message;
		public object		ResolvObject;

		public Issue(IssueLevel il, string msg, object resolvObject)
		{
			Level		 = il;
			Message		 = msg;
			ResolvObject = resolvObject;
		}
		public LogMsgType LogLevel
		{
			get
			{
				switch(Level)
				{
					case IssueLevel.Info:
						return LogMsgType.Info;
					case IssueLevel.Error:
						return LogMsgType.Error;
					case IssueLevel.Fatal:
						return LogMsgType.Critical;
				}
				// Any level other than Info, Error and Fatal also logs as Info.
				return LogMsgType.Info;
			}
		}
	}
}
