namespace Quavito.Eva.Core.Persistence
{
	/// <summary>
	/// Order of results for a query: Descending or ascending
	/// </summary>
	public enum SequenceOrder
	{
		/// <summary>Descend the results of a query</summary>
		Descend,

		/// <summary>Ascend the results of a query</summary>
		Ascend
	}
}
