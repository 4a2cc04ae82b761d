using System;

namespace Quavito.Goma.Attributes
{
	/// <summary>
	/// Scope for which cached data stays valid.
	/// </summary>
	public enum CacheStrategyType
	{
		/// <summary>
		/// Will cache data only through the current Context (and its transactions) in the memory of the current AppDomain.
		/// </summary>
		Context,

		/// <summary>
		/// Will cache data until a specified timestamp in the memory of the current AppDomain.
		/// </summary>
		Timed,
		
		/// <summary>
		/// Will cache data only through the current transaction (and its subtransactions) in the memory of the current AppDomain.
		/// </summary>
		Transaction
	}
}
