using System;

namespace Quavito.Services.Commands
{

	/// <summary>
	/// Each executed command generates a ICommandInvocation object returned by its
	/// Execute methods. The invocation object will be passed as parameter to the command's
	/// Undo and Redo methods. It contains information about the data upon 
	/// the command has been executed.
	/// </summary> 
	public interface ICommandInvocation
	{
		/// <summary>
		/// Gets the command which has been executed.
		/// </summary>
		ICommand Command {get;}
		/// <summary>
		/// Gets the context upon the command was executed.
		/// </summary>
		ICommandContext Context {get;}

		/// <summary>
		/// Returns true if the the command is undo able and according data are stored.
		/// </summary>
		bool CanUndo {get;}
		/// <summary>
		/// Returns true if the the command is redo able and according data are stored.
		/// </summary>
		bool CanRedo {get;}

		/// <summary>
		/// Gets an Exception if such occurred, otherwise null.
		/// </summary>
		Exception Exception {get;}
		/// <summary>
		/// Returns true if the command has been executed successfully, other wise
		/// this is false.
		/// </summary>
		bool Successful {get;}

		/// <summary>
		/// Rolls back a command execution.
		/// </summary>
		void Undo();
		/// <summary>
		/// Retries a command execution.
		/// </summary>
		void Redo();
			
	}
}
