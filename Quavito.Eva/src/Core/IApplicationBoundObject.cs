namespace Quavito.Eva.Core
{
	/// <summary>
	/// Provides support for an object to be bound to an
	/// <see cref="Application"/>.
	/// </summary>
	public interface IApplicationBoundObject
	{
		/// <summary>
		/// Gets the <see cref="Application"/> instance that
		/// this object is bound to.
		/// </summary>
		Application Application {get;}
	}
}
