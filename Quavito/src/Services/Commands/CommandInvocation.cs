namespace Quavito.Services.Commands
{
	using System;

	/// <summary>
	/// Results of command execution.
	/// </summary>
	public class CommandInvocation : ICommandInvocation
	{
		/// <summary>
		/// Command and context are never null. Exception is null exactly when execution succeeded.
		/// </summary>
		private readonly ICommandContext _context;
		private readonly ICommand _command;
		private readonly Exception _exception;

		/// <summary>
		/// Constructor setting command, context and exception information.
		/// </summary>
		/// <param name="command">The original command.</param>
		/// <param name="context">The command context.</param>
		/// <param name="exception">The exception.</param>
		/// <exception cref="ArgumentNullException">If any of the parameters are <c>null</c>.</exception>
		public CommandInvocation(ICommand command, ICommandContext context, Exception exception) : this(command, context)
		{
			// The failure constructor requires a real exception, because a null one would read as
			// success.
			if (exception == null)
				throw new ArgumentNullException("exception");

			_exception = exception;
		}

		/// <summary>
		/// Constructor setting only command and context information.
		/// </summary>
		/// <param name="command">The original command.</param>
		/// <param name="context">The command context.</param>
		/// <exception cref="ArgumentNullException">If any of the parameters are <c>null</c>.</exception>
		public CommandInvocation(ICommand command, ICommandContext context)
		{
			if (command == null)
				throw new ArgumentNullException("command");

			if (context == null)
				throw new ArgumentNullException("context");

			_command = command;
			_context = context;
		}
	
		/// <summary>
		/// Gets the command this invocation represents.
		/// </summary>      
		public ICommand Command
		{
			get{ return _command; }                         
		}

		/// <summary>
		/// Gets the context the command was invoked with.
		/// </summary>      
		public ICommandContext Context
		{
			get{ return _context; }                 
		}

		/// <summary>
		/// Gets whether or not this invocation can be undone.
		/// Default implementation always returns false.
		/// </summary>
		public virtual bool CanUndo
		{
			// Overrides that return true must also override Undo. Otherwise Command.Undo reaches
			// NotSupportedException.
			get{ return false; }                    
		}

		/// <summary>
		/// Gets whether or not this invocation can be redone.
		/// Default implementation always returns false.
		/// </summary>
		public virtual bool CanRedo
		{
			get{ return false; }                    
		}

		/// <summary>
		/// Gets an exception if command execution was unsuccessful.
		/// </summary>                      
		/// <seealso cref="Successful"/>   
		public Exception Exception
		{
			get{ return _exception; }                       
		}

		/// <summary>
		/// Gets whether or not the invocation was performed successfully.
		/// </summary>                      
		/// <seealso cref="Exception"/>    
		public bool Successful
		{
			get{ return _exception == null; }                       
		}

		/// <summary>
		/// You MUST override this method if you return true for CanUndo property.
		/// </summary>
		/// <exception cref="NotSupportedException">Undo functionality is not supported.</exception>
		public virtual void Undo()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// You MUST override this method if you return true for CanRedo property.
		/// </summary>
		/// <exception cref="NotSupportedException">Redo functionality is not supported.</exception>
		public virtual void Redo()
		{
			throw new NotSupportedException();
		}
	}
}
