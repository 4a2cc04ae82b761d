namespace Quavito.Eva.Core
{
	/// <summary>
	/// Aggregate a query computes instead of returning objects.
	/// </summary>
	public enum QueryFunctionType
	{
		/// <summary>
		/// Retrieve all objects of the query.
		/// </summary>
		Query,

		Count,

		Min,

		Max,

		Sum
	}
}
