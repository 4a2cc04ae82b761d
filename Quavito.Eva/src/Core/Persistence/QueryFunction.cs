using Quavito.Eva.Core.Persistence;
using Quavito.Eva.Core.Persistence.DbAdapter;

namespace Quavito.Eva.Core.Persistence
{
	/// <summary>Describes the function which shall be executed</summary>
	public enum QueryFunction
	{
		/// <summary>
		/// Aggregate functions for function queries.
		/// </summary>
		Min,

		Max,

		Count,

		Sum
	}
}
