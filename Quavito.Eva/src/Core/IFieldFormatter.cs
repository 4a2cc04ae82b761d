using Quavito.Eva;
using Quavito.Eva.Core;
using Quavito.Eva.Attributes;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Provides support for delegating a value from an <see cref="IMetaField"/>
	/// into a string representation.
	/// </summary>
	[RepositoryObjectType(Constants.ObjectName, typeof(RepositoryFieldFormatter))]
	public interface IFieldFormatter : IFormatter, IFieldBoundObject
	{
		/// <summary>
		/// Gets the string representation of this field.
		/// </summary>
		/// <param name="formatType">The formatting type.</param>
		/// <param name="value">The field value to be formatted.</param>
		/// <returns>The formatted string.</returns>
		string FormatValue(FormatType formatType, object value);
	}
}
