using Quavito.Eva.Core.Persistence;

namespace Quavito.Eva.Core.Persistence
{
	/// <summary>Combines all database modification operations</summary>
	public interface IChangeLog
	{
		/// <summary>Mark data as deleted</summary>
		void AddDelete(Data data);

		/// <summary>Mark data as inserted</summary>
		void AddInsert(Data data);

		/// <summary>Mark field as changed</summary>
		void AddChangeValue(Data data, MetaField field);

		/// <summary>Add relation change</summary>
		void AddChangeRelation(Data data, MetaField field, Data oldValue, Data newValue, RelationChangeType changeType);

		/// <summary>Copy the detected changes of the changelog to a given changelog
		/// All changes will be appended 
		/// </summary>
		void CopyTo(IChangeLog changeLog);
	}
}
