/*
 * Declares a disposable inserter for one row or many rows, optionally ignoring duplicate keys.
 */
using System;

namespace Quavito.Eva.Core.Persistence.DbAdapter
{
	public interface IInserter : IDisposable
	{
		void Execute(IRows rows);

		void Execute(IRows rows, bool ignoreDuplicateKey);

		void Execute(IRow row);
	}
}
