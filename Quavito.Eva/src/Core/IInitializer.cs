using Quavito;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Provides support for a field initialization in the framework.
	/// </summary>
	[RepositoryObjectType(Constants.ObjectName, typeof(FieldInitializer))]
	public interface IInitializer : IFieldBoundObject
	{
		/// <summary>
		/// Gets or sets the initializer type.
		/// </summary>
		InitializerType InitializerType {get;set;}

		/// <summary>
		/// Initializes the value based on the object's type.
		/// </summary>
		object GetValue(object instance);
	}
}
