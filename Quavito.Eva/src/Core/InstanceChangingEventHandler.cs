namespace Quavito.Eva.Core
{
	/// <summary>
	/// Represents the method that will handle the <see cref="IData.Changing">Changing</see> event.
	/// </summary>
	public delegate void InstanceChangingEventHandler(object sender, InstanceChangingEventArgs e);
}
