namespace Quavito.Eva.Core
{
	/// <summary>
	/// Represents the method that will handle the <see cref="IData.Changed">Changed</see> event.
	/// </summary>
	public delegate void InstanceChangedEventHandler(object sender, InstanceChangedEventArgs e);
}
