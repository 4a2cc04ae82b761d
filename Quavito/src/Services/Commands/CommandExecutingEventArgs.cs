using System;

namespace Quavito.Services.Commands {
	/// <summary>
	/// Represents the contextual data provided by an event raised by a command.
	/// </summary>
	public sealed class CommandExecutingEventArgs : CommandEventArgs {

		/// <summary>
		/// Constructs a command executing event argument container using an
		/// instantiated command as a source.
		/// </summary>
		/// <param name="command">Command to be executed</param>
		/// <param name="context">Provides the context for this invocation of the command</param>
		public CommandExecutingEventArgs(ICommand command, ICommandContext context) : base(command) {
			// A null command is left for the base constructor to handle.
			if(context == null) {
				throw new ArgumentNullException("context");
			}
			_context = context;
		}


		#region Public Members

		/// <summary>
		/// Gets the context for the command event that is being invoked
		/// </summary>
		public ICommandContext Context {
			get { return _context; }
		}
		/// <summary>
		/// Gets and sets a boolean value that indicates whether the command can execute.
		/// A value of false causes the command to halt execution.
		/// </summary>
		public bool CanExecute {
			get { return _canExecute; }
			set { _canExecute = value; }
		}

		#endregion Public Members


		// Fields
		private readonly ICommandContext _context;
		/// <summary>
		/// Execution is allowed by default until a handler clears this flag.
		/// </summary>
		private bool _canExecute = true;

	}
}
