/*
 * Declares the list of fields that belongs to one class and application. Fields are read by
 * position or by name, and can be added or removed one at a time or a whole collection at once. It
 * exposes events for fields that are added and removed.
 */
using System.Collections;

namespace Quavito.Eva.Core
{
	public interface IMetaFieldCollection : 
		IClassBoundObject,
		IApplicationBoundObject,
		IEnumerable
	{
		IMetaField this[int index] {get;}

		IMetaField this[string name] {get;}

		bool IsReadOnly {get;}

		int Count {get;}

		bool Contains(string name);

		int Add(IMetaField metaField);

		void Remove(IMetaField metaField);

		void AddRange(IMetaFieldCollection metaFields);

		void RemoveRange(IMetaFieldCollection metaFields);

		/// <summary>
		/// Each ByVisibility filter takes a visibility context name and returns a collection
		/// narrowed to one kind of field (relationship, reference, relation or value fields) or to
		/// all fields.
		/// </summary>
		IMetaFieldCollection GetRelationshipFieldsByVisibility(string contextName);

		IMetaFieldCollection GetReferenceFieldsByVisibility(string contextName);

		IMetaFieldCollection GetRelationFieldsByVisibility(string contextName);

		IMetaFieldCollection GetValueFieldsByVisibility(string contextName);

		IMetaFieldCollection GetFieldsByVisibility(string contextName);

		#region Events

		event MetaFieldCollectionEventHandler MetaFieldAdded;

		event MetaFieldCollectionEventHandler MetaFieldRemoved;

		#endregion
	}
}
