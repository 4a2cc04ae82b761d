/*
 * Declares a disposable database deletor that runs for one row or a group of rows.
 */
using System;

namespace Quavito.Eva.Core.Persistence.DbAdapter
{
	public interface IDeletor : IDisposable
	{
		void Execute(IRows rows);

		void Execute(IRow row);
	}
}
