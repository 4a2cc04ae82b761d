/*
 * Serves as the process-wide log sink: entries are written to a trace listener appended to a log
 * file and are then raised through the static OnLog event. Initialization runs at most once and
 * happens lazily on the first logged entry or on CreateLogContext, taking the file name from the
 * LogMan.LogFileName app setting when that is non-empty. RotateLog swaps the file under the same
 * lock as writing. Root LogContexts forward their entries and progress here.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Configuration;
using System.Diagnostics;
using ixneVio.Api;

namespace ixneVio.BaseLib
{
	public class LogMan 
	{
		/// <summary>
		/// Replaced in Initialize only when the LogMan.LogFileName app setting is non-empty.
		/// </summary>
		public static string LogFileName = "LogManager.log";

		#region Event definitions
		// OnLog
		private static LogMessageHandler _onLogHandler;				// event
		public static event LogMessageHandler OnLog
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add	{ _onLogHandler += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove	{ _onLogHandler -= value; }
		}

		private static LogProgressHandler _onProgressHandler;				// event
		public static event LogProgressHandler OnProgress
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add	{ _onProgressHandler += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove	{ _onProgressHandler -= value; }
		}
		#endregion

		#region Initialization Code
		private static bool _Initialized = false;
		public static bool IsInitialized 
		{
			get	{ return _Initialized; }
		}

		private static TextWriterTraceListener _traceListener = null;
		private static FileStream _traceListenterStream;
		private static void InitializeTraceListener(string fileName)
		{
			// Append mode keeps earlier entries, and FileShare.ReadWrite lets other processes read
			// or write the file while it is open.
			_traceListenterStream = new FileStream(fileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
			_traceListener = new TextWriterTraceListener(_traceListenterStream, "ixneVio.LogMan.DefaultTraceListener");
		}

		public static void Initialize()
		{
			if (IsInitialized)
				return;

			// Do Initialization here!
			string s = ConfigurationSettings.AppSettings["LogMan.LogFileName"];
			if (s != null && s.Length > 0)
				LogFileName = s;
			InitializeTraceListener(LogFileName);
			Trace.Listeners.Add(_traceListener);

			// AutoFlush pushes each line to the file as soon as it is written.
			Trace.AutoFlush = true;
			_Initialized = true;
		}
		#endregion

		#region public Part
		// Main logging entry point
		public static void Log(LogMsgType ct, string msg, params object[] args)
		{
			Log(ct, string.Empty, string.Empty, msg, args);
		}

		public static void Log(LogMsgType ct, string module, string action, string msg, params object[] args)
		{
			string text;
			try
			{
				text = string.Format(msg, args);
			}
			catch (FormatException e)
			{
				// Only FormatException is caught here, so other exceptions from formatting reach
				// the caller.
				text = msg + " Formatting Error: " + e.Message;
			}
			// Entries logged this way always have indent 0.
			LogEntry l = new LogEntry(ct, module, action, text, 0);
			Log(l);
		}

		// 
		public static void Log(ILogEntry entry)
		{
			string logLine;
			// The lock covers lazy initialization and the write, so lines from different threads
			// do not interleave and initialization runs once.
			lock (typeof(LogMan))
			{
				if (!IsInitialized)
					Initialize();
				
				logLine = entry.ToString();
				Trace.WriteLine(logLine);
				
			}
			// Handlers are raised outside the lock with a null sender; an exception from a handler
			// reaches the caller of Log.
			FireOnLog(entry);
		}
		#endregion

		#region helper functions
		private static void FireOnLog(ILogEntry entry)
		{
			if (_onLogHandler == null)
				return;

			// Emit delegate
			LogMessageEventArgs e = new LogMessageEventArgs(entry);
			_onLogHandler(null, e);
		}
		#endregion

		public static void RotateLog(string rotateLogFileName)
		{
			lock (typeof(LogMan))
			{
				Trace.Flush();
				Trace.Listeners.Remove(_traceListener);
				// The listener and its stream must be closed before the file can be moved.
				_traceListener.Close();
				_traceListenterStream.Close();
				
				try
				{
					File.Move(LogFileName, rotateLogFileName);
				}
				finally
				{
					// re-establish listener
					InitializeTraceListener(LogFileName);
					Trace.Listeners.Add(_traceListener);
				}
			}
		}

		#region static upcalls

		public static LogContext CreateLogContext(string module, string function)
		{
			// Initialize returns at once when it has already run.
			Initialize();
			return new LogContext(module, function);
		}


		public static void ProgressChanged(LogContext lc, ProgressInfo info)
		{
			if (_onProgressHandler != null) 
			{
				LogProgressEventArgs e = 
					new LogProgressEventArgs(lc, info);

				// The event args carry only the context and the ProgressInfo, not the percent or
				// name.
				_onProgressHandler(lc, e);
			}
		}
		#endregion static upcalls

		#region static global logging
		
		public static void LogDebug(string msg, params object[] args)
		{
			Log(LogMsgType.Debug, msg, args);
		}
		
		public static void LogTrace(string msg, params object[] args)
		{
			Log(LogMsgType.Trace, msg, args);
		}

		public static void LogInfo(string msg, params object[] args)
		{
			Log(LogMsgType.Info, msg, args);
		}
		
		public static void LogWarning(string msg, params object[] args)
		{
			Log(LogMsgType.Warning, msg, args);
		}

		public static void LogError(string msg, params object[] args)
		{
			Log(LogMsgType.Error, msg, args);
		}

		public static void LogCritical(string msg, params object[] args)
		{
			Log(LogMsgType.Critical, msg, args);
		}

		public static void LogFatal(string msg, params object[] args)
		{
			Log(LogMsgType.Fatal, msg, args);
		}
		#endregion static global logging	
	}
}
