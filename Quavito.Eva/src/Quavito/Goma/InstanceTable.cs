using Quavito.Eva.Core.Persistence;

namespace Quavito.Goma
{
	/// <summary>
	/// Summary description for InstanceTable.
	/// </summary>
	public class InstanceTable : Quavito.Eva.Core.Persistence.InstanceTable
	{
		/// <summary>
		/// Passes the meta class on to the base table unchanged.
		/// </summary>
		public InstanceTable( MetaClass metaClass ) : base( metaClass )
		{
		}
	}
}
