using System;
using System.Runtime.Serialization;

namespace Quavito.Eva.Core.Persistence
{
	/// <summary>
	/// Thrown when an object was changed or removed in the database since it was read.
	/// </summary>
	[Serializable]
	public class ConcurrencyException : Exception
	{
		public ConcurrencyException(object instance, string message)
			: base(Quavito.Services.Exceptions.ExceptionType.PersistenceError, message)
		{
			PersistentObject = instance;
		}

		protected ConcurrencyException(SerializationInfo info, StreamingContext context)
			: base(info, context) {}
	}

	/// <summary>
	/// Thrown by an adapter when its connection to the database is lost.
	/// </summary>
	[Serializable]
	public class ConnectionLostException : Exception
	{
		public ConnectionLostException(string message, System.Exception innerException)
			: base(message, innerException)
		{
			DatabaseException = true;
		}

		protected ConnectionLostException(SerializationInfo info, StreamingContext context)
			: base(info, context) {}
	}

	/// <summary>
	/// Values of <see cref="Quavito.Services.Exceptions.Exception.Number"/> set by the adapters.
	/// A mandatory violation carries 2 like a unique one (see Data); the attached constraint tells them apart.
	/// </summary>
	public sealed class ExceptionNumber
	{
		private ExceptionNumber() {}

		public const int UniqueViolation = 2;
		public const int MissingMandatoryField = 2;
		public const int DatabaseError = 3;
	}

	/// <summary>
	/// Numbers of the transaction errors (Exception.Number).
	/// </summary>
	public enum TransactionExceptionType
	{
		/// <summary>Commit or rollback called on a transaction while an inner one is active.</summary>
		NotTopMost = 1
	}
}
