using System;
using Quavito.Services;
using Quavito.Eva;
using Quavito.Reflection;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core.Persistence;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Represents instance data within the Eva framework.
	/// </summary>
	/// <remarks>
	/// This is used by <see cref="IReflector.GetData">IReflector.GetData</see> in the
	/// genreated code.
	/// </remarks>
	public interface IData : IClassBoundObject, Quavito.Eva.Core.Persistence.IData
	{
		#region Properties

		//implemented from IClassBoundObject, here to produce new comment
		/// <summary>
		/// Gets the <see cref="IMetaClass"/> instance that owns this instance.
		/// </summary>
		new IMetaClass MetaClass {get;}

		/// <summary>
		/// Gets or sets the value of the passed <paramref name="field"/> in this instance.
		/// </summary>
		object this[IMetaField field] {get;set;}

		/// <summary>
		/// Gets the collection of relationships for this instance.
		/// </summary>
		Relations Relations {get;}

		#endregion
		#region Events

		/// <summary>
		/// Occurs when a field of this instance is about to change.
		/// </summary>
		event InstanceChangingEventHandler Changing;

		/// <summary>
		/// Occurs when a field of this instance is about to be refreshed.
		/// </summary>
		event InstanceEventHandler Refreshing;

		/// <summary>
		/// Occurs when this instance is about to be deleted.
		/// </summary>
		event InstanceEventHandler Deleting;
	
		/// <summary>
		/// Occurs when a field of this instance has changed.
		/// </summary>
		event InstanceChangedEventHandler Changed;

		/// <summary>
		/// Occurs when a field of this instance has been refreshed.
		/// </summary>
		event InstanceEventHandler Refreshed;

		/// <summary>
		/// Occurs when this instance has been deleted.
		/// </summary>
		event InstanceEventHandler Deleted;

		#endregion
		#region Methods

		/// <summary>
		/// Returns true if the field has been loaded yet,
		/// false otherwise.
		/// </summary>
		/// <param name="field">The field to query.</param>
		/// <returns>A Boolean indicating if the field has been loaded.</returns>
		bool IsLoaded(IMetaField field);

		/// <summary>
		/// Returns true if the field has been modified since the last commit,
		/// false otherwise.
		/// </summary>
		/// <param name="field">The field to query.</param>
		/// <returns>
		/// A Boolean indicating if the field has been modified.
		/// </returns>
		bool IsModified(IMetaField field);

		/// <summary>
		/// Returns true if the field has been set to null,
		/// false otherwise.
		/// </summary>
		/// <param name="field">The field to query.</param>
		/// <returns>A Boolean indicating if the field has been set to null.</returns>
		bool IsNull(IMetaField field);

		/// <summary>
		/// Returns true if this instance can be commited,
		/// false otherwise.
		/// </summary>
		/// <returns>A Boolean indicating if this instance can be commited.</returns>
		bool CanCommit();

		/// <summary>
		/// Marks the instance as deleted and increments the delete count.
		/// </summary>
		void Delete(bool forced);

		/// <summary>
		/// Raises the <see cref="FieldChanged" />
		/// event and causes proper index position reevaluation.
		/// </summary>
		void RaiseFieldChanged(IMetaField field, ChangeType changeType, 
			object value);

		/// <summary>
		/// Raises the <see cref="FieldChanged" />
		/// event and causes proper index position reevaluation.
		/// </summary>
		void RaiseFieldChanged(string fieldName, ChangeType changeType, object value);

		/// <summary>
		/// Raises the <see cref="FieldChanged" />
		/// event and causes proper index position reevaluation.
		/// </summary>
		void RaiseFieldChanged(string fieldName);
	
		/// <summary>
		/// Raises the <see cref="Changing" />
		/// event and causes proper index position reevaluation.
		/// </summary>
		void RaiseChanging(IMetaField field, object curValue,
			object newValue);

		/// <summary>
		/// Raises the <see cref="Changed" />
		/// event and causes proper index position reevaluation.
		/// </summary>
		void RaiseChanged(IMetaField metaField, ChangeType changeType, 
			object value);

		/// <summary>
		/// Raises the <see cref="Changed" />
		/// event and causes proper index position reevaluation.
		/// </summary>
		void RaiseChanged(IMetaField field);
		
		/// <summary>
		/// Raises the <see cref="Changed" />
		/// event and causes proper index position reevaluation.
		/// </summary>
		void RaiseChanged();

		/// <summary>
		/// Validates this instance.
		/// </summary>
		/// <param name="throwException">
		/// True if an exception should be thrown when invalid, false otherwise.
		/// </param>
		/// <returns>true if instance is valid, false otherwise.</returns>
		bool Validate(bool throwException);

		/// <summary>
		/// Overload with no return value that validates this instance. It pairs with Validate(bool
		/// throwException).
		/// </summary>
		void Validate();

		#endregion
	}
}
