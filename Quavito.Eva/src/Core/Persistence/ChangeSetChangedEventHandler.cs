/*
 * Declares the handler signature for notifications that a change set has changed.
 */
namespace Quavito.Eva.Core.Persistence
{
	public delegate void ChangeSetChangedEventHandler(object sender, ChangeSetEventArgs e);
}
