using Quavito.Eva.Core.Persistence;

namespace Quavito.Eva.Core.Persistence.Rdb.ChangeLog
{
	/// <summary>Describes the processing state of a changelog entry.</summary>
	public enum ChangeLogEntryState
	{
		/// <summary>State of saved context which were not evaluated.</summary>
		NotEvaluated,

		/// <summary>State of changed objects which will be commited.</summary>
		Evaluated,
		
		/// <summary>State of committed objects </summary>
		Committed
	}
}
