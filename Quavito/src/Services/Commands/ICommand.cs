using System.Drawing;
using System.ComponentModel;

namespace Quavito.Services.Commands {
	/// <summary>
	/// Handles command notifications.
	/// </summary>
	public delegate void CommandEventHandler( object sender, CommandEventArgs e );
	/// <summary>
	/// Handles the notification after a command has been executed.
	/// </summary>
	public delegate void CommandExecutedEventHandler( object sender, CommandExecutedEventArgs e );
	/// <summary>
	/// Handles the notification before a command gets executed.
	/// </summary>
	public delegate void CommandExecutingEventHandler( object sender, CommandExecutingEventArgs e );

	/// <summary>
	/// Gives user a hint about how often this command will be used.
	/// </summary>
	public enum FrequencyType {
		/// <summary>
		/// Command won't be used often.
		/// </summary>
		Seldom,
			/// <summary>
			/// Normal usage. Command will be used evenly.
			/// </summary>
			Normal,
	 /// <summary>
	 /// Command will be used frequently.
	 /// </summary>
		Often,
		/// <summary>
		/// Kinds the Eva meta commands give: standard, menu only, common.
		/// </summary>
		Standard, Menu, Common,
		/// <summary>
		/// Kinds the GUI view and tree commands give.
		/// </summary>
		Repeat, Temporary, PerData, Dynamic
	}
 
	/// <summary>
	/// ICommand represents a concrete command which can be executed by a commandbinding.
	/// </summary>
	public interface ICommand {
		/// <summary>
		/// Gets or sets the visibility of a command. If Available is set to true the command is visile to the user.
		/// </summary>
		bool Available {
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the enable state of a command. If Enabled is set to true the command is selectable and executable by the user.
		/// </summary>
		bool Enabled {
			get; 
			set;
		}
		/// <summary>
		/// The category defines a group, in which the command belongs, e.g. 0 => all, 1 => editors, 2 => viewers.
		/// </summary>
		int Category {
			// The meaning of each category number is a convention between the commands and their
			// consumers.
			get; 
			set;
		}
		/// <summary>
		/// Gets or sets the frequency with which the command is meant to be used by the user. 
		/// </summary>
		FrequencyType Frequency {
			get; 
			set;
		}
		/// <summary>
		/// Gets the associated image.
		/// </summary>
		System.Drawing.Image Image {
			get;
		}
		/// <summary>
		/// Gets the identifier of a command. 
		/// </summary>
		string Id {
			get;
		}
		/// <summary>
		/// Gets the name of the command.
		/// </summary>
		string Name {
			get;
		}
		/// <summary>
		/// Gets or sets the menu entries linked to this command. 
		/// </summary>
		string[] Bindings {
			// Changing this is expected to raise BindingsChanged.
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the ICommandContextProvider.
		/// </summary>
		/// <remarks>
		/// Observe why this property is defined here.
		/// Actually it is not needed to store the provider within
		/// the command but it is the best technique for finding
		/// a an approiate context provider as you can use the 
		/// CollectionBase method to search for the right provider. 
		/// </remarks>
		ICommandContextProvider ContextProvider {
			// Stored on the command so a collection can be searched for the provider that belongs
			// to a command.
			get;
			set;
		}

		/// <summary>
		/// Checks if a command can be executed.
		/// </summary>
		/// <param name="context">Context on which the command will be executed.</param>
		bool CanExecute( ICommandContext context );
		/// <summary>
		/// Executes the command on the through context defined object.
		/// </summary>
		/// <param name="context">Context on which the command will be executed.</param>
		/// <returns>Returns a CommandInvocation</returns>
		ICommandInvocation Execute( ICommandContext context );
		/// <summary>
		/// Checks if a command can be executed.
		/// </summary>
		bool CanExecute();
		/// <summary>
		/// Executes the command on the command's context.
		/// </summary>
		/// <returns>returns a CommandInvocation</returns>
		ICommandInvocation Execute();
		/// <summary>
		/// Rolls back a command execution.
		/// </summary>
		/// <param name="invocation">Invocation information returned by previous executed command.</param>
		void Undo( ICommandInvocation invocation );
		/// <summary>
		/// Retries a command execution.
		/// </summary>
		/// <param name="invocation">Invocation information returned by previous executed command.</param>
		void Redo( ICommandInvocation invocation );

		/// <summary>
		/// Event fired wheneven command is about to get executed. 
		/// </summary>
		event CommandExecutingEventHandler Executing;
		/// <summary>
		/// Event fired wheneven command execution has been completed..
		/// </summary>
		event CommandExecutedEventHandler Executed;
		/// <summary>
		/// Event fired wheneven the commands bindings have been changed.
		/// </summary>
		event CommandEventHandler BindingsChanged;
		/// <summary>
		/// Visuals will be Enabled, Images and Text.
		/// </summary>
		event CommandEventHandler VisualsChanged;
	}
}
