/*
 * Clears a reference meta-field on one fixed instance by setting it to null. The command is
 * available only for association relationships, and CanExecute refuses mandatory fields. OnExecute
 * reads nothing from the context and only requires it to be non-null.
 */
using System;
using Quavito.Services.Commands;
using InternalCommandId = Quavito.Eva.Core.Commands.CommandId;

namespace Quavito.Eva.Core.Commands
{
	public class MetaFieldUnassignCommand : CoreCommand
	{
		private readonly IMetaField _metaField;
		private readonly object _instance;
		public MetaFieldUnassignCommand(object instance, IMetaField metaField) :
			base(InternalCommandId.MetaFieldUnassign, metaField)
		{
			if (instance == null) {
				throw new ArgumentNullException("instance"); }
			if (metaField == null) {
				throw new ArgumentNullException("metaField"); }
			if (!metaField.IsReference) {
				throw new ArgumentException("MetaFieldUnassignCommand requires reference meta-field.");
			}
			_metaField = metaField;
			_instance = instance;
			Frequency = FrequencyType.Menu;
            Category = Categories.Remove;
			Available = metaField.Relationship.IsAssociation;
		}
		public override string Name
		{
			get { return Application.ResolveSystemResourceString("@Unassign"); }
		}
		public override bool CanExecute(ICommandContext context)
		{
			// The check uses only the field's IsMandatory flag, so it ignores the context and
			// opens no transaction.
			return base.CanExecute(context) && InternalCanExecute();
		}
		protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
		{
			if (context == null) {
				throw new ArgumentNullException("context");
			}
			invocation = null;
			using (ITransaction transaction = Application.WriteTransaction()) {
				// Null is written inside a write transaction; Commit is skipped if SetValue
				// throws.
				_metaField.SetValue(_instance, null);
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
		private bool InternalCanExecute()
		{
			return !_metaField.IsMandatory;
		}
	}
}
