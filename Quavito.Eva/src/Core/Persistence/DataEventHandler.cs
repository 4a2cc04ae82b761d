/*
 * Declares the handler signature for a data object's ChangeCommitted, Refreshed and RolledBack
 * events.
 */
namespace Quavito.Eva.Core.Persistence
{
	public delegate void DataEventHandler(object sender, DataEventArgs e);
}
