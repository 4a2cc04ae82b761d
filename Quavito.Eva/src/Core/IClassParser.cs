namespace Quavito.Eva.Core
{
	/// <summary>
	/// Provides support for converting a string to a managed instance
	/// for a given <see cref="IMetaClass"/>.
	/// </summary>
	public interface IClassParser : IClassBoundObject
	{
		/// <summary>
		/// Parses the specified <paramref name="value"/> to an object
		/// of the type as determined by the meta-class.
		/// </summary>
		/// <param name="context">
		/// A <see cref="ParserContext"/> instance containing parsing
		/// information.
		/// </param>
		/// <param name="value">
		/// A string that represents an object to be parsed.
		/// </param>
		/// <returns>
		/// An object as represented by the string.
		/// </returns>
		object Parse(ParserContext context, string value);
	}
}
