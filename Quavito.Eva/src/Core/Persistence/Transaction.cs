using System;

using Quavito.Eva.Core.Persistence.Caching;
using Quavito.Eva.Core.Persistence.Common;
using Quavito.Services.Exceptions;

namespace Quavito.Eva.Core.Persistence
{
	/// <summary>
	/// Defines a transaction.
	/// </summary>
	public class Transaction : Eva.Core.Transaction
	{
		private bool _changeSetTransaction;
		private ChangedData _changedData;
		private Eva.Core.Persistence.Caching.TransactionCache _transactionCache;
		private Eva.Core.Persistence.Caching.CacheManager _cacheManager;

		// OVERRIDE:

		protected override void OnCommit()
		{
			if (GomaTrace.TransactionChangeSetSwitch.TraceVerbose)
			{
				GomaTrace.WriteLine("Transaction.Commit");
			}

			// Only the current, innermost transaction may commit; committing an outer one while an
			// inner one is active throws.
			if (_changedData != _changedData.ChangedDataManager.CurrentChangedData)
			{
				throw new Exception(
					ExceptionType.DuplicateElement, (int)TransactionExceptionType.NotTopMost,
					"Commit called on an invalid transaction (e.g. an inner transaction is active)");
			}

			try
			{
				_changedData.Commit(this);
			}
			catch (System.Exception ex)
			{
				if (GomaTrace.TransactionChangeSetSwitch.TraceError)
				{
					GomaTrace.WriteLine("GMA: Commit Exception: " + ex.ToString());
				}

				// NOTE: Some exceptions require operations on changedata
				// while most not! The goal is to flex only changed objects
				// that have change (applied and removed) or reload objects
				// that have not changed (only in case of exceptions that
				// show that it's nessecary).
				InternalRollback(!_changeSetTransaction);
				// Marks the transaction completed before rethrowing, so Commit cannot be retried
				// on it.
				base.OnRollback();

				throw;
			}

			// Only the top-most transaction owns a cache; nested transactions leave the caches in
			// place.
			if (_transactionCache != null)
			{
				_cacheManager.Remove(_transactionCache);
				
				// QueryCaching:
				_changedData.ChangedDataManager.RemoveQueryCache();
			}

			// Cleared before completion, so Context then returns null and a later rollback skips
			// the changed data.
			_changedData = null;
			base.OnCommit();
		}

		protected override void OnRollback()
		{
			// Null after commit or rollback, in which case nothing is rolled back here.
			if (_changedData != null)
			{
				if (_changedData != _changedData.ChangedDataManager.CurrentChangedData)
				{
					// NOTE: RB should always be called by the toplevel transaction!
					throw new Exception(
						ExceptionType.DuplicateElement, (int)TransactionExceptionType.NotTopMost,
						"Rollback called on an invalid transaction (e.g. an inner transaction is active)");
				}
			
				// InternalRollback also completes the transaction through base.OnRollback.
				InternalRollback(true);
			}
		}

		public Context Context
		{
			get
			{
				if (_changedData == null)
				{
					return null;
				}
				return _changedData.ChangedDataManager.Context;
			}
		}

		private void InternalRollback(bool rollbackChangedData)
		{
			if (GomaTrace.TransactionChangeSetSwitch.TraceVerbose)
			{
				GomaTrace.WriteLine("Transaction.Commit");
			}

			if (_changedData != null)
			{
				if (rollbackChangedData)
				{
					_changedData.Rollback(this);
				}

				// Remove transaction cache
				if (_transactionCache != null)
				{
					_cacheManager.Remove(_transactionCache);

					// QueryCaching:
					_changedData.ChangedDataManager.RemoveQueryCache();
				}

				_changedData = null;
			}
			base.OnRollback();
		}

		/// <summary>
		/// Create a new transaction out of a ChangedData object
		/// </summary>
		/// <param name="cacheManager"></param>
		/// <param name="access"></param>
		/// <param name="changedData"></param>
		/// <param name="changeSetTransaction"></param>
		internal Transaction(
			CacheManager cacheManager,
			TXType access,
			ChangedData changedData,
			bool changeSetTransaction)
			: base(access, changedData.TopMostTransaction == null)
		{
			if (GomaTrace.TransactionChangeSetSwitch.TraceVerbose)
			{
				GomaTrace.WriteLine("Transaction Constructor");
			}

			_changedData = changedData;
			// Registration must come before the TopMostTransaction check below.
			_changedData.ChangedDataManager.SetCurrentTransaction(this);
			_changedData.Transaction = this;

			_cacheManager = cacheManager;
			// Only the top-most transaction creates a cache; it is removed again on commit or
			// rollback.
			if (_changedData.TopMostTransaction == this)
			{
				_transactionCache = new TransactionCache();
				_cacheManager.Add(_transactionCache);
			}

			_changeSetTransaction = changeSetTransaction;
			// Runs for every transaction, nested or not.
			_cacheManager.StartTransaction();
		}
	}
}
