/*
 * Declares the handler signature for notifications that a transaction is missing.
 */
namespace Quavito.Eva.Core.Persistence
{
	public delegate void TransactionMissingHandler(object sender, TransactionMissingEventArgs e);
}
