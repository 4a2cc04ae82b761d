using System;
using Quavito.Services.Commands;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Commands;

namespace Quavito.Eva.Gui.Adapters.Commands
{
	/// <summary>
	/// Defines the TreeAdapterEditCommand command type.
	/// </summary>
	public class TreeAdapterEditCommand : CoreCommand
	{
		private readonly TreeAdapter _adapter;
		private readonly IMetaClass _metaClass;

		/// <summary>
		/// Initializes a new instance of the <see cref="TreeAdapterEditCommand"/> class.
		/// </summary>
		/// <param name="adapter">The adapter.</param>
		/// <param name="metaClass">The meta class.</param>
		public TreeAdapterEditCommand(TreeAdapter adapter, IMetaClass metaClass):
			base("treeAdapterCreate", adapter)
		{
			if(adapter == null)
			{
				throw new ArgumentNullException("adapter");
			}

			// An adapter that is not activated is rejected because the View it refers to is read
			// here.
			if(!adapter.IsActivated)
			{
				throw new ArgumentException("TreeAdapterCreateCommand requires activated adapter.");
			}

			if(metaClass == null)
			{
				throw new ArgumentNullException("metaClass");
			}

			_metaClass = metaClass;

			_adapter = adapter;

			// The command follows the view's automatic change-set setting.
			AutoChangeSet = adapter.View.AutoChangeSet;
			Frequency = FrequencyType.Dynamic;

			Category = Categories.Edit;
		}

		#region CoreCommand Members

		/// <summary>
		/// Gets the Name.
		/// </summary>
		public override string Name
		{
			get
			{
				return Application.ResolveSystemResourceString("@Edit");
			}
		}

		/// <summary>
		/// Determines whether this instance can execute.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns>
		/// <c>true</c> if this instance can execute; otherwise, <c>false</c>.
		/// </returns>
		public override bool CanExecute(ICommandContext context)
		{
			// The edit command is offered only when the adapter can supply an edit view for the
			// target class.
			return base.CanExecute(context) && InternalCanExecute();
		}

		/// <summary>
		/// Called when executing.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="invocation">The invocation.</param>
		protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
		{
			invocation = null;

			View view = RequestEditView();
			if(view != null)
			{
				// When there are several targets, each one is assigned in turn, so the view is
				// left showing the last.
				foreach(object instance in context.Targets)
				{
					view.DataInstance = instance;
				}

				view.Focus();
			}
		}

		/// <summary>
		/// Gets the id extension.
		/// </summary>
		/// <value>The id extension.</value>
		protected override string IdExtension
		{
			get
			{
				return _metaClass.Name;
			}
		}

		#endregion //CoreCommand Members

		#region Private Members

		/// <summary>
		/// Gets the target class.
		/// </summary>
		/// <value>The target class.</value>
		private IMetaClass TargetClass
		{
			get
			{
				return _metaClass;
			}
		}

		/// <summary>
		/// Internals the can execute.
		/// </summary>
		/// <returns>
		/// <c>true</c> if this instance can execute; otherwise, <c>false</c>.
		/// </returns>
		private bool InternalCanExecute()
		{
			View view = RequestEditView();

			return view != null;
		}

		/// <summary>
		/// Requests the edit view.
		/// </summary>
		/// <returns>
		/// <see cref="View"/>
		/// </returns>
		private View RequestEditView()
		{
			// The view is requested by the CLR type of the class given to the constructor, not by
			// the runtime type of the target.
			return _adapter.RequestEditView(TargetClass.Type);
		}

		#endregion //Private Members
	}
}
