using System;
using System.Runtime.Serialization;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Marked serializable so the exception can cross remoting or app-domain boundaries. The
	/// runtime rebuilds it through the protected serialization constructor.
	/// </summary>
	[Serializable]
	public class MetaClassException : CoreException
	{
		#region Fields

		/// <summary>
		/// Set only by the constructor that takes a meta-class. Every other constructor leaves it
		/// null.
		/// </summary>
		private IMetaClass _metaClass;

		#endregion

		#region Constructors

		/// <summary>
		///   Initializes a MetaClassException without any additional information.
		/// </summary>
		public MetaClassException() {}

		/// <summary>
		///   Initializes a new instance of a MetaClassException with the specified
		///   message and no additional information.
		/// </summary>
		/// <param name="message">The message to display.</param>
		public MetaClassException(string message)
			: base(message) {}

		/// <summary>
		///   Initializes a new instance of a MetaClassException with the specified
		///   message and inner exception.
		/// </summary>
		/// <param name="message">The message to display.</param>
		/// <param name="innerException">The inner exception to nest with this one.</param>
		public MetaClassException(string message, Exception innerException)
			: base(message, innerException) {}

		/// <summary>
		///   Initializes a new instance of a MetaClassException with the specified
		///   message and meta-class.
		/// </summary>
		/// <param name="message">The message to display.</param>
		/// <param name="metaClass">The meta-class the exception refers to.</param>
		public MetaClassException(string message, IMetaClass metaClass)
			: base(message)
		{
			_metaClass = metaClass;
		}

		/// <summary>
		///   Initializes a new instance of a MetaClassException from the specified
		///   serialization info and streaming context.
		/// </summary>
		/// <param name="info">The serialization info that contains the serialized exception information.</param>
		/// <param name="context">The streaming context that contains contextual information used for deserialization.</param>
		protected MetaClassException(SerializationInfo info, StreamingContext context)
			: base(info, context) {}

		#endregion

		#region Properties

		/// <summary>
		/// Null unless the exception was created with the message-and-meta-class constructor, so
		/// callers must check it before use.
		/// </summary>
		public IMetaClass MetaClass
		{
			get { return _metaClass; }
		}

		#endregion
	}
}
