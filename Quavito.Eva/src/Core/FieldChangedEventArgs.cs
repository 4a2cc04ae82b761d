/*
 * Reports a finished change to a field of one instance, giving the kind of change and, optionally,
 * the new value.
 */
namespace Quavito.Eva.Core
{
	public class FieldChangedEventArgs : FieldEventArgs
	{
		private readonly ChangeType _changeType;
		private readonly object _value;

		/// <summary>
		/// Chains to the three-argument constructor and then stores the value; that constructor
		/// alone leaves Value null.
		/// </summary>
		public FieldChangedEventArgs(IMetaField source, ChangeType changeType, object instance, object value) : this(source, changeType, instance)
		{
			this._value = value;
		}

		public FieldChangedEventArgs(IMetaField source, ChangeType changeType, object instance) : base(source, instance)
		{
			this._changeType = changeType;
		}

		public ChangeType ChangeType { get { return this._changeType; } }
		public object Value { get { return this._value; } }
	}
}
