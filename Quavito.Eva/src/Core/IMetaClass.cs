using System;
using Quavito.Reflection;
using Quavito.Services.Commands;
using Quavito.Eva.Core.Persistence;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Describes a managed class within the Eva framework.
	/// </summary>
	public interface IMetaClass : ITaggedValueContainer, IApplicationBoundObject, IResourceOwner
	{
		#region Properties

		/// <summary>
		/// Gets the type of this meta-class.
		/// </summary>
		MetaClassType MetaClassType {get;}

		/// <summary>
		/// Gets the reflector of the managed class.
		/// </summary>
		IReflector Reflector {get;}

		/// <summary>
		/// Gets the base meta-class.
		/// </summary>
		IMetaClass BaseClass {get;}

		/// <summary>
		/// Gets the meta-classes of the implemented interfaces.
		/// </summary>
		IMetaClass[] Interfaces {get;}

		/// <summary>
		/// Gets the resources of this meta-class.
		/// </summary>
		IMetaClassResources Resources {get;}

		/// <summary>
		/// Gets the constraints of this meta-class.
		/// </summary>
		IMetaConstraintCollection MetaConstraints {get;}

		/// <summary>
		/// Gets the fields of this meta-class.
		/// </summary>
		IMetaFieldCollection MetaFields {get;}

		/// <summary>
		/// Gets the fields that make up the object id.
		/// </summary>
		IMetaFieldCollection ObjectIdFields {get;}

		/// <summary>
		/// Gets the methods of this meta-class.
		/// </summary>
		IMethodCollection Methods {get;}

		/// <summary>
		/// Gets the class validators.
		/// </summary>
		IClassValidatorCollection Validators {get;}

		/// <summary>
		/// Gets or sets the class formatter.
		/// </summary>
		IClassFormatter Formatter {get;set;}

		/// <summary>
		/// Gets the full name of this meta-class.
		/// </summary>
		string FullName {get;}

		/// <summary>
		/// Gets the name of this meta-class.
		/// </summary>
		string Name {get;}

		/// <summary>
		/// Gets the managed type.
		/// </summary>
		Type Type {get;}

		/// <summary>
		/// Gets a value indicating if the class is persistent.
		/// </summary>
		bool IsPersistent {get;}

		/// <summary>
		/// Gets a value indicating if the class is transient.
		/// </summary>
		bool IsTransient {get;}

		/// <summary>
		/// Gets or sets the event emit behavior.
		/// </summary>
		EventEmitType EventEmitType {get;set;}

		/// <summary>
		/// Gets a value indicating if events are emitted.
		/// </summary>
		bool IsEmittingEvents {get;}

		/// <summary>
		/// Gets a value indicating if instances are deleted logically.
		/// </summary>
		bool DeleteInstancesLogical {get;}

		/// <summary>
		/// Gets the commands defined for this meta-class.
		/// </summary>
		ICommandCollection DefinedCommands {get;}

		#endregion
		#region Methods

		/// <summary>
		/// Creates a query over the instances of this meta-class.
		/// </summary>
		Query CreateQuery(QueryStateType searchType);
		/// <summary>
		/// Overload that creates a query with the default state filter.
		/// </summary>
		Query CreateQuery();

		/// <summary>
		/// Creates a function query over the instances of this meta-class.
		/// </summary>
		FunctionQuery CreateFunctionQuery();

		/// <summary>
		/// Creates an object set for this meta-class.
		/// </summary>
		IObjectSet CreateObjectSet(ObjectSetType setType);
		/// <summary>
		/// Overload that creates an object set with the default set type.
		/// </summary>
		IObjectSet CreateObjectSet();

		/// <summary>
		/// Creates an index set for this meta-class.
		/// </summary>
		IndexSet CreateIndexSet();
		/// <summary>
		/// Overload that creates an index set over the named fields.
		/// </summary>
		IndexSet CreateIndexSet(params string[] fieldNames);

		/// <summary>
		/// Creates a navigator for a field of this meta-class.
		/// </summary>
		IFieldNavigator CreateNavigator(IMetaField metaField);
		/// <summary>
		/// Overload that resolves the field by name before creating the navigator.
		/// </summary>
		IFieldNavigator CreateNavigator(string fieldName);

		/// <summary>
		/// Creates a comparer for the instances of this meta-class.
		/// </summary>
		ClassComparer CreateComparer();

		/// <summary>
		/// Creates a new managed instance.
		/// </summary>
		object CreateInstance(params object[] parameters);
		/// <summary>
		/// Overload that creates an instance without constructor parameters.
		/// </summary>
		object CreateInstance();

		/// <summary>
		/// Creates a new managed instance as a part of the given container.
		/// </summary>
		object CreatePart(object container, params object[] parameters);
		/// <summary>
		/// Overload that creates a part of the container without extra parameters.
		/// </summary>
		object CreatePart(object container);

		/// <summary>
		/// Creates a copy of the given managed instance.
		/// </summary>
		object CloneInstance(object managedInstance, bool deepCopy);
		/// <summary>
		/// The overloads below add whether unique values are copied and which fields are left out
		/// of the copy.
		/// </summary>
		object CloneInstance(object managedInstance, bool deepCopy, bool copyUniques);
		object CloneInstance(object managedInstance, bool deepCopy, IMetaField[] excludes);
		object CloneInstance(object managedInstance, bool deepCopy, bool copyUniques, IMetaField[] excludes);

		/// <summary>
		/// Copies the values of one managed instance onto another.
		/// </summary>
		void CopyInstance(object original, object copy, bool deepCopy);
		/// <summary>
		/// Same options as the CloneInstance overloads, applied to an existing target object.
		/// </summary>
		void CopyInstance(object original, object copy, bool deepCopy, bool copyUniques);
		void CopyInstance(object original, object copy, bool deepCopy, IMetaField[] excludes);
		void CopyInstance(object original, object copy, bool deepCopy, bool copyUniques, IMetaField[] excludes);

		/// <summary>
		/// Initializes the given managed instance.
		/// </summary>
		void InitializeInstance(object managedInstance);
		/// <summary>
		/// Overload that passes extra parameters to the initialization.
		/// </summary>
		void InitializeInstance(object managedInstance, params object[] parameters);

		/// <summary>
		/// Deletes the given managed instance.
		/// </summary>
		void DeleteInstance(object managedInstance);
		/// <summary>
		/// The forced flag is passed along as in IData.Delete(bool).
		/// </summary>
		void DeleteInstance(object managedInstance, bool forced);

		/// <summary>
		/// State queries for a single managed instance.
		/// </summary>
		bool IsValid(object managedInstance);

		bool IsInitializing(object managedInstance);

		bool IsDeleted(object managedInstance);

		bool IsModified(object managedInstance);

		/// <summary>
		/// Validates the given managed instance.
		/// </summary>
		bool ValidateInstance(object managedInstance, bool throwException);
		/// <summary>
		/// Overload that validates without returning a result.
		/// </summary>
		void ValidateInstance(object managedInstance);

		/// <summary>
		/// Validates a change of the given field of a managed instance.
		/// </summary>
		bool ValidateInstanceChange(object managedInstance, IMetaField changedField, bool throwException);
		/// <summary>
		/// Overload that validates a single field change without returning a result.
		/// </summary>
		void ValidateInstanceChange(object managedInstance, IMetaField changedField);

		/// <summary>
		/// Permission checks; CanDelete() with no instance asks about the class as a whole.
		/// </summary>
		bool CanChange(object managedInstance);

		bool CanDelete(object managedInstance);

		bool CanDelete();

		bool CanCommit(object managedInstance);

		/// <summary>
		/// Gets the commands available for the given managed instance.
		/// </summary>
		ICommandCollection GetCommands(object managedInstance);

		/// <summary>
		/// Gets the object id of the given managed instance.
		/// </summary>
		object[] GetObjectId(object managedInstance);

		/// <summary>
		/// Gets the instance data of the given managed instance.
		/// </summary>
		IData GetData(object managedInstance);

		/// <summary>
		/// Sets the instance data of the given managed instance.
		/// </summary>
		void SetData(object managedInstance, IData data);

		/// <summary>
		/// Raises the <see cref="InstanceChanged"/> event.
		/// </summary>
		void RaiseInstanceChanged(object managedInstance);
		/// <summary>
		/// The overloads below narrow the event to one field and, optionally, to a kind of change
		/// and a value.
		/// </summary>
		void RaiseInstanceChanged(object managedInstance, IMetaField field);
		void RaiseInstanceChanged(object managedInstance, IMetaField field, ChangeType changeType, object value);

		/// <summary>
		/// Raises the <see cref="InstanceChanging"/> event.
		/// </summary>
		void RaiseInstanceChanging(object instance, IMetaField field, object currentValue, object newValue);

		#endregion
		#region Events

		/// <summary>
		/// Occurs when a field of an instance is about to change.
		/// </summary>
		event InstanceChangingEventHandler InstanceChanging;

		/// <summary>
		/// Occurs when an instance is about to be refreshed.
		/// </summary>
		event InstanceEventHandler InstanceRefreshing;

		/// <summary>
		/// Occurs when an instance is about to be deleted.
		/// </summary>
		event InstanceEventHandler InstanceDeleting;

		/// <summary>
		/// Occurs when an instance has been created.
		/// </summary>
		event InstanceEventHandler InstanceCreated;

		/// <summary>
		/// Occurs when a field of an instance has changed.
		/// </summary>
		event InstanceChangedEventHandler InstanceChanged;

		/// <summary>
		/// Occurs when an instance has been refreshed.
		/// </summary>
		event InstanceEventHandler InstanceRefreshed;

		/// <summary>
		/// Occurs when an instance has been deleted.
		/// </summary>
		event InstanceEventHandler InstanceDeleted;

		/// <summary>
		/// Occurs when this meta-class has changed.
		/// </summary>
		event EventHandler Changed;

		#endregion
	}
}
