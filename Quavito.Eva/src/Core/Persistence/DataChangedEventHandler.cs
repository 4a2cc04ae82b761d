/*
 * Declares the handler signature for a data object's Changed event, raised after its fields
 * change.
 */
namespace Quavito.Eva.Core.Persistence
{
	public delegate void DataChangedEventHandler(object sender, DataChangedEventArgs e);
}
