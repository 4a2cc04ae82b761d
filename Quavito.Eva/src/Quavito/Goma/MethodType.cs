/*
 * Lists method kinds; Undefined comes first, so it is the default value, 0.
 */
namespace Quavito.Goma
{
	public enum MethodType
	{
		Undefined,

		Create,

		Initialize,

		Delete,

		Add,

		Remove,
        
		Refresh,

		CanCreate,

		CanDelete,

		CanAdd,

		CanRemove,

		CanSet,

		OnCommit,

		OnInsert,

		OnUpdate
	}
}
