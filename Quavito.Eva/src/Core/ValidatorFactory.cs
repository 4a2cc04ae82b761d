using System;
using System.Reflection;
using Quavito.Configuration;
using Quavito.Reflection;
using Quavito.Eva.Attributes;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Provides support for instantiating ClassValidators and
	/// FieldValidators defined for ClassMetaFields and
	/// FieldMetaFields.
	/// </summary>
	public class ValidatorFactory : IValidatorFactory
	{
		public Application Application {get {return _application;}}

		protected internal ValidatorFactory(Application application)
		{
			_application = application;
		}

		/// <summary>
		/// Instantiates <see cref="ClassValidator"/>s
		/// specified by the <see cref="ValidatorAttribute"/>
		/// and creates new instances of the validator, sets
		/// the properties accordingly, and adds the instance
		/// to the MetaClass's validators collection for later
		/// use.
		/// </summary>
		/// <param name="requester">The requesting MetaClass.</param>
		public void Instantiate(IMetaClass requester)
		{
			CreationContext context = new CreationContext(requester);

			IReflector reflector = requester.Reflector;
			foreach (ValidatorAttribute attribute in
						reflector.GetAttributes(typeof(ValidatorAttribute)))
			{
				IClassValidator validator = null;

				// The configured type must implement IClassValidator and have a constructor that
				// takes a CreationContext; otherwise CreateInstance throws.
				if (!typeof(IClassValidator).IsAssignableFrom(attribute.ValidatingClass))
					throw new TypeException(
						"Provided type does not implement IClassInitializer.",
						attribute.ValidatingClass);

				// One validator instance is created per attribute and is shared by all instances
				// of the class.
				validator = (IClassValidator)
					Activator.CreateInstance(attribute.ValidatingClass, new object [] {context});

				// Configuration runs after construction, so the constructor sees default property
				// values.
				if (attribute.Configuration != null && attribute.Configuration.Length > 0)
					Services.Configure(validator, attribute.Configuration);

				// Validators are added in attribute order, and that order is kept in the
				// collection.
				requester.Validators.Add(validator, attribute.ValidatorType);
			}
		}

		/// <summary>
		/// Instantiates <see cref="FieldValidator"/>s
		/// from the ValidatorAttribute and creates new
		/// instances of the validator(s), sets
		/// the properties accordingly, and adds the instance
		/// to the MetaField's validators collection for later
		/// use.
		/// </summary>
		/// <param name="requester">The requesting MetaField.</param>
		public void Instantiate(IMetaField requester)
		{
			CreationContext context = new CreationContext(requester);

			IReflector reflector = requester.Reflector;
			foreach (ValidatorAttribute attribute in
						reflector.GetAttributes(typeof(ValidatorAttribute)))
			{
				IFieldValidator validator = null;

				// Same rules as the class overload: the type must implement IFieldValidator and
				// accept a CreationContext.
				if (!typeof(IFieldValidator).IsAssignableFrom(attribute.ValidatingClass))
					throw new TypeException(
						"Provided type does not implement IFieldInitializer.",
						attribute.ValidatingClass);

				validator = (IFieldValidator)
					Activator.CreateInstance(attribute.ValidatingClass, new object [] {context});

				if (attribute.Configuration != null && attribute.Configuration.Length > 0)
					Services.Configure(validator, attribute.Configuration);

				requester.Validators.Add(validator, attribute.ValidatorType);
			}
		
			// A value range always adds a change-time validator, after any validators declared by
			// attribute.
			if (requester.ValueRange != null)
			{
				ValueRangeValidator rangeValidator = new ValueRangeValidator(context);
				requester.Validators.Add(rangeValidator, ValidatorType.Change);
			}

			ValueSetAttribute valueSetAttribute =
				(ValueSetAttribute)reflector.GetAttribute(typeof(ValueSetAttribute));
			// The value-set validator runs at change time only when ValidateChange is set;
			// otherwise it runs at commit.
			if (valueSetAttribute != null && valueSetAttribute.ImplicitValidation)
			{
				ValueSetValidator validator = new ValueSetValidator(context);
				if (valueSetAttribute.ValidateChange)
					requester.Validators.Add(validator, ValidatorType.Change);
				else
					requester.Validators.Add(validator, ValidatorType.Commit);
			}
		}

		private Application _application;	
	}
}
