using Quavito.Eva.Attributes;
using Quavito.Eva.Core;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Provides support for returning mask strings specific to a
	/// given object and FormatType enumeration.
	/// </summary>
	[RepositoryObjectType(Constants.ObjectName, typeof(RepositoryMaskStringProvider))]
	public interface IMaskStringProvider
	{
		/// <summary>
		/// Gets the mask string for a given object and
		/// FormatType enumeration.
		/// </summary>
		/// <param name="type">A FormatType enumeration.</param>
		/// <returns>The mask string.</returns>
		string GetMaskString(FormatType type, object instance);
	}
}
