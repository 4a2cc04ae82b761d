/*
 * Records pending changes, one DataLogEntry per Data object, in a hashtable keyed by the object
 * itself. Inserts, deletes and value changes only make sure an entry exists, so repeated calls for
 * the same object add nothing. A foreign-key reference change is added to the source's entry. When
 * the target is a Data object, the target's entry also gets the reverse link. Mapping tables are
 * kept by name, and CopyTo merges this log's entries and mapping delete entries into another
 * ChangeLog.
 */
using System;
using System.Collections;
using System.Text;
using Quavito.Eva.Core.Persistence.Common;

namespace Quavito.Eva.Core.Persistence.Rdb.ChangeLog
{
	/// <summary>
	/// Zusammenfassung für ChangeLog.
	/// </summary>
	public class ChangeLog : IChangeLog
	{
		private readonly ArrayList _mappingDeleteEntries = new ArrayList();
		/// <summary>
		/// Keyed by the Data instance; a hashtable lookup finds at most one entry per key.
		/// </summary>
		private Hashtable _dataLogEntries = new Hashtable( );
		private Hashtable _changeMappingtables = new Hashtable();

		public ChangeLog()
		{
		}

		public void AddDelete(Data data)
		{
			if( GomaTrace.ChangeLogSwitch.TraceInfo )
			{
				Quavito.Eva.Core.Persistence.Common.GomaTrace.WriteData( data, "delete", "ChangeLog" );
			}
			// The entry is created from the Data alone, so delete and insert entries are not told
			// apart at this point.
			if( !this._dataLogEntries.Contains(data) )
			{
				DataLogEntry logEntry = new DataLogEntry( data );
				this._dataLogEntries[ data ] = logEntry;
			}
		}

		public void AddInsert(Data data)
		{
			if( GomaTrace.ChangeLogSwitch.TraceInfo )
			{
				Quavito.Eva.Core.Persistence.Common.GomaTrace.WriteData( data, "insert", "ChangeLog" );
			}
			if( !this._dataLogEntries.Contains( data ) )
			{
				DataLogEntry logEntry = new DataLogEntry( data );
				this._dataLogEntries[ data ] = logEntry;
			}

		}

		public void AddChangeValue(Data data, MetaField field)
		{
			if( GomaTrace.ChangeLogSwitch.TraceInfo )
			{
				Quavito.Eva.Core.Persistence.Common.GomaTrace.WriteData( data, "change", "ChangeLog" );
			}
			if( !this._dataLogEntries.Contains(data) )
			{
				// The state moves from Loaded to Changed only when the object is first logged;
				// objects already in the log keep their state.
				if( data.State == DataState.Loaded )
				{
					data.State = DataState.Changed;
				} 

				DataLogEntry logEntry = new DataLogEntry(data);
				this._dataLogEntries[ data ] = logEntry;
			}
		}

		[Obsolete("this will be removed")]
		public void DeleteMappingEntry(MappingTable table, Data data, bool isFirst)
		{
			MappingDeleteEntry entry = new MappingDeleteEntry(table, data, isFirst);
			this._mappingDeleteEntries.Add ( entry );
		}

		public void AddChangeRelation(Data data, MetaField field, Data oldValue,
			Data newValue, RelationChangeType changeType)
		{

			if( GomaTrace.ChangeLogSwitch.TraceInfo )
			{
				System.Text.StringBuilder builder = new System.Text.StringBuilder();
				builder.Append( "Change relation; " );
				builder.Append( changeType.ToString() );
				builder.Append( "; old value;" );
				if( oldValue == null )
					builder.Append( "null" );
				else
					builder.Append( GomaTrace.TraceIdValue( oldValue ) );
				builder.Append( "; new value:" );
				if( newValue == null )
					builder.Append( "null" );
				else
					builder.Append( GomaTrace.TraceIdValue( newValue ) );
				Quavito.Eva.Core.Persistence.Common.GomaTrace.WriteData( data, builder.ToString(), "ChangeLog" );
			}

			// Fields without a column record no reference. Because oldValue is typed Data, the
			// internal overload with target mirroring is chosen over the object overload.
			if( field.Column != null )
			{
				if( newValue != null )
					AddChangedReference( data, field, oldValue, newValue.Instance );
				else
					AddChangedReference( data, field, oldValue, null );
			}
		}

		/// <summary>
		/// The target here is a plain object, so only the source entry gets a reference; no reverse
		/// link is recorded.
		/// </summary>
		public void AddChangedReference(Data source, MetaField field, 
			object targetGuid, object newValue )
		{
			DataLogEntry logEntry;

			if( !this._dataLogEntries.Contains( source ) )
			{
				logEntry = new DataLogEntry( source );
				this._dataLogEntries[ source ] = logEntry;
			}
			else
			{
				logEntry = (DataLogEntry)this._dataLogEntries[ source ];
			}

			logEntry.AddFKeyReferenceTo( source, field, targetGuid, newValue );
		}

		internal DataLogReference AddChangedReference(Data source, MetaField field, 
			Data target, object newValue )
		{
			DataLogEntry logEntry;

			if( !this._dataLogEntries.Contains( source ) )
			{
				logEntry = new DataLogEntry( source );
				this._dataLogEntries[ source ] = logEntry;
			}
			else
			{
				logEntry = (DataLogEntry)this._dataLogEntries[ source ];
			}

			// Referenz erzeugen
			DataLogReference logRef = logEntry.AddFKeyReferenceTo( source, field, target, newValue );

			// A null target records only the source side.
			if( target != null )
			{
				if( !this._dataLogEntries.Contains( target ) )
				{
					logEntry = new DataLogEntry( target );
					this._dataLogEntries[ target ] = logEntry;
				}
				else
				{
					logEntry = (DataLogEntry)this._dataLogEntries[ target ];
				}
			
				logEntry.AddFKeyReferenceFrom( logRef );
			}

			return logRef;
		}
		
		public void AddMappingTable( MappingTable mappingTable )
		{
			// A mapping table added under the same name as an earlier one replaces it.
			this._changeMappingtables[ mappingTable.Name ] = mappingTable;
		}

		public Hashtable MappingTables
		{
			get
			{
				return this._changeMappingtables;
			}
		}
        
        public string TraceInfo()
        {
            StringBuilder builder = new StringBuilder();

            builder.Append( "------- Data Log Entries: ------\n" );
            // Entries appear in hashtable order, not in the order they were logged.
            foreach( DataLogEntry logEntry in this._dataLogEntries.Values )
            {
                logEntry.TraceTo( builder );
                builder.Append( "\n" );
            }
            return builder.ToString();
        }

		public void CopyTo(IChangeLog changeLog)
		{
			// Throws InvalidCastException when the target log is some other IChangeLog type.
			ChangeLog targetChangeLog = (ChangeLog)changeLog;
			DataLogEntry targetLogEntry;
			foreach( DataLogEntry logEntry in this._dataLogEntries.Values )
			{
				if( targetChangeLog._dataLogEntries.Contains( logEntry.Data ) )
				{
					targetLogEntry = (DataLogEntry)targetChangeLog._dataLogEntries[ logEntry.Data ];
					logEntry.CopyTo( targetLogEntry );
				}
				else
					targetChangeLog._dataLogEntries[ logEntry.Data ] = logEntry;
			}
			targetChangeLog._mappingDeleteEntries.AddRange( this._mappingDeleteEntries );
		}

		public Hashtable DataLogEntries
		{
			get
			{
				return this._dataLogEntries;
			}
		}

		public ArrayList MappingDeleteEntries
		{
			get
			{
				return this._mappingDeleteEntries;
			}
		}

		internal class MappingDeleteEntry
		{
			private MappingTable _table;
			private Data _data;
			private bool _first;

			internal MappingDeleteEntry( 
				MappingTable table,
				Data data,
				bool first)
			{

				// The write-transaction check runs before any field is stored, so a failed check
				// creates no entry.
				data.Context.ChangedDataManager.TxCheck( TXType.Write );

				this._table = table;
				this._data = data;
				this._first = first;
			}

			internal void Execute()
			{
			}
		}

	}
}
