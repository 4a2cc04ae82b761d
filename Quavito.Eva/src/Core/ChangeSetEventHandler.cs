/*
 * Handler signature: a sender plus a ChangeSetEventArgs carrying instance and action.
 */
namespace Quavito.Eva.Core
{
	public delegate void ChangeSetEventHandler(object sender, ChangeSetEventArgs e);
}
