/*
 * Adapts the ADO template connection to SQL Server. It declares the features this adapter supports
 * and opens a SqlConnection whose date format is set before use. Database exceptions go to the SQL
 * Server evaluator first, and only then to the base handler.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Quavito.Eva.Core.Persistence.DbAdapter.AdoTemplate;
using Quavito.Eva.Core.Persistence;
using Quavito.Services.Tracing;

namespace Quavito.Eva.Core.Persistence.DbAdapter.MsSql
{
	public class Connection : Quavito.Eva.Core.Persistence.DbAdapter.AdoTemplate.Connection
	{
		protected override Capabilities CreateCapabilities()
		{
			Capabilities capabilities = new Capabilities();
			capabilities.SupportsDefaultValues = true;
			capabilities.SupportsServerChangedAt = true;
			capabilities.SupportsConnectionPooling = true;
			capabilities.CascadingDeleteFkeySide = true;
			return capabilities;
		}

		protected override System.Data.IDbConnection DoConnect( string connectString )
		{
			SqlConnection handle = new SqlConnection( connectString );
			handle.Open();

			// Interpret date strings as year-month-day
			SqlCommand sqlcommand = new SqlCommand("SET DATEFORMAT ymd", handle );
			// A negative configured timeout leaves the command's default timeout in place, while
			// zero or more is applied unchanged.
			if( Configuration.CommandTimeoutInSeconds >= 0 )
			{
				sqlcommand.CommandTimeout = Configuration.CommandTimeoutInSeconds;
			}
			sqlcommand.ExecuteNonQuery();

			return handle;
		}

		// evaluate database source exceptions...
		public override void EvalException( System.Exception ex, IRow currentRow, string command, IDbCommand sqlCommand )
		{
			ExceptionEvaluator.Eval ( ex, currentRow, command, sqlCommand );
			// Reached only when the evaluator returns without throwing: when ex is not a
			// SqlException, or the row or command is null.
			base.EvalException (ex, currentRow, command, sqlCommand);
		}
	}
}
