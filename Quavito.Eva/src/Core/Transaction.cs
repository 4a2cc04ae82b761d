using System;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Defines a transaction.
	/// </summary>
	public class Transaction : ITransaction
	{
		protected internal Transaction(TXType transactionType, bool isTopLevelTransaction)
		{
			_transactionType = transactionType;
			_isTopLevelTransaction = isTopLevelTransaction;
		}

		/// <summary>
		/// Type of transaction
		/// </summary>
		private TXType _transactionType;

		/// <summary>
		/// Set once by the creator; the persistence subclass passes true when no top-most
		/// transaction exists yet.
		/// </summary>
		private bool _isTopLevelTransaction;

		/// <summary>
		/// True when the transaction is committed. 
		/// This triggers the db transaction commit. 
		/// Note that "committed" does not imply "completed", 
		/// "completed" is closing the transaction both with commit and 
		/// with rollback. The have been following where "completed" has 
		/// the meaning of "committed" and thus does not close the transaction 
		/// correctly in case of rollback.
		/// </summary>
		private bool _isCommitted = false;

		/// <summary>
		/// True when the transaction is completely done.
		/// This is true when the transaction has been committed or rolled back.
		/// </summary>
		private bool _isCompleted = false;

		/// <summary>
		/// Set to true by ForceRollback().
		/// </summary>
		private bool _isForcedRB = false;

		///////////////////
		// PUBLIC MEMBER //
		///////////////////

		~Transaction()
		{
			// An abandoned transaction is settled through Dispose: write and forced-rollback
			// transactions roll back, all others commit.
			Dispose();
		}

		public bool IsTopLevelTransaction
		{
			get { return _isTopLevelTransaction; }
		}

		public TXType TransactionType
		{
			get { return _transactionType; }
		}

		public bool IsReadOnly
		{
			// Every type except Write counts as read-only, including UpgradeRead and
			// CommitValidate.
			get { return (this.TransactionType != TXType.Write); }
		}

		/// <summary>
		///  Commits all updates on the database.
		///  
		///  Note:
		///  If the transaction is in forced rollback mode, 
		///  this method will call ForcedRollback!
		/// </summary>
		public void Commit()
		{
			if (this.IsCompleted)
			{
				throw new InvalidOperationException(
					"Can not Commit completed transaction.");
			}

			// A forced rollback turns Commit into Rollback without raising an error.
			if (this.IsForcedRollback)
			{
				Rollback();
				return;
			}

			OnCommit();
		}

		public void Upgrade()
		{
			if (this.IsCompleted)
			{
				throw new InvalidOperationException(
					"Can not Upgrade completed transaction.");
			}

			// Only UpgradeRead can be upgraded. OnUpgrade changes the type to Write, so a second
			// Upgrade throws.
			if (this.TransactionType != TXType.UpgradeRead)
			{
				throw new InvalidOperationException("Can not Upgrade transaction of type '" + Enum.GetName(typeof(TXType), this.TransactionType) + "'."); 
			}

			OnUpgrade();
		}

		/// <summary>
		///  Rolls back all updates since the transaction was started.
		/// </summary>
		public void Rollback()
		{
			// Rollback on a completed transaction does nothing, while Commit on one throws.
			if (!this.IsCompleted)
			{
				OnRollback();
			}
		}

		public void ForceRollback()
		{
			if (this.IsCompleted)
			{
				throw new InvalidOperationException(
                    "Can not force completed transaction to rollback.");
			}

			// Only marks the transaction; the rollback happens at the next Commit, Rollback or
			// Dispose.
			OnForceRollback();
		}

		public bool IsCompleted
		{
			get { return _isCompleted; }
		}

		public bool IsRunning
		{
			get { return (!this.IsCompleted); }
		}

		public bool IsForcedRollback
		{
			get { return _isForcedRB; }
		}

		public void Dispose()
		{
			if (!this.IsCompleted)
			{
				// Unfinished writes are discarded; read transactions are committed.
				if (TransactionType == TXType.Write ||
					IsForcedRollback)
				{
					Rollback();
				}
				else
				{
					Commit();
				}
			}
			GC.SuppressFinalize(this);
		}

		//////////////////
		// PROTECTED AREA //
		//////////////////

		/// <summary>
		/// True when the transaction is committed. 
		/// This triggers the db transaction commit. 
		/// Note that "committed" does not imply "completed", 
		/// "completed" is closing the transaction both with commit and 
		/// with rollback. The have been following where "completed" has 
		/// the meaning of "committed" and thus does not close the transaction 
		/// correctly in case of rollback.
		/// </summary>
		protected bool IsCommitted
		{
			get { return _isCommitted; }
		}

		protected virtual void OnCommit()
		{
			_isCommitted = true;
			_isCompleted = true;
			// A completed transaction no longer needs its finalizer.
			GC.SuppressFinalize(this);
		}

		protected virtual void OnRollback()
		{
			_isCommitted = false;
			_isCompleted = true;
			GC.SuppressFinalize(this);
		}

		protected virtual void OnForceRollback()
		{
			_isForcedRB = true;
		}

		protected virtual void OnUpgrade()
		{
			_transactionType = TXType.Write;
		}

		protected internal void SetCommitMode()
		{
			// CommitValidate counts as read-only for IsReadOnly.
			_transactionType = TXType.CommitValidate;
		}
	}
}
