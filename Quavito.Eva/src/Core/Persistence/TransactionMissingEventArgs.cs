/*
 * Adds nothing to its base; the flag still decides between the read and write requirement.
 */
namespace Quavito.Eva.Core.Persistence
{
	public class TransactionMissingEventArgs : TransactionEventArgs
	{
		internal TransactionMissingEventArgs(Context context, bool readTransaction)
			: base(context, readTransaction)
		{
		}
	}
}
