/*
 * Declares the handler signature for notifications that a transaction could be closed.
 */
namespace Quavito.Eva.Core.Persistence
{
	public delegate void TransactionCouldBeClosedHandler(object sender, TransactionCouldBeClosedEventArgs e);
}
