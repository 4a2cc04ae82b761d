namespace Quavito.Eva.Core
{
/// <summary>
/// Event data for a change that is about to happen, with the value before the change and the value
/// after it.
/// </summary>
public class InstanceChangingEventArgs : InstanceEventArgs
{
	public InstanceChangingEventArgs(IMetaField field, object instance,
		object currentValue, object newValue) : base(field.MetaClass, instance)
	{
		_metaField = field;
		_currentValue = currentValue;
		_newValue = newValue;
	}

	/// <summary>
	/// Gets the MetaField for which the event has took place.
	/// </summary>
	public IMetaField MetaField {get {return _metaField;}}

	/// <summary>
	/// The value of the instance's field
	/// prior to the change.
	/// </summary>
	public object CurrentValue {get{return _currentValue;}}

	/// <summary>
	/// The value of the instance's field
	/// changing to.
	/// </summary>
	public object NewValue {get{return _newValue;}}

	private IMetaField _metaField;
	private object _currentValue;
	private object _newValue;
}
}
