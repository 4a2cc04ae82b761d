using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Reflection;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;

using Quavito.Services.Exceptions;
using Quavito.Services.Tracing;
using Quavito.Reflection;

using Quavito.Goma;
using Quavito.Goma.Attributes;

using Quavito.Eva;
using Quavito.Eva.Attributes;

using Quavito.Eva.Core.Persistence;
using Quavito.Eva.Core.Persistence.Common;
using Quavito.Eva.Core.Persistence.DbAdapter;
using Quavito.Eva.Core.Persistence.Criterions;
using Quavito.Eva.Core.Persistence.Caching;


using Exception = Quavito.Services.Exceptions.Exception;

namespace Quavito.Eva.Core.Persistence
{
	/// <summary>
	/// Description of MetaClass.
	/// </summary>
	public class MetaClass
	{

		#region public events

		/// <summary>
		/// event that gets raised whenever a 
		/// transaction committed actually something 
		/// and this meta class was involved in
		/// </summary>
		public event DataEventHandler ChangeCommitted;

		/// <summary>
		/// event that gets raised whenever a 
		/// transaction rollbacked actually something 
		/// and this meta class was involved in
		/// </summary>
		public event DataEventHandler RolledBack;
	
		/// <summary>
		/// event that gets raised whenever during a transaction
		/// an object of this class was refreshed
		/// </summary>
		public event DataEventHandler Refreshed;

		#endregion

		#region public methods and properties

		/// <summary>
		/// Discards all subscribers from our events. This should be used for cleanup purposes.
		/// </summary>
		public void RemoveAllEvents( ) 
		{ 
			// Clearing the delegates drops every subscriber at once. Later Raise calls then do
			// nothing.
			Refreshed = null;
			RolledBack = null;
			ChangeCommitted = null;
		}

		/// <summary>
		/// Get a boolean indicating whether the attached validator
		/// does some validation
		/// </summary>
		public bool HasValidator { get { return _hasValidator; } }

		/// <summary>
		/// Gets a enum indicating the concurrency mode of an entity class
		/// </summary>
		public ConcurrencyMode ConcurrencyMode { get { return _concurrencyMode; } }

		/// <summary>
		/// Creates a cache index 
		/// </summary>
		/// <param name="fields">names of the fields to index</param>
		internal void CreateCacheIndex( string[] fields )
		{
			// Only single-field indexes are supported. Zero fields or several fields throw.
			if ( fields.Length != 1 )
			{
				throw new Exception( "Currently only single field columns are supported");
			}
			
			string fieldInfo = fields[ 0 ];

			// caching is possibly done lazy !
			DataCache.CreateCacheIndex( _metaFields[ fieldInfo ]  );

		}

		/// <summary>
		/// Clears all cache indices
		/// </summary>
		internal void ClearCacheIndices( )
		{
			DataCache.ClearCacheIndices();
		}

		// ---NEW_OBJECTMAPPING---------------
		internal void ClearObjectMappingEntries()
		{
			Hashtable clonedHashTable;
			// The entries are copied under the lock and the copy is iterated, because removing
			// from the HybridDictionary while enumerating it would throw.
			lock (_loadedData.SyncRoot)
			{
				clonedHashTable = new Hashtable(_loadedData);
				foreach (DictionaryEntry de in clonedHashTable)
				{
					WeakReference wr = (WeakReference)de.Value;
					if(!wr.IsAlive)
					{
						_loadedData.Remove(de.Key);
					}
				}
			}			
		}

		public int RegisteredInstances
		{
			get { return _loadedData.Count; }
		}
		//---NEW_OBJECTMAPPING---------------
  
		// Checks whether event RolledBack is subscribed to
		internal bool RolledBackRegistered { get { return (null != RolledBack); } }

		// Raises the Rollback event
		internal void RaiseRolledBack(object sender, DataEventArgs eventArgs) 
		{ 
			if (null != RolledBack) { RolledBack(sender, eventArgs); }
		}

		// Checks whether event Refreshed is subscribed to
		internal bool RefreshedRegistered { get { return (null != Refreshed); } }
		// Raises the Refreshed event on the given data objects

		internal void RaiseRefreshedOnObjecs(ArrayList refreshedDataObjects)
		{
			// Each Data object raises its own Refreshed event with this MetaClass as the sender.
			foreach(Data aData in refreshedDataObjects)
			{
				aData.RaiseRefreshed(this);
			}
		}

		internal void RaiseRefreshed(object sender, DataEventArgs eventArgs) 
		{ 
			if (null != Refreshed) {Refreshed(sender, eventArgs);}
		}

		// Checks whether event ChangeCommitted is subscribed to
		internal bool ChangeCommittedRegistered { get { return (null != ChangeCommitted); } }
		// Raises eventArgs to all subscribers of this event (if any)
		internal void RaiseChangeCommitted(object sender, DataEventArgs eventArgs) 
		{ 
			if (null != ChangeCommitted) { ChangeCommitted(sender, eventArgs); }
		}

		public MetaField[] PreselectFields
		{
			get
			{
				// The preselect list is computed once and cached. Fields changed later are not
				// reflected.
				if (_preselectFields == null)
				{
					// evaluate the preselected fields
					ArrayList LPreselectFields = new ArrayList();
					foreach (MetaField metaField in Fields)
					{
						if (metaField.PreselectField)
							LPreselectFields.Add(metaField);
					}

					// convert those preselected meta fields to the preselect array
					_preselectFields = new MetaField[LPreselectFields.Count];
					LPreselectFields.CopyTo(_preselectFields, 0);
				}

				// return the preselect array
				return _preselectFields;
			}
		}

		/// <summary>
		/// Creates an object in the current transaction. If the operation fails the transaction will be rolled back.
		/// </summary>
		/// <returns>The newly created object</returns>
		internal object CreateObject()
		{
			object instance = null;

			// The transaction check wraps the whole creation. Any failure below closes it with the
			// exception before the exception is rethrown.
			using(TransactionMissingEventResult res=_context.TxCheck( TXType.Write ))
			{
				try
				{
					Data data = (Data) Table.CreateRow();
					// dont cache data objects which are used to escale!
					if((this._context.Optimisation & OptimisationLevels.DontCacheCreated)!=OptimisationLevels.DontCacheCreated) this.Context.CacheManagement.CheckedAdd(data, DataCache);

					// The row is registered as created before the OID and defaults are set. The
					// inner catch undoes this registration if either step throws.
					this.Context.ChangedDataManager.DataAddCreated(data);

					try
					{
						// A generator assigned to _generator is used directly. Otherwise the
						// Generator property resolves one from the base class or the session, and
						// when that also yields null, no OID is set here.
						if (_generator == null)
						{
							IGenerator tGenerator = this.Generator;
							if (tGenerator != null)
							{
								// generator can be null!
								data.SetOid(OidField, tGenerator.Generate(this));
							}
						}
						else
						{
							data.SetOid(OidField, _generator.Generate(this));
						}
						// initialize the data fields with the default values 
						// these fields will also recognized as modified.
						foreach(MetaField metaField in FieldsWithDefaultValue)
						{
							if (metaField.DefaultValue != null)
							{
								data[metaField] = metaField.DefaultValue;

								#region set durable default values
								// On adapters that support database defaults, the field is flagged
								// through SetModified so the adapter can leave the value out of
								// the insert. The in-memory value still holds the default.
								if(this._session.Capabilities.SupportsDefaultValues)
								{
									// setting those database-wise default values as modified, our adapters handle modified default values by not inserting them 
									InstanceRow row=data as InstanceRow;
									if(row != null)
									{
										row.SetModified(metaField.Column,false);
					
									}
								}
								#endregion
							}
						}

						instance = data.Instance;
					}
					catch
					{
						Context.ChangedDataManager.DataRemoveCreated(data);
						throw;
					}

					// increment cache usage counter
					data.IncrCacheCount();

					// mark instance as created
					data.State = DataState.Created;
				}
				catch(Exception exception)
				{
					// Errors from closing the transaction are swallowed so that the original
					// exception is the one rethrown.
					try
					{
						if(res!=null)
						{
							res.CloseWithException(exception);
						}
					}
					catch
					{
					}

					throw;
				}
			}

			return instance;
		}

		private IGenerator _generator;

		private InstanceTable table_;
		///	<summary> 
		///	All fields that should have initial values
		///	</summary>
		private ArrayList FieldsWithDefaultValue
		{
			get
			{
				if (_fieldsWithDefaultValue == null)
				{
					_fieldsWithDefaultValue = new ArrayList();
					foreach (MetaField metaField in _metaFields)
					{
						if (metaField.DefaultValue != null)
								_fieldsWithDefaultValue.Add(metaField);
					}
				}
				return _fieldsWithDefaultValue;
			}
		}

		private ArrayList _fieldsWithDefaultValue;

		private ArrayList _createdAtFields;
		private ArrayList _changedAtFields;

		/// <summary>
		/// Generates create the where clause to do an update to an instance.
		/// </summary>
		/// <param name="row">Datarow containing all the data for where clause.</param>
		/// <returns>An instance of an IQueryElement containing the required where clause.</returns>
		internal QueryElement UpdateWhereClause(InstanceRow row)
		{
			(Table.KeyClause as Criterion).SetValues(row);
			QueryElement ret = Table.KeyClause;

			// Rows that were created in this transaction have no stored old values to compare
			// against, so they always get the bare key clause.
			if(!row.IsModifiedCreated )
			{
				switch(ConcurrencyMode)
				{
					// In Default and None mode the shared key clause itself is returned, not a
					// copy.
					case ConcurrencyMode.Default:
					case ConcurrencyMode.None:
						// do nothing, caller relies on key clause only.
						break;
					case ConcurrencyMode.WhereClause:
						// Clone before combining with &=. Without the copy the old-value terms
						// would accumulate on the shared key clause and leak into every later
						// update and delete.
						ret = Table.KeyClause.Clone();

						// build up where clause using old values
						//
						// note that a !=NULL check would be wrong, thus it will be skipped by the nullslipping process by Cocome
						foreach (MetaField metaField in Fields)
						{
							// Only modified, column-backed, non-array fields are compared against
							// their old values. For example, if Name and Price changed, the filter
							// becomes key AND Name == oldName AND Price == oldPrice.
							if (row.IsModified(metaField)
								&& metaField.Column != null
								&& !metaField.Column.Type.IsArray)
							{
								ret &= new Criterion(metaField) == row.OldValue(metaField.Column.Index);
							}
						}
						break;
					case ConcurrencyMode.TimeStamp:
						// Timestamp mode compares only the changed-at columns, which makes the
						// update fail to match if another writer has touched the row since it was
						// read.
						ret = Table.KeyClause.Clone();
						// add perist_at field part
						foreach (MetaField metaField in ChangedAtFields)
						{
							if (metaField.Column != null)
							{
								ret &= new Criterion(metaField) == row.OldValue(metaField.Column.Index);
							}
						}
						break;
					default:
						throw new Exception("Invalid ConcurrencyMode in the MetaClass " + ConcurrencyMode);
				}
			}

			return ret;
		}

		/// <summary>
		/// Generates create the where clause to do an delete on an instance.
		/// </summary>
		/// <param name="row">Datarow containing all the data for where clause.</param>
		/// <returns>An instance of an IQueryElement containing the required where clause.</returns>
		internal QueryElement DeleteWhereClause(InstanceRow row)
		{
			(Table.KeyClause as Criterion).SetValues(row);
			QueryElement ret = Table.KeyClause;

			// delete requests made by the user do not contain created objects
			if(!row.IsModifiedCreated )
			{
				switch(ConcurrencyMode)
				{
					case ConcurrencyMode.Default:
					case ConcurrencyMode.WhereClause:
					case ConcurrencyMode.None:
						// do nothing, caller relies on key clause only.
						break;

					case ConcurrencyMode.TimeStamp:
						// Cloned for the same reason as in UpdateWhereClause, so the shared key
						// clause stays key-only.
						ret = Table.KeyClause.Clone();
						// add perist_at field part
						foreach(MetaField metaField in ChangedAtFields)
						{
							if (metaField.Column != null)
							{
								ret &= new Criterion(metaField) == row.OldValue(metaField.Column.Index);
							}
						}
						break;

					default:
						throw new Exception("Invalid ConcurrencyMode in the MetaClass " + ConcurrencyMode);
				}
			}

			return ret;
		}

		/// <summary>
		/// deletes the given object in the current transaction
		/// </summary>
		internal void DeleteObject(object instance, bool deleteLogical)
		{
			using(new ScopeTrace(GomaTrace.TraceSwitch.TraceVerbose, "Persistence.MetaClass.DeleteObject"))
			{
				if (this._virtualBaseClassParent != null)
				{
					_virtualBaseClassParent.DeleteObject(instance, deleteLogical);
				}
				else
				{
					Data data = this.GetData(instance);
					data.InternalDelete(deleteLogical);
				}
			}
		}

		// the delete method
		private MethodReflector _deleteMethod=null;

		private CallbackHandler callbackHandler_;

		internal MethodReflector DeleteMethod { get { return _deleteMethod; } }

		/// <summary>
		/// Gets the data object of the given instance.
		/// </summary>
		/// <param name="instance">A Goma entity instance</param>
		/// <returns></returns>
		public Data GetData(object instance)
		{
			if (instance == null)
			{
				throw new ArgumentNullException( "instance" );
			}
			PersistentData persistentData = (PersistentData) DataField.GetValue(instance);
			return (Data) persistentData.InternalData;
		}

		/// <summary>
		/// gets the OID value of the given instance 
		/// </summary>
		/// <param name="instance">object instance</param>
		/// <returns>oid value of the underlying persistent object</returns>
		public object GetOid(object instance)
		{
			MetaField oidField = OidField;
			if (oidField == null)
				throw new Exception( 
					  ExceptionType.Error, 
					  "<" + this.Name + "> MetaClass has no OID field.");

			return oidField.GetValue(instance);
		}

		/// <summary>
		/// searches for the given oid in data which is actually loaded
		/// </summary>
		/// <param name="oid">object identifier</param>
		/// <returns></returns>
		public Data LookupLoadedData(object oid)
		{
			_context.TxCheck(TXType.Read);

			Data data = null;
			// _loadedData holds weak references. An entry whose target has been collected is
			// dropped on lookup and reported as not loaded.
			if (_loadedData.Contains(oid))
			{
				WeakReference wr = _loadedData[oid] as WeakReference;
				if(wr.IsAlive)
				{
					data = wr.Target as Data;
				}
				else
				{
					_loadedData.Remove(oid);
				}
			}
					
			// Deleted or invalid rows are removed from the map and treated as absent, so callers
			// never receive them.
			if (data != null && (data.State == DataState.Deleted || data.State == DataState.Invalid)) 
			{
				_loadedData.Remove(oid);
				data = null;	
			}

			return data;
		}

		/// <summary>
		/// Retrieves an object form the database, or if it already loaded from it's meta class list.
		/// </summary>
		/// <param name="oid">The oid to retrive</param>
		/// <param name="existing">If false and the object doesn't previously exist in the transaction then it will be 
		/// queried for otherwise PreObject is called for the returned object.</param>
		/// <returns>The object retrieved.</returns>
		internal Object Lookup( Object oid, bool existing )
		{
			Object ret=null;
			using(_context.TxCheck(TXType.Read))
			{
				Data data = this.LookupLoadedData (oid);

				if (data == null)
				{
					// In the existing path no query is issued. A placeholder row is built with the
					// OID in the primary-key column and MarkerType.SimpleMark in every other
					// column, and it is registered in the cache and in the loaded-data map.
					if (existing)
					{
						// dont check the database for the object
						// create a new one an add it to cache and the loaded data lookup table
						// This improves the performance when the user knowns for sure, that the object has been created/exist!
						object[] values = new object[Table.Columns.Count];
						foreach ( Column col in Table.Columns )
						{
							if ( col.PrimaryKey )
							{
								values[col.Index] = oid;
							}
							else
							{
								values[col.Index] = MarkerType.SimpleMark;
							}
						}
						data = new InstanceRow( Table, values );
						// do not use XCheckedAdd here, because the data reference must be hold for future use
						this.Context.CacheManagement.CheckedAdd( data, DataCache );
						AddLoadedData(data);
						ret=data.Instance;
					}
					else
					{
						// check the database for the object
						Criterion criterion = new Criterion(Table.PrimaryKey);

						Query query = CreateQuery();
						query.Criterion = (criterion == oid);
						Quavito.Collections.IReadSet set = query.Execute();

						// If the query returns no rows, null is returned. If it returns several,
						// the last one wins.
						foreach(object tuple in set)
						{
							ret= tuple;
						}
					}
				}
				else
				{
					ret=data.Instance;
				}
			}
			return ret;
		}
		//---NEW_OBJECTMAPPING---------------
		
		internal void AddLoadedData(Data data)
		{
			_loadedData[data.OidValue] = new WeakReference(data);
		}
		//---NEW_OBJECTMAPPING---------------

		/// <summary>
		/// creates a new function query
		/// </summary>
		/// <returns></returns>
		public FunctionQuery CreateFunctionQuery( )
		{
			return new FunctionQuery(this);
		}

		/// <summary>
		/// creates a new query
		/// </summary>
		/// <returns></returns>
		public Query CreateQuery(  )
		{
			return new Query(this, QueryStateType.Active);
		}

		/// <summary>
		/// creates a new query with the specified search type
		/// </summary>
		/// <param name="searchType"></param>
		/// <returns></returns>
		public Query CreateQuery( QueryStateType searchType )
		{
			return new Query(this, searchType);
		}

		// executes the query
		private Quavito.Collections.IReadSet Query(  )
		{
			Query query = CreateQuery( );
			return query.Execute();
		}

		/// <summary>
		/// Gets or sets the generator to be used for OIDs.
		/// </summary>
		public IGenerator Generator
		{
			get
			{
				// The fallback generator from the base class or the session is cached on first
				// read. Setting the generator on a virtual subclass forwards the value to its base
				// class.
				if (_generator == null)
				{
					if (_virtualBaseClassParent != null)
						_generator = _virtualBaseClassParent.Generator;
					else
						_generator = _context.Session.Generator;
				}
				return _generator;
			}

			set
			{
				if (_virtualBaseClassParent != null)
					_virtualBaseClassParent.Generator = value;
				else
					_generator = value;
			}
		}

		/// <summary>
		/// All field of the entity class
		/// </summary>
		public MetaFields Fields
		{
			get { return (_virtualBaseClassParent != null) ? _virtualBaseClassParent.Fields : _metaFields; }
		}

		/// <summary>
		/// All constraints of the entity class.
		/// </summary>
		public MetaConstraints Constraints
		{
			get { return (_virtualBaseClassParent != null) ? _virtualBaseClassParent.Constraints : _metaConstraints; }
		}

		/// <summary>
		/// All reference of the entity class.
		/// </summary>
		public MetaReferences References
		{
			get { return _virtualBaseClassParent != null ? _virtualBaseClassParent.References : metaReferences_; }
		}

		/// <summary>
		/// All relations of the entity class.
		/// </summary>
		public MetaRelations Relations
		{
			get { return _virtualBaseClassParent != null ? _virtualBaseClassParent.Relations : metaRelations_; }
		}

		/// <summary>
		/// All relationships of the entity class.
		/// </summary>
		public MetaRelationships Relationships
		{
			get { return _virtualBaseClassParent != null ? _virtualBaseClassParent.Relationships : metaRelationships_; }
		}

		/// <summary>
		/// The Oid metafield of the entity class.
		/// </summary>
		public MetaField OidField
		{
			get { return _virtualBaseClassParent != null ? _virtualBaseClassParent.oidField_ : oidField_; }
		}

		/// <summary>
		/// The context of the entity class.
		/// </summary>
		public Context Context { get { return _context; } }

		/// <summary>
		/// The table of the entity class.
		/// </summary>
		public virtual InstanceTable Table
		{
			get { return (_virtualBaseClassParent != null) ? _virtualBaseClassParent.Table : table_; }
		}

		/// <summary>
		/// The name of the entity class.
		/// </summary>
		public string Name { get { return _virtualBaseClassParent != null ? persistentVirtualSubClassAttribute_.ClassName : _classInfo.Name; } }

		/// <summary>
		/// The type of the entity class.
		/// </summary>
		public Type Type { get  { return _type; } }

		/// <summary>
		/// The cache strategy of the entity class.
		/// </summary>
		public Quavito.Goma.Attributes.CacheStrategyAttribute CacheStrategy { get { return _virtualBaseClassParent != null ? _virtualBaseClassParent.CacheStrategy : _cacheStratety; } }

		public Quavito.Goma.Attributes.TableAttribute TableInfo { get  { return _tableInfo; } }

		/// <summary>
		/// Whether all cacheable objects are in the cache
		/// </summary>
		public bool AllObjectsCached { get { return DataCache.AllObjectsCached; } }

		#endregion

		private readonly MetaRelationships metaRelationships_ = new MetaRelationships( );
		private readonly MetaReferences	metaReferences_		   = new MetaReferences( );
		private readonly MetaRelations metaRelations_		   = new MetaRelations( );

		private readonly MetaFields _metaFields	  = new MetaFields( );	// all fields
		private readonly MetaConstraints _metaConstraints = new MetaConstraints( );	// constraints among one or more fields

		// class and table attributes
		private readonly PersistentClassAttribute _classInfo;
		private readonly TableAttribute _tableInfo;

		// validators
		private bool _hasValidator = false;

		private PersistentMetaClass _evaMetaClass;

		// data field
		private readonly FieldInfo dataField_;

		// OId field
		private readonly MetaField oidField_;

		// context
		private readonly Context _context;

		// virtual sub class attribute
		private readonly PersistentVirtualSubClassAttribute persistentVirtualSubClassAttribute_ = null;
	
		private readonly MetaField[] _logicalDeleteFields;
		private readonly Type _type;

		private ConcurrencyMode _concurrencyMode;

		// cached cache stragety
		private CacheStrategyAttribute _cacheStratety = new CacheStrategyAttribute(CacheStrategyType.Transaction);

		#region local data members

		// virtual sub class parent
		private MetaClass _virtualBaseClassParent;

		// cached session
		private Session _session;

		// preselect fields
		private MetaField[] _preselectFields;
		#endregion

		/// <summary>
		/// Constructor for derived meta classes.
		/// </summary>
		protected MetaClass(Context context, Type type)
		{
			_context = context;

			_session	  = _context.Session;
			_type  = type;

			// The same scan runs in the internal constructor. The first constructor that is either
			// parameterless or private satisfies it, so a private constructor with parameters also
			// passes.
			ConstructorInfo[] constructors = _type.GetConstructors(
				BindingFlags.NonPublic | 
					BindingFlags.Public | 
					BindingFlags.Instance |
					BindingFlags.DeclaredOnly);

			if (constructors.Length == 0)
				throw new Exception( 
					ExceptionType.InvalidArguments, 
					"'" + _type.FullName + "' has no private default constructor.");

			int constructorIndex = -1;
			for (int i = 0; i < constructors.Length; i++)
			{
				// This is an OR, so a type with only a public parameterless constructor is
				// accepted as well.
				if ((constructors[i].GetParameters().Length == 0) || constructors[i].IsPrivate)
				{
					constructorIndex = i;
					break;
				}
			}
			if (constructorIndex == -1)
				throw new Exception( 
					ExceptionType.InvalidArguments, 
					"'" + _type.FullName + "' has no private default constructor.");

			CheckForDeleteMethod();

			// look for the data member and check for the required interface
			foreach (FieldInfo fieldInfo in _type.GetFields(
				BindingFlags.NonPublic |
					BindingFlags.Instance |
					BindingFlags.DeclaredOnly))
			{
				if (0 < fieldInfo.GetCustomAttributes(typeof(DataFieldAttribute), false).Length)
				{
					if (_virtualBaseClassParent != null)
						throw new Exception( ExceptionType.InvalidArguments, 
							"Type '" + _type.FullName + "' is a virtual sub class and should not have a data_ field." );

					dataField_ = fieldInfo;
				}
			}
			if (dataField_ == null)
				throw new Exception( 
					ExceptionType.InvalidArguments, 
					"'" + _type.FullName + "' has no IData field.");

			// Check if we are allowed to cache the results of the request
			if (_cacheStratety.CacheStrategyType == CacheStrategyType.Timed)
			{
				_context.CacheManagement.Add(new TimedCache(this, _cacheStratety.CacheTimeInSeconds));
			}
		}

		//---NEW_OBJECTMAPPING---------------
		// contains all Data-Class items which are loaded into main memory
		private readonly System.Collections.Specialized.HybridDictionary _loadedData = new HybridDictionary();
		//---NEW_OBJECTMAPPING---------------

		// composite meta classes by property name
		private Hashtable _embeddedMetaClasses = new Hashtable();

		internal void CallDeleteMethod(Data data, DeleteArgs args)
		{
			// Delete methods with no parameters are called without arguments. Any other delete
			// method receives the DeleteArgs as its single argument.
			if ( _deleteMethod.Method.GetParameters().Length == 0 ) { // supports old delete signature
				_deleteMethod.Method.Invoke(data.Instance, null );
			} else {
				_deleteMethod.Method.Invoke(data.Instance, new object[] { args } );
			}
		}

		/// <summary>
		/// interface to MetaClassCache
		/// </summary>
		#region interface to MetaClassCache
	
		private MetaClassCache _cache = new MetaClassCache( );

		internal MetaClassCache DataCache { get { return _cache; } }

		#endregion
		/// <summary>
		/// Internal constructor.
		/// </summary>
		internal MetaClass(Type type, Context context )
		{
			_context = context;
			_session = _context.Session;
			_type = type;
			// The class is attached to the context first, so that relationships created below can
			// resolve this MetaClass through _context.Classes.
			_context.Classes.Attach (this);

			// Look for the {VirtualSub,PersistentClass} attribute class level.
			foreach (Attribute attribute in _type.GetCustomAttributes(false))
			{
				PersistentVirtualSubClassAttribute virtualSubClassAttribute = attribute as PersistentVirtualSubClassAttribute;
				if (virtualSubClassAttribute != null)
				{
					persistentVirtualSubClassAttribute_ = virtualSubClassAttribute;
					// A virtual subclass shares the base class's table, fields, OID, generator and
					// cache strategy through _virtualBaseClassParent. The base table is switched
					// over to this meta class.
					_virtualBaseClassParent = _context.Classes[persistentVirtualSubClassAttribute_.BaseClass];
					MetaClass baseClass = _context.Classes[persistentVirtualSubClassAttribute_.BaseClass];
					baseClass.Table.ChangeMetaClass (this);
				}
			}

			if (_virtualBaseClassParent == null)
			{
				foreach (Attribute attribute in _type.GetCustomAttributes(false))
				{
					// Class attribute
					PersistentClassAttribute persistentClassAttribute = attribute as PersistentClassAttribute;
					// Check if we have a database table attribute
					TableAttribute tableAttribute = attribute as TableAttribute;
					CacheStrategyAttribute cacheStratetyAttribute = attribute as CacheStrategyAttribute;

					// Check if we have a cache stragety attribute
					if (cacheStratetyAttribute != null)
						_cacheStratety = cacheStratetyAttribute;

					// Check if we're talking about a real class
					else if (persistentClassAttribute != null)
						_classInfo = persistentClassAttribute;

					// Check if we're  talking about a table
					else if (tableAttribute != null)
						_tableInfo = tableAttribute;

					// Check for validator methods
					else if (!_hasValidator)
                        // can't use ValidatorAttribute rep here
						if ( "Quavito.Eva.Attributes.ValidatorAttribute" == attribute.ToString() )
						{

							_hasValidator = true;
						}
				}
			}

			// The creation of the callback handler class will make
			// calls to the Meta Classes for the manage class
			callbackHandler_ = new CallbackHandler( _type );

			// look for relationships (1:n and n:1)
			foreach (PropertyInfo propertyInfo in _type.GetProperties( Reflector.AllFlags))
			{
				foreach (object reference in propertyInfo.GetCustomAttributes(false))
				{
					RelationAttribute relationAttribute = reference as RelationAttribute;
					if (relationAttribute != null)
					{
						if (_virtualBaseClassParent != null)
							throw new Exception( ExceptionType.InvalidArguments, 
								"Type '" + _type.FullName + "' is a virtual sub class and should not have persistent relations." );

						Relationships.Attach (_context.createRelationship( _type, relationAttribute ));
					}

					CompositeAttribute embeddedAttribute = reference as CompositeAttribute;
					if (embeddedAttribute != null)
					{
						if (_virtualBaseClassParent != null)
							throw new Exception( ExceptionType.InvalidArguments, 
								"Type '" + _type.FullName + "' is a virtual sub class and should not have persistent references." );

						CreateCompositeMetaClass (embeddedAttribute, propertyInfo);
					}

					ReferenceAttribute referenceAttribute = reference as ReferenceAttribute;
					if (referenceAttribute != null)
					{
						if (_virtualBaseClassParent != null)
							throw new Exception( ExceptionType.InvalidArguments, 
								"Type '" + _type.FullName + "' is a virtual sub class and should not have persistent references." );

						Relationships.Attach( _context.createRelationship( _type, referenceAttribute ));
					}
				}
			}

			if (_classInfo == null && _virtualBaseClassParent == null)
				throw new Exception( 
					ExceptionType.InvalidArguments, 
					"'" + _type.FullName + "' is no GOMA entity class.");

			ConstructorInfo[] constructors = _type.GetConstructors(
				BindingFlags.NonPublic | 
					BindingFlags.Public | 
					BindingFlags.Instance |
					BindingFlags.DeclaredOnly);

			if (constructors.Length == 0)
				throw new Exception( 
					ExceptionType.InvalidArguments, 
					"'" + _type.FullName + "' has no private default constructor.");

			int constructorIndex = -1;
			for (int i = 0; i < constructors.Length; i++)
			{
				if ((constructors[i].GetParameters().Length == 0) || constructors[i].IsPrivate)
				{
					constructorIndex = i;
					break;
				}
			}
			if (constructorIndex == -1)
				throw new Exception( 
					ExceptionType.InvalidArguments, 
					"'" + _type.FullName + "' has no private default constructor.");

			CheckForDeleteMethod();

			// look for the data member and check for the required interface
			foreach (FieldInfo fieldInfo in _type.GetFields(
				BindingFlags.NonPublic |
					BindingFlags.Instance |
					BindingFlags.DeclaredOnly))
			{
				if (0 < fieldInfo.GetCustomAttributes(typeof(DataFieldAttribute), false).Length)
				{
					if (_virtualBaseClassParent != null)
						throw new Exception( ExceptionType.InvalidArguments, 
							"Type '" + _type.FullName + "' is a virtual sub class and should not have a data_ field." );

					dataField_ = fieldInfo;
				}
			}
			if (dataField_ == null && _virtualBaseClassParent == null)
				throw new Exception( 
					ExceptionType.InvalidArguments, 
					"'" + _type.FullName + "' has no IData field.");

			// Field indices are assigned in property order to persistent fields and then continue
			// for embedded fields. For example, 3 persistent fields and 2 embedded fields get
			// indices 0–2 and 3–4.
			int fieldIndex = 0;
			foreach (PropertyInfo propertyInfo in _type.GetProperties( Reflector.AllFlags))
			{
				MetaField metaField = null;

				foreach (object reference in propertyInfo.GetCustomAttributes(false))
				{
					// Create a meta data definition for one attribute
					PersistentFieldAttribute persistentFieldAttribute = reference as PersistentFieldAttribute;
					if (persistentFieldAttribute != null)
					{
						if (_virtualBaseClassParent != null)
							throw new Exception( ExceptionType.InvalidArguments, 
								"Type '" + _type.FullName + "' is a virtual sub class and should not have persistent attributes." );

						metaField = new MetaField(this, propertyInfo, fieldIndex++);

						if (persistentFieldAttribute.DefaultValue != null)
						{
							// TimeSpan defaults are parsed from their string form. DateTime and
							// other defaults are read in the invariant culture, as the attribute
							// string is written in code.
							if (metaField.Type.Name == "TimeSpan")
							{
								string ts = persistentFieldAttribute.DefaultValue as string;
								metaField.DefaultValue = TimeSpan.Parse(ts);
							}
							else if (metaField.Type.Name == "DateTime")
							{
								string dt = persistentFieldAttribute.DefaultValue as string;
								metaField.DefaultValue = DateTime.Parse ( dt, System.Globalization.CultureInfo.InvariantCulture );
							}
							else
							{
								metaField.DefaultValue = Convert.ChangeType(persistentFieldAttribute.DefaultValue, metaField.Type, System.Globalization.CultureInfo.InvariantCulture);
							}
						}

						if (persistentFieldAttribute.NullValue != null)
						{
							if (metaField.Type.Name == "TimeSpan")
							{
								string ts = persistentFieldAttribute.NullValue as string;
								metaField.NullValue = TimeSpan.Parse(ts);
							}
							else
							{
								metaField.NullValue = Convert.ChangeType(persistentFieldAttribute.NullValue, metaField.Type, System.Globalization.CultureInfo.InvariantCulture);
							}
						}
						break;
					}
				}

				// else we did not find a persistent attribute, we will not accept this field!
				if (metaField != null)
				{
					// attach composite stuff to the meta field
					foreach (object attribute in propertyInfo.GetCustomAttributes(false))
					{
						// constraints
						ConstraintAttribute constraintAttribute = attribute as ConstraintAttribute;
						if (constraintAttribute != null)
						{
							if (_virtualBaseClassParent != null)
								throw new Exception( ExceptionType.InvalidArguments, 
									"Type '" + _type.FullName + "' is a virtual sub class and should not have constraints." );

							// Constraint attributes that share a name across several properties
							// are merged into one MetaConstraint that spans all of those fields.
							MetaConstraint metaConstraint = _metaConstraints[constraintAttribute.Name];
							if (metaConstraint == null)
							{
								metaConstraint = new MetaConstraint(metaField, constraintAttribute);
								_metaConstraints.Attach (metaConstraint);
							}
							else
							{
								metaConstraint.MetaFields.Attach(metaField);
							}
						}
					}
				}
			}

			// Obtain fields from composite meta classes
			foreach (EmbeddedMetaClass embeddedMetaClass in _embeddedMetaClasses.Values)
			{
				foreach (EmbeddedMetaField embeddedMetaField in embeddedMetaClass.Fields)
				{
					MetaField compositeContainer = embeddedMetaField.CloneCompositeContainer(this, fieldIndex, embeddedMetaClass.Prefix);
					embeddedMetaField.ContainerMetaField = compositeContainer;
					fieldIndex++;
				}
			}

			try
			{
				if (_virtualBaseClassParent == null)
				{
					try
					{
						Type[] constructorParameterArgument = new Type[]{typeof(MetaClass)};
						object[] constructorArgument = new object[]{this};
						// The table class named by CacheType must have a public constructor that
						// takes a MetaClass. If it does not, GetConstructor returns null and the
						// invoke fails, and that failure is wrapped in the exception below.
						ConstructorInfo tableConstructor = _classInfo.CacheType.GetConstructor( constructorParameterArgument);
						table_ = (InstanceTable) tableConstructor.Invoke( constructorArgument);
					}
					catch (System.Exception exc)
					{	
						// Reflection wraps constructor failures in TargetInvocationException. The
						// inner stack trace is preserved before the exception is wrapped again.
						if ( exc.GetType().FullName == "System.Reflection.TargetInvocationException" ) {
							ExceptionServices.SetInnerStackTrace(exc);
						}
						throw new Exception(
							"Creation of cache for '" + type.FullName + "' failed.", exc);
					}
				}

				// Examine the various fields and create respective relationship entities.
				foreach (MetaField metaField in _metaFields)
				{
					// References
					MetaReference reference = metaField.MetaReference;
					if (reference != null)
					{
						metaReferences_.Attach (reference);
						if (reference.Relationship.Unidirectional)
						{
							MetaClass mc;
							// For a unidirectional link, the opposite class is registered with the
							// context so that it knows about the reference. Its side is picked by
							// comparing against this field's class.
							if (Object.ReferenceEquals (reference.Relationship.SecondClass, metaField.MetaClass))
								mc = reference.Relationship.FirstClass;
							else
								mc = reference.Relationship.SecondClass;

							_context.AddUnidirectionalReference(mc, reference);
						}
					}

					// Relations
					MetaRelation relation = metaField.MetaRelation;
					if (relation != null)
					{
						metaRelations_.Attach(relation);
						if (relation.Unidirectional)
						{
							MetaClass mc;
							if (Object.ReferenceEquals (relation.Relationship.SecondClass, metaField.MetaClass))
								mc = relation.Relationship.FirstClass;
							else
								mc = relation.Relationship.SecondClass;

							_context.AddUnidirectionalReference(mc, relation);
						}
					}

					// OID
					if (metaField.Oid)
						oidField_ = metaField;

				}

				// if we have a class attribute, we should be done and no exception has been thrown yet.
				if (_classInfo != null)
				{
					// OID
					if (OidField == null)
						throw new Exception( 
							ExceptionType.InvalidArguments,
							"MetaClass '" + type.FullName + "' has no oid field.");

					// data fields
					if ((Fields.Count == 0))
						throw new Exception( 
							ExceptionType.InvalidArguments,
							"MetaClass '" + type.FullName + "' has no fields.");

					// PostBuild runs only after the OID and field checks have passed, so the table
					// is completed from a validated field list.
					table_.PostBuild(this);

					if (OidField == null)
						throw new Exception( 
							ExceptionType.InvalidArguments, 
							"'" + _type.FullName + "' has no OID field.");
				}

				// Check if we are allowed to cache the results of the request
				if (_cacheStratety.CacheStrategyType == CacheStrategyType.Timed)
				{
					_context.CacheManagement.Add(new TimedCache(this, _cacheStratety.CacheTimeInSeconds));
				}

				// we know all the delete fields after the whole field list has been build
				_logicalDeleteFields = EvalLogicalDeleteFields( );

				// Now we know whether this is a update/insert/deletes optimized or plain meta class
				// therefore we can correctly evaluate the concurrency mode
				SetConcurrencyMode();

				// call all attached 
				_context.RaiseMetaClassAdded( _context, this, false );
			}
			finally
			{
			}
		}
        
		/// <summary>
		/// creates an instance of the underlying Class from a given entity data object
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		internal object CreateInstance( IData data )
		{
			object newInstance = null;
				// create new instance from the PersistentMetaClass class
				newInstance = _evaMetaClass.InternalCreateInstance(this, data);
			return newInstance;
		}
		//---NEW_OBJECTMAPPING---------------

		/// <summary>
		/// Given a MetaField, return the EmbeddedMetaClass used to compose the MetaField clone compsoite.
		/// </summary>
		internal EmbeddedMetaClass GetComposedMetaClass(MetaField field)
		{
			return _embeddedMetaClasses[field.Name] as EmbeddedMetaClass;
		}


		// these ones are needed for db adapter wise conditions
		internal Quavito.Eva.Core.Persistence.DbAdapter.Capabilities Capabilities
		{
			get
			{
				if(_capabilities == null)
				{
					// The session capabilities are locked on first access and cached. Note that
					// SetLocked is applied to the session's own Capabilities object.
					_capabilities = _context.Session.Capabilities;
					_capabilities.SetLocked() ;     // mark as read-only
				}
				return _capabilities;
			}
		}

		// cached capabilities
		private Quavito.Eva.Core.Persistence.DbAdapter.Capabilities _capabilities = null;

		internal System.Collections.ICollection ComposedMetaClasses
		{
			get { return _embeddedMetaClasses.Values; }
		}

		internal Context InternalContext
		{
			get { return _context; }
		}

		internal CallbackHandler CallbackHandler
		{
			get { return callbackHandler_; }
		}

		internal FieldInfo DataField
		{
			get { return (_virtualBaseClassParent != null) ? _virtualBaseClassParent.DataField : dataField_; }
		}

		internal void SetAllObjectsCached()
		{
			if (!DataCache.AllObjectsCached)
			{
				_context.CacheManager.AddMetaClass(this);
			}
		}

		internal MetaField[] LogicalDeleteFields
		{
			get { return _logicalDeleteFields; }
		}

		internal ArrayList ChangedAtFields
		{
			get
			{
				if (_changedAtFields == null)
				{
					_changedAtFields = new ArrayList();
					foreach (MetaField metaField in _metaFields)
					{
						if (metaField.ChangedAtField) _changedAtFields.Add(metaField);
					}
				}
				return _changedAtFields;
			}
		}

		internal PersistentMetaClass EvaMetaClass
		{
			get { return _evaMetaClass; }
			set { _evaMetaClass=value; }
		}

		internal ArrayList CreatedAtFields
		{
			get
			{
				if (_createdAtFields == null)
				{
					_createdAtFields = new ArrayList();
					foreach (MetaField metaField in _metaFields)
					{
						if (metaField.CreatedAtField) _createdAtFields.Add(metaField);
					}
				}
				return _createdAtFields;
			}
		}

		/// <summary>
		/// Obtains the logical deletion settings of a given instance of the underlying class
		/// </summary>
		internal bool GetLogicalDeleted(Data data)
		{
			bool logicalDeletion;

			// Any logical-delete field that is true marks the instance as deleted. If no such
			// field exists, the result is false.
			foreach( MetaField field in _metaFields )
			{
				if( field.ColumnInfo != null && field.ColumnInfo.LogicalDelete )
				{
					logicalDeletion = (bool)field.GetValue( data );
					if(logicalDeletion)
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Sets the logical deletion settings of a given instance of the underlying class
		/// </summary>
		internal void SetLogicalDeleted(Data data, bool value)
		{
			if(GomaTrace.ChangeLogDeletorSwitch.TraceVerbose)
			{
				GomaTrace.WriteData(data, "Mark instance as logical deleted", GomaTrace.ChangeLogDeletorTag);
			}

			foreach( MetaField field in _metaFields )
			{
				if( field.ColumnInfo != null && field.ColumnInfo.LogicalDelete )
				{
					field.SetValue( data, value );
				}
			}
		}

		internal bool DeleteInstancesLogical
		{
			get
			{
				// Valid only after construction, because the array is filled near the end of the
				// internal constructor.
				return _logicalDeleteFields.Length > 0;
			}
		}

		private void CreateCompositeMetaClass(CompositeAttribute embeddedAttribute, PropertyInfo propertyInfo)
		{
			EmbeddedMetaClass embeddedMetaClass = new EmbeddedMetaClass(this, embeddedAttribute, propertyInfo);
			Context.RaiseMetaClassAdded(this, embeddedMetaClass, true);
			_embeddedMetaClasses[propertyInfo.Name] = embeddedMetaClass;
		}

		// helper method to search for the delete pattern matching method
		private void CheckForDeleteMethod()
		{
			ClassReflector reflector = new ClassReflector(_type);
			foreach (MethodReflector m in reflector.GetMethodsByAttribute(typeof(ManagedMethodAttribute)))
			{
				ManagedMethodAttribute attr = m.GetAttribute(typeof(ManagedMethodAttribute)) as ManagedMethodAttribute;
				if (attr != null)
				{
					if (attr.MethodType == MethodType.Delete)
					{
						// Only the first method marked with a Delete-type ManagedMethodAttribute
						// is kept.
						_deleteMethod = m;
						return ;
					}
				}
			}
		}

		// calculates the logical delete fields
		private MetaField[] EvalLogicalDeleteFields( )
		{
			MetaField[] ret;
			ArrayList LLogicalDeleteFields = new ArrayList();
			foreach( MetaField field in _metaFields )
			{
				if( field.ColumnInfo != null && field.ColumnInfo.LogicalDelete )
				{
					LLogicalDeleteFields.Add(field);
				}
			}

			ret = new MetaField[ LLogicalDeleteFields.Count ];
			LLogicalDeleteFields.CopyTo( ret, 0 );
			return ret;
		}

		private void SetConcurrencyMode()
		{
			// we should not modify the original so get a copy!
			_concurrencyMode = _virtualBaseClassParent != null ? _virtualBaseClassParent.ConcurrencyMode : _classInfo.ConcurrencyMode;

			switch(_concurrencyMode)
			{
				case Quavito.Eva.ConcurrencyMode.Optimized:
				{
					// Create a time stamp optimized update if possible.
					if (ChangedAtFields.Count > 0)
					{
						_concurrencyMode = Quavito.Eva.ConcurrencyMode.TimeStamp;
					}
					else
					{
						_concurrencyMode = Quavito.Eva.ConcurrencyMode.WhereClause;
					}
				}
					break;
			}
		}
	}
}
