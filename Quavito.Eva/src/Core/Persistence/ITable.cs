using Quavito.Eva.Core.Persistence.Criterions;


namespace Quavito.Eva.Core.Persistence
{
	/// <summary>
	/// Mapping of a class to a database table.
	/// </summary>
	public interface ITable
	{
		/// <summary>
		/// Called after MetaClass is build to allow ITable implementations to initialize internals which rely on built metaclasses.
		/// </summary>
		void PostBuild(MetaClass metaClass);

		Columns Columns {get;}

		/// <summary>
		/// Query element that selects a row by its key.
		/// </summary>
		QueryElement KeyClause {get;}

		/// <summary>
		/// not thread save!
		/// </summary>
		Context Context {get;}

		/// <summary>
		/// Name of the table
		/// </summary>
		string Name{get;}
	}
}
