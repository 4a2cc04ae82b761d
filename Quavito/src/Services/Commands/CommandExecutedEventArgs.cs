using System;

namespace Quavito.Services.Commands {
	/// <summary>
	/// Represents the contextual data provided by an event raised by a command.
	/// </summary>
	public sealed class CommandExecutedEventArgs : CommandEventArgs {

		/// <summary>
		/// Constructs a command executed event argument container using an
		/// instantiated command as a source.
		/// </summary>
		/// <param name="command">The command to be executed</param>
		public CommandExecutedEventArgs(ICommand command, ICommandInvocation invocation) : base(command) {
			// Both the command and its invocation are required; the invocation is checked here.
			if(invocation == null) {
				throw new ArgumentNullException("invocation");
			}
			_invocation = invocation;
		}


		#region Public Members

		/// <summary>
		/// Provides a reference to the command invocation
		/// </summary>
		public ICommandInvocation Invocation {
			get { return _invocation; }
		}

		#endregion Public Members

		// Fields
		private readonly ICommandInvocation _invocation;		// Stores the command invocation value.
	}
}
