using Quavito.Eva.Attributes;
using Quavito.Eva.Core;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Provides support for converting an object's value to a string
	/// representation.
	/// </summary>
	public interface IFormatter
	{
		/// <summary>
		/// Formats the specified <paramref name="value"/>.
		/// </summary>
		/// <param name="formatType">The format type.</param>
		/// <param name="value">The value to be formatted.</param>
		/// <returns>The formatted value.</returns>
		string Format(FormatType formatType, object value);
	}
}
