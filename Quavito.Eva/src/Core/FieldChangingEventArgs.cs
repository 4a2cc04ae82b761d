/*
 * Reports a field change that is about to happen, giving the current value and the proposed value
 * for one instance.
 */
namespace Quavito.Eva.Core
{
	public class FieldChangingEventArgs : FieldEventArgs
	{
		private readonly object _currentValue;
		private readonly object _newValue;

		public object CurrentValue
		{
			get
			{
				return _currentValue;
			}
		}

		public object NewValue
		{
			get
			{
				return _newValue;
			}
		}

		public FieldChangingEventArgs(IMetaField field, object instance, object currentValue, object newValue) : base(field, instance)
		{
			_currentValue = currentValue;
			_newValue = newValue;
		}
	}
}
