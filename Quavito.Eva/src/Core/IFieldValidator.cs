using Quavito;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Provides support for validating a field in the framework.
	/// </summary>
	[RepositoryObjectType(Constants.ObjectName, typeof(FieldValidator))]
	public interface IFieldValidator : IFieldBoundObject, IApplicationBoundObject
	{
		/// <summary>
		/// Validates the value of the specified instance.
		/// </summary>
		/// <param name="instance">
		/// The managed instance containing the field to validate
		/// </param>
		void Validate(object instance);
	}
}
