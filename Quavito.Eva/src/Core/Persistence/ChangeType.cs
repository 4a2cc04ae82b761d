/*
 * Lists the kinds of change: set, reset, add and remove.
 */
namespace Quavito.Eva.Core.Persistence
{
	public enum ChangeType
	{
		Set,
		
		Reset,
		
		Add, 
		
		Remove
	}
}
