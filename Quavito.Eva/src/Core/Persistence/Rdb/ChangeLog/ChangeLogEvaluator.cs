/*
 * Writes a change log to the database in a fixed order: references are resolved, mapping rows are
 * deleted, deleted objects are removed, created objects are inserted, mapping rows are inserted,
 * and changed objects are updated. Commit drives this sequence and stores the change log and a
 * connection in fields that the private steps read, so those steps only work after Commit has set
 * them. Deletes and inserts repeat passes over the log entries with a rising level that relaxes
 * how many open references an entry may have, until every entry is done or a limit is hit.
 * Failures are traced together with the change log contents before they propagate.
 */
using System;
using System.Text;
using System.Collections;
using Quavito.Services;
using Quavito.Services.Exceptions;
using Quavito.Eva.Core.Persistence.Common;
using Quavito.Eva.Core.Persistence.DbAdapter;

namespace Quavito.Eva.Core.Persistence.Rdb.ChangeLog
{
	public class ChangeLogEvaluator : IChangeLogEvaluator
	{
		private readonly Transaction _transaction;
		/// <summary>
		/// Set at the start of each Commit; every private step reads its entries from here.
		/// </summary>
		private Quavito.Eva.Core.Persistence.Rdb.ChangeLog.ChangeLog _currentChangeLog;
		/// <summary>
		/// Taken from the first log entry in Commit and passed to every insert, delete and update;
		/// when the log holds only mapping tables it keeps its previous value, null for a fresh
		/// evaluator.
		/// </summary>
		private IConnection _connection = null;

		public ChangeLogEvaluator( Transaction transaction )
		{
			_transaction = transaction;
		}

		/// <summary>
		/// Casts to the concrete ChangeLog, so any other IChangeLog implementation fails with
		/// InvalidCastException. Nothing is written when the log has neither data entries nor
		/// mapping tables.
		/// </summary>
		public void Commit( IChangeLog changeLog )
		{
			_currentChangeLog = (ChangeLog)changeLog;
			if ( GomaTrace.ChangeLogEvaluatorSwitch.TraceInfo )
			{
				StringBuilder strBuilder = new StringBuilder ();
				strBuilder.Append ("Commit evaluator Enter, ChangeLog:");
				if ( GomaTrace.ChangeLogEvaluatorSwitch.TraceVerbose )
				{
					strBuilder.Append ("\n");
					strBuilder.Append( _currentChangeLog.TraceInfo() );
				}
				else
				{
					strBuilder.Append (" activate TraceVerbose to show change log entries");
				}
				GomaTrace.WriteLine (
					_transaction.Context,
					strBuilder.ToString (),
					"ChangeLog.Evaluator" );
			}

			try
			{
				if ( 0 < _currentChangeLog.DataLogEntries.Count || 0 < _currentChangeLog.MappingTables.Count )
				{
					bool trace = GomaTrace.ChangeLogEvaluatorSwitch.TraceInfo;
					// Only the first entry the enumeration yields is read; all statements of this
					// commit run on that entry's session connection.
					foreach ( DataLogEntry entry in _currentChangeLog.DataLogEntries.Values )
					{
						this._connection = entry.Data.MetaClass.Context.Session.Connection;
						break;
					}
					if( trace )
					{
						GomaTrace.WriteLine (
						_transaction.Context,
						"Start Prepare commit",
						"ChangeLog.Evaluator" );
					}
					// Must run before the deletes: it resolves references known only by id and
					// registers them on their targets, and TryDelete uses these registrations to
					// weigh whether a row is still referenced.
					this.PrepareCommit( _currentChangeLog );
					if( trace )
					{
						GomaTrace.WriteLine (
						_transaction.Context,
						"Start CommitMappingTables delete",
						"ChangeLog.Evaluator" );
					}
					this.CommitMappingTables (true);
					if( trace )
					{
						GomaTrace.WriteLine (
						_transaction.Context,
						"Start commit deleted objects",
						"ChangeLog.Evaluator" );
					}
					this.CommitDeleted();
					if( trace )
					{
						GomaTrace.WriteLine (
						_transaction.Context,
						"start commit inserted objects",
						"ChangeLog.Evaluator" );
					}
					this.CommitInserted();
					if( trace )
					{
						GomaTrace.WriteLine (
						_transaction.Context,
						"start CommitMappingTables insert",
						"ChangeLog.Evaluator" );
					}
					this.CommitMappingTables (false);
					if( trace )
					{
						GomaTrace.WriteLine (
						_transaction.Context,
						"start update objects",
						"ChangeLog.Evaluator" );
					}
					// Runs last, so it also writes the foreign key columns that CommitInserted had
					// to leave out. TryInsert puts such rows back into the Changed state with
					// those columns marked modified.
					this.CommitUpdated();
					if( trace )
					{
						GomaTrace.WriteLine (
						_transaction.Context,
						"Done",
						"ChangeLog.Evaluator" );
					}
				}
			}
			catch ( Quavito.Services.Exceptions.Exception exception )
			{
				// Service exceptions are traced with the full change log and rethrown unchanged.
				// ApplicationExceptions below are wrapped into a service exception whose message
				// carries the same trace. Other exception types pass through without it.
				string errorMessage = "Error: " + exception + "\n";
				errorMessage += _currentChangeLog.TraceInfo();
				System.Diagnostics.Trace.WriteLine( errorMessage );
				throw;
			}
			catch ( ApplicationException exception )
			{
				string errorMessage = "Error: " + exception + "\n";
				errorMessage += _currentChangeLog.TraceInfo();
				System.Diagnostics.Trace.WriteLine( errorMessage );
				throw new Quavito.Services.Exceptions.Exception( errorMessage, exception);
			}

			if ( GomaTrace.ChangeLogEvaluatorSwitch.TraceInfo )
			{
				StringBuilder strBuilder = new StringBuilder ();
				strBuilder.Append ("Commit evaluator Exit, ChangeLog:");
				if ( GomaTrace.ChangeLogEvaluatorSwitch.TraceVerbose )
				{
					strBuilder.Append ("\n");
					strBuilder.Append( _currentChangeLog.TraceInfo() );
				}
				else
				{
					strBuilder.Append (" activate TraceVerbose to show change log entries.");
				}
				GomaTrace.WriteLine (
					_transaction.Context,
					strBuilder.ToString (),
					"ChangeLog.Evaluator" );
			}
		}

		/// <summary>
		/// Writes the method name and the failing log entry to the trace only when TraceVerbose is
		/// on, then throws the given exception. It always throws, so callers need no code after it.
		/// </summary>
		private void RethrowException( System.Exception ex, DataLogEntry currentLogEntry, string method )
		{
			StringBuilder strBuilder = new StringBuilder ();
			strBuilder.Append ("Error during");
			strBuilder.Append (method);
			strBuilder.Append (":\n");
			if( currentLogEntry != null )
			{
				strBuilder.Append ("Evaluate DataLogEntry:\n");
				currentLogEntry.TraceTo (strBuilder);
			}
			if ( GomaTrace.ChangeLogEvaluatorSwitch.TraceVerbose )
			{
				GomaTrace.WriteLine (
					_transaction.Context,
					strBuilder.ToString (),
					"ChangeLog.Evaluator" );
			}

			throw ex;
		}

		//create mapping tables
		private void CommitMappingTables( bool deleted )
		{
			if ( GomaTrace.ChangeLogEvaluatorSwitch.TraceInfo )
			{
				StringBuilder strBuilder = new StringBuilder ();
				strBuilder.Append ("Commit mapping entries ");
				if ( deleted )
				{
					strBuilder.Append ("(delete).");
				}
				else
				{
					strBuilder.Append ("(insert/update).");
				}
				GomaTrace.WriteLine (
					_transaction.Context,
					strBuilder.ToString (),
					"ChangeLog.Evaluator" );
			}

			try
			{
				foreach ( ChangeLog.MappingDeleteEntry deleteEntry in _currentChangeLog.MappingDeleteEntries )
				{
					deleteEntry.Execute();
				}

				foreach ( MappingTable table in _currentChangeLog.MappingTables.Values )
				{
					if ( deleted )
					{
						table.CommitDeleted();
					}
					else
					{
						table.Commit();
					}
				}
			} 
			catch ( ApplicationException exception )
			{
				// No single entry is involved here, so none is traced.
				this.RethrowException (
					exception,
					null, 
					"ChangeLogEvaluator.CommitMappingTables(" + deleted + ")");
			}
		} 

		/// <summary>
		/// Reads the entries from _currentChangeLog and passes changeLog on to each; Commit passes
		/// the same object for both.
		/// </summary>
		private void PrepareCommit ( ChangeLog changeLog ) 
		{
			foreach ( DataLogEntry logEntry in _currentChangeLog.DataLogEntries.Values )
			{
				logEntry.PrepareCommit (changeLog);
			}
		}

		// create inserts (self referencing and other references)
		private void CommitInserted ()
		{
			// Entries that fail at level 0 are collected here, and later passes work only on this
			// list instead of the whole log.
			IList notInserted = null;

			DataLogEntry evaluatedLogEntry = null;

			// The current level: how many references to other still-created rows an entry may have
			// and still be inserted, with those columns written later. It rises by one after each
			// pass that inserts nothing and drops back to 0 after any success at a higher level.
			int maxFKeysSetToNull = 0;
			try 
			{
				bool inserted;
				bool doInsert;
				do 
				{
					inserted = true;
					doInsert = false;

					IEnumerable workOn;
					if( notInserted == null )
					{
						notInserted = new ArrayList ();
						workOn = _currentChangeLog.DataLogEntries.Values;
					}
					else
					{
						workOn = notInserted;
						// At level 0, a fresh list collects this pass's failures while the old
						// list is iterated. Above 0 the list is kept as it is, because failures
						// are not added again.
						if( maxFKeysSetToNull == 0 )
						{
							notInserted = new ArrayList ();
						}
					}

					foreach ( DataLogEntry logEntry in workOn )
					{
						evaluatedLogEntry = logEntry;
						// Rows inserted in an earlier pass are no longer Created and are skipped.
						if( DataState.Created == logEntry.Data.State )
						{
							if( logEntry.TryInsert (_connection, maxFKeysSetToNull) )
							{
								doInsert = true;
								// A row inserted with deferred columns can let other rows go in
								// without deferral, so the pass stops and starts over at level 0.
								if (0 < maxFKeysSetToNull)
								{
									maxFKeysSetToNull = 0;
									inserted = false;
									break;
								}
							}
							else
							{
								if( maxFKeysSetToNull == 0 )
								{
									notInserted.Add (logEntry);
								}
								inserted = false;
							}
						}
					}

					// Example: new rows A and B point at each other through optional keys, and
					// both fail at level 0. At level 1, A is inserted without its B column. The
					// next level-0 pass inserts B in full, and CommitUpdated writes A's column.
					if( !inserted && !doInsert )
					{
						maxFKeysSetToNull++;
					}
				} while ( maxFKeysSetToNull < 10 && !inserted );

				// The loop also ends after ten levels without a pass in which every created row
				// went in. Rows pointing at each other through mandatory keys, for example, never
				// insert at any level.
				if( !inserted )
				{
					throw new Quavito.Services.Exceptions.Exception ("Could not insert all data");
				}
			}
				
			catch ( Quavito.Services.Exceptions.Exception )
			{
				System.Diagnostics.Trace.WriteLine ("Error during: ChangeLogEvaluator.CommitInserted");
				System.Diagnostics.Trace.WriteLine ("\t level: " + maxFKeysSetToNull.ToString (System.Globalization.CultureInfo.CurrentCulture ));
				if( evaluatedLogEntry != null )
				{
					StringBuilder strBuilder = new StringBuilder ();
					System.Diagnostics.Trace.WriteLine ("\t evaluatedLogEntry: ");
					evaluatedLogEntry.TraceTo (strBuilder);
					System.Diagnostics.Trace.WriteLine (strBuilder.ToString ());
				}
				throw;
			}	
			catch ( ApplicationException exception )
			{
				System.Diagnostics.Trace.WriteLine ("ChangeLogEvaluator.CommitInserted");
				this.RethrowException (
					exception,
					evaluatedLogEntry, 
					"ChangeLogEvaluator.CommitInserted");
			}
		} 

		// deletes sorted by refernces
		private void CommitDeleted ()
		{
			if ( GomaTrace.ChangeLogEvaluatorSwitch.TraceInfo )
			{
				StringBuilder strBuilder = new StringBuilder ();
				strBuilder.Append ("Commit deleted");
				GomaTrace.WriteLine (
					_transaction.Context,
					strBuilder.ToString (),
					"ChangeLog.Evaluator" );
			}

			DataLogEntry evaluatedLogEntry = null;

			bool inserted = true;
			try 
			{
				// Passed to TryDelete, which deletes a row only once the level reaches the weight
				// of the references still pointing at it. It rises by one after each pass without
				// a delete and falls back to 0 after a delete above 0.
				int level = 0;
				bool ignoreCascadingDelete = false;
				do 
				{
					bool doDelete = false;
					inserted = true;

					// At levels 0 to 4, cascading references are weighed like the others; from
					// level 5 on, an unevaluated cascading reference makes TryDelete refuse.
					ignoreCascadingDelete = level < 5;

					// Every pass walks the whole log; rows already deleted have state Deleted and
					// fall outside the switch.
					foreach ( DataLogEntry logEntry in _currentChangeLog.DataLogEntries.Values )
					{
						switch (logEntry.Data.State )
						{
							case DataState.Deleting:
							case DataState.DeletingCreated:
								evaluatedLogEntry = logEntry;
								if( 0 == logEntry.TryDelete ( _currentChangeLog, _connection, level, ignoreCascadingDelete ) )
								{
									doDelete = true;
									// Unlike the insert loop this does not break: later entries in
									// the same pass are tried at level 0, and another pass is
									// forced.
									if (0 < level)
									{
										level = 0;
										inserted = false;
									}
								}
								else
								{
									inserted = false;
								}
								break;
						}
					} // foreach
					if( !inserted && !doDelete )
					{
						level++;
					}
					// Example: a row still referenced through two optional, non-unique keys weighs
					// 2, so it is deleted in the third pass, at level 2, if nothing else changes.
					// Beyond level 20 the deletes are given up.
					if( 20 < level )
					{
						throw new Quavito.Services.Exceptions.Exception ("Could not commit all delete statements, level=" + level.ToString (System.Globalization.CultureInfo.CurrentCulture ));
					}
				} while ( !inserted );
			}
			catch ( ApplicationException exception )
			{
				this.RethrowException (
					exception,
					evaluatedLogEntry, 
					"CommitDeleted");
			}
		} 

		//create or replace statements for updated objects
		private void CommitUpdated ()
		{
			// Only entries in the Changed state are updated, including rows CommitInserted
			// inserted with deferred foreign key columns. The evaluated entry is kept for the
			// error trace.
			DataLogEntry evaluatedLogEntry = null;

			try
			{
				foreach ( DataLogEntry logEntry in _currentChangeLog.DataLogEntries.Values )
				{
					evaluatedLogEntry = logEntry;

					if ( DataState.Changed == logEntry.Data.State )
					{
						logEntry.TryUpdate ( _connection );
					}
				}
			}
			catch ( ApplicationException exception )
			{
				this.RethrowException (
					exception,
					evaluatedLogEntry, 
					"ChangeLogEvaluator.CommitUpdated");
			}
		} 
	} // public class ChangeLogEvaluator : IChangeLogEvaluator
} // namespace Quavito.Eva.Core.Persistence.Rdb.ChangeLog
