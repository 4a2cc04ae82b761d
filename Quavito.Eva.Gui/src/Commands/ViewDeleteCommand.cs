using System;

namespace Quavito.Eva.Gui.Commands
{
	using Quavito.Eva.Core;
	using Quavito.Eva.Core.Commands;
	using Quavito.Eva.Gui;
	using Quavito.Services;
	using Quavito.Services.Commands;

	/// <summary>Provides views for disposing.</summary>
	public class ViewDeleteCommand : CoreCommand
	{
		private readonly View _view;

		/// <summary>Initializes a new instance of the <see cref="ViewDeleteCommand"/> class.</summary>
		/// <param name="view">view to delete.</param>
		public ViewDeleteCommand(View view) : base("viewDelete", view)
		{
			if(view == null)
			{
				throw new ArgumentNullException("view");
			}
			// Only an activated view can be deleted, so the check runs once at construction rather
			// than on each execution.
			if(!view.IsActivated)
			{
				throw new ArgumentException("ViewCreateCommand requires activated view.");
			}

			_view = view;

			// The command follows the change-set behaviour of the view it deletes.
			AutoChangeSet = view.AutoChangeSet;
			Frequency = FrequencyType.Temporary;
			Category = Categories.Delete;
		}

		/// <summary>Displayable name of the command.</summary>
		public override string Name
		{
			get
			{
				return Application.ResolveSystemResourceString("@Delete");
			}
		}

		#region Overload

		/// <summary>Defines whether the command can be executed using the specified <see cref="ICommandContext"/>.</summary>
		/// <param name="context">the context providing parameters for execution.</param>
		/// <returns><see langword="true"/> if target can be disposed; <see langword="false"/> otherwise.</returns>
		public override bool CanExecute(ICommandContext context)
		{
			return base.CanExecute(context) && InternalCanExecute();
		}

		/// <summary>Executes the command with the specified command context.</summary>
		/// <param name="context">the context providing parameters for execution.</param>
		/// <param name="invocation">the stateful object of the invocation; defines that some stateful operation has been invoked
		/// and should hold invocation around until it's finalized; the operation is finalized when the invocation is disposed.</param>
		/// <remarks>Descandants must override being of this command executing. If the command doesn't implement roll back
		/// policies, then descandants always leave null out argument.</remarks>
		protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
		{
			// Delete keeps no state for rollback, so no invocation is handed back.
			invocation = null;

			_view.Delete();
		}

		#endregion

		protected override string IdExtension
		{
			get
			{
				// Appends the view description to the command id, so commands for different views
				// get different ids.
				return _view.Description;
			}
		}

		#region Implementation

		private bool InternalCanExecute()
		{
			// Execution is allowed only when the base checks pass and the view itself permits
			// deletion.
			return _view.CanDelete();
		}

		#endregion
	}
}
