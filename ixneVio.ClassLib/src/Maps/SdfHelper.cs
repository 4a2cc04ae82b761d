using System;

namespace ixneVio.Api
{
	/// <summary>
	/// Separator helpers of the SDF readers and writer.
	/// </summary>
	public class SdfHelper
	{
		/// <summary>
		/// The SdfSeperator values are the character codes of their separators.
		/// </summary>
		public static char GetCharFromType(SdfSeperator type)
		{
			return (char)(int)type;
		}
	}
}
