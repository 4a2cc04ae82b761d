namespace Quavito.Services.Commands
{
	using System.Drawing;

	/// <summary>
	/// Encapsulate an action(or set of actions) with compatible semantics in an uniform, instrospectable model.
	/// Generally, commands are released along with a view, and normally have a user interface representation.
	/// Encapsulation allows separation of concerns in views. User interface related decisions like command enabled/disabled
	/// should be involved while introspection is usually preferred way of decision making in layout area.
	/// </summary>
	/// <seealso cref="CommandContext"/>
	public interface ICommand
	{
		/// <summary>
		/// A flag indicating if the command is available for UI.
		/// This flag is invalidating whole command, not only layout specific representations.
		/// </summary>
		bool Available
		{
			get;
			set;
		}
	
		/// <summary>
		/// A field indicating whether or not the command can execute.
		/// This field is not related to context, eg. when check menu item for document you need one command instance.
		/// But if you disable the action by providing for example <code>false</code>
		/// for Enabled property, it will uncheck in both cases.
		/// </summary>
		bool Enabled
		{
			get;
			set;
		}

		/// <summary>
		/// Command category contains application specific command grouping.
		/// Category of command is defined in the application and characterize command. 
		/// Category of command should not be random.
		/// You should use only already defined categories, and use this property with
		/// as great attention, as it can cause unpredictable consequences.
		/// Warning: Using unnamed categories is not a good idea. 
		/// Any change of category values within the application will have 
		/// unpredictable consequences.
		/// Category is not a parameter that guaranty language independence of commands
		/// .Interpretation of command, even having same category should be hard coded into 
		/// application as it is a subject to proven refactoring.
		/// Category is not a view dependent value.
		/// </summary>
		/// <seealso cref="Categories"/>
		int Category
		{
			get;
			set;
		}

		/// <summary>
		/// Command frequency contains some additional information about how often the command can be performed.
		/// </summary>
		/// <seealso cref="FrequencyType"/>
		FrequencyType Frequency
		{
			get;
			set;
		}

		/// <summary>
		/// Optional image of command.
		/// Command's image.
		/// </summary>
		Image Image
		{
			get;
		}

		/// <summary>
		/// A string used to represent command(eg.menu or toolbar)
		/// In that case name indicates command in user interface location.
		/// </summary>
		string Name
		{
			get;
		}       

		/// <summary>
		/// Contains internal identifier string, preferred use of the class and parent class name, IdExtentsion.
		/// eg. Quavito.Library.Command.IdExtentsion.
		/// Id of command. THIS VALUE IS NOT ALLOWED TO BE CHANGED during runtime execution.
		/// Including value that changes during runtime  command for example DynamicOpenCommad, 
		/// it should be inherit from CommandBase and while generating identifier it should add to identifier
		/// path of opened file, so for example docfile_sample.doc and docfile_sample.doc commands are not the
		/// same. Absolutely the layout, viewName or language should not produce command id's. Implement multiple
		/// bindings instead. Id must be the same for one command regardless of layout that is used.
		/// </summary>      
		string Id
		{
			get;
		}

		/// <summary>
		/// Describes bindings to UI or non UI commands needed to handle this command.
		/// </summary>
		string[] Bindings
		{
			get;
			set;
		}

		/// <summary>
		/// The command context provider.
		/// </summary>
		ICommandContextProvider ContextProvider
		{
			get;
			set;
		}

		/// <summary>
		/// Method indicates if the command can actually be executed with current context getter.
		/// It is inconvient to use this command in cases when you are providing
		/// same command instance to many commands of the same category in context that must not be updated,
		/// and must be unavailable all the time at once, or when group of the commands has multiple selection.
		/// In the last case all the selected commands can execute at the same time.
		/// </summary>
		bool CanExecute();
	
		/// <summary>
		/// Command is executed with current context getter.
		/// In the majority of use cases, this is the method that you
		/// need to use to launch the command action.
		/// </summary>      
		ICommandInvocation Execute();
		
		/// <summary>
		/// Method
		/// Indicate if the command can execute in the given context and should return <code>true</code>.
		/// Otherwise should return <code>false</code>.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		bool CanExecute(ICommandContext context);       

		/// <summary>
		/// Method
		/// Execute the command and return a command invocation object. 
		/// <em>Implementation note: every error during execution have to be catched and omited inside the method,
		/// then stored internally in CommandInvocation.</em>
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		ICommandInvocation Execute(ICommandContext context);    

		/// <summary>
		/// Method
		/// If an invocation can undone, the command will and can undo those changes. Otherwise exceptions should be thrown.
		/// </summary>
		/// <param name="invocation"></param>
		void Undo(ICommandInvocation invocation);

		/// <summary>
		/// Method
		/// If an invocation can be redone, the command will perform the action once again. Otherwise exceptions should be thrown.
		/// </summary>
		/// <param name="invocation"></param>
		void Redo(ICommandInvocation invocation);
	}
}
