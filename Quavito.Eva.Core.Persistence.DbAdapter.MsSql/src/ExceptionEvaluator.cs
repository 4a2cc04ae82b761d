/*
 * Turns a SqlException raised while writing a row into a persistence exception and throws it. The
 * exception carries an error number, the violated constraint or missing field where one can be
 * matched, and the row's persistent object. The System.Exception overload acts as a filter: only a
 * SqlException with a non-null row and command reaches the SqlException overload, which always
 * ends by throwing. Any other input returns without effect.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Quavito.Eva.Core.Persistence.DbAdapter.AdoTemplate;
using Quavito.Eva.Core.Persistence;
using Quavito.Services.Tracing;

namespace Quavito.Eva.Core.Persistence.DbAdapter.MsSql
{
	/// <summary>
	/// <p>Evaluates ADO.NET exceptions. If the exception is a SQL exception, it will check the number of the database
	/// error code and throw a more specific GOMA exception. Note: This class is MS SQL specific.</p>
	/// </summary>
	internal class ExceptionEvaluator
	{
		public static void Eval(System.Exception ex, IRow currentRow, string command, IDbCommand sqlCommand)
		{
			SqlException sqlEx = ex as SqlException;		
			if( sqlEx != null && currentRow != null && sqlCommand != null )
			{
				ExceptionEvaluator.Eval( sqlEx, currentRow, command, sqlCommand);
			}
		}

		public static void Eval( SqlException sqlexception, IRow currentRow, string command, IDbCommand sqlCommand )
		{
			Quavito.Eva.Core.Persistence.Exception pex = null;
			MetaClass currentClass = null;
			using ( ScopeTrace scopeTrace = new ScopeTrace( AdapterTraces.Adapter.TraceVerbose, AdapterTraces.Adapter.Category + "ConvertToGOMAException(SqlException, IRow, string)" ) )
			{
				// Branches on the SQL Server error number: 2627 and 2601 count as a unique violation
				// and 515 as a missing mandatory value.
				int dbExceptionNumber = sqlexception.Number;
				switch ( dbExceptionNumber )
				{
					// constraint violation...
					case 2627:
					case 2601:
						pex = new Quavito.Eva.Core.Persistence.Exception( "Unique violation., " + sqlexception.Message + " (" + command + ")", sqlexception );
						pex.Number = ExceptionNumber.UniqueViolation;
						// The owning class is taken from the first column that has a MetaField,
						// and its constraints are the ones searched.
						foreach ( Column c in currentRow.Columns() )
						{
							if ( c.MetaField != null )
							{
								currentClass = c.MetaField.MetaClass;
								break;
							}
						}
						if (currentClass != null)
						{
							MetaConstraints cons = currentClass.Constraints;
							foreach ( MetaConstraint constraint in cons )
							{
								// The first constraint whose name occurs in the server message
								// after its first character is attached. If none matches,
								// Constraint stays unset.
								if ( sqlexception.Message.IndexOf( constraint.Name ) > 0 )
								{
									pex.Constraint = constraint;
									break;
								}
							}
						}
						break;

						// missing mandatory field value...
					case 515:
						pex = new Quavito.Eva.Core.Persistence.Exception( sqlexception.Message + " (" + command + ")", sqlexception );
						pex.Number = ExceptionNumber.MissingMandatoryField;
						foreach ( Column c in currentRow.Columns() )
						{
							// Non-key columns are searched first. Key columns are tried only if no
							// non-key column name occurs in the message.
							if (!c.PrimaryKey)
							{
								if ( sqlexception.Message.IndexOf( c.Name ) > 0 )
								{
									pex.Field = c.MetaField;
									break;
								}
							}
						}

						// Field is still null here when no non-key column matched, so the key
						// columns are searched the same way.
						if (pex.Field == null)
						{
							foreach ( Column c in currentRow.Columns() )
							{
								if ( c.PrimaryKey )
								{
									if ( sqlexception.Message.IndexOf( c.Name ) > 0 )
									{
										pex.Field = c.MetaField;
										break;
									}
								}
							}
						}
						break;

						// undefined or unknown exceptions...
					default:
						pex = new Quavito.Eva.Core.Persistence.Exception( "DB Error: " + sqlexception.Message + " (" + command + ")", sqlexception );
						pex.Number = ExceptionNumber.DatabaseError;
						break;
				}
				
				{
					// Rows that are not an InstanceRow leave PersistentObject unset.
					InstanceRow instanceRow = currentRow as InstanceRow;
					if ( instanceRow != null )
					{
						pex.PersistentObject = instanceRow.Instance;
					}
					pex.ExceptionType = Quavito.Services.Exceptions.ExceptionType.Error;
					pex.DatabaseException = true;
					scopeTrace.WriteLine( "Exception: " + pex.ToString() );
				}
			}
			
			// Every switch branch assigns pex, so a non-null exception is thrown here after the
			// trace scope has closed.
			throw pex;
		}
	}
}
