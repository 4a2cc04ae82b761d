/*
 * Declares lookup of named strings and icons from an object's own resources.
 */
using System.Drawing;

namespace Quavito.Eva.Core
{
	public interface IResourceOwner
	{
		string GetResourceString(string name);

		Icon GetResourceIcon(string name);
	}
}
