/*
 * Lists the context states: none, committing, rolling back, pending and idle.
 */
namespace Quavito.Eva.Core.Persistence
{
	public enum ContextState
	{
		None,
		
		Committing,
		
		RollingBack,
		
		Pending,
		
		Idle
	}
}
