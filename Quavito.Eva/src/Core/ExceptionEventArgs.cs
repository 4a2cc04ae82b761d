/*
 * Wraps an exception raised to event handlers. A handler sets Handled to report that it has dealt
 * with the error; it starts as false.
 */
using System;

namespace Quavito.Eva.Core
{
	public class ExceptionEventArgs : EventArgs
	{
		private readonly Exception _exception;
		private bool _handled;

		public ExceptionEventArgs(Exception exception)
		{
			if (exception == null)
			{
				throw new ArgumentNullException("exception");
			}

			this._exception = exception;
			this._handled = false;
		}

		public Exception Exception
		{
			get
			{
				return _exception;
			}
		}

		public bool Handled
		{
			get
			{
				return _handled;
			}
			set
			{
				_handled = value;
			}
		}
	}
}
