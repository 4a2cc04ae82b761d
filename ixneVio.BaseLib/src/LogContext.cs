/*
 * Provides logging contexts that stamp each entry with a module, the current action and an indent
 * level, and pass the entry up a chain of parent contexts to LogMan at the root. Enter and Leave
 * push and pop actions on a stack and change the indent by one level each; StartProgressAction and
 * EndProgressAction wrap such a pair to time a progress phase. Log entries and progress
 * notifications travel up the parent chain first, then each context raises its own event, so root
 * handlers run before those of the context where the message started. Disposing a context unwinds
 * every action still on the stack.
 */
using System;
using System.IO;
using System.Runtime.Remoting;
using System.Diagnostics;
using System.Collections;
using System.Runtime.CompilerServices;
using ixneVio.Api;

namespace ixneVio.BaseLib
{
	public class LogContext : MarshalByRefObject, IDisposable, ILogContext, IStackableLogContext
	{
		/// <summary>
		/// Limits how many non-LogContext frames LogStackTrace writes before it stops.
		/// </summary>
		private static int s_MaxStackStrace = 5;
		#region ILogContext membersby level conditional

		// create a new stackable context
		public LogContext()
		{
			_Module = string.Empty;
			_Action = string.Empty;
		}

		public LogContext(IStackableLogContext parentContext)
			: this()
		{
			_parentContext = parentContext;
		}

		/// <summary>
		/// This overload does not chain to the parameterless constructor, so the context has no
		/// parent and sends its entries straight to LogMan.
		/// </summary>
		public LogContext(string module, string action)
		{
			_Module = module;
			_Action = action;
		}

		public LogContext(IStackableLogContext parentContext, string module, string action)
			: this(module, action)
		{
			_parentContext = parentContext;
		}


		// create a new not stackable context
		public LogContext CreateLogContext(string module, string action)
		{
			// The new context has this one as parent, so its entries and progress travel through
			// this context and raise this context's events too.
			LogContext lc = CreateLogContext();
			lc.Module = module;
			lc.Action = action;
			return lc;
		}

		public virtual LogContext CreateLogContext()
		{
			return new LogContext(this);
		}

		// Module name
		string _Module;
		public string Module
		{
			get			{ return _Module;	}
			set			{ _Module = value;	}
		}

		// Action line
		string _Action;
		public string Action
		{
			get			{ return _Action;	}
			set			{ _Action = value;	}
		}

		// Indention
		int _indent;
		public int Indent
		{
			get			{ return _indent;   }
			set
			{
				_indent = value;
				// Each level gives two spaces, e.g. Indent 3 gives six spaces; zero or negative
				// values give an empty string.
				if (_indent > 0)
					_indentString = new string(' ', _indent * 2);
				else
					_indentString = string.Empty;
			}
		}
		string _indentString = string.Empty;
		public string IndentString
		{
			get			{ return _indentString; }
		}

		private LogMessageHandler _logMessageHandler;
		public event LogMessageHandler OnLogMessage	
		{
			// Synchronized accessors lock the instance, so concurrent subscribe and unsubscribe
			// calls do not lose handlers.
			[MethodImpl(MethodImplOptions.Synchronized)] add	{ _logMessageHandler += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove	{ _logMessageHandler -= value; }
		}

		//
		// Progress Reporting
		//
		private LogProgressHandler _progressHandler;				// event
		public event LogProgressHandler OnProgress	
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add	{ _progressHandler += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove	{ _progressHandler -= value; }
		}

		private int _ProgressMin;
		private int _ProgressMax;
		private int _Progress;
		private int _ProgressPercent;
		private long _ProgressStartTS;
		public void StartProgressAction(string name)
		{
			StartProgressAction(name, 0, 100);
		}

		public void StartProgressAction()
		{
			StartProgressAction(Action);
		}

		public void StartProgressAction(int min, int max)
		{
			StartProgressAction(Action, min, max);
		}

		/// <summary>
		/// Must be paired with EndProgressAction, since the Enter here pushes an action that
		/// EndProgressAction's Leave pops.
		/// </summary>
		public void StartProgressAction(string name, int min, int max)
		{
			_ProgressMin = min;
			_ProgressMax = max;
			_Progress = min;
			_ProgressPercent = 0;
			// Ticks are 100-nanosecond units; EndProgressAction turns the difference into seconds.
			_ProgressStartTS = DateTime.Now.Ticks;

			Enter("PA ["+name+"]");
			LogInfo("Starting progress counter. Min={0}, Max={1}", min, max);
			InternalProgressChanged(ProgressInfo.Start, _ProgressPercent, name);
		}

		public void EndProgressAction()
		{
			// Dividing by ten million gives seconds, e.g. 25,000,000 ticks gives 2.5.
			double tw = (DateTime.Now.Ticks - _ProgressStartTS) / 10000000.0;
			LogInfo("Ending progress counter. Execution took {0}s", tw.ToString());
			Leave();
			InternalProgressChanged(ProgressInfo.End);
		}

		// Progress in the context Min-Max
		public int Progress
		{
			get	{ return _Progress; }
			set
			{
				_Progress = value;
				// The percentage is taken against max alone, e.g. max 200 and Progress 50 give (50
				// / 200) * 100 = 25, cut to an int.
				ProgressPercent = (int)((float)_Progress/(float) _ProgressMax * 100f);
			}
		}

		// Percent 0-100
		public int ProgressPercent
		{
			get	{ return _ProgressPercent; }
			set	
			{
				// The notification fires only when the value actually changes, so repeated equal
				// values stay silent.
				bool hasChanged = (_ProgressPercent != value);
				_ProgressPercent = value;
				if (hasChanged)
					InternalProgressChanged(ProgressInfo.PercentChanged, _ProgressPercent, null);
			}
		}

		/// <summary>
		/// The parent chain is served first, with only pi handed on to LogMan at the root; this
		/// context's own handlers then get the percent and name as well.
		/// </summary>
		public virtual void InternalProgressChanged(ProgressInfo pi, int percent, string name)
		{
			// delegate to parent 
			if (_parentContext != null)
				_parentContext.InternalProgressChanged(pi, percent, name);
			else
				LogMan.ProgressChanged(this, pi);

			if (_progressHandler != null)
				_progressHandler(this, new LogProgressEventArgs(this, pi, percent, name));
		}

		public virtual void InternalProgressChanged(ProgressInfo pi)
		{
			InternalProgressChanged(pi, 0, string.Empty);
		}

		//
		// Nested contexts
		//
		public void Enter(string action)
		{
			LogEnter(action);
		}

		public void LogEnter(string action)
		{
			// The previous action is saved so Leave can restore it, and the Enter line is logged
			// at the old indent before the increment.
			_actionStack.Push(Action);
			Action = action;
			LogTrace("Enter {0}", Action);
			Indent++;
		
		}

		public bool Leave()
		{
			return LogLeave();
		}

		public bool LogLeave()
		{
			// Returns false on an empty stack so callers such as Dispose can tell when nothing is
			// left to unwind.
			if (_actionStack.Count == 0)
				return false;

			Action = _actionStack.Pop() as string;
			Indent--;
			// The Leave line carries the restored action and the already reduced indent.
			LogTrace("Leave {0}", Action);
			return true;
		}

		//
		// logging in any level
		//
		public void Log(LogMsgType logLevel, string msg, params object[] args)
		{
			DoLog(logLevel, msg, args);
		}

		//
		// Debug level logging
		//
		public void Debug(string msg, params object[] args)
		{
		}

		/// <summary>
		/// Calls to this method are removed from callers built without DEBUG defined, so no entry
		/// is even created.
		/// </summary>
		[Conditional("DEBUG")]	   // to be able to turn off debug logging
		public void LogDebug(string msg, params object[] args)
		{
			DoLog(LogMsgType.Debug, msg, args);
		}
		//
		// Trace level logging
		//
		public void Trace(string msg, params object[] args)
		{
			this.LogTrace(msg, args);
		}

		public void LogTrace(string msg, params object[] args)
		{
			DoLog(LogMsgType.Trace, msg, args);
		}
		//
		// Informational logging
		//
		public void Info(string msg, params object[] args)
		{
			this.LogInfo(msg, args);
		}
		
		public void LogInfo(string msg, params object[] args)
		{
			DoLog(LogMsgType.Info, msg, args);
		}
		// 
		// Info with general structure. LogContexts will automatically produce FORM Feeds for every 
		// context. Structure messages must start with "================" 
		public void Struct(string msg, params object[] args)
		{
			this.LogStruct(msg, args);
		}

		public void LogStruct(string msg, params object[] args)
		{
			DoLog(LogMsgType.Struct, msg, args);
		}

		//
		// User warnings that might not abort execution:
		public void Warning(string msg, params object[] args)
		{
			this.LogWarning(msg, args);
		}

		public void LogWarning(string msg, params object[] args)
		{
			DoLog(LogMsgType.Warning, msg, args);
		}
		//
		// User error. Serious errors that usually abort the execution of the operation
		//
		public void Error(string msg, params object[] args)
		{
			this.LogError(msg, args);
		}

		public void LogError(string msg, params object[] args)
		{
			DoLog(LogMsgType.Error, msg, args);
		}

		//
		// User errors that cannot be cured. System integrity is obsolete.
		//
		public void Critical(string msg, params object[] args)
		{
			this.LogCritical(msg, args);
		}

		public void LogCritical(string msg, params object[] args)
		{
			DoLog(LogMsgType.Critical, msg, args);
		}
		//
		// Fatal. execution will be terminated unexpectedly (Access Violation, Program Errors etc.)
		//
		public void Fatal(string msg, params object[] args)
		{
			this.LogFatal(msg, args);
		}

		public void LogFatal(string msg, params object[] args)
		{
			DoLog(LogMsgType.Fatal, msg, args);
		}

		//
		// Exception
		//
		public void Exception(Exception e)
		{
			this.LogException(e);
		}

		public void LogException(Exception e)
		{
			// If logging the exception itself throws, one Fatal entry is attempted and any further
			// failure is swallowed, so this method does not throw from its logging.
			try
			{
				DoLog(LogMsgType.Error, "Exception: {0}", e.Message);
				if (e.InnerException != null)
					DoLog(LogMsgType.Error, "  -->Inner: {0}", e.InnerException.Message);
			}
			catch (Exception)
			{
				try
				{
					DoLog(LogMsgType.Fatal, "Unable to log excption: {0}", e.Message);
				}
				catch {}
			}
		}

		[Conditional("DEBUG")]
		private void LogExceptionEx(Exception e)
		{
			DoLog(LogMsgType.Debug, "  ExceptionSource: {0}", e.Source);
			DoLog(LogMsgType.Debug, "  ExceptionTarget: {0}", e.TargetSite);
			if (e.StackTrace != null && e.StackTrace != string.Empty)
			{
				// The first non-empty stack line is labelled ExceptionStack and the rest are
				// marked with an arrow; empty lines are skipped and not counted.
				string[] ls = e.StackTrace.Split('\n');
				int i = 0;
				foreach (string l in ls)
				{
					if (l != null && l != string.Empty)
					{
						if (i == 0)
							DoLog(LogMsgType.Debug, "  ExceptionStack: {0}", l.Trim());
						else
							DoLog(LogMsgType.Debug, "    -> {0}", l.Trim());

						i++;
					}
				}
			}
		}

		private void LogStackTrace()
		{
			StackTrace st = new StackTrace();
			int j = 0;
			// Frame 0 is this method, and frames declared in LogContext are skipped, so only
			// outside callers count toward the limit.
			for (int i=1; i<st.FrameCount; i++) 
			{
				StackFrame sf = st.GetFrame(i);
				System.Reflection.MethodBase methodBase = sf.GetMethod();

				if (methodBase.DeclaringType != typeof(LogContext)) 
				{
					// With the limit of five, the sixth outside frame logs the truncation note
					// with its frame index instead of its details.
					if (++j > s_MaxStackStrace)
					{
						DoLog(LogMsgType.Error, "    StackTrace truncated at {0} of {1}", i, st.FrameCount);
						return;
					}
					DoLog(LogMsgType.Error, "    File {0}, Line {1}, Method {2}", sf.GetFileName(), sf.GetFileLineNumber(),
						methodBase.Name);
				}
			}
		}

		//
		//  Actual Logging
		// 
		protected virtual void DoLog(LogMsgType lt, string msg, params object[] args) 
		{
			string s = null;

			try 
			{
				// Any formatting exception keeps the raw text with the error appended, so a bad
				// format string never loses the message.
				s = string.Format(msg, args);
			}
			catch (Exception e) 
			{
				s = msg + " Formatting Error: " + e.Message;
			}

			LogEntry le = new LogEntry(lt, Module, Action, s, Indent);
			InternalLog(le);
		}

		public virtual void InternalLog(ILogEntry entry)
		{
			// delegate logs to parent context
			if (_parentContext != null)
				_parentContext.InternalLog(entry);
			else
				LogMan.Log(entry);

			FireLogMessage(entry);
		}

		private void FireLogMessage(ILogEntry e)
		{
			if (_logMessageHandler == null)
				return;

			// Emit delegate. Avoid handlers, which are misbehaving (by throwing an exception).
			object[] args = new object[2];
			args[0] = this;
			args[1] = new LogMessageEventArgs(e);

			// GetInvocationList returns a copy, so removing a handler inside the loop does not
			// disturb the iteration.
			foreach (Delegate handler in _logMessageHandler.GetInvocationList()) 
			{
				try 
				{
					handler.DynamicInvoke(args);
				}
				catch (Exception ex) 
				{
					// A handler that throws is unsubscribed before the error is logged, so the
					// Error call here does not reach it again.
					_logMessageHandler -= handler as LogMessageHandler;
					Error("Removing buggy client: {0}", ex.Message);
				}
			}
		}

		// 
		// IDisposable implementation
		//
		public void Dispose()
		{
			// Calls Leave until the stack is empty, writing one Leave trace line for each action
			// still open.
			do 
			{
			} while (Leave());
		}
		#endregion

		/// <summary>
		/// Holds the previous Action values as strings in push order; Enter and Leave keep it in
		/// step with Indent.
		/// </summary>
		private Stack _actionStack = new Stack();
		private IStackableLogContext _parentContext;
	}
}
