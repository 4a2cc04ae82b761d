using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace Quavito.Services.Tracing
{
	/// <summary>
	/// Static tracing API that writes formatted lines to the trace listeners.
	/// </summary>
	public class QuavitoTrace
	{
		private const string LogTag = "-quavito- tag:029B1A3BD86E0";

		/// <summary>
		/// Increases the indentation of the trace lines
		/// </summary>
		public static int IncrIndent()
		{
			// Indentation is a single static counter shared by all threads.
			_indent++;
			return _indent;
		}

		/// <summary>
		/// Decreases the indentation of the trace lines
		/// </summary>
		public static int DecrIndent()
		{
			// Never drops below zero, so unbalanced decrements are ignored.
			if (_indent > 0)
			{
				_indent--;
			}
			return _indent;
		}

		/// <summary>
		/// Write a trace line on behalf of the calling assembly
		/// </summary>
		/// <param name="message">string</param>
		public static void WriteLine(string message)
		{
			try
			{
				// GetCallingAssembly reports the assembly that called this overload; any failure
				// is swallowed so tracing never throws to callers.
				Assembly caller = Assembly.GetCallingAssembly();
				WriteLine(message, "", caller.FullName);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Write a trace line with a category on behalf of the calling assembly
		/// </summary>
		/// <param name="message">string</param>
		/// <param name="category">string</param>
		public static void WriteLine(string message, string category)
		{
			try
			{
				Assembly caller = Assembly.GetCallingAssembly();
				WriteLine(message, category, caller.FullName);
			}
			catch
			{
			}
		}

		internal static void WriteLine(string message, string category, string assemblyFullName)
		{
			if (_indent > 0)
			{
				// Two spaces per indent level; level 3 prefixes six spaces.
				message = new string(' ', _indent * 2) + message;
			}
			string threadId;
			string processId;
			string memory;
			if (TraceLevel.Level >= System.Diagnostics.TraceLevel.Info)
			{
				Process process = Process.GetCurrentProcess();
				threadId = Thread.CurrentThread.GetHashCode().ToString();
				processId = process.Id.ToString();
				if (TraceLevel.TraceVerbose)
				{
					memory = process.PrivateMemorySize.ToString();
				}
				else
				{
					memory = "<hidden>";
				}
				// Semicolons separate the fields of the trace line, so they are replaced in free
				// text to keep the fields parseable.
				message = message.Replace(';', ':');
				category = category.Replace(';', ':');
			}
			else
			{
				memory = "<hidden>";
				processId = "<hidden>";
				threadId = "<hidden>";
			}
			string traceLine = DateTime.Now.ToString("yyyy.MM.dd-HH:mm:ss.ff ; ")
				+ category + " ; " + message + " ; " + assemblyFullName + " ; "
				+ processId + " ; " + threadId + "; mem: ; " + memory + ";" + LogTag;
			Trace.WriteLine(traceLine);
			Trace.Flush();
		}

		/// <summary>
		/// Provides the switch that controls the trace level
		/// </summary>
		public static QuavitoTraceSwitch TraceLevel
		{
			get
			{
				if (_traceLevel == null)
				{
					// Created lazily on first use; concurrent first calls may each create a
					// switch.
					_traceLevel = new QuavitoTraceSwitch("Quavito.Services.Tracing", "trace level", "trace level");
				}
				return _traceLevel;
			}
		}

		private static QuavitoTraceSwitch _traceLevel;
		private static int _indent = 0;
	}
}
