using Quavito.Eva.Attributes;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Describes the behavior for factories that are responsible for
	/// instantiating initializers based on the MetaField attributes.
	/// </summary>
	public interface IInitializerFactory : IApplicationBoundObject
	{
		/// <summary>
		/// Instantiates services for a <see cref="IMetaField"/>.
		/// </summary>
		/// <param name="requester">The requesting MetaField.</param>
		void Instantiate( IMetaField requester);
	}
}
