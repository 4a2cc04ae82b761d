namespace Quavito.Eva.Core
{
/// <summary>
/// Event data for a completed change: the field, the value involved and the kind of change.
/// </summary>
public class InstanceChangedEventArgs : InstanceEventArgs
{
	/// <summary>
	/// Value holds the element for Add and Remove; Relation.Add and Relation.Remove pass the
	/// element here.
	/// </summary>
	public InstanceChangedEventArgs(IMetaField field, object value,
		ChangeType changeType, object instance) : base(field.MetaClass, instance)
	{
		_metaField = field;
		_value = value;
		_changeType = changeType;
	}

	/// <summary>
	/// Gets the MetaField for which the event has took place.
	/// </summary>
	public IMetaField MetaField {get {return _metaField;}}

	/// <summary>
	/// The value of the instance's field
	/// that changed.
	/// </summary>
	public object Value {get{return _value;}}

	/// <summary>
	/// The type of change that the value caused
	/// to the instance.
	/// </summary>
	public ChangeType ChangeType {get{return _changeType;}}

	private IMetaField _metaField;
	private object _value;
	private ChangeType _changeType;
}
}
