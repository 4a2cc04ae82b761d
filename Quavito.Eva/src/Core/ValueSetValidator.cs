using System;
using Quavito.Collections;

namespace Quavito.Eva.Core {
	/// <summary>
	/// Validates, whether the value of a field is part of the defined IValueSet.
	/// </summary>
	public class ValueSetValidator : FieldValidator {

		/// <summary>Initializes a new instance of the ValueSetValidator class.</summary>
		protected internal ValueSetValidator(CreationContext context) : base(context) {
		}
		
		#region IValidator members

		/// <summary>
		/// Validates an instance .
		/// </summary>
		public override void Validate(object instance) {
			// The allowed set may depend on the instance, so it is fetched per call.
			IReadSet valueSet = MetaField.GetValueSet(instance);

			// Every element of a relation must be in the set; an empty relation always passes.
			if(MetaField.IsRelation) {
				IReadSet fieldValues = (IReadSet)MetaField.GetValue(instance);
				foreach(object item in fieldValues) {
					if(valueSet.Contains(item) == false) {
						ThrowValidatorException(item);
					}
				}
			}
			else if(!MetaField.IsNull(instance)) {
				object fieldValue = MetaField.GetValue(instance);
				if(valueSet.Contains(fieldValue) == false) {
					ThrowValidatorException(fieldValue);
				}
			}
		}
		
		/// <summary>
		/// Always throws, so callers stop at the first value that is not allowed.
		/// </summary>
		protected void ThrowValidatorException(object value) {
			string text = value != null ? value.ToString() : "null";
			ValidateException ex = new ValidateException(this.Application.ResolveSystemResourceString("@ValueNotPartOfDefinedValueSet", text));
			ex.AddField(this.MetaField);
			throw ex;
		}

		#endregion
		
	}
}
