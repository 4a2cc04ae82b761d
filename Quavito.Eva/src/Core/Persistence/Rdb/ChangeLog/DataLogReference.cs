/*
 * Records one foreign key from a source row to a target row, together with every value the key was
 * given in the change log, in order. The target is either given directly or resolved from an id in
 * PrepareCommit, which also registers the reference on the target's log entry. DataLogEntry reads
 * State, Field and ChangedValues to weigh deletes, and calls SetLastPossibleValue to choose the
 * value a referencing row moves to.
 */
using System;
using System.Globalization;
using System.Text;
using System.Collections;
using Quavito.Eva.Core.Persistence.Common;

namespace Quavito.Eva.Core.Persistence.Rdb.ChangeLog
{
	internal class DataLogReference
	{
		private ChangeLogEntryState _state;
		/// <summary>
		/// Set only by the id constructor; the Data constructor leaves it null, so PrepareCommit
		/// does nothing for such references.
		/// </summary>
		private readonly object _targetGuid;
		private Data _target;
		private readonly Data _source;
		private readonly MetaField _foreignKeyField;
		private bool _cascadingDelete = false;
		/// <summary>
		/// Values assigned to the key, oldest first; a null entry stands for a cleared key.
		/// </summary>
		private readonly ArrayList _changes = new ArrayList ();

		public DataLogReference( Data source, object targetGuid, MetaField foreignKeyField )
		{
			_foreignKeyField = foreignKeyField;
			_state = ChangeLogEntryState.NotEvaluated;

			_source = source;
			_target = null;
			_targetGuid = targetGuid;
		}

		public DataLogReference( Data source, Data target, MetaField foreignKeyField )
		{
			_foreignKeyField = foreignKeyField;
			_state = ChangeLogEntryState.NotEvaluated;
			_source = source;
			_target = target;
		}

		/// <summary>
		/// The target is taken only if a loaded row with that id is found and cached. Otherwise it
		/// stays null, and the target's entry never learns of this reference.
		/// </summary>
		public void PrepareCommit ( ChangeLog changeLog )
		{
			if( _targetGuid != null )
			{
				MetaClass metaClass = _foreignKeyField.MetaReference.ReferencedClass;
				Data lookupData = metaClass.LookupLoadedData ( _targetGuid );
				if ( lookupData != null && lookupData.IsCached )
				{
					_target = lookupData;

					DataLogEntry entry = changeLog.DataLogEntries[_target] as DataLogEntry;
					if( entry != null )
					{
						entry.AddFKeyReferenceFrom (this);
					}
				}
			}
		}

		public void TraceTo( StringBuilder builder )
		{
			if ( _source != null )
			{
				builder.Append( "(" );
				builder.Append( _source.GetHashCode().ToString( System.Globalization.CultureInfo.CurrentCulture ) );
				builder.Append( "->" );
				if ( _target != null )
				{
					builder.Append( _target.GetHashCode().ToString( System.Globalization.CultureInfo.CurrentCulture ) );
				}
				builder.Append( ")" );
			}
			builder.Append( "Source:" );
			if ( _source != null )
			{
				builder.Append( GomaTrace.TraceObject( _source ) );
			}
			builder.Append( ";Field;" );
			builder.Append( _foreignKeyField.Name );
			builder.Append( ";State;" );
			builder.Append( _state.ToString() );
			if ( _cascadingDelete )
			{
				builder.Append( " (cascading)" );
			}
			if ( _target != null )
			{
				builder.Append( "; Target:" );
				builder.Append( GomaTrace.TraceObject( _target ) );
			}
			if ( _targetGuid != null )
			{
				builder.Append( "; Target (Guid):" );
				builder.Append( _targetGuid.ToString() );
			}
			builder.Append( ";Changes;" );
			foreach ( object theFKeyObject in _changes )
			{
				if ( theFKeyObject == null )
				{
					builder.Append( "'null' " );
				}
				else
				{
					builder.Append( "'" );
					builder.Append( theFKeyObject.GetHashCode() );
					builder.Append( "'" );
				}
			}
		}

		public void AddChange( object value ){
			_changes.Add (value);
		}

		/// <summary>
		/// Walks the changes from newest to oldest. It stops at the first null, giving null, or at
		/// the first row it accepts: any row not Created, or a Created row only when withoutInsert
		/// is false. Example: changes [X loaded, Y created] give Y when withoutInsert is false and
		/// X when it is true. If no row qualifies, the result is null.
		/// </summary>
		internal void SetLastPossibleValue (bool withoutInsert, out Data setValue )
		{
			setValue = null;
			MetaClass referencedMetaClass = _foreignKeyField.MetaReference.ReferencedClass;
			for ( int i=_changes.Count-1; 0 <= i; i-- )
			{
				object foundOid = _changes[i];
				if ( foundOid == null )
				{
					setValue = null;
					return;
				}
				else
				{
					bool inserted = false;
					Data foundData = referencedMetaClass.GetData (foundOid);
					if ( DataState.Created == foundData.State )
					{
						if ( !withoutInsert )
						{
							inserted = true;
						}
					}
					else
					{
						inserted = true;
					}
					if ( inserted )
					{
						setValue = foundData;
						return;
					}
				} // if ( foundOid == null ) else
			} // for
		} // SetLastPossibleValue
		public ArrayList ChangedValues{
			get{ return _changes ;}
		}

		public ChangeLogEntryState State {
			get{ return _state; }
			set{ _state = value; }
		}

		public Data Source{
			get{ return _source ;}
		}

		public MetaField Field {
			get{ return _foreignKeyField ;}
		}

		public bool CascadingDelete {
			get{ return _cascadingDelete ;}
			set{
				_cascadingDelete = value ;
			}
		}
	}
}
