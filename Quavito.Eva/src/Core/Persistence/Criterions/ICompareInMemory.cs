using Quavito.Eva.Core.Persistence.DbAdapter;

namespace Quavito.Eva.Core.Persistence.Criterions
{
	/// <summary>
	/// Evaluates query elements against cached data without going to the database.
	/// </summary>
	public interface ICompareInMemory
	{
		// is recursive compare function for query elements to evaluate in memory
		bool CompareData(IData data);

		/// <summary>
		/// Registers data the comparison can resolve against.
		/// </summary>
		void AddMappingEntry(Data data);

		object SearchIn{get;}
	}
}
