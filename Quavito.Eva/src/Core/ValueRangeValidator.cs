using System;
using Quavito.Collections;

namespace Quavito.Eva.Core {
	
	/// <summary>
	/// Validates, whether the value of a field lies within the defined IValueRange.
	/// </summary>
	public class ValueRangeValidator : FieldValidator {

		/// <summary>Initializes a new instance of the ValueRangeValidator class.</summary>
		public ValueRangeValidator(IMetaField metaField) : base(new CreationContext(metaField)) {
		}
		
		/// <summary>Initializes a new instance of the ValueRangeValidator class.</summary>
		protected internal ValueRangeValidator(CreationContext context) : base(context) {
		}
		
		#region IValidator members

		/// <summary>
		/// Validates an instance .
		/// </summary>
		public override void Validate(object instance) {

			// we need an instance
			if(instance == null) {
				throw new ArgumentNullException("instance");
			}

			// ask the metafield for the value of the instance
			object instanceValue = MetaField.GetValue(instance);

			// test the lowerBound
			if(MetaField.ValueRange.TestLowerBound(instanceValue) == false) {
				// A null value is shown as the text "null" in the message.
				string value = instanceValue == null ? "null" : instanceValue.ToString();
				string lowerBound = MetaField.ValueRange.LowerBound.ToString();
				ValidateException ex = new ValidateException(this.Application.ResolveSystemResourceString("@ValueOutOfRangeLowerBound", value, lowerBound));
				// Names the field so the client can point at the failing input.
				ex.AddField(this.MetaField);
				throw ex;
			}
			
			// test the upperBound
			if(MetaField.ValueRange.TestUpperBound(instanceValue) == false) {
				string value = instanceValue == null ? "null" : instanceValue.ToString();
				string upperBound = MetaField.ValueRange.UpperBound.ToString();
				ValidateException ex = new ValidateException(this.Application.ResolveSystemResourceString("@ValueOutOfRangeUpperBound", value, upperBound));
				ex.AddField(this.MetaField);
				throw ex;
			}
		}

		#endregion	
	}
}
