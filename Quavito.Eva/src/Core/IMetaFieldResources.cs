/*
 * Declares the display resources of a field: its name, tooltip, empty-reference text and icon.
 */
using System.Drawing;

namespace Quavito.Eva.Core
{
	public interface IMetaFieldResources
	{
		string FieldName{get;}

		string Tooltip{get;}

		string EmptyReference{get;}

		Icon FieldIcon{get;}
	}
}
