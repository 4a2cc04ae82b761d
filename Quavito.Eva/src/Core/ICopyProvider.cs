namespace Quavito.Eva.Core
{
	/// <summary>
	/// Provides support for copying an object onto another.
	/// </summary>
	public interface ICopyProvider
	{
		/// <summary>
		/// Copies this object onto the specified <paramref name="target"/>.
		/// </summary>
		/// <param name="target">The object to copy to.</param>
		void CopyTo(object target);
	}
}
