using Quavito.Eva.Attributes;
using Quavito.Eva.Core;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Provides support for returning format strings specific to a
	/// given object and FormatType enumeration.
	/// </summary>
	[RepositoryObjectType(Constants.ObjectName, typeof(RepositoryFormatStringProvider))]
	public interface IFormatStringProvider
	{
		/// <summary>
		/// Gets the format string for a given object and
		/// FormatType enumeration.
		/// </summary>
		/// <param name="type">A FormatType enumeration.</param>
		/// <returns>The format string.</returns>
		string GetFormatString(FormatType type, object instance);
	}
}
