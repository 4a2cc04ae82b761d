/*
 * Defines a command that creates a new instance of a relationship's target class through an edit
 * view requested from a tree adapter. Every availability check and every execution fetches that
 * view again. Before use, the view's create strategy is replaced with one that links the new
 * instance to the selected target through the meta-field. Creation then happens only if the view
 * allows it.
 */
using System;

using Quavito.Eva.Core;
using Quavito.Eva.Core.Commands;

using Quavito.Services.Commands;

namespace Quavito.Eva.Gui.Adapters.Commands {
	public class TreeAdapterCreateCommand : CoreCommand {
		readonly TreeAdapter	_adapter;
		readonly IMetaField		_metaField;
		
		/// <summary>
		/// Requires an activated adapter and a relationship meta-field; the change-set mode is
		/// copied once from the adapter's view here.
		/// </summary>
		public TreeAdapterCreateCommand(TreeAdapter adapter, IMetaField metaField)
			: base(CommandId.TreeAdapterCreate, adapter) {

			if (adapter == null) throw new ArgumentNullException("adapter");
			if (!adapter.IsActivated) throw new ArgumentException("TreeAdapterCreateCommand requires activated adapter.");
			if (metaField == null) throw new ArgumentNullException("metaField");
			if (!metaField.IsRelationship) throw new ArgumentException("MetaFieldCreateCommand requires relation meta-field.");

			_metaField			= metaField;
			_adapter			= adapter;
			this.AutoChangeSet	= adapter.View.AutoChangeSet;

			this.Frequency		= FrequencyType.PerData;
			this.Category		= Categories.Create;

			// Available reflects only whether the relationship permits creation; CanExecute also
			// checks the current edit view.
			this.Available		= metaField.Relationship.CanCreate();
		}

		public override string Name {
			get { return Application.ResolveSystemResourceString(@"@New")
								+	" " + TargetClass.Resources.SingleName; } 
		}

		public override bool CanExecute(ICommandContext context) {
			return base.CanExecute(context) && InternalCanExecute(context);
		}

		protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation) {
			invocation = null;

			View view = RequestEditView(context);
			if (view != null && view.CanCreate())
				view.Create();
		}

		protected override string IdExtension {
			get { return _metaField.Name; }
		}

		IMetaClass TargetClass {
			get { return _metaField.Relationship.TargetClass; }
		}

		bool InternalCanExecute(ICommandContext context) {
			bool enable = false;

			View view = RequestEditView(context);
			if (view != null)
				enable = view.CanCreate();

			return enable;
		}

		View RequestEditView(ICommandContext context) {
			View view = _adapter.RequestEditView(TargetClass.Type);
			if (view != null) {
				object parent = null;
				// With several targets the last one enumerated becomes the parent; with none,
				// parent stays null.
				foreach (object o in context.Targets) parent = o;

				// Only a system-defined strategy is replaced, so a strategy set by the view's
				// owner is kept.
				if (view.CreateStrategy.SystemDefined)
					view.CreateStrategy = new FieldCreateStrategy(parent, _metaField);
			}

			return view;
		}
	}
}
