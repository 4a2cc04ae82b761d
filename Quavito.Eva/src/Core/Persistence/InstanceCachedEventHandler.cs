using Quavito.Eva.Core.Persistence;

namespace Quavito.Eva.Core.Persistence
{
	/// <summary>
	/// delegate for handling the notification that one object had been loaded into cache during search
	/// </summary>
	public delegate void InstanceCachedEventHandler(object sender, InstanceCachedEventArgs e);
}
