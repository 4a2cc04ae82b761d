/*
 * Declares the handler signature for notifications that an instance has changed.
 */
namespace Quavito.Eva.Core
{
	public delegate void InstanceChangedEventHandler(object sender, InstanceChangedEventArgs e);
}
