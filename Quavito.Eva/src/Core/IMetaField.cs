using System;

using Quavito.Reflection;

using Quavito.Services.Commands;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Metadata of one field of a data class: typing, relationships, formatting, validation,
	/// visibility and value access.
	/// </summary>
	public interface IMetaField : 
		IClassBoundObject,
		ITaggedValueContainer,
		IApplicationBoundObject,
		IValueProvider,
		IResourceOwner
	{
		/// <summary>
		/// Field this one is derived from; a view field may resolve its value through it.
		/// </summary>
		IMetaField BaseField{get;}

		IReflector Reflector{get;}

		IMetaFieldResources Resources{get;}

		IMetaConstraintCollection MetaConstraints{get;}

		IMethodCollection Methods{get;}

		IFieldFormatter Formatter{get;set;}

		IFieldParser Parser{get;set;}

		IInitializer Initializer{get;set;}

		/// <summary>
		/// Common view of a reference or relation; Reference and Relation narrow it to one kind.
		/// </summary>
		IMetaRelationship Relationship{get;}

		IMetaReference Reference{get;}

		IMetaRelation Relation{get;}

		IFieldValidatorCollection Validators{get;}

		IValueSet ValueSet{get;set;}

		/// <summary>
		/// Dimensions of the field value, as used by multi-dimensional rows.
		/// </summary>
		Dimensions Dimensions{get;}

		/// <summary>
		/// object.field
		/// </summary>
		string FullName{get;}

		string Name{get;}

		/// <summary>
		/// TypeOf(field) in simple application without generics and lookups
		/// TypeOf(field.defaultValue) or fields.getdata(instance) type in more complex scenarios with generics and lookups
		/// this is enough for the UI for example, to get the type of the collection
		/// </summary>
		Type Type{get;}

		bool Visible{get;set;}

		object DefaultValue{get;set;}

		/// <summary>
		/// Abstract fields belong to classes that cannot be instantiated directly.
		/// </summary>
		bool IsAbstract{get;}
            
		bool IsMandatory{get;}

		bool IsObjectId{get;}

		bool IsOptional{get;}

		bool IsUnique{get;}

		bool IsWritable{get;set;}

		bool IsReadable{get;set;}

		bool IsPersistent{get;}

		bool IsTransient{get;}

		bool IsElementary{get;}

		bool IsDateTime{get;}

		bool IsEnum{get;}

		bool IsNumeric{get;}

		bool IsInteger{get;}

		bool IsReal{get;}

		bool IsString{get;}

		bool IsRelationship{get;}

		bool IsReference{get;}

		bool IsRelation{get;}

		/// <summary>
		/// Lookup fields take their value through another field, so Type may differ from the
		/// declared type.
		/// </summary>
		bool IsLookupField{get;}

		bool IsProxyField{get;}

		/// <summary>
		/// instance fields are part of an instance of a data object (non static class members)
		/// </summary>
		bool IsInstanceField{get;}

		/// <summary>
		/// class fields are static members of a data class
		/// as opposed to MetaClass.IsHomogenous it returns true even for abstract classes since the homogenous fields cannot be instantiated
		/// </summary>
		bool IsClassField{get;}

		bool IsViewField{get;}

		bool IsServiceManaged{get;}

		ValueRange ValueRange{get;set;}

		/// <summary>
		/// True when ValueSetMethod is set; test it before relying on the method.
		/// </summary>
		bool HasValueSetMethod{get;}

		bool HasCanChangeMethod{get;}

		IMethod ValueSetMethod{get;set;}

		IMethod CanChangeMethod{get;set;}

		/// <summary>
		/// Controls which field events are raised; IsEmittingEvents reflects the result.
		/// </summary>
		EventEmitType EventEmitType{get;set;}

		bool IsEmittingEvents{get;}

		Quavito.Services.Commands.ICommandCollection GetCommands(object managedInstance);

		ICommandCollection DefinedCommands{get;}

		#region Visibility

		/// <summary>
		/// Returns whether the field is visible in the named context; on success position receives
		/// its order there.
		/// </summary>
		bool GetContextVisibility(string contextName, ref int position);

		/// <summary>
		/// Registers the field in a context at a given display position.
		/// </summary>
		void AddContextVisibility(string contextName, int position);
      
		void RemoveContextVisibility(string contextName);

		#endregion
            
		#region Set of object actions: Can, Get, Set

		/// <summary>
		/// Allowed values for this field on the given instance, possibly computed by
		/// ValueSetMethod.
		/// </summary>
		IValueSet GetValueSet(object managedInstance);
		
		bool CanChange(object managedInstance);
		
		/// <summary>
		/// Stores the value as is, bypassing conversion that SetValue applies.
		/// </summary>
		void SetRawValue(object managedInstance, object rawValue);
        
		void SetValue(object managedInstance, object value);
		
		bool IsModified(object managedInstance);
		
		bool IsNull(object managedInstance);

		#endregion

		#region Events

		/// <summary>
		/// Raised before the change so listeners can inspect both current and new value.
		/// </summary>
		void RaiseFieldChanging(object instance, object currentValue, object newValue);

		void RaiseFieldChanged(ChangeType changeType, object instance, object value);

		event FieldChangingEventHandler FieldChanging;

		event FieldChangedEventHandler FieldChanged;

		event EventHandler Changed;
		#endregion
	}
}
