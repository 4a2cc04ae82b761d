namespace ixneVio.BaseLib.AnsiX12
{
	/// <summary>
	/// Segment types.
	/// </summary>
    public enum SegmentType
    {
		None,
		Segment,
		/// <summary>
		/// FrameSegment sets envelope segments apart from ordinary ones.
		/// </summary>
		FrameSegment
    }
}
