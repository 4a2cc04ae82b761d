using System;
using ixneVio.Api;

namespace ixneVio.Data
{
	/// <summary>
	/// Severity and text of a TaskMessage. The severity follows the value ranges of TaskMessage:
	/// notifications 1000–1499, warnings 1500–1999, errors 2000–2999, exceptions 3000–3999 and
	/// fatal 9000–9999; any other value is Unknown.
	/// </summary>
	public sealed class TaskMessageManager
	{
		private TaskMessageManager()
		{
		}

		public static TaskMessageSeverity GetSeverity(TaskMessage tm)
		{
			if (tm >= TaskMessage.NotificationStart && tm <= TaskMessage.NotificationEnd)
				return TaskMessageSeverity.Notification;
			if (tm >= TaskMessage.WarningStart && tm <= TaskMessage.WarningEnd)
				return TaskMessageSeverity.Warning;
			if (tm >= TaskMessage.ErrorStart && tm <= TaskMessage.ErrorEnd)
				return TaskMessageSeverity.Error;
			if (tm >= TaskMessage.ExceptionStart && tm <= TaskMessage.ExceptionEnd)
				return TaskMessageSeverity.Exception;
			if (tm >= TaskMessage.FatalStart && tm <= TaskMessage.FatalEnd)
				return TaskMessageSeverity.Fatal;
			return TaskMessageSeverity.Unknown;
		}

		/// <summary>
		/// The message text is the member name, e.g. "CannotFindPartner".
		/// </summary>
		public static string GetMessage(TaskMessage tm)
		{
			return tm.ToString();
		}
	}
}
