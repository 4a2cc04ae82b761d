/*
 * Carries one command to event handlers; the constructor throws ArgumentNullException on null, so
 * Command always returns a non-null command.
 */
using System;

namespace Quavito.Services.Commands
{
	public class CommandEventArgs: EventArgs
	{
		private readonly ICommand _command;

		public CommandEventArgs( ICommand command )
		{
			if( command == null )
			{
				throw new ArgumentNullException( "command" );
			}

			this._command = command;
		}
	
		#region Properties
		public ICommand Command
		{
			get
			{
				return this._command;
			}
		}
		#endregion
	}
}
