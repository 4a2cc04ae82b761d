using System.Resources;
using System.Globalization;
using System.Reflection;

namespace Quavito.Resources {
	/// <summary>
	/// Interface for resource configuration entries.
	/// </summary>
	public interface IResourceConfigEntry {
		/// <summary>
		/// Matching a configurable name.
		/// The default setting should not return true!
		/// </summary>
		bool Match( string assemblyName );
		/// <summary>
		/// Matching a configurable name.
		/// The default setting should not return true!
		/// </summary>
		bool Match( Assembly assembly );

		/// <summary>
		/// Gets a resource manager for the given culture.
		/// </summary>
		/// <returns>Returns a resourcemanager or null if the resourcemanager cannot found.</returns>
		System.Resources.ResourceManager GetResourceManager( CultureInfo culture );
	}
}
