using System;
using System.Runtime.Serialization;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Thrown when a type given to the framework (a managed class, a validator, formatter or
	/// initializer class) does not fit its use.
	/// </summary>
	[Serializable]
	public class TypeException : CoreException
	{
		private Type _type;

		public TypeException(string message, Type type)
			: base(message)
		{
			_type = type;
		}

		protected TypeException(SerializationInfo info, StreamingContext context)
			: base(info, context) {}

		/// <summary>
		/// The type the exception refers to; null after deserialization.
		/// </summary>
		public Type Type
		{
			get { return _type; }
		}
	}
}
