/*
 * Lists the kinds of adapter access: create, update, delete, read and command execution.
 */
namespace Quavito.Eva.Core.Persistence
{
	public enum AdapterAccessType
	{
		Create,

		Update,

		Delete,

		Read,

		ExecuteCommand
	}
}
