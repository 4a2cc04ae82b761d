/*
 * Declares what references and relations share. This covers the target class and type, the paired
 * field, the object set the relationship points to, flags for its kind and direction, and creation
 * of target objects for an owning instance.
 */
using System;

namespace Quavito.Eva.Core
{
	public interface IMetaRelationship : IFieldBoundObject
	{
		IMetaClass TargetClass{get;}

		IMetaField PairField{get;}

		Type TargetType{get;}

		/// <summary>
		/// The ObjectSet of instances the relationship points to.
		/// </summary>
		IObjectSet ObjectSet{set;get;}

		bool IsAggregation{get;}

		bool IsAssociation{get;}

		bool IsComposition{get;}

		bool IsBidirectional{get;}

		bool IsUnidirectional{get;}

		bool IsReference{get;}

		bool IsRelation{get;}

		bool IsContainer{get;}

		bool IsPart{get;}

		/// <summary>
		/// The CanCreate overloads mirror the Create overloads, so a caller can check with the same
		/// instance and parameters before creating.
		/// </summary>
		bool CanCreate();

		bool CanCreate(Type type);
		
		bool CanCreate(Type[] types);

		bool CanCreate(object instance);

		bool CanCreate(object instance, object parameter);

		bool CanCreate(object instance, object[] parameters);

		object Create(object instance);

		object Create(object instance, object parameter);

		object Create(object instance, object[] parameters);
	}
}
