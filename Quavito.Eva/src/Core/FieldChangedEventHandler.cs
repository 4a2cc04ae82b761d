namespace Quavito.Eva.Core
{
	/// <summary>
	/// Represents the method that will handle the <see cref="IMetaField.Changed">Changed</see> event.
	/// </summary>
	public delegate void FieldChangedEventHandler (object sender, FieldChangedEventArgs e);
}
