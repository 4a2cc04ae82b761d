/*
 * Lists data object states: reload, loaded, created, changed, two deleting states, deleted and
 * invalid.
 */
namespace Quavito.Eva.Core.Persistence
{
	public enum DataState
	{
		Reload,

		Loaded,

		Created,

		Changed,

		Deleting,

		DeletingCreated,

		Deleted,

		Invalid
	}
}
