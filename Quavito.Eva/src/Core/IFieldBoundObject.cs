namespace Quavito.Eva.Core
{
	/// <summary>
	/// Provides support for an object to be bound to an
	/// <see cref="IMetaField"/>.
	/// </summary>
	public interface IFieldBoundObject : IApplicationBoundObject
	{
		/// <summary>
		/// Gets the <see cref="IMetaField"/> instance that
		/// owns this instance.
		/// </summary>
		IMetaField MetaField {get;}
	}
}
