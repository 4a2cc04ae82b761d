/*
 * Declares the handler signature for a data object's Changing event, raised when a field value
 * changes.
 */
namespace Quavito.Eva.Core.Persistence
{
	public delegate void DataChangingEventHandler(object sender, DataChangingEventArgs e);
}
