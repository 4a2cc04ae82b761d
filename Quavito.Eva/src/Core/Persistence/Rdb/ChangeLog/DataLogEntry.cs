/*
 * Tracks one changed row in the change log, together with the foreign key references it holds to
 * other rows and the references other rows hold to it, and performs that row's insert, update or
 * delete on a connection. The evaluator calls PrepareCommit on every entry first, then TryDelete,
 * TryInsert and TryUpdate in its delete, insert and update passes. Each Try method reports whether
 * the row could be handled at the given level, so the evaluator can retry. Inserts may leave out
 * keys to rows not yet inserted and mark them modified for a later update. Deletes first point
 * referencing rows at another value or null.
 */
using System;
using System.Text;
using System.Collections;
using Quavito.Services.Exceptions;
using Quavito.Eva.Core.Persistence.Common;
using Quavito.Eva.Core.Persistence.Criterions;
using Quavito.Eva.Core.Persistence.DbAdapter;

namespace Quavito.Eva.Core.Persistence.Rdb.ChangeLog
{
	internal class DataLogEntry
	{
		/// <summary>
		/// Filled once by EvalColumns: the other rows, still in Created state, that this row
		/// references, and the subset referenced through mandatory columns.
		/// </summary>
		private ArrayList _fKeyMandatoryReferences = null;
		private ArrayList _fKeyReferences = null;
		/// <summary>
		/// Outgoing references keyed by foreign key field, one reference per field.
		/// </summary>
		private Hashtable _referenceTo = null;
		/// <summary>
		/// Incoming references from other rows, keyed by the reference itself, so the same
		/// reference is stored once.
		/// </summary>
		private Hashtable _referenceFrom = null;
		/// <summary>
		/// Used as a set of fields whose foreign key changed; key and value are the same field.
		/// </summary>
		private Hashtable _changedFKeys = null;
		/// <summary>
		/// NotEvaluated at first; set to Evaluated when a never-inserted row is dropped, and to
		/// Committed after a write.
		/// </summary>
		private ChangeLogEntryState _state;
		private readonly Data _data;

		/// <summary>
		/// Appends the class, id, data state and commit state, then one line for each outgoing and
		/// each incoming reference.
		/// </summary>
		public void TraceTo( StringBuilder builder )
		{
			builder.Append( "- LogEntry:" );
			builder.Append( _data.MetaClass.Name );
			builder.Append( ";" );
			builder.Append( GomaTrace.TraceIdValue(_data) );
			builder.Append( ";DataState:" );
			builder.Append( _data.State.ToString() );
			builder.Append( ";CommitState:" );
			builder.Append( _state.ToString() );
			if ( _referenceTo != null && 0 < _referenceTo.Count )
			{
				foreach ( DataLogReference reference in _referenceTo.Values )
				{
					builder.Append( "\n- References to:" );
					reference.TraceTo( builder );
				}
			}
			if ( _referenceFrom != null && 0 < _referenceFrom.Count )
			{
				foreach ( DataLogReference reference in _referenceFrom.Values )
				{
					builder.Append( "\n- References from:" );
					reference.TraceTo( builder );
				}
			}
		}


		public DataLogEntry( Data data )
		{
			_data = data;
			_state = ChangeLogEntryState.NotEvaluated;
		}

		public Data Data{
			get{	return _data;	}
		}

		/// <summary>
		/// Lets each outgoing reference resolve a target known only by id and register itself on
		/// the target's entry, so TryDelete on that target sees it.
		/// </summary>
		public void PrepareCommit ( ChangeLog changeLog )
		{
			if( _referenceTo != null )
			{
				foreach ( DataLogReference reference in _referenceTo.Values )
				{
					reference.PrepareCommit (changeLog);
				}
			}
		}

		/// <summary>
		/// A further change to the same field reuses that field's reference and appends the new
		/// value, so the reference keeps the full history. A target given as an id is resolved
		/// later, in PrepareCommit.
		/// </summary>
		public DataLogReference AddFKeyReferenceTo( Data source, MetaField field, object targetGuid, object newValue )
		{
			if ( _changedFKeys == null )
			{
				_changedFKeys = new Hashtable();
			}
			_changedFKeys[field] = field;

			if ( _referenceTo == null )
			{
				_referenceTo = new Hashtable();
			}
			DataLogReference theReference;

			if ( _referenceTo.Contains( field ) )
			{
				theReference = (DataLogReference) _referenceTo[field];
			}
			else
			{
				theReference = new DataLogReference( source, targetGuid, field );
				_referenceTo[field] = theReference;
			}

			theReference.AddChange( newValue );
			return theReference;
		}

		/// <summary>
		/// Same as the id overload, except that the target row is known at once.
		/// </summary>
		public DataLogReference AddFKeyReferenceTo( Data source, MetaField field, Data target, object newValue )
		{
			if ( _changedFKeys == null )
			{
				_changedFKeys = new Hashtable();
			}
			_changedFKeys[field] = field;

			if ( _referenceTo == null )
			{
				_referenceTo = new Hashtable();
			}
			DataLogReference theReference;

			if ( _referenceTo.Contains( field ) )
			{
				theReference = (DataLogReference) _referenceTo[field];
			}
			else
			{
				theReference = new DataLogReference( source, target, field );
				_referenceTo[field] = theReference;
			}

			theReference.AddChange( newValue );
			return theReference;
		}

		public void AddFKeyReferenceFrom ( DataLogReference reference )
		{
			if ( _referenceFrom == null )
			{
				_referenceFrom = new Hashtable();
			}

			if ( !_referenceFrom.Contains ( reference ) )
			{
				_referenceFrom[reference] = reference;
			}
		}

		/// <summary>
		/// Merges this entry's changed fields and both reference tables into the given entry; on
		/// equal keys, this entry's values win. The commit state and the cached key lists are not
		/// copied.
		/// </summary>
		public void CopyTo ( DataLogEntry parentDataLogEntry )
		{
			if ( _changedFKeys != null )
			{
				if ( parentDataLogEntry._changedFKeys == null )
				{
					parentDataLogEntry._changedFKeys = new Hashtable();
				}

				foreach ( object key in _changedFKeys.Keys )
				{
					parentDataLogEntry._changedFKeys[key] = _changedFKeys[key];
				}
			}
			if ( _referenceTo != null )
			{
				if ( parentDataLogEntry._referenceTo == null )
				{
					parentDataLogEntry._referenceTo = new Hashtable();
				}
				foreach ( object key in _referenceTo.Keys )
				{
					parentDataLogEntry._referenceTo[key] = _referenceTo[key];
				}
			}
			if ( _referenceFrom != null )
			{
				if ( parentDataLogEntry._referenceFrom == null )
				{
					parentDataLogEntry._referenceFrom = new Hashtable();
				}
				foreach ( object key in _referenceFrom.Keys )
				{
					parentDataLogEntry._referenceFrom[key] = _referenceFrom[key];
				}
			}
		}


		// data delete handling
		public int TryDelete (
			ChangeLog changeLog,
			IConnection dbConnection,
			int level, 
			bool ignoreCascadingDelete
			)
		{
			// Returns 0 when the row is handled; otherwise it returns a weight the caller's level
			// must reach. Each unevaluated incoming reference adds 1, plus 4 if its field is
			// unique and 5 if it is mandatory, so 1, 5, 6 or 10. A return of 99 refuses the delete
			// at this level.
			int maxLevel = 0;
			switch ( _data.State )
			{
				// A row created and deleted in the same log was never inserted, so it is only
				// marked Deleted.
				case DataState.DeletingCreated:
					_data.State = DataState.Deleted;
					_state = ChangeLogEntryState.Evaluated;
					//prevent the evaluator l;oop, from staying forever
					maxLevel = 0;
					break;
				case DataState.Deleting:
					// tests if all objects that references this one, are already deleted
					if ( null != _referenceFrom )
					{
						foreach ( DataLogReference entry in _referenceFrom.Values )
						{
							if ( ChangeLogEntryState.NotEvaluated == entry.State )
							{
								// A reference from the row to itself does not block its own
								// delete.
								if ( entry.Source == this.Data )
								{
									entry.State = ChangeLogEntryState.Evaluated;
									continue;
								}
								if( entry.CascadingDelete && !ignoreCascadingDelete )
								{
									return 99;
								}
								else
								{
									maxLevel++;
									if ( entry.Field.Unique )
									{
										maxLevel += 4; // =5
									}
									if ( entry.Field.Mandatory )
									{
										// When a mandatory key's most recent value is null, the
										// reference always blocks the delete.
										if ( null == entry.ChangedValues[entry.ChangedValues.Count-1] )
										{
											return 99;
										}
										else
										{
											maxLevel += 5;				// so foreign keys are max 10
										}
									}
								}
							}
						}
					}
					// Example: references through one optional and one mandatory non-unique field
					// weigh 1 + 6 = 7, so the row goes at level 7 or higher.
					if ( level >= maxLevel )
					{
						// replace the old old value by a null or a new one.
						if ( 0 < maxLevel && _referenceFrom != null )
						{
							foreach ( DataLogReference entry in _referenceFrom.Values )
							{
								if( ChangeLogEntryState.NotEvaluated == entry.State 
									&& DataState.Deleted != entry.Source.State ) 
								{
									// get the last possible referece or null 
									Data setValue = null;
									// Mandatory keys may move to a created row, which is inserted
									// first with up to ten keys deferred. Optional keys move only
									// to rows that are not Created, or to null.
									if( entry.Field.Mandatory )
									{
										entry.SetLastPossibleValue( false, out setValue );
									}
									else
									{
										entry.SetLastPossibleValue( true, out setValue );
									}

									if( setValue != null && DataState.Created == setValue.State )
									{
										DataLogEntry dataLogEntry = (DataLogEntry) changeLog.DataLogEntries[setValue];
										dataLogEntry.TryInsert (dbConnection, 10);
									}

									FlushFKey( entry, setValue );
								}
							}
						}
						((InstanceRow)_data).InternalRemove ( true );
						if ( _referenceTo != null )
						{
							foreach ( DataLogReference entry in _referenceTo.Values )
							{
								// This row's own outgoing references are finished along with it.
								entry.State = ChangeLogEntryState.Committed;
							}
						}

						_data.State = DataState.Deleted;
						_state = ChangeLogEntryState.Committed;

						return 0;
					}
					break;
			}

			// Reached with the weight when the level was too low. The result is also 0 for any
			// state other than the two handled above.
			return maxLevel;
		}

		// Update handling
		public bool TryUpdate ( IConnection dbConnection )
		{
			// Writes only when the row has modified values. Any affected-row count other than one
			// raises ConcurrencyException. Always returns true, and an unmodified row keeps both
			// of its states.
			if ( _data.IsModified() )
			{
				InstanceRow insertRow = (InstanceRow)_data;
				MetaClass metaClass = insertRow.MetaClass;

				using ( IUpdater updater = dbConnection.CreateUpdater ( metaClass.Table ) )
				{
					if ( metaClass.Context.AccessAdapterRegistered )
					{
						AdapterAccessEventArgs eventArgs = new AdapterAccessEventArgs ( AdapterAccessType.Update, "Update" ); 
						eventArgs.Data = _data;
						metaClass.Context.RaiseAccessAdapter( this, eventArgs );
					}

					QueryElement whereClause = metaClass.UpdateWhereClause( insertRow );

					if ( GomaTrace.AdapterAccessUpdateSwitch.TraceVerbose )
					{
						GomaTrace.TraceRowUpdateInsert( insertRow, whereClause, GomaTrace.AdapterAccessTag );
					}

					if( 1 != updater.Execute ( insertRow, whereClause ) )
					{
						throw new ConcurrencyException( _data.Instance, "Could not finish update, the instance was change outside." );
					}

					insertRow.State = DataState.Loaded;
				}
				_state = ChangeLogEntryState.Committed;
			}
			return true;
		}


		/// <summary>
		/// Chooses the insert's columns: modified plain columns, plus foreign keys that are set and
		/// point at this row or at a row no longer Created. Keys to other Created rows are left out
		/// and returned through fKeyColumnsNotInserted, which is created only when needed. Unset
		/// keys are left out altogether.
		/// </summary>
		private IInserter CreateInserter ( IConnection dbConnection, InstanceRow row, ref ArrayList fKeyColumnsNotInserted )
		{
			IInserter inserter = null;

			ArrayList columns = new ArrayList ();
			foreach ( Column column in row.Columns() )
			{
				if ( column.ForeignKey )
				{
					object localObjectId = row.GetReference ( column.MetaField );
					if( null != localObjectId )
					{
						Data data = column.MetaField.MetaReference.ReferencedClass.GetData ( localObjectId );
						if (!object.ReferenceEquals (data, _data) 
							&& data.State == DataState.Created)
						{
							if( column.Mandatory )
							{
								// TryInsert already refuses rows whose cached mandatory targets
								// are still Created.
								throw new Quavito.Services.Exceptions.Exception ("This method should not be called during an open mandatory reference");
							}
							if ( fKeyColumnsNotInserted == null )
							{
								fKeyColumnsNotInserted = new ArrayList ();
							}
							fKeyColumnsNotInserted.Add ( column );
						}
						else
						{
							columns.Add ( column );
						}
					}
				}
				else if( row.IsModified( column ) )
				{
					columns.Add ( column );
				}
			}
			inserter = dbConnection.CreateInserter ( row.Table, columns );
			return inserter;
		}

		/// <summary>
		/// Built once per entry. TryInsert checks the current state of each cached row on every
		/// call, so rows inserted meanwhile stop counting.
		/// </summary>
		private void EvalColumns()
		{
			if( null == _fKeyReferences )
			{
				_fKeyReferences = new ArrayList ();
				_fKeyMandatoryReferences = new ArrayList ();

				InstanceRow row = _data as InstanceRow;

				foreach ( Column column in row.Columns() )
				{
					if ( column.ForeignKey )
					{
						object localObjectId = row.GetReference ( column.MetaField );
						if( null != localObjectId )
						{
							Data data = column.MetaField.MetaReference.ReferencedClass.GetData ( localObjectId );
							if (!object.ReferenceEquals (data, _data) && data.State == DataState.Created)
							{
								_fKeyReferences.Add ( data );
								if( column.Mandatory )
								{
									_fKeyMandatoryReferences.Add ( data );
								}
							}
						}
					}
				} // foreach
			}
		}

		/// <summary>
		/// Refuses while more referenced rows are still Created than maxFKeysSetToNull allows, or
		/// while any mandatory target is Created. Example: with two optional keys to Created rows,
		/// an allowance of 1 returns false, and an allowance of 2 inserts the row without both
		/// columns.
		/// </summary>
		public bool TryInsert ( 
			IConnection dbConnection,  
			int maxFKeysSetToNull 
			)
		{
			bool result = false;

			int fkeysToNull = 0;
			// eval references
			if( null == _fKeyReferences )
			{
				EvalColumns();
			}

			// query if values was valid
			foreach ( Data data in _fKeyReferences )
			{
				if ( data.State == DataState.Created )
				{
					fkeysToNull++;
					if( fkeysToNull > maxFKeysSetToNull )
					{
						return false;
					}
				}
			}
			
			foreach ( Data data in _fKeyMandatoryReferences )
			{
				if ( data.State == DataState.Created )
				{
					return false;
				}
			}

			InstanceRow insertRow = (InstanceRow)_data;

			ArrayList columnsNotInserted = null;
			MetaClass metaClass = insertRow.MetaClass;

			IInserter inserter = this.CreateInserter ( dbConnection, insertRow, ref columnsNotInserted );

			if ( metaClass.Context.AccessAdapterRegistered )
			{
				AdapterAccessEventArgs eventArgs = new AdapterAccessEventArgs ( AdapterAccessType.Create, "Insert" ); 
				eventArgs.Data = insertRow;
				metaClass.Context.RaiseAccessAdapter ( this, eventArgs );
			}
			if ( GomaTrace.AdapterAccessInsertSwitch.TraceVerbose )
			{
				GomaTrace.TraceRowUpdateInsert ( insertRow, null, GomaTrace.AdapterAccessTag );
			}

			inserter.Execute ( insertRow );
			inserter.Dispose();

			// in case the object was already created, 
			// but the id was not set, 
			// and the object have members that was not able to insert. 
			// thesw must be set as a changed value.
			insertRow.State = DataState.Loaded;

			insertRow.Commit ();

			result = true;

			// Left-out key columns are marked modified and the row is set to Changed, so
			// CommitUpdated writes them; the entry is committed only by that update.
			if ( columnsNotInserted != null )
			{
				insertRow.State = DataState.Changed;
				foreach ( Column column in columnsNotInserted )
				{
					insertRow.SetModified ( column, true );
				}
			}
			else
			{
				_state = ChangeLogEntryState.Committed;
			}
			return result;
		}

		/// <summary>
		/// Writes a new value for one foreign key column of a referencing row through the table's
		/// FlushColumn. The column briefly holds setValue's id or null, is flushed, and gets its
		/// old value back, still marked modified. When the column already holds that value, it is
		/// flushed unchanged and its modified flag is cleared.
		/// </summary>
		private static void FlushFKey( DataLogReference reference, Data setValue )
		{
			InstanceRow sourceRow = (InstanceRow) reference.Source;
			object old = null;
			bool flush = false;
			if( setValue == null )
			{
				flush = ( null != sourceRow [reference.Field.Column] );
			}
			else
			{
				flush = ( setValue.OidValue != sourceRow[reference.Field.Column] );
			}

			if( flush )
			{
				old = sourceRow [reference.Field.Column];
				if( setValue == null )
				{
					sourceRow [reference.Field.Column] = null;
				}
				else
				{
					sourceRow [reference.Field.Column] = setValue.OidValue;
				}
				flush = true;
			}
			sourceRow.SetModified ( reference.Field.Column, true );
			reference.Source.MetaClass.Table.FlushColumn ( sourceRow, reference.Field.Column );
			if( flush )
			{
				sourceRow [reference.Field.Column] = old;
				sourceRow.SetModified ( reference.Field.Column, true );
			}
			else
			{
				sourceRow.SetModified ( reference.Field.Column, false );
			}
		}
	}
}
