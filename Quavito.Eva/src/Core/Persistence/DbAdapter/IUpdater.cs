/*
 * Declares a disposable updater that writes a row, or one column of it, where a clause matches,
 * returning an int.
 */
using System;

using Quavito.Eva.Core.Persistence.Criterions;

namespace Quavito.Eva.Core.Persistence.DbAdapter
{
	public interface IUpdater : IDisposable
	{
		int Execute(IRow row, QueryElement whereClauses);

		int Execute(IRow row, Column column, QueryElement whereClauses);
	}
}
