/*
 * Reports a field change on an instance that is about to happen. The meta class is taken from the
 * field, along with the current and new values.
 */
namespace Quavito.Eva.Core
{
	public sealed class InstanceChangingEventArgs : InstanceEventArgs
	{
		private readonly IMetaField _metaField;
		private readonly object _currentValue;
		private readonly object _newValue;

		public IMetaField MetaField
		{
			get
			{
				return this._metaField;
			}
		}

		public object CurrentValue
		{
			get
			{
				return this._currentValue;
			}
		}

		public object NewValue
		{
			get
			{
				return this._newValue;
			}
		}

		public InstanceChangingEventArgs(IMetaField field, object instance, object currentValue, object newValue) : base(field.MetaClass, instance)
		{
			this._metaField = field;
			this._currentValue = currentValue;
			this._newValue = newValue;
		}
	}
}
