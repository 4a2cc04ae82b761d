using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Quavito.Eva.Core {
	
	/// <summary>
	/// Validation exception
	/// </summary>
	[Serializable()]
	public class ValidateException : ClientException {

		/// <summary>
		/// Fields the failure concerns, in insertion order and without duplicates.
		/// </summary>
		private ArrayList _fields = new ArrayList();
		
		/// <summary>Create an instance of the ValidateException class.</summary>
		public ValidateException() {
		}

		/// <summary>Create an instance of the ValidateException class.</summary>
		public ValidateException(string message, IMetaField field) : this(message) {
			AddField(field);
		}

		/// <summary>Create an instance of the ValidateException class.</summary>
		public ValidateException(string message, IMetaField field, UrgencyType urgency) : this(message, urgency) {
			AddField(field);
		}
		
		/// <summary>Create an instance of the ValidateException class.</summary>
		public ValidateException(string message, Exception innerException) : base(message, innerException) {
		}

		/// <summary>Create an instance of the ValidateException class.</summary>
		public ValidateException(string message) : base(message) {
			// ClientException already sets Error here; repeated so this constructor does not
			// depend on the base default.
			Urgency = UrgencyType.Error;
		}

		/// <summary>Create an instance of the ValidateException class.</summary>
		public ValidateException(string message, UrgencyType urgency) : base(message) {
			Urgency = urgency;
		}
		
		/// <summary>Create an instance of the ValidateException class.</summary>
		protected ValidateException(SerializationInfo info, StreamingContext context) : base(info, context) {
		}
		
		/// <summary>Returns an array of all fields, which are concerned.</summary>
		public IMetaField[] GetConcernedFields() {
			// Returns a copy, so changing the array does not change the exception.
			return (IMetaField[])_fields.ToArray(typeof(IMetaField));
		}
		
		/// <summary>Adds a field, which is concerned to the validate exception.</summary>
		public void AddField(IMetaField metaField) {
			// Adding the same field twice is ignored, so each concerned field is reported once.
			if(_fields.Contains(metaField) == false) {
				_fields.Add(metaField);
			}
		}
		
	}
}
