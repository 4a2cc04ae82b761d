namespace ixneVio.BaseLib
{
	/// <summary>
	/// Defines the possible values of the current parser.
	/// </summary>
	/// <seealso cref="TokenType"/>
	internal enum ParserState
	{
		/// <summary>
		/// UNA takes the implicit value 1; the explicit values after it keep StartSegment at 2.
		/// </summary>
		None = 0,
		UNA,
		StartSegment = 2,
		StartDataElement = 3,
	}
}
