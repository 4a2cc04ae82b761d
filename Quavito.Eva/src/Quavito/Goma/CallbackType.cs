/*
 * Lists callback points before update, create and delete; using BeforeDelete gives an obsolete
 * warning, not an error.
 */
using System;

namespace Quavito.Goma
{
	public enum CallbackType
	{
		BeforeUpdate,

		BeforeCreate,

		[Obsolete("Please aviod delete callbacks. Use Delete() Methods instead", false)]
		BeforeDelete
	}
}
