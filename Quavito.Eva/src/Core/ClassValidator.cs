using System;
using System.Diagnostics;

namespace Quavito.Eva.Core {
	
	/// <summary>
	/// Base class for all class validators.
	/// </summary>
	public abstract class ClassValidator : IClassValidator {

		private readonly IMetaClass _metaClass;

		#region IClassValidator Members

		/// <summary>Gets the application, the validator is bound to.</summary>
		public Application Application {
			get {
				return _metaClass.Application;
			}
		}

		/// <summary>Gets the class, which requested the validator.</summary>
		public IMetaClass MetaClass {
			get {
				return _metaClass;
			}
		}

		/// <summary>Validates the instance.</summary>
		public abstract void Validate(object instance);

		#endregion

		/// <summary>Initializes a new instance of the ClassValidator class.</summary>
		protected ClassValidator(CreationContext context) {
			// The validator belongs to the class that requested it through the creation context.
			_metaClass = context.RequestingMetaClass;
			Debug.Assert(_metaClass != null, "a validator can only be bound to a meta class");
		}

		/// <summary>Throws a standardized required field exception.</summary>
		protected void RequiredFieldNotSet(IMetaField field) {
			if(field == null) {
				throw new ArgumentNullException("field");
			}
			// Always throws; the message is the "@RequiredFieldNotSet" resource filled with the
			// field's display name.
			throw new ValidateException(this.Application.ResolveSystemResourceString("@RequiredFieldNotSet", field.Resources.FieldName));
		}
	}
}
