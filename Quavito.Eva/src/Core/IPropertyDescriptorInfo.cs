/*
 * Declares display data for a property: its field, nested details and a per-instance change check.
 */
using System.Drawing;

namespace Quavito.Eva.Core
{
	public interface IPropertyDescriptorInfo
	{
		string Name{get;}

		string Caption{get;}

		Icon Icon{get;}

		IMetaField MetaField{get;}

		IPropertyDescriptorInfo[] Details{get;}

		bool CanChange(object instance);
	}
}
