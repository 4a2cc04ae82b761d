using System;
using System.Diagnostics;

namespace Quavito.Services.Tracing
{
	/// <summary>
	/// Using this class you can trace entering and leaving a scope
	/// </summary>
	public class ScopeTrace : System.IDisposable
	{
		/// <summary>
		/// Called when the class is instantiated
		/// </summary>
		/// <param name="doTrace">bool</param>
		/// <param name="traceMessage">string</param>
		public ScopeTrace(bool doTrace,string traceMessage)
		{
			//if we're tracing
			if (doTrace)
			{
				//to save writing the entering value
				_traceMessage = traceMessage;
				//record that we are tracing
				_doTrace = doTrace;
				//write the entering message
				Trace.WriteLine("Enter: " + _traceMessage);
			}
		}
		/// <summary>
		/// Called by the calling object right before it is
		/// being disposed
		/// </summary>
		public void CloseExplicit() 
		{
			//are we tracing?
			if (_doTrace) 
			{
				//write the exiting message
				Trace.WriteLine("Exit (explicit): " + _traceMessage);
				// Cleared so a following Dispose does not write a second exit line.
				_doTrace = false;
			}
		}
		/// <summary>
		/// Called when the object is disposed
		/// </summary>
		void IDisposable.Dispose()
		{
			//are we tracing?
			if (_doTrace)
			{
				//write the exiting message
				Trace.WriteLine("Exit: " + _traceMessage);
				// Cleared so repeated Dispose calls write only one exit line.
				_doTrace = false;
			}
		}
		/// <summary>
		/// Write a line in the body of a method
		/// </summary>
		/// <param name="message">string</param>
		public void WriteLine(string message)
		{
			//are we tracing?
			if (_doTrace)
			{
				//write the message
				QuavitoTrace.WriteLine(message);
			}
		}


		/// <summary>
		/// Holds the message sent on instantiation
		/// </summary>
		private string _traceMessage;
		/// <summary>
		/// Keeps track of whether or not we're currently tracing
		/// </summary>
		private bool _doTrace = false;
	}
}
