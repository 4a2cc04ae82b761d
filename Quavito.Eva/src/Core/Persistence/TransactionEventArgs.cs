/*
 * Base event data naming a context and whether a read or a write transaction is needed; the two
 * Require properties are always opposites, both derived from the one flag passed in.
 */
using System;

namespace Quavito.Eva.Core.Persistence
{
	public class TransactionEventArgs : EventArgs
	{
		private readonly Context _context;
		private readonly bool    _readTransactionMissing;

		internal TransactionEventArgs(Context context, bool readTransaction)
		{
			_context = context;
			_readTransactionMissing = readTransaction;
		}

		public Context Context
		{
			get { return _context; }
		}

		public bool RequireReadTransaction
		{
			get { return _readTransactionMissing; }
		}

		public bool RequireWriteTransaction
		{
			get { return !_readTransactionMissing; }
		}
		
	}
}
