/*
 * Deletes every target instance of one meta-class. Availability is set at construction from the
 * class-wide CanDelete. CanExecute asks about each target inside a read transaction, and OnExecute
 * deletes all targets in one write transaction.
 */
using System;
using Quavito.Services.Commands;
using InternalCommandId = Quavito.Eva.Core.Commands.CommandId;

namespace Quavito.Eva.Core.Commands
{
	public class MetaClassDeleteCommand : CoreCommand
	{
		private readonly IMetaClass _metaClass;
		/// <summary>
		/// The base constructor runs first, so a null metaClass already throws there, naming
		/// "instance", before this check is reached.
		/// </summary>
		public MetaClassDeleteCommand(IMetaClass metaClass) : base(InternalCommandId.MetaClassDelete, metaClass)
		{
			if (metaClass == null) {
				throw new ArgumentNullException("metaClass"); }
			_metaClass = metaClass;
			Frequency = FrequencyType.Standard;
			Category = Categories.Delete;
			Available = metaClass.CanDelete();
		}
		public override string Name
		{
			get { return Application.ResolveSystemResourceString("@Delete"); }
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
			// All deletions share one transaction. Commit is reached only if every DeleteInstance
			// call returns; otherwise the transaction is disposed without a commit.
			using (ITransaction transaction = Application.WriteTransaction()) {
				foreach (object instance in context.Targets) {
					_metaClass.DeleteInstance(instance);
				}
				transaction.Commit();
			}
		}
		protected override string IdExtension
		{
			get { return _metaClass.Name; }
		}
		private bool InternalCanExecute(ICommandContext context)
		{
			bool result = true;
			using (Application.ReadTransaction()) {
				foreach (object target in context.Targets) {
					// Stops at the first target that cannot be deleted; an empty target list
					// leaves the result true.
					if (!_metaClass.CanDelete(target)) {
						result = false;
						break;
					}
				}
			}
			return result;
		}
	}
}
