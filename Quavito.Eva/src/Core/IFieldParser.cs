using Quavito;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Provides support for converting an object to a managed value
	/// for a given <see cref="IMetaField"/>.
	/// </summary>
	[RepositoryObjectType(Constants.ObjectName, typeof(RepositoryFieldParser))]
	public interface IFieldParser : IFieldBoundObject, IApplicationBoundObject
	{
		/// <summary>
		/// Parses the specified <paramref name="value"/> to an object
		/// of the type as determined by the <see cref="IFieldBoundObject.MetaField">
		/// MetaField</see>.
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
