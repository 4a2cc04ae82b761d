namespace ixneVio.BaseLib
{
	/// <summary>
	/// Segment types.
	/// </summary>
    public enum SegmentType
    {
		/// <summary>
		/// UNSegment and UNASegment are set apart from ordinary segments.
		/// </summary>
		None,
		Segment,
		UNSegment,
		UNASegment
    }
}
