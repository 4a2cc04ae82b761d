/*
 * Removes the selected context targets from a relation meta-field of one fixed owner instance. The
 * owner is given at construction, while the values to remove come from the command context, so
 * here Targets are field values rather than owners. Availability uses the relation's general
 * CanRemove, and CanExecute checks each owner and target pair under a read transaction.
 */
using System;
using Quavito.Services.Commands;
using InternalCommandId = Quavito.Eva.Core.Commands.CommandId;

namespace Quavito.Eva.Core.Commands
{
	public class MetaFieldRemoveCommand : CoreCommand
	{
		private readonly IMetaField _metaField;
		private readonly object _instance;
		/// <summary>
		/// The base constructor binds the command's Application through the meta-field, not through
		/// the owner instance.
		/// </summary>
		public MetaFieldRemoveCommand(object instance, IMetaField metaField) : base(InternalCommandId.MetaFieldRemove, metaField)
		{
			if (instance == null) {
				throw new ArgumentNullException("instance"); }
			if (metaField == null) {
				throw new ArgumentNullException("metaField"); }
			if (!metaField.IsRelation) {
				throw new ArgumentException("MetaFieldRemoveCommand requires relation meta-field.");
			}
			_metaField = metaField;
			_instance = instance;
			Frequency = FrequencyType.Common;
            Category = Categories.Remove;
			Available = metaField.Relation.CanRemove();
		}
		public override string Name
		{
			get { return Application.ResolveSystemResourceString("@Remove"); }
		}
		public override bool CanExecute(ICommandContext context)
		{
			return base.CanExecute(context) && InternalCanExecute(context);
		}
		protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
		{
			if (context == null) {
				throw new ArgumentNullException("context");
			}
			invocation = null;
			using (ITransaction transaction = Application.WriteTransaction()) {
				foreach (object target in context.Targets) {
					// The owner comes first and the value to remove second; all removals commit
					// together.
					_metaField.Relation.RemoveValue(_instance, target);
				}
				transaction.Commit();
			}
		}
		protected override string IdExtension
		{
			get { return _metaField.Name; }
		}
		private IMetaClass TargetClass
		{
			get { return _metaField.Relationship.TargetClass; }
		}
		private bool InternalCanExecute(ICommandContext context)
		{
			bool result = true;
			using  (Application.ReadTransaction()) {
				foreach (object target in context.Targets) {
					// Stops at the first value that may not be removed; with no targets the result
					// is true.
					if (!_metaField.Relation.CanRemove(_instance, target)) {
						result = false;
						break;
					}
				}
			}
			return result;
		}
	}
}
