namespace Quavito.Services.Commands
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Drawing;

	/// <summary>
	/// Abstract command providing some basic functionality.
	/// </summary>
	public abstract class Command : ICommand
	{
		#region Events

		/// <summary>
		/// The executing event.
		/// </summary>                      
		/// <seealso cref="OnExecute(ICommandContext,out ICommandInvocation)"/>
		public event CommandExecutingEventHandler Executing;

		/// <summary>
		/// The executed event.
		/// </summary>      
		/// <seealso cref="OnExecute(ICommandContext,out ICommandInvocation)"/>            
		public event CommandExecutedEventHandler Executed;

		/// <summary>
		/// The bindings changed event.
		/// </summary>      
		/// <seealso cref="Bindings"/>                     
		public event CommandEventHandler BindingsChanged;

		/// <summary>
		/// The visual change event.
		/// </summary>      
		/// <seealso cref="Enabled"/>                      
		/// <seealso cref="Available"/>                    
		public event CommandEventHandler VisualsChanged;

		#endregion
		
		#region Fields

		private readonly string _id;
		private bool _available;
		private bool _enabled;
		private int _category;
		private FrequencyType _frequency;
		private string[] _bindings;
		private ICommandContextProvider _contextProvider;

		#endregion

		#region Constructors

		/// <summary>
		/// Protected default constructor setting command parameters.
		/// </summary>
		/// <param name="id">The commands id.</param>
		/// <exception cref="ArgumentNullException">If <c>id</c> is <c>null</c>.</exception>
		protected Command(string id)
		{
			if (id == null)
				throw new ArgumentNullException("id");

			_id = id;
			// New commands start available, enabled, in category 0, with normal frequency and no
			// bindings.
			_available = true;
			_enabled = true;
			_category = 0;
			_frequency = FrequencyType.Normal;
			_bindings = new string[]{};
		}
		
		#endregion
		
		#region ICommand Members

		/// <summary>
		/// Whenever available/unavailable change fires this event occurs.
		/// </summary>
		public bool Available
		{
			get
			{
				return _available;
			}
			set
			{
				_available = value;
				// The event fires on every assignment, even when the value did not change.
				RaiseVisualsChanged();                  
			}
		}
	
		/// <summary>
		/// Whenever enabled/disabled changes fires this event occurs.      
		/// </summary>
		public bool Enabled
		{
			get
			{
				return _enabled;
			}
			set
			{
				_enabled = value;
				RaiseVisualsChanged();                  
			}
		}

		/// <summary>
		/// Command category contains application specific command grouping.
		/// Category of command is defined in the application and characterize command. 
		/// Warning: Using unnamed categories is not a good idea. 
		/// Any change of category values within the application will have 
		/// unpredictable consequences on its behavior.
		///	Category of command should not be random.
		/// </summary>
		public int Category
		{
			get
			{
				return _category;
			}
			set
			{
				_category = value;
				RaiseVisualsChanged();                  
			}
		}
		
		/// <summary>
		/// Command frequency contains some additional information about how often the command can be performed.
		/// </summary>
		public FrequencyType Frequency
		{
			get{ return _frequency; }
			set
			{
				_frequency = value;
				RaiseVisualsChanged();          
			}
		}

		/// <summary>
		/// Command's image.
		/// </summary>
		public virtual Image Image
		{
			get{ return null; }                     
		}

		/// <summary>
		/// A name of command suitable for a command in a menu or a toolbar.
		/// </summary>           
		public abstract string Name
		{
			get;                    
		}       

		/// <summary>
		/// The command identifier.
		/// Contains internal identifier string, preferred use of the class and parent class name, IdExtionsion.
		/// eg. Quavito.Library.Commands.IdExtionsion.
		/// </summary>      
		/// <seealso cref="IdExtension"/>                  
		public string Id
		{
			// The extension is read on every access, so it must stay constant for the Id to stay
			// stable.
			get{ return _id + IdExtension; }                
		}

		/// <summary>
		/// Command's bindings.
		/// Contains specific to system shortcut, which can invoke command with Execute().
		/// </summary>
		public string[] Bindings
		{
			get
			{
				return _bindings;
			}
			set
			{
				// The array is stored as it is. Changing its elements later does not raise
				// BindingsChanged.
				_bindings = value;
				RaiseBindingsChanged();                 
			}
		}

		/// <summary>
		/// The command context provider.
		/// </summary>
		public ICommandContextProvider ContextProvider
		{
			get
			{
				return _contextProvider;
			}
			set
			{
				_contextProvider = value;
			}
		}

		/// <summary>
		/// Indicates whether or not the command can be executed.
		/// </summary>                      
		/// <seealso cref="CanExecute(ICommandContext)"/>  
		/// <seealso cref="ICommandContextProvider.GetContext()"/>
		public bool CanExecute()
		{
			if (ContextProvider == null)
				throw new InvalidOperationException("CanExecute() requires configured context provider property.");

			// The context returned by the provider is passed on unchecked, so a null context
			// reaches the overridden CanExecute.
			ICommandContext context = ContextProvider.GetContext();
			return (CanExecute(context));
		}

		/// <summary>
		/// Executes the command with the provided command context information.
		/// </summary>
		/// <seealso cref="Execute(ICommandContext)"/>     
		/// <seealso cref="ICommandContextProvider.GetContext()"/>  
		/// <seealso cref="ICommandInvocation"/>           
		/// <seealso cref="Executing"/>                    
		/// <seealso cref="Executed"/>                     
		public ICommandInvocation Execute()
		{
			if (ContextProvider == null)
				throw new InvalidOperationException("Execute() requires configured context provider property.");

			ICommandContext context = ContextProvider.GetContext();
			return (Execute(context));
		}

		/// <summary>
		/// Indicate if the command can execute in the given context and return true.
		/// Otherwise return false.
		/// </summary>                      
		/// <seealso cref="ICommandContext"/>              
		/// <seealso cref="ICommandInvocation"/>
		public virtual bool CanExecute(ICommandContext context)
		{
			// The default ignores the context. Overrides decide per context.
			return Enabled;
		}       

		/// <summary>
		/// Execute the command and return a command invocation object.
		/// </summary>
		/// <param name="context">The command context to be executed in.</param>
		/// <returns>The command invocation, or null when an Executing handler halted the command.</returns>
		/// <exception cref="ArgumentNullException">If context is <c>null</c>.</exception>
		/// <seealso cref="ICommandContext"/>              
		/// <seealso cref="ICommandInvocation"/>           
		/// <seealso cref="Executing"/>                    
		/// <seealso cref="Executed"/>                     
		/// <seealso cref="OnExecute(ICommandContext,out ICommandInvocation)"/>
		public virtual ICommandInvocation Execute(ICommandContext context)
		{
			if (context == null)
				throw new ArgumentNullException("context");

			// Executing handlers run outside the try block, so an exception thrown by a handler
			// escapes Execute and Executed is not raised. A handler that clears CanExecute halts
			// the command: it does not run, Executed is not raised and null is returned.
			if (!RaiseExecuting(context))
				return null;

			ICommandInvocation invocation = null;

			try
			{
				OnExecute(context, out invocation);
			}
			catch (Exception ex)
			{
				// Exceptions from OnExecute are recorded in the invocation and are not rethrown.
				// Callers must check Successful.
				invocation = new CommandInvocation(this, context, ex);
			}
			// fallback
			if (invocation == null)
			{
				invocation = new CommandInvocation(this, context);
			}

			RaiseExecuted(invocation);

			return invocation;
		}
		
		/// <summary>
		/// If an invocation can be undone the command will undo those changes.
		/// Otherwise exceptions will be thrown.
		/// </summary>
		/// <param name="invocation">The invocation to undo.</param>
		/// <exception cref="ArgumentNullException">If the parameter is <c>null</c>.</exception>
		/// <exception cref="ArgumentException">If the parameter is not an invocation of this command instance or if no undo action is available.</exception>
		public void Undo(ICommandInvocation invocation)
		{
			if (invocation == null)
				throw new ArgumentNullException("invocation");  
		
			// Only invocations produced by this command instance are accepted, compared by
			// reference.
			if (invocation.Command != this)
				throw new ArgumentException();

			if (!invocation.CanUndo)
				throw new ArgumentException();

			invocation.Undo();
		}

		/// <summary>
		/// If an invocation can be redone the command will perform the action once again.
		/// Otherwise exceptions will be thrown.
		/// </summary>
		/// <param name="invocation">The invocation to redo.</param>
		/// <exception cref="ArgumentNullException">If the parameter is <c>null</c>.</exception>
		/// <exception cref="ArgumentException">If the parameter is not an invocation of this command instance or if no redo action is available.</exception>
		public void Redo(ICommandInvocation invocation)
		{
			if (invocation == null)
				throw new ArgumentNullException("invocation");  
		
			if (invocation.Command != this)
				throw new ArgumentException();

			if (!invocation.CanRedo)
				throw new ArgumentException();

			invocation.Redo();
		}
	
		#endregion

		#region Threadsafe Event Handling
		
		/// <summary>
		/// Threadsafe fires the executing event.
		/// </summary>  
		/// <param name="context">The command executing context.</param>
		/// <returns>False when a handler cleared CanExecute.</returns>
		/// <seealso cref="ICommandContext"/>              
		/// <seealso cref="Executing"/> 
		protected bool RaiseExecuting(ICommandContext context)
		{
			// A handler can be removed between the null test and the call. The delegate is not
			// copied into a local first.
			if ( Executing != null )
			{
				CommandExecutingEventArgs e = new CommandExecutingEventArgs(this, context);

				Executing(this, e);
				return e.CanExecute;
			}
			return true;
		}
		
		/// <summary>
		/// Threadsafe fires the executed event.
		/// </summary> 
		/// <param name="invocation">The executed command invocation.</param>
		/// <seealso cref="ICommandInvocation"/> 
		/// <seealso cref="Executed"/>
		protected void RaiseExecuted(ICommandInvocation invocation)
		{
			if ( Executed != null )
			{
				CommandExecutedEventArgs e = new CommandExecutedEventArgs(this, invocation);

				Executed(this, e);
			}
		}

		/// <summary>
		/// Threadsafe fires the bindings changed event.
		/// </summary>               
		private void RaiseBindingsChanged()
		{
			if ( BindingsChanged != null )
			{
				CommandEventArgs e = new CommandEventArgs(this);

				BindingsChanged(this, e);
			}
		}                               
		
		/// <summary>
		/// Threadsafe fires the visual changed event.
		/// </summary>
		private void RaiseVisualsChanged()
		{
			if ( VisualsChanged != null )
			{
				CommandEventArgs e = new CommandEventArgs(this);

				VisualsChanged(this, e);
			}
		}

        
		#endregion
		
		#region Template methods

		/// <summary>
		/// Allows to extend the id with application specific identifier.
		/// You can extend the id by adding static configuration value.
		/// Do not make the value change during runtime.
		/// Do not add layout-specific information with this method, because the value for ID must be the same independend
		/// of your selected layout.
		/// </summary>
		protected virtual string IdExtension
		{
			// The default is empty, so Id equals the id given to the constructor.
			get{ return "";  }
		}

		/// <summary>
		/// The template method used in executing the command.
		/// </summary>
		/// <param name="context">The command context to be executed in.</param>
		/// <param name="invocation">Invocation.</param>
		/// <seealso cref="ICommandContext"/>              
		/// <seealso cref="ICommandInvocation"/> 
		protected abstract void OnExecute(ICommandContext context, out ICommandInvocation invocation);

		#endregion
	}
}
