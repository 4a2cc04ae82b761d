/*
 * Declares a unit of work that runs when Execute is called.
 */
namespace Quavito.Eva.Core.Persistence
{
	public interface ITask
	{
		void Execute();
	}
}
