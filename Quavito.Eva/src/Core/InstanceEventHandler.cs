namespace Quavito.Eva.Core
{
	/// <summary>
	/// Represents the method that will handle the <see cref="IData.Refreshed">Refreshed</see> event.
	/// </summary>
	public delegate void InstanceEventHandler(object sender, InstanceEventArgs e);
}
