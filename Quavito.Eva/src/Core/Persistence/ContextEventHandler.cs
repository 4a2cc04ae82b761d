/*
 * Declares the handler signature for context notifications with their event arguments.
 */
namespace Quavito.Eva.Core.Persistence
{
	public delegate void ContextEventHandler(object sender, ContextEventArgs e);
}
