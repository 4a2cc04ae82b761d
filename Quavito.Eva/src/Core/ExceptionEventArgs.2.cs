using System;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Provides information when operations related to
	/// Validators throw exceptions.
	/// </summary>
	public class ExceptionEventArgs : EventArgs
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="e">The Exception that the event is raised for.</param>
		public ExceptionEventArgs(Exception e)
		{
			// A null exception is accepted, and handlers may replace it through the setter.
			_exception=e;
		}

		/// <summary>
		/// Gets the Exception instance.
		/// </summary>
		public Exception Exception {get{ return _exception; } set{_exception=value;}}

		private Exception _exception;
	}
}
