using System;
using System.Collections;

namespace Quavito.Eva.Core.Persistence.DbAdapter
{
	public interface IRemoteSQLConnection : IConnection
	{
		///<summary> SQLCommand String, for command without resultset</summary>
		///<remarks> C sql string, IMHV Hostvariables</remarks>
		void SqlNoneQuery(string command, IRemoteSQLHostVariableContainer hostvariables, bool suppressException);

		///<summary> execute SQLCommand String, for command with resultset</summary>
		///<remarks> C sql string, IMHV Hostvariables</remarks>
		///<returns> CommandResult</returns>
		System.Collections.ArrayList SqlQuery(string command, IRemoteSQLHostVariableContainer hostvariables);
	}
}
