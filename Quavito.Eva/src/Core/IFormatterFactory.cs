namespace Quavito.Eva.Core
{
	/// <summary>
	/// Describes the behavior for factories that are responsible for
	/// instantiating formatters based on the class and field
	/// attributes.
	/// </summary>
	public interface IFormatterFactory : IApplicationBoundObject
	{
		/// <summary>
		/// Instantiates services for a <see cref="IMetaClass"/>.
		/// </summary>
		/// <param name="requester">The requesting MetaClass.</param>
		void Instantiate( IMetaClass requester);


		/// <summary>
		/// Instantiates services for a <see cref="IMetaField"/>.
		/// </summary>
		/// <param name="requester">The requesting MetaField.</param>
		void Instantiate( IMetaField requester);
	}
}
