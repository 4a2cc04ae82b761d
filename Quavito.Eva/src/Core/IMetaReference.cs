/*
 * Declares a relationship whose value is read and replaced as a whole for each owning instance.
 */
namespace Quavito.Eva.Core
{
	public interface IMetaReference : IMetaRelationship, IFieldBoundObject
	{
		object GetValue(object instance);

		void SetValue(object instance, object value);
	}
}
