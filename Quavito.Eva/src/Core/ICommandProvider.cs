using Quavito.Services.Commands;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Provides support for returning a set of
	/// commands as specified by a <see cref="CommandRequestType">CommandRequestType</see>.
	/// </summary>
	public interface ICommandProvider
	{	
		/// <summary>
		/// Gets a collection of commands based on a given CommandRequest.
		/// </summary>
		/// <param name="request">The CommandRequest object describing the
		/// type of request and owner of the request.</param>
		/// <returns>The collection of commands for the owner.</returns>
		ICommandCollection GetCommands(CommandRequest request);
	}
}
