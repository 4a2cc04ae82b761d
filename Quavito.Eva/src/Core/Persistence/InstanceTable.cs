/*
 * Maps one meta class onto a database table and runs that table's row-level reads and writes. The
 * constructor builds a column for each field that has column info, including fields of embedded
 * classes. It then ANDs an equality criterion for each primary-key column into one key clause and
 * attaches the table to the context. Updates and deletes go through the connection's updater or
 * deletor. Before the database call, each raises the context's access-adapter event when one is
 * registered, and writes trace output when tracing is on. Reloads go through PrepareReloadQuery,
 * whose cached query is shared across calls and rows.
 */
using Quavito.Eva.Core.Persistence.Criterions;
using Quavito.Eva.Core.Persistence.DbAdapter;
using System;
using System.Collections;
using System.Text;
using Quavito.Services.Exceptions;
using Quavito.Eva.Core.Persistence.Common;

namespace Quavito.Eva.Core.Persistence
{
	/// <summary>
	/// A <see cref="ITable"/> implement for instance (standard) tables.
	/// </summary>
	public class InstanceTable : ITable
	{
		/// <summary>
		/// Not readonly because ChangeMetaClass can swap it later; name, columns and key clause
		/// keep what the original meta class gave them.
		/// </summary>
		private MetaClass metaClass_ = null;
		private readonly Context _context;
		private readonly string name_ = null;
		private readonly Columns _columns = new Columns();
		private readonly QueryElement keyClause_ = null;
		/// <summary>
		/// With a composite key this ends up as the last primary-key column in _columns order; the
		/// earlier key columns appear only in keyClause_.
		/// </summary>
		private readonly Column primaryKey_;
		/// <summary>
		/// Built once on first use and then rebound per row by SetValues, so its values always
		/// belong to the row most recently prepared.
		/// </summary>
		private QueryElement _reloadCriterion;
		private Query _reloadQuery;

		public InstanceTable( MetaClass metaClass )
		{
			name_ = metaClass.TableInfo.Name;
			_context = metaClass.Context;
			metaClass_ = metaClass;

			foreach( MetaField metaField in metaClass_.Fields )
			{
				// Fields without column info get no column and are left out of every query built
				// by this table.
				if( metaField.ColumnInfo != null )
					new Column( this, metaField );
			}

			foreach( EmbeddedMetaClass emc in metaClass_.ComposedMetaClasses )
			{
				foreach( EmbeddedMetaField emf in emc.Fields )
				{
					if( emf.ColumnInfo != null )
						new Column( emc.Prefix, this, emf.ContainerMetaField, emf );
				}
			}

			Criterion columnEquals;

			foreach( Column col in _columns )
			{
				if( col.PrimaryKey )
				{
					// For key columns A and B this yields (A == ?) & (B == ?); the values stay
					// unset until SetValues is called with a row.
					columnEquals = new Criterion( col );

					columnEquals.CriterionType = CriterionType.Equal;
					// If no column is a primary key, keyClause_ stays null.
					if( keyClause_ == null )
						keyClause_ = columnEquals;
					else
						keyClause_ &= columnEquals;
					primaryKey_ = col;
				}
			}
			// Attaching comes last, so the table is registered only once its columns and key
			// clause are complete.
			_context.Tables.Attach( this );
		}
		
		/// <summary>
		/// Finalize column definition after schema loading.
		/// </summary>
		public void PostBuild( MetaClass metaClass )
		{
			foreach( Column col in _columns )
			{
				col.postBuild();
			}
		}

		/// <summary>
		/// Flush single field.
		/// </summary>
		public void FlushColumn( InstanceRow row, Column column )
		{
			using( IUpdater updater = Context.Session.Connection.CreateUpdater( this ) )
			{
				// The adapter event is raised before the update runs.
				if( Context.AccessAdapterRegistered )
				{
					AdapterAccessEventArgs e = new AdapterAccessEventArgs( AdapterAccessType.Update, "Update" );
					e.Data = row;

					Context.RaiseAccessAdapter( this, e );
				}

				if( GomaTrace.AdapterAccessUpdateSwitch.TraceVerbose )
				{
					StringBuilder builder = new StringBuilder();
					builder.Append( "Flush;" );
					builder.Append( ";with query: " );
					KeyClause.TraceInfo( builder );
					builder.Append( " Modified Fields:" );
					foreach( MetaField mf in MetaClass.Fields )
					{
						if( row.IsModified( mf ) )
							builder.Append( mf.Name );
					}
					Common.GomaTrace.WriteData( row, builder.ToString(), GomaTrace.AdapterAccessTag );
				}

                ( KeyClause as Criterion ).SetValues( row );
				
				updater.Execute( row, column, KeyClause );
			}
		}

		/// <summary>
		/// Forces this table to create new row
		/// </summary>
		protected internal virtual IRow CreateRow()
		{
			return new InstanceRow( this );
		}
		
		protected internal virtual void NotifyRemoved( InstanceRow removedRow,
			bool removeInDB )
		{
			// A row still in Created state issues no database delete, whatever removeInDB says.
			if( removedRow.DataState != DataState.Created )
			{
				if( removeInDB )
					DeleteDataInDB( removedRow );
			}
		}

		internal void DeleteDataInDB( InstanceRow removedRow )
		{
			using( DbAdapter.IDeletor deletor = Context.Session.Connection.CreateDeletor( this,
				KeyClause ) )
			{
				if( Context.AccessAdapterRegistered )
				{
					AdapterAccessEventArgs e = new AdapterAccessEventArgs( AdapterAccessType.Delete, "delete" );
					e.Data = removedRow;

					Context.RaiseAccessAdapter( this, e );
				}

				if( GomaTrace.AdapterAccessDeleteSwitch.TraceVerbose )
				{
					Common.GomaTrace.WriteData( removedRow, "Delete", GomaTrace.AdapterAccessTag );
				}

				deletor.Execute( removedRow );
			}
		}
		
		private Query PrepareReloadQuery( InstanceRow row )
		{
			Query reloadQuery = null;

			// A row that has a logical-delete field set to a real true value gets its own query
			// keyed on its primary-key values instead of the shared cached one.
			if( metaClass_.LogicalDeleteFields.Length > 0 )
			{
				foreach( MetaField lfd in metaClass_.LogicalDeleteFields )
				{
					// The row's value must not be a standard marker and must be a bool that is
					// true; marker values are skipped.
					if( !MarkerType.IsStandardMark( row[lfd.Column] ) && row[lfd.Column] is bool && (bool)row[lfd.Column] )
					{
						reloadQuery = new Query( metaClass_, row );
						QueryElement keyCriterion = null;
						foreach( Column col in _columns )
						{
							if( col.PrimaryKey )
								keyCriterion &= reloadQuery.Field( col.Name ) == row[col];
						}
						reloadQuery.Criterion = keyCriterion;
					}
				}
			}
			// Every other row reuses _reloadQuery with QueryStateType.All, after loading this
			// row's key values into the cloned criterion.
			if( reloadQuery == null )
			{
				if( _reloadQuery == null )
				{
					// A copy of the key clause, whose values are set by its other users.
					_reloadCriterion = keyClause_.Clone();

					_reloadQuery = new Query( metaClass_, QueryStateType.All );
					_reloadQuery.Criterion = _reloadCriterion;
				}
				_reloadCriterion.SetValues( row );
				reloadQuery = _reloadQuery;
			}

			return reloadQuery;
		}

		/// <summary>
		/// Reloads not loaded field values from the record into the row.
		/// </summary>
		protected internal virtual void ReloadNotLoaded( InstanceRow row )
		{
			Query reloadQuery = PrepareReloadQuery( row );
			bool anyUpdated = false;

			// The fetch list is cut down to only the columns whose row value is still a standard
			// marker, meaning not yet loaded.
			reloadQuery.FetchFields.RemoveAllFields();
            MetaClass metaClass = row.MetaClass;
            string fieldName;

            foreach( Column column in _columns )
			{
				if( MarkerType.IsStandardMark( row[column] ) )
				{
                    fieldName = column.MetaField.Name;

                    // A column whose field name is not a direct field of the row's meta class,
                    // such as an embedded one, is fetched by column name.
                    if( metaClass.Fields[fieldName] == null )
                        reloadQuery.FetchFields.AddField( column.Name );
                    else
					    reloadQuery.FetchFields.AddField( fieldName );
				}
			}
			IQueryResult queryResult = reloadQuery.QueryResult;

			try
			{
				// When no record is found, an InvalidOperation exception is thrown with the type
				// and primary-key value; the finally block still runs.
				if( queryResult.MoveNext() )
				{
					anyUpdated = row.UpdateNotLoaded( queryResult.Current() );
				}
				else
					throw new Exception( ExceptionType.InvalidOperation, "Could not reload object of type " + 
						MetaClass.Type.FullName + " (PKey: " + row[primaryKey_] + 
						"). Object was delete in another application." );

			}
			finally
			{
				queryResult.Close();
				// The fetch list is restored to all columns because the shared _reloadQuery would
				// otherwise stay trimmed for the next Reload.
				reloadQuery.SetColumns( _columns.Array() );
			}

			// Listeners are notified only when UpdateNotLoaded reports that at least one value
			// changed.
			if( anyUpdated )
			{
				ArrayList changedData = new ArrayList();
				changedData.Add( row );
				MetaClass.RaiseRefreshedOnObjecs( changedData );
			}
		}
		
		protected internal virtual void Reload( InstanceRow row )
		{

			// When refreshing is stopped in the context, the row is left unchanged and no query
			// runs.
			if( Context.StopRefreshPersistentData )
				return;

			if( GomaTrace.CachingReloadInstanceSwitch.TraceVerbose )
				Common.GomaTrace.WriteLine( Context, "Reload object: " + row.OidValue + 
					" of: " + row.MetaClass.Name, 
					GomaTrace.CachingReloadInstanceSwitch.Category );

			ArrayList changedData = null;
			Query reloadQuery = PrepareReloadQuery( row );
			IQueryResult queryResult = reloadQuery.QueryResult;

			try
			{
				if( queryResult.MoveNext() )
				{
					
					if( row.Update( queryResult.Current() ) )
					{
						if( changedData == null )
							changedData = new ArrayList();
						changedData.Add( row );
					}

					Data data = row;
					// The refreshed row is re-registered in its meta class's data cache.
					Context.CacheManagement.CheckedAdd( data, row.MetaClass.DataCache );
					ArrayList deleteQueries = Context.ChangedDataManager.GetDeleteQueries( MetaClass );
					if( deleteQueries != null && 0 < deleteQueries.Count )
					{
						// A pending delete query whose criterion matches the row in memory marks
						// the row Deleting, so a reload cannot revive data that is about to be
						// deleted.
						foreach( BaseQuery baseQuery in deleteQueries )
						{
							ICompareInMemory criterion = baseQuery.Criterion;
							if( criterion != null )
							{
								if( criterion.CompareData( row ) )
								{
									row.State = DataState.Deleting;
								}
							}
						}
					}
				}
				else
				{
					// No record means the row was removed in the database; the row is marked
					// Deleted and its Deleted event is raised.
					row.State = DataState.Deleted;
					row.RaiseDeleted();
				}
			}
			finally
			{
				queryResult.Close();
			}

			// The refreshed event is raised only after the query result is closed.
			if( changedData != null )
				MetaClass.RaiseRefreshedOnObjecs( changedData );
		}

		internal void ChangeMetaClass(MetaClass newMetaClass)
		{
			metaClass_ = newMetaClass;
		}

		/// <summary>
		/// Returns the column of this table containing the primary key.
		/// </summary>
		protected internal virtual Column PrimaryKey
		{
			get
			{
				return this.primaryKey_;
			}
		}

		public QueryElement KeyClause
		{
			get
			{
				return this.keyClause_;
			}
		}
		
		public Columns Columns
		{
			get
			{
				return this._columns;
			}
		}

		public string Name
		{
			get
			{
				return this.name_;
			}
		}

		public MetaClass MetaClass
		{
			get
			{
				return this.metaClass_;
			}
		}

		public Context Context
		{
			get
			{
				return this._context;
			}
		}
	}
}
