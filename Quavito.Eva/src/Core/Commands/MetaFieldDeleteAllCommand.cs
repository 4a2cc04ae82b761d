/*
 * Deletes every value held by a relation meta-field on each target, through the target class of
 * the field's relationship. It registers under the MetaFieldDelete id and sets no Available value
 * of its own. CanExecute checks each value's CanDelete under a read transaction, and OnExecute
 * deletes all values in one write transaction.
 */
using System;
using System.Collections;
using Quavito.Services.Commands;
using InternalCommandId = Quavito.Eva.Core.Commands.CommandId;

namespace Quavito.Eva.Core.Commands
{
	public class MetaFieldDeleteAllCommand : CoreCommand
	{
		private readonly IMetaField _metaField;
		public MetaFieldDeleteAllCommand(IMetaField metaField) : base(InternalCommandId.MetaFieldDelete, metaField)
		{
			if (metaField == null) {
				throw new ArgumentNullException("metaField"); }
			// The field's value is later cast to IEnumerable and enumerated, so only relation
			// fields are accepted.
			if (!metaField.IsRelation) {
				throw new ArgumentException("MetaFieldDeleteCommand requires relation meta-field.");
			}
			_metaField = metaField;
			Frequency = FrequencyType.Menu;
			Category = Categories.Delete;
		}
		public override string Name
		{
			get { return Application.ResolveSystemResourceString("@DeleteAllElements"); }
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
					// Each value found on each target is deleted through the target meta-class,
					// and all deletions commit together.
					foreach (object value in (IEnumerable)_metaField.GetValue(target)) {
						TargetClass.DeleteInstance(value);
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
						// A refusal ends only the inner loop over one target's values, but result
						// is never reset to true, so the final answer is still false.
						if (!TargetClass.CanDelete(value)) {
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
