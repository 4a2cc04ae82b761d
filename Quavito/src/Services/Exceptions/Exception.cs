/*
 * Defines a serializable application exception that adds a severity type and a number to the
 * message. Both default to Critical and zero unless a constructor sets them, and serialization
 * stores them under the keys "number" and "type".
 */
using System;

namespace Quavito.Services.Exceptions
{
	[Serializable]
	public class Exception : ApplicationException, System.Runtime.Serialization.ISerializable
	{
		private int _number									= 0;
		private ExceptionType _exceptionType				= ExceptionType.Critical;

		#region Serialization

		/// <summary>
		/// Reads the same keys that GetObjectData writes, so renaming a key on only one side breaks
		/// deserialization.
		/// </summary>
		public Exception(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context )
		:base( info, context )
		{
			this._number		= (int)info.GetValue( "number", typeof(int) );
			this._exceptionType = (ExceptionType)info.GetValue( "type", typeof(ExceptionType) );
		}
		public override void GetObjectData( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData( info, context );
			info.AddValue( "number", this.Number );
			info.AddValue( "type", this.ExceptionType );
		}

		#endregion

		public Exception( string message, System.Exception innerException )
		: base( message, innerException )
		{}
		public Exception( string message )
		: base( message )
		{}
		public Exception( ExceptionType exceptionType, string message )
		: base( message )
		{
			this._exceptionType = exceptionType;
		}
		/// <summary>
		/// Chains to the type-and-message constructor first, then sets the number.
		/// </summary>
		public Exception( ExceptionType exceptionType, int number, string message )
		: this( exceptionType, message )
		{
			this._number = number;
		}

		#region Properties

		public ExceptionType ExceptionType
		{
			get
			{
				return this._exceptionType;
			}
			set
			{
				this._exceptionType = value;
			}
		}
		public int Number
		{
			get
			{
				return this._number;
			}
			set
			{
				this._number = value;
			}
		}

		#endregion
	}
}
