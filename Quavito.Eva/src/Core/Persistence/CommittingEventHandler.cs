/*
 * Declares the handler signature for notifications raised while committing.
 */
namespace Quavito.Eva.Core.Persistence
{
	public delegate void CommittingEventHandler(object sender, CommittingEventArgs e);
}
