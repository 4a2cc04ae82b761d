/*
 * Two commands on a view. ViewCreateCommand asks the view to create an instance and then focuses
 * it. ViewCopyCommand creates an instance the same way and copies the shown instance's data into
 * it.
 */
using System;

namespace Quavito.Eva.Gui.Commands
{
	using Quavito.Eva.Core.Commands;
	using Quavito.Services.Commands;

	/// <summary>Creates a new instance in a view.</summary>
	public class ViewCreateCommand : CoreCommand
	{
		private readonly View _view;

		public ViewCreateCommand(View view) : this("viewCreate", view)
		{
		}

		protected ViewCreateCommand(string id, View view) : base(id, view)
		{
			if (view == null)
			{
				throw new ArgumentNullException("view");
			}
			_view = view;
			// The view's AutoChangeSet is read once, at construction.
			AutoChangeSet = view.AutoChangeSet;
			Category = Categories.Create;
		}

		public override string Name
		{
			get { return Application.ResolveSystemResourceString("@New"); }
		}

		protected View View
		{
			get { return _view; }
		}

		public override bool CanExecute(ICommandContext context)
		{
			// Both the base command and the view must allow creation.
			return base.CanExecute(context) && _view.CanCreate();
		}

		protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
		{
			invocation = null;
			_view.Create();
			_view.Focus();
		}

		protected override string IdExtension
		{
			get { return _view.Description; }
		}
	}

	/// <summary>Creates a new instance in a view as a copy of the shown one.</summary>
	public class ViewCopyCommand : ViewCreateCommand
	{
		public ViewCopyCommand(View view) : base("viewCopy", view)
		{
			Category = Categories.Copy;
		}

		public override string Name
		{
			get { return Application.ResolveSystemResourceString("@Copy"); }
		}

		public override bool CanExecute(ICommandContext context)
		{
			return base.CanExecute(context) && View.DataInstance != null;
		}

		protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
		{
			invocation = null;
			// The shown instance is read before Create, because afterwards View.DataInstance is
			// the copy target.
			object original = View.DataInstance;
			View.Create();
			// The copy is committed only if CopyInstance returns without throwing. Refresh then
			// shows the copied values.
			using (Quavito.Eva.Core.ITransaction transaction = Application.WriteTransaction())
			{
				Application.CopyInstance(original, View.DataInstance, false);
				transaction.Commit();
			}
			View.Refresh();
			View.Focus();
		}
	}
}
