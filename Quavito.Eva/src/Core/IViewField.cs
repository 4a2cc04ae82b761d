/*
 * Declares a field that names both the field it views and a reference field.
 */
namespace Quavito.Eva.Core
{
	public interface IViewField : IMetaField
	{
		IMetaField ViewedField{get;}

		IMetaField ReferenceField{get;}
	}
}
