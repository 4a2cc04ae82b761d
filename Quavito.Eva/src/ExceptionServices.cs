/*
 * Copies an inner exception's stack trace into the private _remoteStackTraceString field of
 * Exception, using reflection. On .NET Framework, that field's text comes before the trace shown
 * by StackTrace.
 */
using System;
using System.Reflection;

namespace Quavito.Eva
{
	public sealed class ExceptionServices
	{
		/// <summary>
		/// The constructor is private because the class has only static members.
		/// </summary>
		private ExceptionServices()
		{
		}

		public static void SetInnerStackTrace(Exception exception)
		{
			FieldInfo field = typeof(Exception).GetField("_remoteStackTraceString", BindingFlags.NonPublic | BindingFlags.Instance);
			// When the runtime has no such field, the call does nothing.
			if (field != null)
			{
				if (exception.InnerException != null)
				{
					field.SetValue(exception.InnerException, exception.InnerException.StackTrace + Environment.NewLine);
				}
			}
		}
	}
}
