namespace Quavito.Eva.Core
{
	/// <summary>
	/// Provides support for delegating an instance of an <see cref="IMetaClass"/>
	/// into a string representation.
	/// </summary>
	public interface IClassFormatter : IFormatter, IClassBoundObject
	{
	}
}
