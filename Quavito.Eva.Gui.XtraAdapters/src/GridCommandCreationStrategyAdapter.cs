using System;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

using Quavito.Eva.Gui;
using Quavito.Eva.Gui.Commands;
using Quavito.Services.Commands;
using Quavito.Eva.Core.Commands;
using Quavito.Eva.Core;

namespace Quavito.Eva.Gui.XtraAdapters
{
    /// <summary>
    /// Represents the base class for command creation strategies.
    /// </summary>
    public abstract class GridCommandCreationStrategy : IApplicationBoundObject
    {
        private readonly GridAdapter _adapter;

        /// <summary>
        /// Allows a strategy to customize the type of context that is generated for the grid.
        /// </summary>
        /// <param name="commands">The <see cref="ICommandCollection"/> that will be associated with the context.</param>
        /// <returns>An instance of <see cref="ICommandContext"/>.</returns>
        public abstract ICommandContext CreateCommandContext(ICommandCollection commands);

        /// <summary>
        /// Initializes an instance of the <see cref="GridCommandCreationStrategy"/> using the specified
        /// <i>adapter</i>.
        /// </summary>
        /// <param name="adapter">The <see cref="GridAdapter"/> that is the context for this strategy.</param>
        /// <exception cref="System.ArgumentNullException">Parameter <paramref name="adapter"/> is a null reference (Nothing in VB).</exception>
        protected GridCommandCreationStrategy(GridAdapter adapter)
        {
            if (adapter == null) throw new ArgumentNullException("adapter");

            _adapter = adapter;
        }

        /// <summary>
        /// Gets the application of the <see cref="GridAdapter"/> this strategy is associated with.
        /// </summary>
        /// <value>The application.</value>
        public Application Application
        {
            get { return _adapter.Application; }
        }

        protected GridAdapter Adapter
        {
            get { return _adapter; }
        }
    }

    /// <summary>
    /// Represents an implementation of an <see cref="GridCommandCreationStrategy"/> for the
    /// <see cref="GridAdapter"/>.
    /// </summary>
    public class GridCommandCreationStrategyAdapter : GridCommandCreationStrategy 
    {        
        /// <summary>
        /// Initializes an instance of the <see cref="GridCommandCreationStrategyAdapter"/> using the specified
        /// <i>adapter</i>.
        /// </summary>
        /// <param name="adapter">The <see cref="GridAdapter"/> that is the context for this strategy.</param>
        /// <exception cref="System.ArgumentNullException">Parameter <paramref name="adapter"/> is a null reference (Nothing in VB).</exception>
        public GridCommandCreationStrategyAdapter(GridAdapter adapter)
            : base(adapter) 
        {
        }

        /// <summary>
        /// Creates a context that is usable by the grid.
        /// </summary>
        /// <param name="commands">The collection that receives the commands available for the grid.</param>
        /// <returns>An instance of <see cref="CommandContext"/></returns>
        public override ICommandContext CreateCommandContext(ICommandCollection commands)
        {
            // The context is built from the selection as it stands now, before any command is
            // added, so the commands act on the rows selected when the menu was requested.
            ICommandContext context = new CommandContext(Adapter.DataInstance, Adapter.GetSelectedInstances());

            // View commands are offered only once the adapter is assigned and its view exists; the
            // meta class and field commands below are still added otherwise.
            if (Adapter.IsAssigned && Adapter.InternalView != null)
            {
                // Copy sits inside the create check because copying makes a new record, so a grid
                // that forbids creation never offers copy.
                if (Adapter.AllowCreate) {
                    commands.Add(new ViewCreateCommand(Adapter.InternalView));

                    // Only allow copying if there is something selected in the view.
                    if (Adapter.CurrentSelection != null) {
                        commands.Add(new ViewCopyCommand(Adapter.InternalView));
                    }
                }

                // Delete needs both permission and a selection; the view delete and the meta field
                // remove commands are always added together.
                if (Adapter.AllowDelete && Adapter.CurrentSelection != null) {
                    commands.Add(new ViewDeleteCommand(Adapter.InternalView));
                    commands.Add(new MetaFieldRemoveCommand(Adapter.DataInstance, Adapter.MetaField));
                }
            }

            // Commands from the meta class come before those of the meta field, and both after the
            // view commands, which fixes their order in the collection.
            commands.AddRange(Adapter.MetaClass.GetCommands(Adapter.DataInstance));
            commands.AddRange(Adapter.MetaField.GetCommands(Adapter.DataInstance));                                    

            return context;
        }
    }    
}
