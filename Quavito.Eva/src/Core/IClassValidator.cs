using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Defines the behavior of validation.
	/// </summary>
	[RepositoryObjectType(Constants.ObjectName, typeof(ClassValidator))]
	public interface IClassValidator : IClassBoundObject
	{
		/// <summary>
		/// Validates the value of the specified instance.
		/// </summary>
		/// <param name="instance">
		/// The managed instance containing the field to validate.
		/// </param>
		void Validate(object instance);
	}
}
