namespace ixneVio.BaseLib
{
	/// <summary>
	/// Token types returned by the lexer ReadToken method.
	/// </summary>
	/// <remarks>Many token types are optional (Whitespace, Comment, and so on).
	/// Call SetOption to change the current tokens returned by ReadToken.  Many
	/// options are off by default.
	/// </remarks>
	public enum TokenType
	{
		None,
		Whitespace,
		SegmentTag,
		DataGroupStart,
		DataElementStart,
		DataElementValue,
		EndOfSegment,
		UNA
	}
}
