using System.Data;

namespace Quavito.Eva.Core.Persistence.DbAdapter
{
	public interface IHostVariableContainer
	{
		/// <summary>
		/// Returns the host variable name
		/// </summary>
		string AddHostVariableValue(Column column, object obj, DbType dbType);

		/// <summary>
		/// Overload without DbType; the type is taken from the column or value.
		/// </summary>
		string AddHostVariableValue(Column column, object obj);
	}
}
