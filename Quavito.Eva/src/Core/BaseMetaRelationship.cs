using System;

using Quavito.Eva.Attributes;
using Quavito.Eva.Core.Persistence;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Base element for all meta relationship like IMetaReference, IMetaRelation and others.
	/// This type is being implemented by developers only if custom evalutation algorithm for
	/// relationships is required.
	/// </summary>
	public abstract class BaseMetaRelationship
		: IMetaRelationship
	{
		private readonly RelationshipAttribute _relationship;

		private readonly IMetaField _metaField;

		/// <summary>
		/// Null means the target class's entire object set is used.
		/// </summary>
		private IObjectSet _objectSet = null;

		/// <summary>
		/// Constructor.
		/// Constructs a meta object for application.
		/// </summary>
		/// <param name="metaField"></param>
		/// <param name="relationship"></param>
		protected BaseMetaRelationship(IMetaField metaField, RelationshipAttribute relationship)
		{
			if (relationship == null)
			{
				throw new ArgumentNullException("relationship");
			}
			if (metaField == null)
			{
				throw new ArgumentNullException("metaField");
			}
			_relationship = relationship;
			_metaField = metaField;
		}

		/// <summary>
		/// Gets Goma.Application instance this element belongs to.
		/// </summary>
		public Application Application
		{
			get { return _metaField.Application; }
		}

		public IMetaClass TargetClass
		{
			get
			{
				return this.Application[_relationship.TargetType];
			}
		}

		public IMetaField PairField
		{
			get
			{
				string pairFieldName = _relationship.PairField;
				IMetaField pairField = null;
				// Without a declared pair field the relationship is unidirectional and null is
				// returned.
				if (pairFieldName != null)
				{
					pairField = this.TargetClass.MetaFields[pairFieldName];
				}
				return pairField;
			}
		}

		public Type TargetType
		{
			get { return _relationship.TargetType; }
		}

		/// <summary>
		/// Gets the meta class this meta element belongs to.
		/// </summary>
		public IMetaClass MetaClass
		{
			get { return _metaField.MetaClass; }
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
			get
			{
				IObjectSet os = _objectSet;
				if (os == null)
				{
					// Not cached: while none is assigned, each read creates a new entire object
					// set.
					os = this.TargetClass.CreateObjectSet(ObjectSetType.Entire);
				}
				return os;
			}
			set
			{
				_objectSet = value;
				// Also pushes the set to the meta field's ValueSet, keeping both in step.
				this.MetaField.ValueSet = value;
			}
		}

		/// <summary>
		/// Gets whether the relationship has been declared to be an aggregation.
		/// </summary>
		public bool IsAggregation
		{
			get { return _relationship.RelationshipType == RelationshipType.Aggregation; }
		}

		/// <summary>
		/// Gets whether the relationship has been declared to be an association.
		/// </summary>
		public bool IsAssociation
		{
			get { return _relationship.RelationshipType == RelationshipType.Association; }
		}

		/// <summary>
		/// Gets whether the reference declared to represent a composition.
		/// </summary>
		bool IMetaRelationship.IsComposition
		{
			get { return _relationship.Composition; }
		}

		/// <summary>
		/// Gets whether the relationship has been declared to be a bidirectional.
		/// </summary>
		public bool IsBidirectional
		{
			get { return (_relationship.PairField != null); }
		}

		/// <summary>
		/// Gets whether the relationship has been declared to be unidirectional.
		/// </summary>
		public bool IsUnidirectional
		{
			get { return (!this.IsBidirectional); }
		}

		/// <summary>
		/// Gets whether this reference has been declared to represent a relation.
		/// </summary>
		public bool IsReference
		{
			get { return _relationship.Reference; }
		}

		/// <summary>
		/// Gets whether this referencce has been declared to represent a reference.
		/// </summary>
		public bool IsRelation
		{
			get { return _relationship.Relation; }
		}

		/// <summary>
		/// Determines whether this relationship element has been declared to be exclusive or not.
		/// </summary>
		/// <remarks>
		/// In the case this relationship element represents an aggregation it determines
		/// whether the target element is a container. In the case this relationship element
		/// represents an composition it determines whether the target element is a part.
		/// </remarks>
		public bool IsContainer
		{
			get
			{
				return (_relationship.Container == true);
			}
		}

        /// <summary>
        /// Determines whether this relationship element has been declared to be non exlusive or not.
        /// </summary>
        /// <remarks>
        /// In the case this relationship element represents an aggregation it determines
        /// whether the target element is a container. In the case this relationship element
        /// represents an composition it determines whether the target element is a part.
        /// </remarks>
        public bool IsPart
        {
            get
            {
                return (_relationship.Part == true);
            }
        }

		/// <summary>
		/// Determines whether its possible to create a new target element with default factory.
		/// </summary>
		/// <returns>True if possible, false otherwise.</returns>
		public bool CanCreate()
		{
			// An empty type array looks for a Create method without parameters.
			return CanCreate(new Type[0]);
		}

		/// <summary>
		/// Determines whether its possible to create a new target element with specified type
		/// of arguments to the create method of either concrete factory.
		/// </summary>
		/// <param name="type">Type specified to be used to lookup create method.</param>
		/// <returns>True if possible, false otherwise.</returns>
		public bool CanCreate(Type type)
		{
			return CanCreate(new Type[]{type});
		}

		/// <summary>
		/// Determines whether its possible to create a new target element with specified array of
		/// argument types specified to be used to lookup create method.
		/// </summary>
		/// <param name="parameterTypes">Array of parameterTypes used to lookup create method.</param>
		/// <returns>True if possible, false otherwise.</returns>
		public bool CanCreate(Type[] parameterTypes)
		{
			if (parameterTypes == null)
			{
				throw new ArgumentNullException("paramTypes");
			}
			// Several matching methods make GetMethod throw NotSupportedException rather than
			// return false.
			IMethod create = this.GetMethod(parameterTypes, MethodType.Create);
			return (create != null);
		}

		/// <summary>
		/// Determines wether its possible to create a new target element with default factory for given instance.
		/// </summary>
		/// <param name="instance">
		/// Instance used as parameter when looking up method defined as the 'CanCreate'-method for either
		/// master or slave property encapsulation.
		/// </param>
		/// <returns></returns>
		public bool CanCreate(object instance)
		{
			return CanCreate(instance, new object[0]);
		}

		/// <summary>
		/// Determines wether its possible to create a new target element with default factory for given instance.
		/// </summary>
		/// <param name="parameter">
		/// Instance used as parameter when looking up method defined as the 'CanCreate'-method for either
		/// master or slave property encapsulation.
		/// </param>
		/// <returns></returns>
		public bool CanCreate(object instance, object parameter)
		{
			return CanCreate(instance, new object[]{parameter});
		}

		/// <summary>
		/// Determines wether its possible to create a new target element with default factory for given instance.
		/// </summary>
		/// <param name="parameters">
		/// Array of parameters used to determine create method when looking up method defined as the 'CanCreate'-method for 
		/// either master or slave property encapsulation.
		/// </param>
		/// <returns></returns>
		public bool CanCreate(object instance, object[] parameters)
		{
			if (parameters == null)
			{
				throw new ArgumentNullException("parameters");
			}
			bool can = false;
			// An invalid instance or an unchangeable field gives false without any method lookup.
			if (this.MetaClass.IsValid(instance) && this.MetaField.CanChange(instance))
			{
				IMethod create = null;
				can = true;
				// Without an instance no CanCreate method is consulted; only a matching Create
				// method decides.
				if (instance != null)
				{
					create = this.GetMethod(parameters, MethodType.CanCreate);
				}
				if (create != null) // NOTE: may be, maybe not
				{
					// A declared CanCreate method has the final word; it must return a bool.
					can = (bool) create.Invoke(instance, parameters);
				}
				else
				{
					// Fallback: parameter types come from the values, and a null value gives a
					// null entry, e.g. {"a", null} becomes {typeof(string), null}.
					Type[] types = new Type[parameters.Length];
					for (int i = 0; i < parameters.Length; i++)
					{
						Type type = parameters[i] != null ? parameters[i].GetType() : null;
						types[i] = type;
					}
					can = this.CanCreate(types);
				}
			}
			return can;
		}

		/// <summary>
		/// Creates an element of type targeted with relationship defined with slave property using
		/// default factory expecting no parameters.
		/// </summary>
		/// <returns>Element of type targeted with relationship.</returns>
		public object Create(object instance)
		{
			return Create(instance, new object[0]);
		}

		/// <summary>
		/// Creates an element of type targeted with relationship defined with slave property using
		/// default factory expecting one parameter.
		/// </summary>
		/// <param name="parameter">
		/// Instance used as parameter when looking up method defined as the 'Create'-method for either
		/// master or slave property encapsulation.
		/// </param>
		/// <returns>Element of type targeted with relationship.</returns>
		public object Create(object instance, object parameter)
		{
			return Create(instance, new object[]{parameter});
		}

		/// <summary>
		/// Creates an element of type targeted with relationship defined with slave property using
		/// default factory expecting array of parameters.
		/// </summary>
		/// <param name="parameters">
		/// Array of parameters passed to create method to construct target element of relationship.
		/// </param>
		/// <returns>Element of type targeted with relationship.</returns>
		public object Create(object instance, object[] parameters)
		{
			if (instance == null)
			{
				throw new ArgumentNullException("instance");
			}
			if (parameters == null)
			{
				throw new ArgumentNullException("parameters");
			}
			// CanCreate runs first, so a CanCreate method returning false blocks creation even
			// when a Create method exists.
			if (!this.CanCreate(instance, parameters))
			{
				throw new InvalidOperationException("Can not create element by container.");
			}

			// Matched by parameter values here, while CanCreate's fallback matches by types.
			IMethod create = this.GetMethod(parameters, MethodType.Create);
			if (create == null)
			{
				throw new ArgumentException("Could not identify create method matching parameters.", "parameters");
			}
			return create.Invoke(instance, parameters);
		}

		/// <summary>
		/// Gets method matching specified parameterType and methodType.
		/// </summary>
		/// <param name="parameterType">Type of parameter method accepts.</param>
		/// <param name="methodType">Type of method to look up.</param>
		/// <returns></returns>
		protected IMethod GetMethod(Type parameterType, MethodType methodType)
		{
			return this.GetMethod(new Type[]{parameterType}, methodType);
		}

		/// <summary>
		/// Gets method matching specified parameterTypes and methodType.
		/// </summary>
		/// <param name="parameterTypes">Array of types parameters method accepts.</param>
		/// <param name="methodType">Type of method to look up.</param>
		/// <exception cref="NotSupportedException">
		/// Two or more methods match combination of specified parameterTypes and methodType since they
		/// both have the very same signature.
		/// </exception>
		/// <returns></returns>
		protected IMethod GetMethod(Type[] parameterTypes, MethodType methodType)
		{
			IMethod method = null;
			IMethodCollection methods = this.MetaField.Methods.GetMethodsByParameterTypes(parameterTypes, methodType);
			// Exactly one match is used; none gives null, several throw.
			if (methods.Count == 1)
			{
				method = methods[0];
			}
			else if (methods.Count > 1)
			{
				throw new NotSupportedException(
					"Multiple " + Enum.GetName(typeof(MethodType), methodType) + 
					" methods of identical parameter signature are not supported."
				);
			}
			return method;
		}

		/// <summary>
		/// Gets method mathing specified parameter and methodType.
		/// </summary>
		/// <param name="parameter">Instance of parameter used to look up method.</param>
		/// <param name="methodType">Type of method to look up.</param>
		/// <returns></returns>
		protected IMethod GetMethod(object parameter, MethodType methodType)
		{
			return this.GetMethod(new object[]{parameter}, methodType);
		}

		/// <summary>
		/// Gets method mathing specified parameters and methodType.
		/// </summary>
		/// <param name="parameters">Array of instances used as parameters to look up method.</param>
		/// <param name="methodType">Type of method to look up.</param>
		/// <exception cref="NotSupportedException">
		/// Two or more methods match combination of specified parameters and methodType since they
		/// both have the very same signature.
		/// </exception>
		/// <returns></returns>
		protected IMethod GetMethod(object[] parameters, MethodType methodType)
		{
			IMethod method = null;
			IMethodCollection methods = this.MetaField.Methods.GetMethodsByParameters(parameters, methodType);
			// Same rule as the type-based lookup: one match is used, none gives null, several
			// throw.
			if (methods.Count == 1)
			{
				method = methods[0];
			}
			else if (methods.Count > 1)
			{
				throw new NotSupportedException(
					"Multiple " + Enum.GetName(typeof(MethodType), methodType) + 
					" methods of identical parameter signature are not supported."
				);
			}
			return method;
		}
	}

	// BaseMetaRelationship //
}
