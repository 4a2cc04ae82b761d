/*
 * Removes every value of a relation meta-field from each target through the relation's
 * RemoveValue. Availability is taken from the relation's general CanRemove. CanExecute asks
 * CanRemove for each target and value pair under a read transaction, and OnExecute removes all
 * pairs in one committed write transaction.
 */
using System;
using System.Collections;
using Quavito.Services.Commands;
using InternalCommandId = Quavito.Eva.Core.Commands.CommandId;

namespace Quavito.Eva.Core.Commands
{
	public class MetaFieldRemoveAllCommand : CoreCommand
	{
		private readonly IMetaField _metaField;
		public MetaFieldRemoveAllCommand(IMetaField metaField) : base(InternalCommandId.MetaFieldRemoveAll, metaField)
		{
			if (metaField == null) {
				throw new ArgumentNullException("metaField"); }
			if (!metaField.IsRelation) {
				throw new ArgumentException("MetaFieldRemoveAllCommand requires relation meta-field.");
			}
			_metaField = metaField;
			Frequency = FrequencyType.Menu;
			Category = Categories.Remove;
			Available = metaField.Relation.CanRemove();
		}
		public override string Name
		{
			get { return Application.ResolveSystemResourceString("@RemoveAllElements"); }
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
					foreach (object value in (IEnumerable)_metaField.GetValue(target)) {
						// Each value is removed from the target it was read from, with the target
						// passed first and the value second.
						_metaField.Relation.RemoveValue(target, value);
					}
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
			using (Application.ReadTransaction()) {
				foreach (object target in context.Targets) {
					foreach (object value in (IEnumerable)_metaField.GetValue(target)) {
						// Checked for each target and value pair; a refusal ends the inner loop,
						// and result stays false from then on.
						if (!_metaField.Relation.CanRemove(target, value)) {
							result = false;
							break;
						}
					}
				}
			}
			return result;
		}
	}
}
