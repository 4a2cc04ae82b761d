using Quavito.Eva;
using Quavito.Eva.Core;
using Quavito.Services.Commands;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Describes a command request.
	/// </summary>
	public struct CommandRequest
	{
		/// <summary>
		/// Constructs the request object with the given data.
		/// </summary>
		/// <param name="requestType">The type of command request.</param>
		/// <param name="requestee">The requestee of this object.</param>
		public CommandRequest(CommandRequestType requestType, object requestee)
		{
			// The requestee is not checked; a null requestee is allowed.
			_requestType = requestType;
			_requestee = requestee;
		}

		/// <summary>
		/// Gets the <see cref="CommandRequestType">requestType</see>.
		/// </summary>
		public CommandRequestType RequestType {get {return _requestType;}}

		/// <summary>
		/// Gets the requestee for this request.
		/// </summary>
		public object Requestee {get{return _requestee;}}

		private CommandRequestType _requestType;
		private object _requestee;
	}
}
