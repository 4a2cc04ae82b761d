using Quavito.Eva.Core.Persistence;
using Quavito.Eva.Core.Persistence.Rdb.ChangeLog;

namespace Quavito.Eva.Core.Persistence
{
	/// <summary>The interface for classes which processes a changelog</summary>
	public interface IChangeLogEvaluator
	{
		/// <summary>Commit a detected changelog</summary>
		void Commit(IChangeLog changeLog);
	}
}
