/*
 * Declares the handler signature for notifications that an instance is about to change.
 */
namespace Quavito.Eva.Core
{
	public delegate void InstanceChangingEventHandler(object sender, InstanceChangingEventArgs e);
}
