namespace Quavito.Eva.Core
{
	/// <summary>
	/// Summary description for ICellCache.
	/// </summary>
	public interface ICellCache
	{
		/// <summary>
		/// Tells whether cell caching is active for this cache.
		/// </summary>
		bool IsEnabled { get; }

		/// <summary>
		/// Rank of this cell cache; its meaning is left to implementers.
		/// </summary>
		int Rank { get; }
	
		// CacheLine
		object[] CacheLine(object line);

		// ClearLine
		void ClearLine(object line);

		// UpdateLine
		void UpdateLine(object line);

		// GetLineValues
		object[] GetLineValues(object line);

		// CanCache
		bool CanCache(object line);

		// IsCached
		bool IsCached(object line);
	}
}
