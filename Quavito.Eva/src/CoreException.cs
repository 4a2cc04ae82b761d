/*
 * Exception type of the core library. It carries an Urgency that the code can change: FatalError
 * for the parameterless constructor and Error for every other constructor.
 */
using System;

namespace Quavito.Eva
{
	[Serializable()]
	public class CoreException : ApplicationException
	{
		private UrgencyType _urgency = UrgencyType.FatalError;

		public CoreException()
		{
			_urgency = UrgencyType.FatalError;
		}

		public CoreException(string message) : base(message)
		{
			_urgency = UrgencyType.Error;
		}

		public CoreException(string message, Exception innerException) : base (message, innerException)
		{
			_urgency = UrgencyType.Error;
		}

		/// <summary>
		/// Urgency is not read from the serialized data, so a deserialized exception always reports
		/// Error.
		/// </summary>
		protected CoreException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
			_urgency = UrgencyType.Error;
		}

		public UrgencyType Urgency
		{
			get
			{
				return _urgency;
			}
			set
			{
				_urgency = value;
			}
		}
	}
}
