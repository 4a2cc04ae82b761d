/*
 * Declares a disposable transaction with state flags and the operations commit, upgrade, rollback
 * and forced rollback.
 */
using System;

namespace Quavito.Eva.Core
{
	public interface ITransaction : IDisposable
	{
		bool IsTopLevelTransaction{get;}

		TXType TransactionType{get;}

		bool IsCompleted{get;}

		bool IsRunning{get;}

		bool IsForcedRollback{get;}

		bool IsReadOnly{get;}

		void Commit();

		void Upgrade();

		void Rollback();

		void ForceRollback();
	}
}
