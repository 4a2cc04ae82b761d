using System;
using System.Runtime.Serialization;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Marked serializable so the exception can cross remoting or app-domain boundaries. The
	/// runtime rebuilds it through the protected serialization constructor.
	/// </summary>
	[Serializable]
	public class MetaFieldException : CoreException
	{
		#region Fields

		/// <summary>
		/// Set only by the constructor that takes a meta-field. Every other constructor leaves it
		/// null.
		/// </summary>
		private IMetaField _metaField;

		#endregion

		#region Constructors

		/// <summary>
		///   Initializes a MetaFieldException without any additional information.
		/// </summary>
		public MetaFieldException() {}

		/// <summary>
		///   Initializes a new instance of a MetaFieldException with the specified
		///   message and no additional information.
		/// </summary>
		/// <param name="message">The message to display.</param>
		public MetaFieldException(string message)
			: base(message) {}

		/// <summary>
		///   Initializes a new instance of a MetaFieldException with the specified
		///   message and inner exception.
		/// </summary>
		/// <param name="message">The message to display.</param>
		/// <param name="innerException">The inner exception to nest with this one.</param>
		public MetaFieldException(string message, Exception innerException)
			: base(message, innerException) {}

		/// <summary>
		///   Initializes a new instance of a MetaFieldException with the specified
		///   message and meta-field.
		/// </summary>
		/// <param name="message">The message to display.</param>
		/// <param name="metaField">The meta-field the exception refers to.</param>
		public MetaFieldException(string message, IMetaField metaField)
			: base(message)
		{
			_metaField = metaField;
		}

		/// <summary>
		///   Initializes a new instance of a MetaFieldException from the specified
		///   serialization info and streaming context.
		/// </summary>
		/// <param name="info">The serialization info that contains the serialized exception information.</param>
		/// <param name="context">The streaming context that contains contextual information used for deserialization.</param>
		protected MetaFieldException(SerializationInfo info, StreamingContext context)
			: base(info, context) {}

		#endregion

		#region Properties

		/// <summary>
		/// Null unless the exception was created with the message-and-meta-field constructor, so
		/// callers must check it before use.
		/// </summary>
		public IMetaField MetaField
		{
			get { return _metaField; }
		}

		#endregion
	}
}
