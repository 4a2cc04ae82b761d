/*
 * Declares a relationship whose values are added and removed one at a time. Each operation has a
 * check that can be asked in general or for a given instance and value.
 */
namespace Quavito.Eva.Core
{
	public interface IMetaRelation : IMetaRelationship, IFieldBoundObject
	{
		bool CanAdd();

		bool CanAdd(object instance, object value);

		bool CanRemove();

		bool CanRemove(object instance, object value);

		void AddValue(object instance, object value);

		void RemoveValue(object instance, object value);
	}
}
