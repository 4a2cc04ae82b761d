using System;

namespace ixneVio.BaseLib.AnsiX12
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
	}
}
