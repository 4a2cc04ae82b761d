/*
 * Lists the commit phase modes: pre-callback, post-callback, read-only after post-callback, and
 * read transaction.
 */
namespace Quavito.Eva.Core.Persistence
{
	public enum CommitPhaseMode 
	{
		PreCallback,
		
		PostCallback,
		
		AfterPostCallbackReadOnly,
		
		ReadTransaction
	}
}
