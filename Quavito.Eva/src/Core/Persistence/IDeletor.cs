/*
 * Declares internal deletion of a data object, with a switch for logical deletion.
 */
using Quavito.Eva.Core.Persistence;
using Quavito.Eva.Core.Persistence.DbAdapter;

namespace Quavito.Eva.Core.Persistence
{
	internal interface IDeletor
	{
		void DeleteObject(Data data);

		bool DeleteLogical{get; set;}
	}
}
