/*
 * Extends the database connection interface with access to a patch service.
 */
using Quavito.Eva.Core.Persistence.DbAdapter.PatchService;

namespace Quavito.Eva.Core.Persistence.DbAdapter
{
	public interface IConnectionEx : IConnection
	{
		IPatchService GetPatchService();
	}
}
