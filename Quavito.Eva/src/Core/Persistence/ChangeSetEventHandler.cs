/*
 * Declares the handler signature for change set notifications with their event arguments.
 */
namespace Quavito.Eva.Core.Persistence
{
	public delegate void ChangeSetEventHandler(object sender, ChangeSetEventArgs e);
}
