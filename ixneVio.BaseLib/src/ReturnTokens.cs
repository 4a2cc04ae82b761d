using System;

namespace ixneVio.BaseLib
{
	/// <summary>
	/// Specifies optional return tokens.
	/// </summary>
	[Flags]
	public enum ReturnTokens
	{
		Standard = 0,
		/// <summary>
		/// Return whitespace tokens, which normally are just skipped.
		/// </summary>
		ReturnWhitespace = 0x1,
		/// <summary>
		/// Returns the UNA service string advice as a token instead of consuming it quietly.
		/// </summary>
		ReturnUNA = 0x2
	}
}
