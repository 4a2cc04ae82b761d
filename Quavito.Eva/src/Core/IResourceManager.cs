/*
 * Declares lookup of application resources by id, under a settable base name and culture. A
 * resource can come back as a string, optionally filled with variables, or as bytes, an image, an
 * icon or a generic object.
 */
using System.Resources;
using System.Globalization;
using System.Drawing;
using Quavito.Resources;

namespace Quavito.Eva.Core
{
	public interface IResourceManager : IApplicationBoundObject
	{
		object GetResource(ResourceType type, string resourceId);

		string GetResourceString(string resourceId, params object[] variables);

		string GetResourceString(string resourceId);

		byte[] GetResourceBinary(string resourceId);

		System.Drawing.Image GetResourceImage(string resourceId) ;

		System.Drawing.Icon GetResourceIcon(string resourceId);

		string BaseName{get;set;}

		CultureInfo Culture{get;set;}
	}
}
