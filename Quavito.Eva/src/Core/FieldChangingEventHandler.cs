namespace Quavito.Eva.Core
{
	/// <summary>
	/// Represents the method that will handle the <see cref="IMetaField.Changing">Changing</see> event.
	/// </summary>
	public delegate void FieldChangingEventHandler(object sender, FieldChangingEventArgs e);
}
