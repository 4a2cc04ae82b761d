/*
 * Event data carrying a transaction and the exception given at construction; the context and read
 * flag come from the transaction, so a read-only transaction reports RequireReadTransaction as
 * true.
 */
using System;

namespace Quavito.Eva.Core.Persistence
{
	/// <summary>
	/// Summary description for TransactionCouldBeClosedEventArgs.
	/// </summary>
	public class TransactionCouldBeClosedEventArgs : TransactionEventArgs
	{
		private readonly Transaction _transaction;
		private readonly System.Exception _exception;

		internal TransactionCouldBeClosedEventArgs(Transaction transaction, System.Exception ex)
			: base(transaction.Context, transaction.IsReadOnly)
		{
			_transaction = transaction;
			_exception = ex;
		}

		public Transaction Transaction
		{
			get { return _transaction; }
		}

		public System.Exception Exception
		{
			get { return _exception; }
		}
	}
}
