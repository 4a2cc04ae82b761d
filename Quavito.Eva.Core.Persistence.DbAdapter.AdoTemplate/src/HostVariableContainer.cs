/*
 * Adds positional @Var_n parameters to one command as the criterion builder emits values, and
 * returns each parameter name for the SQL text.
 */
using System.Data;
using Quavito.Eva.Core.Persistence;
using Quavito.Eva.Core.Persistence.Common;
using Quavito.Services.Tracing;

namespace Quavito.Eva.Core.Persistence.DbAdapter.AdoTemplate
{
	public class HostVariableContainer : IHostVariableContainer
	{
		private IDbCommand _sqlCommand = null;
		private int variableCounter_ = 1;

		internal HostVariableContainer(IDbCommand sqlCommand)
		{
			_sqlCommand = sqlCommand;
		}

		public string AddHostVariableValue(Column column, object obj, DbType dbType)
		{
			string varName = "@Var_" + variableCounter_;
			variableCounter_ = variableCounter_ + 1;
			if (AdapterTraces.DbAccess.TraceVerbose)
				QuavitoTrace.WriteLine(varName +" = " + obj.ToString(), "GOMA");
			IDbDataParameter parameter = _sqlCommand.CreateParameter();
			parameter.ParameterName = varName;
			parameter.Value = obj;
			parameter.DbType = dbType;
			_sqlCommand.Parameters.Add(parameter);
			return varName;
		}

		/// <summary>
		/// Converts the value with the shared static converter, which exists only after some
		/// Connection has connected, and derives the DbType from the column's type.
		/// </summary>
		string IHostVariableContainer.AddHostVariableValue(Column column, object obj)
		{
			obj = Connection.StaticTypeConverter.SystemToDbType(obj, column.Type);
			return AddHostVariableValue(column, obj, Connection.SystemToDbType(column.Type));
		}
	}
}
