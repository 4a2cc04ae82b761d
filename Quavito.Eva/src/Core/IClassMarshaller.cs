namespace Quavito.Eva.Core
{
	/// <summary>
	/// Provides support for converting a managed instance to and
	/// from string representations.
	/// </summary>
	public interface IClassMarshaller : IApplicationBoundObject
	{
		/// <summary>
		/// Serializes the role or identity-determining information about
		/// an instance based on the given <paramref name="instance"/>.
		/// </summary>
		/// <param name="instance">
		/// A managed instance.
		/// </param>
		/// <returns>
		/// A string representation of the role or identity-determining information about the
		/// managed instance.
		/// </returns>
		string Serialize(object instance);

		/// <summary>
		/// Serializes the role or identity-determining information about
		/// an instance based on the given <paramref name="instance"/>.
		/// </summary>
		/// <param name="instance">
		/// A managed instance.
		/// </param>
		/// <param name="versionAware">
		/// Optimistic concurrency should be maintained when <code>true</code>.
		/// </param>
		/// <returns>
		/// A string representation of the role or identity-determining information about the
		/// managed instance.
		/// </returns>
		string Serialize(object instance, bool versionAware);

		/// <summary>
		/// Reconstitutes an instance with the corresponding data in storage based on the
		/// passed role and identity-determining information.
		/// </summary>
		/// <param name="descriptor">
		/// A string representation of the role and identity-determining information about
		/// a managed instance.
		/// </param>
		/// <returns>
		/// A managed instance.
		/// </returns>
		object Deserialize(string descriptor);

		/// <summary>
		/// Overload of Deserialize where queryType picks whether the instance is looked up through
		/// the default query, the source or the cache.
		/// </summary>
		object Deserialize(string descriptor, QuerySearchType queryType);
	}
}
