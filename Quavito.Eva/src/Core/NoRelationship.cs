using System;

using Quavito.Eva.Core.Persistence;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Not a valid instance implementation of IMetaRelationship.
	/// Provides noop access for error free use of IMetaRelationship.
	/// </summary>
	internal class NoRelationship : IMetaRelationship
	{
		private readonly IMetaField _metaField;

		/// <summary>
		/// Gets Goma.Application instance this element belongs to.
		/// </summary>
		public Application Application
		{
			// The constructor does not check for null, so this getter relies on a field having
			// been passed.
			get { return _metaField.Application; }
		}

		IMetaClass IMetaRelationship.TargetClass
		{
			// TargetClass, PairField and TargetType are all null, so callers must test them before
			// use.
			get { return null; }
		}

		IMetaField IMetaRelationship.PairField
		{
			get { return null; }
		}

		Type IMetaRelationship.TargetType
		{
			get { return null; }
		}

		/// <summary>
		/// Gets the meta field this meta element belongs to.
		/// </summary>
		public IMetaField MetaField
		{
			get { return _metaField; }
		}

		public IObjectSet ObjectSet
		{
			// Always null, whatever was assigned.
			get { return null; }
			// Assignments are dropped, unlike BaseMetaRelationship, which also sets the field's
			// ValueSet.
			set {}
		}
		
		/// <summary>
		/// Gets whether the relationship has been declared to be an aggregation.
		/// </summary>
		bool IMetaRelationship.IsAggregation
		{
			get { return false; }
		}

		/// <summary>
		/// Gets whether the relationship has been declared to be an association.
		/// </summary>
		bool IMetaRelationship.IsAssociation
		{
			get { return false; }
		}
	
		/// <summary>
		/// Gets whether the reference declared to represent a composition.
		/// </summary>
		bool IMetaRelationship.IsComposition
		{
			get { return false; }
		}

		/// <summary>
		/// Gets whether the relationship has been declared to be a bidirectional.
		/// </summary>
		bool IMetaRelationship.IsBidirectional
		{
			// Both direction flags are false here, so neither direction may be inferred from the
			// other.
			get { return false; }
		}

		/// <summary>
		/// Gets whether the relationship has been declared to be unidirectional.
		/// </summary>
		bool IMetaRelationship.IsUnidirectional
		{
			// Not the negation of IsBidirectional as in BaseMetaRelationship; both report false.
			get { return false; }
		}

		/// <summary>
		/// Gets whether this reference has been declared to represent a relation.
		/// </summary>
		bool IMetaRelationship.IsReference
		{
			get { return false; }
		}

		/// <summary>
		/// Gets whether this referencce has been declared to represent a reference.
		/// </summary>
		bool IMetaRelationship.IsRelation
		{
			get { return false; }
		}

		/// <summary>
		/// Determines whether this relationship element has been declared to be exclusive or not.
		/// </summary>
		/// <remarks>
		/// In the case this relationship element represents an aggregation it determines
		/// whether the target element is a container. In the case this relationship element
		/// represents an composition it determines whether the target element is a part.
		/// </remarks>
		bool IMetaRelationship.IsContainer
		{
			// Container and part flags are false as well, so no exclusiveness is assumed.
			get { return false; }
		}

        bool IMetaRelationship.IsPart
        {
            get { return false; }
        }

		/// <summary>
		/// Determines wether its possible to create a new target element with default factory for given instance.
		/// </summary>
		/// <returns></returns>
		bool IMetaRelationship.CanCreate()
		{
			// Every CanCreate overload returns false, so callers get a refusal rather than an
			// exception.
			return false;
		}

		/// <summary>
		/// Determines wether its possible to create a new target element with default factory for given instance.
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		bool IMetaRelationship.CanCreate(Type type)
		{
			// False for any type, including null.
			return false;
		}

		/// <summary>
		/// Determines wether its possible to create a new target element with given array of parameter types.
		/// </summary>
		/// <param name="types"></param>
		/// <returns></returns>
		bool IMetaRelationship.CanCreate(Type[] types)
		{
			// False for any array, including null, without the null check BaseMetaRelationship
			// makes.
			return false;
		}

		/// <summary>
		/// Determines wether its possible to create a new target element with default factory for given instance.
		/// </summary>
		/// <param name="instance">
		/// Instance used as parameter when looking up method defined as the 'CanCreate'-method for either
		/// master or slave property encapsulation.
		/// </param>
		/// <returns></returns>
		bool IMetaRelationship.CanCreate(object instance)
		{
			// The instance is ignored; no validity check is made.
			return false;
		}

		/// <summary>
		/// Determines wether its possible to create a new target element with default factory for given instance.
		/// </summary>
		/// <param name="parameter">
		/// Instance used as parameter when looking up method defined as the 'CanCreate'-method for either
		/// master or slave property encapsulation.
		/// </param>
		/// <returns></returns>
		bool IMetaRelationship.CanCreate(object instance, object parameter)
		{
			return false;
		}

		/// <summary>
		/// Determines wether its possible to create a new target element with default factory for given instance.
		/// </summary>
		/// <param name="instance">
		/// Instance used as parameter when looking up method defined as the 'CanCreate'-method for either
		/// master or slave property encapsulation.
		/// </param>
		/// <param name="parameters">
		/// Array of parameters used to determine create method when looking up method defined as the 'CanCreate'-method for 
		/// either master or slave property encapsulation.
		/// </param>
		/// <returns></returns>
		bool IMetaRelationship.CanCreate(object instance, object[] parameters)
		{
			// Parameters are not inspected, so a null array is accepted.
			return false;
		}

		object IMetaRelationship.Create(object instance)
		{
			// Every Create overload returns null and invokes nothing, so callers must test the
			// result.
			return null;
		}

		object IMetaRelationship.Create(object instance, object parameter)
		{
			return null;
		}

		object IMetaRelationship.Create(object instance, object[] parameters)
		{
			// Unlike BaseMetaRelationship, null instance or parameters do not throw here.
			return null;
		}

		public NoRelationship(IMetaField metaField)
		{
			// Stored as given; only Application and MetaField use it.
			_metaField = metaField;
		}
	}
}
