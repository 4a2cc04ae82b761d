#region Using Directives

using System;
using System.Collections;
using System.Windows.Forms;
using Quavito.Services.Commands;

#endregion Using Directives

namespace Quavito.Gui.Menu 
{

    /// <summary>
    /// Provides methods for dynamically creating menu instances 
    /// from a collection of <see cref="ICommand"/> instances.
    /// </summary>
    /// <remarks>
    /// This class must be inherited.
    /// </remarks>
    public abstract class MenuCreator
    {

        #region Instance Fields

        /// <summary>
        /// Never null: the constructor rejects null and the property setter replaces it with a
        /// default CommandComparer.
        /// </summary>
        private IComparer _commandComparer;
        private bool _useExtendedMenu = true;

        #endregion Instance Fields
		
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of this type.
        /// </summary>
        /// <param name="comparer">
        /// The <see cref="IComparer"/> used to sort the <see cref="ICommand"/> 
        /// instances when creating the menu.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="comparer"/> is <see langword="null"/>.</para>
        /// </exception>
        /// <remarks>
        /// This class must be inherited.
        /// </remarks>
        protected MenuCreator (IComparer comparer)
        {
            if (comparer == null) {
                throw new ArgumentNullException ("comparer");
            }
			
            _commandComparer = comparer;
        }

        #endregion Constructors and Destructors
		
        #region Public Properties

        /// <summary>
        /// Gets or sets the <see cref="IComparer"/> used to sort the <see cref="ICommand"/> 
        /// instances when creating the menu.
        /// </summary>
        public IComparer CommandComparer
        {
            get
            {
                return _commandComparer;
            }
            set
            {
                _commandComparer = value;
                if (_commandComparer == null) {
                    _commandComparer = new CommandComparer ();
                }
            }
        }
        
        /// <summary>
        /// Gets or sets whether a menu created by this creator uses extended drawing.
        /// </summary>
        public bool UseExtendedMenu
        {
            get
            {
                return _useExtendedMenu;
            }
            set
            {
                _useExtendedMenu = value;
            }
        }
			
        #endregion Public Properties

        #region Methods

        /// <summary>
        /// Function for creating an array of <see cref="MenuItem"/>s from the specified 
        /// <see cref="ICommandCollection"/>.
        /// </summary>
        /// <param name="context">
        /// The <see cref="ICommandContext"/> used to determine whether specific commands 
        /// are available and which arguments to supply.
        /// </param>
        /// <param name="collection">
        /// The <see cref="ICommandCollection"/> containing the commands that will comprise 
        /// the items of the returned array.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="collection"/> is <see langword="null"/>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="context"/> is <see langword="null"/>.</para>
        /// </exception>
        protected MenuItem[] CreateMenuItems (ICommandCollection collection, ICommandContext context)
        {
            // Check the arguments.
            if (collection == null) {
                throw new ArgumentNullException ("collection");
            }
            if (context == null) {
                throw new ArgumentNullException ("context");
            }
			
            // Create an ArrayList containing the contents of the collection.
            ArrayList commands = new ArrayList (collection);
            ArrayList menuItems = new ArrayList (commands.Count);

            // Sort the ArrayList.
            commands.Sort (this.CommandComparer);
			
            // Make sure we've got something to convert before we proceed.
            if (commands.Count > 0) {
                // Add the menu items, keeping track of the category and 
                // inserting seperators between each one.
                int currentCategory = ((ICommand)commands[0]).Category;
                // The list must be sorted first so that commands of one category sit next to each
                // other. Otherwise a single category could produce several separators.
                foreach (ICommand command in commands) {
                    // Do not include the command if it is unavailable.
					
                    if (command.Available) {
                        // Unavailable commands are skipped without updating currentCategory, so
                        // they never cause a separator.
                        bool seperator = false;

                        // Check the category to see if we should insert a seperator.
                        if (currentCategory != command.Category) {
                            // A separator goes in only when the category changes after at least
                            // one item has been added. This means the list never starts with a
                            // separator, even if the first available command differs in category
                            // from commands[0].
                            seperator = (menuItems.Count > 0);
                            currentCategory = command.Category;
                        }
						
                        // Create the actual menu item and hook it up to our method.
                        MenuItem item = this.CreateMenuItem (command, context);
						
                        // Only add the seperator if we have to and it's visible.
                        if (seperator && item.Visible) {
                            // A separator is added only in front of a visible item. If that item
                            // is hidden, the category change still counts, and the next item of
                            // the same category gets no separator.
                            menuItems.Add (new MenuItem ("-"));
                        }
						
                        // Add it to our main collection.
                        menuItems.Add (item);
                    }
                }
            }

            // An empty or fully unavailable collection gives an empty array, never null.
            return (MenuItem[])menuItems.ToArray (typeof (MenuItem));
        }

        /// <summary>
        /// Function for creating a <see cref="MenuItem"/> from the specified <see cref="ICommand"/>.
        /// </summary>
        /// <param name="command">
        /// The <see cref="ICommand"/> that will comprise the returned menu item.
        /// </param>
        /// <param name="context">
        /// The <see cref="ICommandContext"/> used to determine whether specific commands 
        /// are available and which arguments to supply.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="command"/> is <see langword="null"/>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="context"/> is <see langword="null"/>.</para>
        /// </exception>
        protected MenuItem CreateMenuItem (ICommand command, ICommandContext context)
        {
            // Check the arguments.
            if (command == null) {
                throw new ArgumentNullException ("command");
            }
            if (context == null) {
                throw new ArgumentNullException ("context");
            }
			
            // Create the menu item.
            CommandMenuItem item = new CommandMenuItem (command, context);

            // Check and see if it's a container.  If so, we need to 
            // create the sub-items for the menu item.
            if (command is ICommandContainer) {
                // Recurses into containers using the same comparer and separator rules. A
                // container that holds itself, directly or indirectly, would recurse without end.
                item.MenuItems.AddRange (
                    this.CreateMenuItems (((ICommandContainer)command).Commands, context)
                );
            }
			
            return item;
        }

        #endregion Methods
    }

    /// <summary>
    /// Creates dynamic context menus from a collection of <see cref="ICommand"/> instances.
    /// </summary>
    public sealed class ContextMenuCreator : MenuCreator
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of this type.
        /// </summary>
        /// <param name="comparer">
        /// The <see cref="IComparer"/> that is used to sort the <see cref="ICommand"/> instances.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="comparer"/> is <see langword="null"/>.</para>
        /// </exception>
        public ContextMenuCreator (IComparer comparer) : base (comparer)
        {
        }
		
        /// <summary>
        /// Initializes a new instance of this type.
        /// </summary>
        public ContextMenuCreator () : base (new CommandComparer ())
        {
        }
		
        #endregion Constructors and Destructors
		
        #region Public Methods

        /// <summary>
        /// Creates a new <see cref="ContextMenu"/> instance from the specified <see cref="ICommandContainer"/> 
        /// instance.
        /// </summary>
        /// <param name="context">
        /// The <see cref="ICommandContext"/> that is supplied to the <see cref="ICommand"/> instances.
        /// </param>
        /// <param name="container">
        /// The <see cref="ICommandContainer"/> that contains the <see cref="ICommand"/> 
        /// instances that comprise the context menu's items.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="container"/> is <see langword="null"/>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="context"/> is <see langword="null"/>.</para>
        /// </exception>
        public ContextMenu Create (ICommandContainer container, ICommandContext context)
        {
            if (container == null) {
                throw new ArgumentNullException ("container");
            }
            if (context == null) {
                throw new ArgumentNullException ("context");
            }
			
            // Throws NullReferenceException when Commands is null.
            return this.Create (container.Commands, context);
        }
		
        /// <summary>
        /// Creates a new <see cref="ContextMenu"/> instance from the specified <see cref="ICommandCollection"/>.
        /// </summary>
        /// <param name="context">
        /// The <see cref="ICommandContext"/> that is supplied to the <see cref="ICommand"/> instances.
        /// </param>
        /// <param name="collection">
        /// The <see cref="ICommandCollection"/> that contains the <see cref="ICommand"/> 
        /// instances that comprise the context menu's items.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="collection"/> is <see langword="null"/>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="context"/> is <see langword="null"/>.</para>
        /// </exception>
        public ContextMenu Create (ICommandCollection collection, ICommandContext context)
        {
            // Check the arguments.
            if (collection == null) {
                throw new ArgumentNullException ("collection");
            }
            if (context == null) {
                throw new ArgumentNullException ("context");
            }
			
            // Create the context menu.
            ContextMenu menu = new ContextMenu();
			
            // Add the menu items.
            menu.MenuItems.AddRange (this.CreateMenuItems (collection, context));
			
            // Check and see if we use extended drawing for the menu.
            if (this.UseExtendedMenu) {
                // Apply the extended draw to the context menu.
                ExtendedMenu extMenu = new ExtendedMenu ();
                // The ExtendedMenu is not disposed here. It is kept alive only through the menu's
                // Disposed handler, which detaches it when the menu goes away.
                extMenu.Attach (menu);
            }
			
            // Return the result.
            return menu;
        }		
		
        #endregion Public Methods      
    }
}
