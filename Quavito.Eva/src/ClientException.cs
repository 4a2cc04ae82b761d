using System;
using System.Runtime.Serialization;

namespace Quavito.Eva {
	/// <summary>
	/// Client exception
	/// </summary>
	[Serializable()]
	public class ClientException : ApplicationException {

		/// <summary>
		/// Starts as FatalError; only the parameterless constructor keeps it.
		/// </summary>
		private UrgencyType _urgency = UrgencyType.FatalError;
		
		/// <summary>Create an instance of the ClientException class.</summary>
		public ClientException() {
			_urgency = UrgencyType.FatalError;
		}
		
		/// <summary>Create an instance of the ClientException class.</summary>
		public ClientException(string message) : base(message) {
			// A message-only exception is treated as an ordinary Error.
			_urgency = UrgencyType.Error;
		}
		
		/// <summary>Create an instance of the ClientException class.</summary>
		public ClientException(string message, Exception innerException) : base(message, innerException) {
			_urgency = UrgencyType.Error;
		}

		/// <summary>Create an instance of the ClientException class.</summary>
		public ClientException(string message, UrgencyType urgency) : base(message) {
			_urgency = urgency;
		}

		/// <summary>Create an instance of the ClientException class.</summary>
		public ClientException(string message, Exception innerException, UrgencyType urgency) : base(message, innerException) {
			_urgency = urgency;
		}
		
		/// <summary>Create an instance of the ClientException class.</summary>
		protected ClientException(SerializationInfo info, StreamingContext context) : base(info, context) {
			// Urgency is not restored from the stream, so a deserialized exception always reports
			// Error.
			_urgency = UrgencyType.Error;
		}

		/// <summary>Get the urgency of the exception.</summary>
		public UrgencyType Urgency {
			get {
				return _urgency;
			}
			set {
				_urgency = value;
			}
		}
	}
}
