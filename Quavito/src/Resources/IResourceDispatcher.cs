using System;
using System.Resources;
using System.Drawing;

namespace Quavito.Resources {
	/// <summary>
	/// Describes the type of a resource.
	/// </summary>
	public enum ResourceType {
		/// <summary>
		/// String is the only type that falls back to the id itself when the resource is missing.
		/// Other types fall back to null.
		/// </summary>
		String,
		Icon,
		Image,
		Binary,
	}

	/// <summary>
	/// Interface to access resource data.
	/// </summary>
	public interface IResourceDispatcher {
		/// <summary>
		/// Gets a base resource dispatched by type.
		/// </summary>
		object GetResource( ResourceType type, string resourceId );
		/// <summary>
		/// Gets the string value identified by the resourceId.
		/// </summary>
		/// <param name="variables">Variable list used to create a formated string.</param>
		string GetResourceString( string resourceId, params object[] variables );
		/// <summary>
		/// Gets the string value identified by the resourceId.
		/// </summary>
		string GetResourceString( string resourceId );
		/// <summary>
		/// Gets the binary data identified by resourceId.
		/// </summary>
		byte[] GetResourceBinary( string resourceId );
		/// <summary>
		/// Gets the image identified by the resourceId.
		/// </summary>
		Image GetResourceImage( string resourceId );
		/// <summary>
		/// Gets the icon identified by resourceId.
		/// </summary>
		Icon GetResourceIcon( string resourceId );

		/// <summary>
		/// Gets the ResourceManager.
		/// </summary>
		System.Resources.ResourceManager GetResourceManager();
		/// <summary>
		/// Gets the ResourceManager.
		/// </summary>
		System.Resources.ResourceManager GetResourceManager( System.Reflection.Assembly assembly );
	}
}
