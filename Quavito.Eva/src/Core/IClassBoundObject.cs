namespace Quavito.Eva.Core
{
	/// <summary>
	/// Provides support for an object to be bound to an
	/// <see cref="IMetaClass"/>.
	/// </summary>
	public interface IClassBoundObject : IApplicationBoundObject
	{
		/// <summary>
		/// Gets the <see cref="IMetaClass"/> instance that
		/// owns this instance.
		/// </summary>
		IMetaClass MetaClass {get;}
	}
}
