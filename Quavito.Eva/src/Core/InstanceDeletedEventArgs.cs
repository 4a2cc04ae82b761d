/*
 * Reports a deleted instance. DeleteLogical records whether the delete was marked logical.
 */
namespace Quavito.Eva.Core
{
	public class InstanceDeletedEventArgs : InstanceEventArgs
	{
		private readonly bool _deleteLogical;

		internal InstanceDeletedEventArgs(IMetaClass source, object instance, bool deleteLogical) : base(source, instance)
		{
			_deleteLogical = deleteLogical;
		}

		public bool DeleteLogical
		{
			get
			{
				return _deleteLogical;
			}
		}
	}
}
