namespace ixneVio.BaseLib.AnsiX12
{
	/// <summary>
	/// Defines the possible values of the current parser.
	/// </summary>
	/// <seealso cref="TokenType"/>
	internal enum ParserState
	{
		/// <summary>
		/// X12 has no UNA state, so its values are one lower than the EDIFACT ParserState values.
		/// </summary>
		None = 0,
		StartSegment = 1,
		StartDataElement = 2,
	}
}
