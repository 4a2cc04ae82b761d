/*
 * Creates a related instance through a relationship meta-field, once for each target. Availability
 * comes from the relationship's general CanCreate. CanExecute checks each target under a read
 * transaction, and OnExecute calls Create for each target inside one committed write transaction.
 */
using System;
using Quavito.Services.Commands;
using InternalCommandId = Quavito.Eva.Core.Commands.CommandId;

namespace Quavito.Eva.Core.Commands
{
	public class MetaFieldCreateCommand : CoreCommand
	{
		private readonly IMetaField _metaField;
		public MetaFieldCreateCommand(IMetaField metaField) : base(InternalCommandId.MetaFieldCreate, metaField)
		{
			if (metaField == null) {
				throw new ArgumentNullException("metaField"); }
			// This is checked before Relationship is read, because the availability line and every
			// later member depend on it.
			if (!metaField.IsRelationship) {
				throw new ArgumentException("MetaFieldCreateCommand requires relation meta-field.");
			}
			_metaField = metaField;
			Frequency = FrequencyType.Standard;
			Category = Categories.Create;
			Available = metaField.Relationship.CanCreate();
		}
		public override string Name
		{
			// Built from the resolved system resource, a space, and the target class's single
			// name.
			get { return Application.ResolveSystemResourceString("@New") + " " + TargetClass.Resources.SingleName; }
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
				foreach (object instance in context.Targets) {
					_metaField.Relationship.Create(instance);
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
					// The first target that refuses creation ends the scan with false; an empty
					// target list yields true.
					if (!_metaField.Relationship.CanCreate(target)) {
						result = false;
						break;
					}
				}
			}
			return result;
		}
	}
}
