/*
 * Declares the handler signature for adapter access notifications and their arguments.
 */
namespace Quavito.Eva.Core.Persistence
{
	public delegate void AdapterAccessEventHandler(object sender, AdapterAccessEventArgs e);
}
