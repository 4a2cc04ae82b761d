using System.Diagnostics;

namespace Quavito.Eva.Core {
	/// <summary>
	/// Base class for all field validators.
	/// </summary>
	public abstract class FieldValidator : IFieldValidator {

		private readonly IMetaField _metaField;

		#region IValidator Members

		/// <summary>Gets the application, the validator is bound to.</summary>
		public Application Application {
			get {
				return _metaField.Application;
			}
		}

		/// <summary>Gets the field, which requested the validator.</summary>
		public IMetaField MetaField {
			get {
				return _metaField;
			}
		}

		/// <summary>Validates the field of an instance.</summary>
		public abstract void Validate(object instance);

		#endregion

		/// <summary>Initializes a new instance of the FieldValidator class.</summary>
		protected FieldValidator(CreationContext context) {
			// The validator belongs to the field that requested it; the owning class and
			// application are reached through that field.
			_metaField = context.RequestingMetaField;
			Debug.Assert(_metaField != null, "a validator can only be bound to a meta field");
		}
		
	}
}
