/*
 * Guard that raises the context's transaction-could-be-closed event: CloseWithException raises it
 * with the exception and clears the context, so a later Dispose does nothing, while disposing
 * without it raises the event with null.
 */
using System;

namespace Quavito.Eva.Core.Persistence
{
	internal class TransactionMissingEventResult : IDisposable
	{
		private Context _context;

		public TransactionMissingEventResult(Context context)
		{
			_context = context;
		}

		public void CloseWithException(System.Exception ex)
		{
			_context.RaiseTransactionCouldBeClosed(ex);
			_context = null;
		}

		public void Dispose()
		{
			if (_context != null)
			{
				_context.RaiseTransactionCouldBeClosed(null);
			}
		}
	}
}
