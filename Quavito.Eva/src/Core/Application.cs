using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.ComponentModel.Design;
using System.Drawing;
using Quavito.Reflection;
using Quavito.Collections;
using Quavito.Resources;
using Quavito.Services.Commands;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core.Persistence;
using Quavito.Eva.Core.Persistence.Caching;
using Quavito.Goma;
using Quavito.Goma.Attributes;

namespace Quavito.Eva.Core
{
	#region Application
	/// <summary>
	/// Base class of Eva applications. An application belongs to an ApplicationSpace, connects
	/// to the database through a persistence session and context, manages meta-classes of
	/// managed types and provides transactions, change sets, queries and services.
	/// 
	/// Application class implements IServiceContainer and can be used to store
	/// any application-lifetime objects in it.
	/// </summary>
	public abstract class Application : IServiceContainer
	{
    #region Panda.Xml hack
    ///<exclude />
    private EventEmitType _eventEmitType = EventEmitType.ParentSetting;
    #endregion

		#region Collections
    private readonly System.Collections.Hashtable _type2Class = new System.Collections.Hashtable();
    private Quavito.Collections.Set _pendingCreations = new Quavito.Collections.Set();
        
    #endregion

    #region Fields
    private ApplicationSpace _space = null;
    private Persistence.Context _context = null;
    private Persistence.Session _session = null;
    private CultureInfo _resCulture = null;
    private TXMode _defaultTransactionMode = TXMode.Deferred;
    private Icon _icon;
    private ResourceContext _resourceContext;
    private ResourceContext _systemResourceContext;
    private IFormatterFactory _formatterFactory;
    private IInitializerFactory _initializerFactory;
    private IValidatorFactory _validatorFactory;
    private readonly string _name;
    private string _resourceBaseName;
    private Assembly _resourceAssembly;
    private readonly ServiceContainer _services;
    #endregion

    #region Constructors
    /// <summary>
    /// Constructs new application instance.
    /// </summary>
    /// <param name="name">Application name (will be used as log name as well).</param>
    [Obsolete("Derived application classes should provide an ApplicationSpace instance.")]
    protected Application(string name)
      : this(name, ApplicationSpace.GetDefaultApplicationSpace())
    { }

    /// <summary>
    /// Constructs new application instance.
    /// </summary>
    /// <param name="name">Application name.</param>
    /// <param name="space">ApplicationSpace where this application instance should belong.</param>
    protected Application(string name, ApplicationSpace space)
      : this(name, space, null)
    { }

    /// <summary>
    /// Constructs new application instance.
    /// </summary>
    /// <param name="name">Application name.</param>
    /// <param name="space">Application space, where the application is created.</param>
    /// <param name="resourceAssembly">Assembly where resources are located.</param>
    protected Application(string name, ApplicationSpace space, Assembly resourceAssembly)
      : this(name, space, resourceAssembly, "") // Empty base name makes the resource assembly name to be used
        // as a base name for resources.
    { }

    /// <summary>
    /// Constructs new application instance.
    /// </summary>
    /// <param name="name">Application name.</param>
    /// <param name="space">Application space, where the application is created.</param>
    /// <param name="resourceAssembly">Assembly where resources are located.</param>
    /// <param name="resourceBaseName">Application resource base name. By default, an application looks
    /// for resources in embedded resource with base name equal to assemlby name, where this application
    /// is defined. If that is not the case, you can specify application resource base name here. For example,
    /// if your application looks for resources in "My.Core.{resource_type}" resource collection, then
    /// you have to specify "My.Core." in <paramref name="resourceBaseName"/> parameter. The trailing dot
    /// must be included as an indicator that the base name is a fully qualified name of a resource collection.
    /// </param>
    protected Application(string name, ApplicationSpace space, Assembly resourceAssembly, string resourceBaseName)
    {
      if (name == null)
        throw new ArgumentNullException("name");
      if (space == null)
        throw new ArgumentNullException("space");

			_space = space;
			_name = name;
      _resourceAssembly = resourceAssembly;
      _resourceBaseName = resourceBaseName;

      // A null resource assembly falls back to the assembly containing this class, not to the
      // assembly of the derived application.
      if (_resourceAssembly == null)
        _resourceAssembly = Assembly.GetExecutingAssembly();

      if (_resourceBaseName.Length == 0)
        _resourceBaseName = GetBaseName(_resourceAssembly);
      
      // The space is the parent container. Lookups not satisfied here continue in the space, and
      // promoted additions or removals are passed on to it.
      _services = new ServiceContainer(_space); // Services not found here are looked up
                                                // in the application space.
            
      _initializerFactory = new InitializerFactory(this);
      // Factories are created after the name and space are set, because each receives this
      // instance. They can be replaced later through their properties.
      _validatorFactory = new ValidatorFactory(this);
      _formatterFactory = new FormatterFactory(this);
      
      // The resource context is built lazily on first access to ResourceContext.
      _resourceContext = null;
      
      // Add this application instance to the application space (override existing instance if any).
      _space.AddService(this.GetType(), this);
    }
    #endregion

    #region Static services
    /// <summary>
    /// Returns back the application a managed instance belongs to.
    /// </summary>
    /// <param name="managedInstance">Instance of a managed type.</param>
    /// <returns>Application of the instance or null if the instance has no data attached.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="managedInstance"/> is null.</exception>
    /// <exception cref="ArgumentException"><paramref name="managedInstance"/> is not an instance of a managed type.</exception>
    public static Application GetApplication(object managedInstance)
    {
      if (managedInstance == null)
        throw new ArgumentNullException("managedInstance");
      System.Type type = managedInstance.GetType();
      ClassReflector classReflector = new ClassReflector(type);
      // Only types carrying ManagedClassAttribute are accepted. This is checked before the data
      // field is looked up.
      if (classReflector.GetAttribute(typeof(ManagedClassAttribute)) == null)
        throw new ArgumentException("Can not extract application from instance of type '" + type.FullName + "'. It is not an instance of a managed type.", "managedInstance");
      // The managed data is read from a field found by reflection. A null value means the instance
      // is not attached yet, and this method then returns null instead of throwing.
      FieldInfo dataField = BaseMetaClass.GetDataField(type);
      IData data = (IData)dataField.GetValue(managedInstance);
      Application result = null;
      if (data != null)
        result = data.Application;
      return result;
    }

    /// <summary>
    /// Returns back the application of given type from the default application space of the running thread.
    /// </summary>
    /// <param name="type">Type of the application.</param>
    [Obsolete("Use of ApplicationSpace instance is preferred.")]
    public static Application GetApplication(System.Type type)
    {
      if (type == null)
        throw new ArgumentNullException("type");
      // Application itself is rejected, because IsSubclassOf is false for the type itself; only
      // derived types pass.
      if (!type.IsSubclassOf(typeof(Application)))
        throw new ArgumentException("Type '" + type.FullName + "' is not a derived class of Quavito.Eva.Core.Application.", "type");
      ApplicationSpace space = ApplicationSpace.GetDefaultApplicationSpace();
      if (space == null)
        throw new InvalidOperationException("DefaultApplicationSpace is not defined for running thread.");
      // The default space must both exist for this thread and be activated before it can be asked
      // for the application.
      if (!space.IsActivated)
        throw new InvalidOperationException("DefaultApplicationSpace was not activated for running thread.");
      return space.GetApplication(type);
    }
    #endregion

    #region Events
    /// <summary>
    /// This event is fired during the phases of a commit.
    /// </summary>
    public event CommittingEventHandler Committing;

    /// <summary>
    /// This event is fired after changes have been committed.
    /// </summary>
    public event ApplicationEventHandler Committed;

    /// <summary>
    /// This event is fired when changes are being rolled back.
    /// </summary>
    public event ApplicationEventHandler RollingBack;

    /// <summary>
    /// This event is fired after changes have been rolled back.
    /// </summary>
    public event ApplicationEventHandler RolledBack;
    #endregion

    #region Properties
    /// <summary>
    /// Application space this application belongs to.
    /// </summary>
    public ApplicationSpace ApplicationSpace
    {
      get {return _space;}
    }

    /// <summary>
    /// Icon of the application.
    /// </summary>
    public virtual Icon Icon
    {
      get
      {
        // The icon is loaded once from a resource named next to the Application type and then
        // reused. Overrides may supply their own icon.
        if (_icon == null)
          _icon = new Icon(typeof(Application), "eva_icon.ico");
        return _icon;
      }
    }

    /// <summary>
    /// Returns back meta-class of a managed type.
    /// </summary>
    public IMetaClass this[System.Type type]
    {
      get
      {
        if (type == null)
          throw new ArgumentNullException("type");
        // Unlike the Hashtable it reads from, this indexer creates and registers the meta-class on
        // first use.
        return GetMetaClass(type);
      }
    }

    /// <summary>
    /// Resource context of this application.
    /// </summary>
    public ResourceContext ResourceContext
    {
      get
      {
        // Created on first use and then kept for the lifetime of the application.
        if (_resourceContext == null)
          _resourceContext = new ResourceContext(this);
        return _resourceContext;
      }
    }

    /// <summary>
    /// Resource context of Eva itself.
    /// </summary>
    internal ResourceContext SystemResourceContext
    {
      get
      {
        // This is keyed to the Application type itself, so it reads Eva's own resources whatever
        // ResourceAssembly is set to.
        if (_systemResourceContext == null)
          _systemResourceContext = new ResourceContext(typeof(Application));
        return _systemResourceContext;
      }
    }

    /// <summary>
    /// Factory of formatters.
    /// </summary>
    public IFormatterFactory FormatterFactory
    {
      get {return _formatterFactory;}
      set {_formatterFactory = value;}
    }

    /// <summary>
    /// Factory of initializers.
    /// </summary>
    public IInitializerFactory InitializerFactory
    {
      get {return _initializerFactory;}
      set {_initializerFactory = value;}
    }

    /// <summary>
    /// Factory of validators.
    /// </summary>
    public IValidatorFactory ValidatorFactory
    {
      get {return _validatorFactory;}
      set {_validatorFactory = value;}
    }

    /// <summary>
    /// Persistence context of this application.
    /// </summary>
    public Persistence.Context Context
    {
      get {return _context;}
    }

    /// <summary>
    /// State of the persistence context.
    /// </summary>
    public Persistence.ContextState ContextState
    {
      get
      {
        Persistence.ContextState result = Persistence.ContextState.None;
        // Without a context the state is ContextState.None, which also covers the time after
        // Logout.
        if (_context != null)
          result = _context.State;
        return result;
      }
    }

    /// <summary>
    /// Currently active change set.
    /// </summary>
    private Persistence.ChangeSet ChangeSet
    {
      get
      {
        Persistence.ChangeSet result = null;
        // The change set lives in the context, so Logout drops access to it.
        if (_context != null)
          result = _context.ActiveChangeSet;
        return result;
      }
    }

    /// <summary>
    /// True if the application is connected to the database.
    /// </summary>
    public bool IsConnected
    {
      // Connection means only that a session is held; the context is assigned right after it
      // during Login.
      get {return _session != null;}
    }

    /// <summary>
    /// Application name.
    /// </summary>
    public string Name
    {
      get {return _name;}
    }

    /// <summary>
    /// Determines how this application emits events.
    /// </summary>
    public EventEmitType EventEmitType
    {
      get {return _eventEmitType;}
      set {_eventEmitType = value;}
    }

    /// <summary>
    /// True if this application emits events.
    /// </summary>
    public bool IsEmittingEvents
    {
      get
      {
        // ParentSetting defers to the space, so changing the space's setting changes this value
        // without touching this instance.
        return _eventEmitType == EventEmitType.EmitEvents ||
          (_eventEmitType == EventEmitType.ParentSetting && this.ApplicationSpace.IsEmittingEvents);
      }
    }
    #endregion

    #region Public services
    /// <summary>
    /// Returns back internal base name of application's resource set computed from application's assembly name.
    /// </summary>
    private static string GetBaseName(Assembly assembly)
    {
      // Assembly.FullName has the form "Name, Version=..., Culture=..., PublicKeyToken=...". The
      // text before the first comma is the simple name, for example "My.Core".
      int endOfName = assembly.FullName.IndexOf(",");
      return assembly.FullName.Substring(0, endOfName);
    }

		/// <summary>
		/// Reconnects the session of this application to the database.
		/// </summary>
    public void Reconnect()
    {
      // Reconnect reuses the existing session, so it is valid only between Login and Logout.
      if (_session == null)
        throw new InvalidOperationException("Application was not connected already");
      _session.Reconnect();
    }

    /// <summary>
    /// Use this method to glue application instance with database.
    /// </summary>
    /// <param name="connectionString">Database connection string.</param>
    /// <param name="contextName">Persistence context name. If context with such name does not exist, it will be created.</param>
    public void Login(string connectionString, string contextName)
    {
      this.Login(connectionString, contextName, null, false);
    }

		/// <summary>
		/// Use this method to glue application instance with database.
		/// </summary>
		/// <param name="connectionString">Database connection string.</param>
		/// <param name="contextName">Persistence context name. If context with such name does not exist, it will be created.</param>
		/// <param name="forceSeparateSession">Specify false to reuse existing session with the database specified by the 
		/// connection string, or true to force connection to database by the creation of a separate session. In
		/// most of cases that's not a good idea to use session separation, probably you should force creation of
		/// a separate state cache in that case.</param>
    public void Login(string connectionString, string contextName, bool forceSeparateSession)
    {
      this.Login(connectionString, contextName, null, forceSeparateSession);
    }

		/// <summary>
		/// Use this method to glue application instance with database.
		/// </summary>
		/// <param name="connectionString">Database connection string.</param>
		/// <param name="contextName">Persistence context name. If context with such name does not exist, it will be created.</param>
		/// <param name="adapterName">Adapter name for the session to be created.</param>
    public void Login(string connectionString, string contextName, string adapterName)
    {
      this.Login(connectionString, contextName, adapterName, false);
    }

		/// <summary>
		/// Use this method to glue application instance with database.
		/// </summary>
		/// <param name="connectionString">Database connection string.</param>
		/// <param name="contextName">Persistence context name. If context with such name does not exist, it will be created.</param>
		/// <param name="adapterName">Adapter name for the session to be created.</param>
		/// <param name="forceSeparateSession">Specify false to reuse existing session with the database specified by the 
		/// connection string, or true to force connection to database by the creation of a separate session. In
		/// most of cases that's not a good idea to use session separation, probably you should force creation of
		/// a separate state cache in that case.</param>
    public void Login(string connectionString, string contextName, string adapterName, bool forceSeparateSession)
    {
      if (connectionString == null)
        throw new ArgumentNullException("connectionString");
      if (contextName == null)
        throw new ArgumentNullException("contextName");
      
      // The space is locked rather than this instance, so logins of every application sharing this
      // space run one at a time. Session lookup and creation in the shared session factory
      // therefore cannot interleave. Logout locks this instance instead, so it is not serialized
      // with logins of other applications.
      Monitor.Enter(_space); 
      try
      {
        // Switching to a different connection string drops the current session first. Logout also
        // removes this application from the space's services; a successful login below adds it
        // back. Logging in again to the same string keeps the session.
        if (_session != null && _session.ConnectionString != connectionString)
          this.Logout();
        try
        {
          // Existing sessions are keyed by connection string, and a null result is treated as "no
          // session yet". When forceSeparateSession is true, the looked-up session is replaced by
          // a new one even if it was found.
          _session = _space.SessionFactory.Sessions[connectionString]; // Trying to reuse a session
          if (_session == null || forceSeparateSession)
          { // If not found -> creating new session in application space's session factory.
            // A non-null adapter name selects the three-argument factory Login. Otherwise the
            // factory chooses the adapter from the connection string alone.
            _session = adapterName != null ?
              _space.SessionFactory.Login(connectionString, connectionString, adapterName) :
              _space.SessionFactory.Login(connectionString); // Creating separate session while there already exists some other one
          }

          // Contexts are looked up by name within the session and created on a miss, so two
          // applications using the same name on a shared session get the same context.
          if (_context != null)
          {
            _context.Committing -= new Persistence.CommittingEventHandler(this.OnCommitting);
            _context.Committed -= new Persistence.ContextEventHandler(this.OnCommitted);
            _context.RolledBack -= new Persistence.ContextEventHandler(this.OnRolledback);
          }
          _context = _session.Contexts[contextName];
          if (_context == null)
            _context = _session.CreateContext(contextName);
          // Defaults are recorded only while the space is not yet activated. The first login
          // before activation sets the connection string and context name the space uses later;
          // logins after activation leave them unchanged.
          if (!_space.IsActivated)
          {
            _space.SetDefaultConnectionString(connectionString);
            _space.SetDefaultContextName(contextName);
          }
          // These handlers forward context events to this application's own events. Logout removes
          // them with new delegate instances, which works because delegates compare equal by
          // target and method.
          _context.Committing += new Persistence.CommittingEventHandler(this.OnCommitting);
          _context.Committed += new Persistence.ContextEventHandler(this.OnCommitted);
          _context.RolledBack += new Persistence.ContextEventHandler(this.OnRolledback);
          // A Logout on a switch of connection string took this application out of the space.
          if (_space.GetService(this.GetType()) == null)
            _space.AddService(this.GetType(), this);
        }
        catch
        {
          // Any failure after the session was obtained is rolled back through Logout, so a
          // half-finished login does not leave a session stored. The bare throw rethrows the
          // original exception with its stack trace.
          this.Logout();
          throw;
        }
      }
      finally
      {
        Monitor.Exit(_space); 
      }
    }

    /// <summary>
    /// Use this method to stop connection with database.
    /// </summary>
    public virtual void Logout()
    {
      lock(this) 
			{
				if (_session != null)
				{
          // The session is closed before the handlers are detached and the fields cleared, so no
          // context events reach this application after Logout returns.
          _session.Close();
          if (_context != null)
          {
            _context.Committing -= new Persistence.CommittingEventHandler(this.OnCommitting);
            _context.Committed -= new Persistence.ContextEventHandler(this.OnCommitted);
            _context.RolledBack -= new Persistence.ContextEventHandler(this.OnRolledback);
          }
					_session = null;
					_context = null;
          // This undoes the registration made in the constructor under the runtime type. With
          // promote set to true, the removal is also passed on to the parent container.
          _space.RemoveService(this.GetType(), true);
				}
			}
    }

		/// <summary>
		/// Use this method to create query.
		/// </summary>
		/// <param name="type">Managed class type, which instances should be found using this query.</param>
    public Persistence.Query CreateQuery(System.Type type)
    {
      return this.CreateQuery(type, QueryStateType.Active);
    }

		/// <summary>
		/// Use this method to create query.
		/// </summary>
		/// <param name="type">Managed class type, which instances should be found using this query.</param>
		/// <param name="searchType">State type of instances to search.</param>
		public Persistence.Query CreateQuery(System.Type type, QueryStateType searchType)
    {
      if (type == null)
        throw new ArgumentNullException("type");
      IMetaClass metaClass = this[type];
      Persistence.Query result = null;
      if (metaClass != null)
        result = metaClass.CreateQuery(searchType);
			return result;
    }
		
    /// <summary>
    /// Use this method to create a query that searches for an instance including its state
    /// using Eva Id.
    /// </summary>
    /// <param name="instance">Instance to be searched for.</param>
    public Persistence.Query CreateInstanceQuery(object instance)
    {
      if (instance == null)
        throw new ArgumentNullException("instance");
      IMetaClass metaClass = this[instance.GetType()];
      if (!metaClass.IsPersistent)
        throw new ArgumentException("Instance must be of persistent type.", "instance");
			Persistence.Query result = null;
      if (metaClass != null)
      {
        result = metaClass.CreateQuery();
        IMetaFieldCollection fields = metaClass.ObjectIdFields;
        // Each object-id field adds one equality term, and they are combined with AND. For
        // example, with id fields A and B holding 5 and 7, the criterion becomes A == 5 & B == 7,
        // which matches only that instance.
        for (int i = 0; i < fields.Count; i++)
        {
          IMetaField mfield = fields[i];
          // The id value is read from the instance itself, so the instance must already carry its
          // id values for the query to find it.
          object id = mfield.GetValue(instance);
          result.Criterion &= result.Field(mfield.Name) == id;
        }
      }
      return result;
    }

    /// <summary>
    /// Use this method to create function query. Function query returns result set of instances
    /// where query functions were applied (such instances are just copies of those in the cache).
    /// </summary>
    /// <param name="type">Managed class type, which should be manipulated by query functions.</param>
    public Persistence.FunctionQuery CreateFunctionQuery(System.Type type)
    {
      if (type == null)
        throw new ArgumentNullException("type");
      IMetaClass metaClass = this[type];
      Persistence.FunctionQuery result = null;
      if (metaClass != null)
        result = metaClass.CreateFunctionQuery();
      return result;
    }

    /// <summary>
    /// Use this method to create auto-updatable cache for managed instances
    /// of a specific managed type.
    /// </summary>
    /// <param name="type"> Type of managed class which instances should be collected in
    /// the cache and then returned back.</param>
    /// <returns> Collection of managed instance found.</returns>
    /// <exception cref="ArgumentException">
    /// <paramref name="type"/> parameter is not of managed type or does not derived from managed class.
    /// </exception>
    /// <exception cref="ArgumentNullException"><paramref name="type"/> parameter is null.</exception>
    public ICache CreateCache(System.Type type)
    {
      if (type == null)
        throw new ArgumentNullException("type");
      IMetaClass mclass = this[type];
      if (mclass == null)
        throw new ArgumentException("Type '" + type.Name + "' is not a managed type.", "type");

      // This uses the context directly, so the application must be logged in; otherwise _context
      // is null and the call throws NullReferenceException.
      Persistence.Caching.IUserCache cache = _context.CreateUserCache();
      ICacheService service = new CacheService(this, cache);

      return new Cache(this, service, type);
    }

		public ICache CreateCache()
		{
			// This works like the typed overload but without binding the cache to a managed type,
			// and it has the same login requirement.
			Persistence.Caching.IUserCache cache = _context.CreateUserCache();
			ICacheService service = new CacheService(this, cache);

			return new Cache(this, service);
		}

    /// <summary>
    /// Use this method to create a new set of managed objects.
    /// </summary>
    /// <param name="type">Managed type of instances to be stored in new object set.</param>
    /// <returns>New instance of object set.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="type"/> parameter is null.</exception>
    /// <exception cref="ArgumentException">Specified type is not of managed type.</exception>
    public IObjectSet CreateObjectSet(System.Type type)
    {
      return CreateObjectSet(type, ObjectSetType.Manual);
    }

    /// <summary>
    /// Use this method to create a new set of managed objects.
    /// </summary>
    /// <param name="type">Managed type of instances to be stored in new object set.</param>
    /// <param name="setType">Object set type.</param>
    /// <returns>New instance of object set.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="type"/> parameter is null.</exception>
    /// <exception cref="ArgumentException">Specified type is not of managed type.</exception>
    public IObjectSet CreateObjectSet(System.Type type, ObjectSetType setType)
    {
      if (type == null)
        throw new ArgumentNullException("type");
      IMetaClass mclass = this[type];
      if (mclass == null)
        throw new ArgumentException("Type '" + type.FullName + "' is not a managed type.", "type");

      return mclass.CreateObjectSet(setType);
    }

    /// <summary>
    /// Creates a comparer.
    /// </summary>
    /// <param name="type">Type of object to be compared.</param>
    /// <returns>New instance of comparer.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="type"/> parameter is null.</exception>
    /// <exception cref="ArgumentException">Specified type is not of managed type.</exception>
    public ClassComparer CreateComparer(System.Type type, params string[] fieldNames)
    {
      ClassComparer result = CreateComparer(type);
      foreach (string fieldName in fieldNames)
      	result.Sort(fieldName);
      return result;
    }
    
    /// <summary>
    /// Creates a comparer.
    /// </summary>
    /// <param name="type">Type of object to be compared.</param>
    /// <returns>New instance of comparer.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="type"/> parameter is null.</exception>
    /// <exception cref="ArgumentException">Specified type is not of managed type.</exception>
    public ClassComparer CreateComparer(System.Type type)
    {
      if (type == null)
        throw new ArgumentNullException("type");
      IMetaClass mclass = this[type];
      if (mclass == null)
        throw new ArgumentException("Type '" + type.FullName + "' is not a managed type.", "type");

      ClassComparer instance = mclass.CreateComparer();

      return instance;
    }

		/// <summary>
		/// Creates new indexing set for objects with specified type. This indexing set can only store object with specified
		/// type and its derived types but no others.
		/// </summary>
		/// <param name="type">Type of object to be indexed.</param>
		/// <returns>New indexing set.</returns>
		public IndexSet CreateIndexSet(System.Type type)
		{
			if (type == null)
				throw new ArgumentNullException("type");
			IMetaClass mclass = this[type];
			if (mclass == null)
				throw new ArgumentException("Type '" + type.FullName + "' is not a managed type.", "type");

			IndexSet instance = mclass.CreateIndexSet();

			return instance;
		}

		/// <summary>
		/// Creates new indexing set for objects with specified type. This indexing set can only store object with specified
		/// type and its derived types but no others. This method creates user-level index which indexes only given fields.
		/// </summary>
		/// <param name="type">Type of object to be indexed.</param>
		/// <param name="fieldNames">Names of fields to make indexes by.</param>
		/// <returns>New indexing set.</returns>
		public IndexSet CreateIndexSet(System.Type type, params string[] fieldNames)
		{
			if (type == null)
				throw new ArgumentNullException("type");
			if (fieldNames == null)
				throw new ArgumentNullException("fieldNames");
			IMetaClass mclass = this[type];
			if (mclass == null)
				throw new ArgumentException("Type '" + type.FullName + "' is not a managed type.", "type");

  		IndexSet instance = mclass.CreateIndexSet(fieldNames);

			return instance;
		}

    /// <summary>
    /// Creates new indexing by query set result.
    /// </summary>
    public IndexSet CreateIndexSet(Quavito.Goma.Query query, params string[] fieldNames)
    {
      // The as cast yields null for any Goma query that is not a Persistence.Query. That reaches
      // the overload below as null and throws ArgumentNullException("query").
      return this.CreateIndexSet(query as Persistence.Query, fieldNames);
    }

    /// <summary>
    /// Creates new indexing by query set result.
    /// </summary>
    public IndexSet CreateIndexSet(Persistence.Query query, params string[] fieldNames)
    {
      if (query == null)
        throw new ArgumentNullException("query");
      if (fieldNames == null)
        throw new ArgumentNullException("fieldNames");
      IMetaClass mclass = this[query.MetaClass.Type];
      if (mclass == null)
        throw new ArgumentException("Type '" + query.MetaClass.Type.FullName + "' is not a managed type.", "query");

    	IndexSet instance = mclass.CreateIndexSet(fieldNames);
			// The query runs immediately and its current results fill the index. Results are not
			// read again after this.
			instance.AddValues(query.Execute());

      return instance;
    }
    
    /// <summary>
    /// Creates new field navigator that can iterate over values in the range of indexed field
    /// enumerating its variations.
    /// </summary>
    /// <param name="type">Type of managed instances which indexed field values should be enumerated.</param>
    /// <param name="metaField">Navigator aims at indexed values of this field (the whole result
    /// or preselected subset).</param>
    public IFieldNavigator CreateNavigator(System.Type type, IMetaField metaField)
    {
      if (type == null)
        throw new ArgumentNullException("type");

      IMetaClass mclass = this[type];
      if (mclass == null)
        throw new ArgumentException("Type '" + type.FullName + "' is not a managed type.", "type");

      return mclass.CreateNavigator(metaField);
    }

    /// <summary>
    /// Creates new field navigator that can iterate over values in the range of indexed field
    /// enumerating its variations.
    /// </summary>
    /// <param name="type">Type of managed instances which indexed field values should be enumerated.</param>
    /// <param name="fieldName">Name of field which indexed values should be enumerated.
    /// This field must be searchable in Eva Application Space.</param>
    /// <returns>New field navigator instance.</returns>
    public IFieldNavigator CreateNavigator(System.Type type, string fieldName)
    {
      if (type == null)
        throw new ArgumentNullException("type");

      IMetaClass mclass = this[type];
      if (mclass == null)
        throw new ArgumentException("Type '" + type.FullName + "' is not a managed type.", "type");

      return mclass.CreateNavigator(fieldName);
    }

    /// <summary>
		/// Use this method to clear caches.
		/// </summary>
    public void ClearCaches()
		{
			if (_context != null)
				_context.ClearCaches();
		}
    #endregion

    #region General Technical Services
    /// <summary>
    /// Creates a new instance of managed class and call its constructor.
    /// </summary>
    /// <param name="type">Type of an instance to create.</param>
    /// <returns>A new instance of managed class.</returns>
    public object CreateInstance(System.Type type)
    {
      return this.CreateInstance(type, null);
    }

    /// <summary>
    /// Creates a new instance of managed class using parameters array provided.
    /// <see cref="IMetaClass.CreateInstance(object[])"/> for details.
    /// </summary>
    /// <param name="type">Type of an instance to create.</param>
    /// <param name="parameters">Array of parameters to create an instance with.</param>
    /// <returns>A new instance of managed class.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="type"/> parameter is null.</exception>
    public object CreateInstance(System.Type type, params object[] parameters)
    {
      if (type == null)
        throw new ArgumentNullException("type");
      IMetaClass mclass = this[type];
      if (mclass == null)
        throw new ArgumentException("Type '" + type.FullName + "' is not a managed type.", "type");
      // A null result from the meta-class is turned into an exception, so callers never receive
      // null.
      object instance = mclass.CreateInstance(parameters);
      if (instance == null)
        throw new InvalidOperationException("Could not create instance of managed class.");
      return instance;
    }

    /// <summary>
    /// Raises state changed event for specific managed instances, so all managed method of this instance aspected
    /// for this event are invoked.
    /// </summary>
    /// <param name="instance">Instance which state has changed.</param>
    /// <exception cref="ArgumentNullException"><paramref name="instance"/> is null.</exception>
    /// <exception cref="ArgumentException"><paramref name="instance"/> is not an instance of a managed type.</exception>
    public void RaiseInstanceChanged(object instance)
    {
      if (instance == null)
        throw new ArgumentNullException("instance");
      IMetaClass metaClass = this[instance.GetType()];
      if (metaClass == null)
        throw new ArgumentException("Type '" + instance.GetType().FullName + "' is not a managed type.", "instance");
      metaClass.RaiseInstanceChanged(instance);
    }

    /// <summary>
    /// Creates a new part of managed class and attach it to the container
    /// (e.g.: changes part's EvaPart field). The container and the new part should
    /// already have valid Id field values.
    /// </summary>
    /// <remarks>
    /// Since part classes are not known at compile/assembly-time,
    /// user of EVA should use this method to instantiate the part class. You can
    /// retrieve Type of the required part from a PartFieldAttribute attached apropriate field
    /// of the container by the first argument of this attribute. Such attribute is searchable so it
    /// will be easy to retrieve it using <see cref="IMetaClass.GetField(System.Reflection.FieldInfo)"/>
    /// method and then <see cref="IMetaField.GetAttribute"/> method (providing
    /// <see cref="PartFieldAttribute"/> type).
    /// </remarks>
    /// <param name="type">Type of part class to be instantiated.</param>
    /// <param name="container">Container object.</param>
    /// <returns>New instance of the part.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="type"/> is null.</exception>
    /// <exception cref="ArgumentNullException"><paramref name="container"/> is null.</exception>
    /// <exception cref="InvalidOperationException">Failed to attach a part to the Container object
    /// (failed to create or to find an appropriate part field).</exception>
    public object CreatePart(System.Type type, object container)
    {
      return CreatePart(type, container, null);
    }

    /// <summary>
    /// Creates a new part of managed class and attach it to the container
    /// (e.g.: changes part's EvaPart field). The container and the new part should
    /// already have valid Id field values.
    /// </summary>
    /// <remarks>
    /// Since part classes are not known at compile/assembly-time,
    /// user of EVA should use this method to instantiate the part class. You can
    /// retrieve Type of the required part from a PartFieldAttribute attached apropriate field
    /// of the container by the first argument of this attribute. Such attribute is searchable so it
    /// will be easy to retrieve it using <see cref="IMetaClass.GetField(System.Reflection.FieldInfo)"/>
    /// method and then <see cref="IMetaField.GetAttribute"/> method (providing
    /// <see cref="PartFieldAttribute"/> type).
    /// </remarks>
    /// <param name="type">Type of part class to be instantiated.</param>
    /// <param name="container">Container object.</param>
    /// <returns>New instance of the part.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="type"/> is null.</exception>
    /// <exception cref="ArgumentNullException"><paramref name="container"/> is null.</exception>
    /// <exception cref="InvalidOperationException">Failed to attach a part to the Container object
    /// (failed to create or to find an appropriate part field).</exception>
    public object CreatePart(System.Type type, object container, params object[] parameters)
    {
      if (container == null)
        throw new ArgumentNullException("container");
      if (type == null)
        throw new ArgumentNullException("type");
      IMetaClass mclass = this[type];
      if (mclass == null)
        throw new ArgumentException("Type '" + type.FullName + "' is not a managed type.", "type");
      // The meta-class attaches the new part to the container. A null result means the part could
      // not be created or attached.
      object instance = mclass.CreatePart(container, parameters);
      if (instance == null)
        throw new InvalidOperationException("Could not create instance of managed class.");
      return instance;
    }

    /// <summary>
    /// Makes a deep copy of a managed instance. This means all fields of the original
    /// managed instance are copied to a newly created instance. By default fields
    /// which are marked as IdField or UniqueField are skipped, so objectively new
    /// copy of a managed instance is created (but the object is not entered in the database).
    /// </summary>
    /// <param name="managedInstance">Managed instance to be cloned.</param>
    /// <returns>The copy of the original managed instance.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="managedInstance"/> is null.</exception>
    /// <exception cref="ArgumentException"><paramref name="managedInstance"/> can not be cloned.</exception>
    public object CloneInstance(object managedInstance, bool deepCopy)
    {
      // An empty excludes array is passed instead of null, so the meta-class always receives an
      // array.
      return CloneInstance(managedInstance, deepCopy, false, new IMetaField[0]);
    }

    /// <summary>
    /// Makes a copy of a managed instance.
    /// </summary>
    /// <param name="managedInstance">Managed instance to be cloned.</param>
    /// <param name="copyUniques">True to copy field values marked as UniqueField.</param>
    /// <returns>The copy of the original managed instance.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="managedInstance"/> is null.</exception>
    /// <exception cref="ArgumentException">The <paramref name="managedInstance"/> can not be cloned.</exception>
    public object CloneInstance(object managedInstance, bool deepCopy, bool copyUniques)
    {
      return CloneInstance(managedInstance, deepCopy, copyUniques, new IMetaField[0]);
    }

    /// <summary>
    /// Makes a copy of a managed instance.
    /// </summary>
    /// <param name="managedInstance">Managed instance to be cloned.</param>
    /// <param name="excludes">Array of fields which should not be copied to new instance. Typically
    /// you would provide here an array containing IdField attached field.</param>
    /// <returns>The copy of the original managed instance.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="managedInstance"/> is null.</exception>
    /// <exception cref="ArgumentException">The <paramref name="managedInstance"/> can not be cloned.</exception>
    public object CloneInstance(object managedInstance, bool deepCopy, IMetaField[] excludes)
    {
      return CloneInstance(managedInstance, deepCopy, false, excludes);
    }

    /// <summary>
    /// Makes a copy of a managed instance.
    /// </summary>
    /// <param name="managedInstance">Managed instance to be cloned.</param>
    /// <param name="copyUniques">True to copy field values marked as UniqueField.</param>
    /// <param name="excludes">Array of fields which should not be copied to new instance. Typically
    /// you would provide here an array containing IdField attached field.</param>
    /// <returns>The copy of the original managed instance.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="managedInstance"/> is null.</exception>
    /// <exception cref="ArgumentException">The <paramref name="managedInstance"/> can not be cloned.</exception>
    public object CloneInstance(object managedInstance, bool deepCopy, bool copyUniques, IMetaField[] excludes)
    {
      if (managedInstance == null)
        throw new ArgumentNullException("managedInstance");
      System.Type type = managedInstance.GetType();
      IMetaClass mclass = this[type];
      if (mclass == null)
        throw new ArgumentException("Can not clone instance of type '" + type.FullName + "'. It is not an instance of a managed type.", "managedInstance");
      return mclass.CloneInstance(managedInstance, deepCopy, copyUniques, excludes);
    }


    /// <summary>
    /// Copies all properties of the original managed instance to the copy managed istance.
    /// </summary>
    /// <param name="original">Original managed instance which properties should be copied.</param>
    /// <param name="copy">Copy managed instance which properties should be updated.</param>
    /// <exception cref="ArgumentNullException"><paramref name="original"/> is null or
    /// <paramref name="copy"/> is null.</exception>
    /// <exception cref="ArgumentException">The <paramref name="original"/> or <paramref name="copy"/>
    /// can not be processed.</exception>    
    public void CopyInstance(object original, object copy, bool deepCopy)
    {
      CopyInstance(original, copy, deepCopy, new IMetaField[0]);
    }

    /// <summary>
    /// Copies all properties of the original managed instance to the copy managed istance.
    /// </summary>
    /// <param name="original">Original managed instance which properties should be copied.</param>
    /// <param name="copy">Copy managed instance which properties should be updated.</param>
    /// <param name="copyUniques">True to copy unique fields values.</param>
    /// <exception cref="ArgumentNullException"><paramref name="original"/> is null or
    /// <paramref name="copy"/> is null.</exception>
    /// <exception cref="ArgumentException">The <paramref name="original"/> or <paramref name="copy"/>
    /// can not be processed.</exception>    
    public void CopyInstance(object original, object copy, bool deepCopy, bool copyUniques)
    {
      CopyInstance(original, copy, deepCopy, copyUniques, new IMetaField[0]);
    }

    /// <summary>
    /// Copies all properties of the original managed instance to the copy managed istance.
    /// </summary>
    /// <param name="original">Original managed instance which properties should be copied.</param>
    /// <param name="copy">Copy managed instance which properties should be updated.</param>
    /// <param name="excludes">Array of fields which should not be copied to new instance. Typically
    /// you would provide here an array containing IdField attached field.</param>
    /// <exception cref="ArgumentNullException"><paramref name="original"/> is null or
    /// <paramref name="copy"/> is null.</exception>
    /// <exception cref="ArgumentException">The <paramref name="original"/> or <paramref name="copy"/>
    /// can not be processed.</exception>    
    public void CopyInstance(object original, object copy, bool deepCopy, IMetaField[] excludes)
    {
      CopyInstance(original, copy, deepCopy, false, excludes);
    }

    /// <summary>
    /// Copies all properties of the original managed instance to the copy managed istance.
    /// </summary>
    /// <param name="original">Original managed instance which properties should be copied.</param>
    /// <param name="copy">Copy managed instance which properties should be updated.</param>
    /// <param name="copyUniques">True to copy unique fields values.</param>
    /// <param name="excludes">Array of fields which should not be copied to new instance. Typically
    /// you would provide here an array containing IdField attached field.</param>
    /// <exception cref="ArgumentNullException"><paramref name="original"/> is null or
    /// <paramref name="copy"/> is null.</exception>
    /// <exception cref="ArgumentException">The <paramref name="original"/> or <paramref name="copy"/>
    /// can not be processed.</exception>    
    public void CopyInstance(object original, object copy, bool deepCopy, bool copyUniques, IMetaField[] excludes)
    {
      if (original == null)
        throw new ArgumentNullException("original");
      if (copy == null)
        throw new ArgumentNullException("copy");
      System.Type type = original.GetType();
      IMetaClass mclass = this[type];
      if (mclass == null)
        throw new ArgumentException("Can not clone instance of type '" + type.FullName + "'. It is not an instance of a managed type.", "original");
      mclass.CopyInstance(original, copy, deepCopy, copyUniques, excludes);
    }

    /// <summary>
    /// Initializes a managed instance.
    /// </summary>
    public void InitializeInstance(object instance)
    {
      InitializeInstance(instance, null);
    }

    /// <summary>
    /// Initializes a managed instance using parameters provided.
    /// </summary>
    public void InitializeInstance(object instance, params object[] parameters)
    {
      if (instance == null)
        throw new ArgumentNullException("instance");
      System.Type type = instance.GetType();
      IMetaClass mclass = this[type];
      if (mclass == null)
        throw new ArgumentException("Can not initialize instance of type '" + type.FullName + "'. It is not an instance of a managed type.", "instance");
      // Parameters are passed through unchanged, and null from the one-argument overload is
      // allowed.
      mclass.InitializeInstance(instance, parameters);
    }

    /// <summary>
    /// Deletes the managed instance from the database if it exists or removes it from application uncommitted changes.
    /// </summary>
    /// <param name="managedInstance">Managed instance to be deleted.</param>
    /// <exception cref="ArgumentNullException"><paramref name="managedInstance"/> is null.</exception>
    /// <exception cref="ArgumentException">The <paramref name="managedInstance"/> can not be deleted.</exception>
    /// <exception cref="TransactionException">No transaction running.</exception>
    /// <exception cref="Persistence.ConstraintViolationException">There are still instances that reference this object. Object cannot be deleted.</exception>
    public void DeleteInstance(object managedInstance)
    {
      if (managedInstance == null)
        throw new ArgumentNullException("managedInstance");
      System.Type type = managedInstance.GetType();
      IMetaClass mclass = this[type];
      if (mclass == null)
        throw new ArgumentException("Can not delete instance of type '" + type.FullName + "'. It is not an instance of a managed type.", "managedInstance");
      // Update business logic, if delete method is defined
      IMethod method = mclass.Methods.GetMethodByType(MethodType.Delete);
      if (method != null)
      {
        // A business Delete method takes over deletion completely. It gets DeleteArgs only if it
        // declares that single parameter, otherwise it is called with no arguments. When such a
        // method exists, mclass.DeleteInstance is not called here, so that method must delete the
        // instance itself if it wants it deleted.
        if (method.MatchesParameterTypes(new System.Type[] { typeof(DeleteArgs) }))
          method.Invoke(managedInstance, new DeleteArgs());
        else
          method.Invoke(managedInstance, null);
      }
      else
        mclass.DeleteInstance(managedInstance);
    }

    /// <summary>
    /// Gets back if a managed instance is new or has been modified.
    /// </summary>
    public bool IsModifiedInstance(object managedInstance)
    {
      if (managedInstance == null)
        throw new ArgumentNullException("managedInstance");
      System.Type type = managedInstance.GetType();
      IMetaClass mclass = this[type];
      if (mclass == null)
        throw new ArgumentException("Can not check instance of type '" + type.FullName + "'. It is not an instance of a managed type.", "managedInstance");
      return mclass.IsModified(managedInstance);
    }
    
    /// <summary>
    /// Gets back if a managed instance has required field values filled with satisfying values.
    /// </summary>
    public bool IsValidInstance(object managedInstance)
    {
      if (managedInstance == null)
        throw new ArgumentNullException("managedInstance");
      System.Type type = managedInstance.GetType();
      IMetaClass mclass = this[type];
      if (mclass == null)
        throw new ArgumentException("Can not check instance of type '" + type.FullName + "'. It is not an instance of a managed type.", "managedInstance");
      return mclass.IsValid(managedInstance);
    }

    /// <summary>
    /// Specifies default mode for open transaction operation. This is the same as calling transaction opening
    /// with <see cref="Quavito.Eva.TXMode.Deferred"/> value of open mode. Value is <see cref="Quavito.Eva.TXMode.Deferred"/>
    /// by default. 
    /// </summary>
    /// <seealso cref="OpenTransaction"><seealso cref="Quavito.Eva.TXMode"/></seealso>
    public TXMode DefaultTransactionMode
    {
      get {return _defaultTransactionMode;}
      set {_defaultTransactionMode = value;}
    }

    /// <summary>
    /// Creates new transaction.
    /// </summary>
    /// <param name="type">Transaction type.</param>
    /// <param name="mode">Transaction open mode.</param>
    /// <returns>Transaction instance.</returns>
    protected ITransaction CreateTransaction(TXType type, TXMode mode)
    {
      // When disconnected, a standalone Transaction is returned instead of one from the context,
      // so the using pattern still works without a database.
      ITransaction result = null;
      if (this.IsConnected)
      {
        switch(type)
        {
        	case TXType.Read:
            result = _context.ReadTransaction(mode);
            break;
          case TXType.Write:
            result = _context.WriteTransaction(mode);
            break;
          case TXType.UpgradeRead:
            result = _context.ReadUpgradeableTransaction(mode);
            break;
          default:
            // The three transaction kinds above are the only ones accepted. Any other TXType value
            // is rejected.
            throw new ArgumentException("", "type");
        }
      }
      else
        result = new Transaction(type, true);
      return result;
    }

    /// <summary>
    /// Creates nested write transaction.
    /// </summary>
    /// <returns>Transaction instance.</returns>
    public ITransaction WriteTransaction()
    {
      // The no-argument overloads read DefaultTransactionMode at call time, so changing that
      // property affects later transactions only.
      return this.CreateTransaction(TXType.Write, DefaultTransactionMode);
    }

    /// <summary>
    /// Creates nested write transaction.
    /// </summary>
    /// <param name="openMode">Determines location of an 'OPEN' statement.</param>
    /// <returns>Transaction instance.</returns>
    public ITransaction WriteTransaction(TXMode openMode)
    {
      return this.CreateTransaction(TXType.Write, openMode);
    }

    /// <summary>
    /// Creates nested read transaction.
    /// </summary>
    /// <returns>Transaction instance.</returns>
    public ITransaction ReadTransaction()
    {
      return this.CreateTransaction(TXType.Read, DefaultTransactionMode);
    }

    /// <summary>
    /// Creates nested read transaction.
    /// </summary>
    /// <param name="openMode">Determines location of an 'OPEN' statement.</param>
    /// <returns>Transaction instance.</returns>
    public ITransaction ReadTransaction(TXMode openMode)
    {
      return this.CreateTransaction(TXType.Read, openMode);
    }

    /// <summary>
    /// Creates nested upgrade-read transaction.
    /// </summary>
    /// <remarks>Upgrade-read transaction can lock objects to read,
    /// but it can be upgraded to write transaction later.</remarks>
    public ITransaction UpgradeableReadTransaction()
    {
      return this.CreateTransaction(TXType.UpgradeRead, DefaultTransactionMode);
    }

    /// <summary>
    /// Creates nested upgrade-read transaction.
    /// </summary>
    /// <param name="openMode">Determines location of an 'OPEN' statement.</param>
    /// <remarks>Upgrade-read transaction can lock objects to read,
    /// but it can be upgraded to write transaction later.</remarks>
    public ITransaction UpgradeableReadTransaction(TXMode openMode)
    {
      return this.CreateTransaction(TXType.UpgradeRead, openMode);
    }

		/// <summary>
		/// Specifies culture of application resources. If not specified, uses the same culture as <see cref="CultureInfo.CurrentUICulture"/>
		/// of the current thread.
		/// </summary>
  	public CultureInfo ResourceCulture
  	{
  	  set {_resCulture = value;}
  	  
  	  get 
  	  {
  	  	// Without an explicit culture, the current thread's UI culture is read on every call, so
  	  	// different threads may get different cultures.
  	  	if (_resCulture == null)
  	  		return Thread.CurrentThread.CurrentUICulture;
  	  	else
  	  		return _resCulture;
  	  }
  	}

  	/// <summary>
  	/// Specifies assembly where resources should be searched. By default, it is <see cref="Assembly.GetExecutingAssembly">Executing Assembly</see>,
  	/// which should be the one with this class implementation and , subsequently, resources. But
  	/// you can set any other resource assembly at runtime.
  	/// </summary>
  	public virtual Assembly ResourceAssembly
  	{
  	  get {return _resourceAssembly;}
  	  set {_resourceAssembly = value;}
  	}

  	/// <summary>
    /// Returns back collection of commands for a known instance of managed class.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="managedInstance"/> is null.</exception>
    /// <exception cref="ArgumentException"><paramref name="managedInstance"/> is not an instance of a managed type.</exception>
    private Quavito.Services.Commands.ICommandCollection GetCommands(object managedInstance)
    {
      if (managedInstance == null)
        throw new ArgumentNullException("managedInstance");
      System.Type type = managedInstance.GetType();
      IMetaClass mclass = this[type];
      if (mclass == null)
        throw new ArgumentException("Can not delete instance of type '" + type.FullName + "'. It is not an instance of a managed type.", "managedInstance");
      return mclass.GetCommands(managedInstance);
    }
    
    /// <summary>
    /// Throws exception if the application is not connected.
    /// </summary>
    protected void CheckConnected()
    {
      if (!IsConnected)
        throw new InvalidOperationException("Application is not connected yet.");
    }

		/// <summary>
		/// Begins a new change set.
		/// </summary>
    public void BeginChangeSet()
		{
			this.BeginChangeSet(false);
		}
  
		/// <summary>
		/// Begins a new change set.
		/// </summary>
		/// <param name="cachingChangeSet">True if the change set should cache reads, or false otherwise (change set should use global state cache).</param>
		/// <remarks>Create a change set only if you really need it (can't use shared state cache in a global context).</remarks>
    public void BeginChangeSet(bool cachingChangeSet)
		{
      CheckConnected();
      // Calling BeginChangeSet while a change set is active does nothing; change sets are not
      // nested here.
      if (ChangeSet == null)
      {
        _context.BeginChangeSet();
        // Read caching is set only when a new change set is started. If a change set is already
        // active, the argument is ignored and the existing setting stays.
        ChangeSet.CacheReads = cachingChangeSet;
      }
		}
  
		/// <summary>
		/// Commit changes in the current change set.
		/// </summary>
    public void CommitChangeSet()
		{
      CheckConnected();
      // Commit and rollback both require an active change set and a connection, and throw
      // otherwise.
      if (ChangeSet == null)
        throw new InvalidOperationException("No active change set. Can not commit.");
      // The committing event is raised before any change is written, so handlers can still add
      // changes to the set that is about to be committed.
      RaiseChangeSetCommitting();
      ChangeSet.Commit();
      // Committed handlers run inside a read transaction so they can read object state after the
      // commit. Committing handlers run before Commit and get no transaction from this method.
      using(ReadTransaction())
      {
        RaiseChangeSetCommitted();
      }
		}
  
		/// <summary>
		/// Reverse pending changes in the current change set.
		/// </summary>
    public void RollbackChangeSet()
		{
      CheckConnected();
      if (ChangeSet == null)
        throw new InvalidOperationException("No active change set. Can not rollback.");

      // The rolling-back event is raised before any change is discarded, so handlers still see the
      // pending changes.
      RaiseChangeSetRollingBack();
      ChangeSet.Rollback();
      // RaiseChangeSetRolledBack opens its own read transaction as well, so its handlers run
      // inside two nested read transactions.
      using(ReadTransaction())
      {
        RaiseChangeSetRolledBack();
      }
		}

		/// <summary>
    /// This event is fired when a change set was started being committed.
		/// </summary>
		public event ChangeSetEventHandler ChangeSetCommitting;
  
    /// <summary>
		/// This event is fired after a change set has been committed.
		/// </summary>
		public event ChangeSetEventHandler ChangeSetCommitted;
  
    /// <summary>
		/// This event is fired when a change set was started being rolled back.
		/// </summary>
		public event ChangeSetEventHandler ChangeSetRollingBack;
  
    /// <summary>
		/// This event is fired after a change set has been rolled back.
		/// </summary>
		public event ChangeSetEventHandler ChangeSetRolledBack;

    /// <summary>
		/// Asks this application's instance if it is OK to commit instance changes based on other related instances state.
		/// </summary>
    public bool CanCommitInstance(object managedInstance)
		{
      if (managedInstance == null)
        throw new ArgumentNullException("managedInstance");
      IMetaClass mclass = this[managedInstance.GetType()];
      // An instance with no meta-class counts as committable. CanCommit is consulted only when
      // IsValid holds.
      bool result = true;
      if (mclass != null)
      {
        if (mclass.IsValid(managedInstance))
          result = mclass.CanCommit(managedInstance);
      }
      return result;
		}
  
		/// <summary>
		/// Asks this application's instance if it is OK to commit created instances of this currently active change set.
		/// </summary>
    public bool CanCommitChangeSetCreated(object instanceToIgnore)
		{
			bool result = true; 
      if (ChangeSet != null)
      {
        foreach(Persistence.IData data in ChangeSet.Created)
        {
          object instance = data.Instance;
          // This is a reference comparison. It lets the instance currently being edited be left
          // out of the check; passing null excludes nothing.
          if (instance != instanceToIgnore)
          {
            result = CanCommitInstance(instance);
            // The first instance that cannot be committed stops the scan, so later instances are
            // not asked.
            if (!result)
              break;
          }
        }
      }
			return result;
		}
  
		/// <summary>
		/// Asks this application's instance if it is OK to commit changed instances of this currently active change set.
		/// </summary>
		public bool CanCommitChangeSetChanged(object instanceToIgnore)
		{
      bool result = true; 
      if (ChangeSet != null)
      {
        foreach(Persistence.IData data in ChangeSet.Changed)
        {
          object instance = data.Instance;
          if (instance != instanceToIgnore)
          {
            result = CanCommitInstance(instance);
            if (!result)
              break;
          }
        }
      }
			return result;
		}

		/// <summary>
		/// Asks this application's instance if it is OK to commit current uncommitted changes.
		/// </summary>
		public bool CanCommitChangeSet(object instanceToIgnore)
		{
      // With no active change set this returns false. The Created and Changed checks return true
      // in that case, so callers must not treat the two the same.
      bool result = false; 
      if (ChangeSet != null)
      {
        // Both checks share one read transaction, so all instances are judged against the same
        // read state. The && operator skips the Changed check once a created instance fails.
        using(ReadTransaction())
          result = this.CanCommitChangeSetCreated(instanceToIgnore) && this.CanCommitChangeSetChanged(instanceToIgnore);
      }
			return result;
		}
  
		/// <summary>
		/// Asks this application's instance if it is OK to commit current uncommitted changes.
		/// </summary>
		public bool CanCommitChangeSet()
		{
			return this.CanCommitChangeSet(null);
		}

    /// <summary>
    /// Gives back True if this application instance has at least one transaction running.
    /// </summary>
    public bool IsTransactionRunning
    {
      get
      {
        bool result = false;
        if (_context != null)
          result = (_context.Transaction != null);
        return result;
      }
    }

    /// <summary>
    /// True if this application instance has at least one read transaction running.
    /// </summary>
    public bool IsReadTransactionRunning
    {
      get
      {
        bool result = false;
        if (_context != null)
          result = (_context.Transaction != null && _context.Transaction.IsReadOnly);
        return result;
      }
    }
    
    /// <summary>
    /// True if this application instance has at least one write
    /// transaction running.
    /// </summary>
    public bool IsWriteTransactionRunning
    {
      get
      {
        bool result = false;
        if (_context != null)
          result = (_context.Transaction != null && !_context.Transaction.IsReadOnly);
        return result;
      }
    }

    /// <summary>
    /// Determines state of application change set.
    /// </summary>
    public bool IsChangeSetActive
    {
      get {return ChangeSet != null;}
    }

    /// <summary>
    /// True if current change set has no uncommitted changes or not change set running at all.
    /// </summary>
    public bool IsChangeSetEmpty
    {
      get
      {
        bool result = true;
        if (ChangeSet != null)
          result = ChangeSet.IsEmpty;
        return result;
      }
    }

    /// <summary>
    /// Raise change set commiting.
    /// </summary>
    private void RaiseChangeSetCommitting()
    {
      if (ChangeSetCommitting != null)
      {
        ChangeSetEventArgs e = new ChangeSetEventArgs();
        ChangeSetCommitting(this, e);
      }
    }

    /// <summary>
    /// Raise change set commited.
    /// </summary>
    internal void RaiseChangeSetCommitted()
    {
      if (ChangeSetCommitted != null)
      {
        ChangeSetEventArgs e = new ChangeSetEventArgs();
        ChangeSetCommitted(this, e);
      }
    }

    /// <summary>
    /// Raise change set rolling back.
    /// </summary>
    private void RaiseChangeSetRollingBack()
    {
      if (ChangeSetRollingBack != null)
      {
        ChangeSetEventArgs e = new ChangeSetEventArgs();
        ChangeSetRollingBack(this, e);
      }
    }

    /// <summary>
    /// Raise change set rolled back.
    /// </summary>
    private void RaiseChangeSetRolledBack()
    {
      if (ChangeSetRolledBack != null)
      {
        ChangeSetEventArgs e = new ChangeSetEventArgs();
        // Rolled-back handlers always run inside a read transaction, even when this is called from
        // somewhere other than RollbackChangeSet.
        using(ReadTransaction())
          ChangeSetRolledBack(this, e);
      }
    }
    #endregion

    /// <summary>
    /// Get back if creation of the meta-class for specified type is pending at current time.
    /// </summary>
    protected  internal bool GetIsCreationOfMetaClassPending(System.Type type)
    {
      // This is true only while CreateMetaClass of this application is inside its construction
      // block for the type.
      return _pendingCreations.Contains(type);
    }
    
    /// <summary>
		/// Creates meta-class for a managed type.
		///
		/// <note>If the managed class belongs to this application, a persistent or transient meta-class
		/// is created and registered here. Otherwise the meta-class is requested from the owning
		/// application found in the application space.</note>
		/// </summary>
		protected internal virtual IMetaClass CreateMetaClass(System.Type type)
		{
			if (type == null)
				throw new ArgumentNullException("type");

			// We use reflection to find managed class information
			ClassReflector classReflector = new ClassReflector(type);
			ManagedClassAttribute mca = (ManagedClassAttribute)classReflector.GetAttribute(typeof(ManagedClassAttribute));
			if (mca == null)
				throw new TypeException("Type '" + type.FullName + "' is not an Eva .NET managed class.", type);

			IMetaClass result = null;

			// If current application instance desires to create a meta-class...
			if (mca.Application == GetType() || mca.Application == null)
			{
				try
				{
					// The type is marked as pending while its meta-class is being built, so code
					// running during construction can ask GetIsCreationOfMetaClassPending and
					// avoid creating it a second time. The finally block clears the mark even when
					// construction throws, so a failed creation can be retried.
					_pendingCreations.Insert(type);
					if (classReflector.GetAttribute(typeof(PersistentClassAttribute)) != null)
            // If PersistentClassAttribute is among class attributes then create PersistentMetaClass.
            result = new PersistentMetaClass(this, classReflector);
					else // Create TransientMetaClass otherwise.
            result = new TransientMetaClass(this, classReflector);
          
          // Registration throws if the type already has a meta-class, for example one registered
          // while the constructor above was still running.
          RegisterMetaClass(result, type);
				}
				finally
				{
					_pendingCreations.Remove(type);
				}
			}
			else // Find application instance in application space.
			{
				// The owning application must already exist in the same space. Its meta-class is
				// cached in the owner's table, not in this one, so every call for a foreign type
				// repeats this lookup.
				Application owner = _space.GetApplication(mca.Application);
				if (owner == null)
					throw new InvalidOperationException("Application of type '" + mca.Application.Name + "' is not started yet. Please create an activate this application first.");
				// The owner may in turn create the meta-class, so the owner's own rules on
				// persistence and pending creation apply, not this application's.
				result = owner.GetMetaClass(type);
			}
			return result;
		}

    /// <summary>
    /// Returns back persistent meta-class for the given managed class from the persistence context.
    /// Returns null if the application is not connected or the class is not found there.
    /// </summary>
    /// <param name="type">Managed type which persistent meta-class should be retrieved back.</param>
    /// <returns>Persistent meta-class instance or null.</returns>
    protected internal virtual Persistence.MetaClass GetPersistentMetaClass(System.Type type)
    {
      if(type == null)
        throw new ArgumentNullException("type");
      
      Persistence.MetaClass result = null;
      // If we find the class in that list...
			if (IsConnected)
			{
      	// Persistent meta-classes are held by the context, so this returns null when not
      	// connected, even for persistent types.
      	result = _context.Classes[type];
			}
      return result;
    }

  	/// <summary>
  	/// Returns back meta-class for a specific type, creating it if it
  	/// was not registered yet.
  	/// </summary>
		public virtual IMetaClass GetMetaClass(System.Type type)
		{
			if (type == null)
				throw new ArgumentNullException("type");

      IMetaClass result = null;
      // A Hashtable indexer returns null on a miss rather than throwing, which is what triggers
      // lazy creation below.
      result = (IMetaClass)_type2Class[type];
  		if (result == null)
        result = CreateMetaClass(type);
			return result;
		}

    /// <summary>
    /// Stored a new meta-class for the given type into internal cache of this application.
    /// </summary>
    protected void RegisterMetaClass(IMetaClass metaClass, System.Type type)
    {
      if (metaClass == null)
        throw new ArgumentNullException("metaClass");
      if (type == null)
        throw new ArgumentNullException("type");
      // Each type can be registered only once. Registering the same type again is rejected rather
      // than overwriting the existing meta-class.
      if (_type2Class.Contains(type))
        throw new ArgumentException("Meta-class for type '" + type.Name + "' is already registered", "metaClass");
    	_type2Class[type] = metaClass;
    }

    /// <summary>
    /// Raises CommitUpdateEvent. This method optimizes event raising, not raising it if there
    /// is no subscribers.
    /// </summary>
    protected void RaiseCommitting(Persistence.CommittingEventArgs e)
    {
      // The event arguments are built only when at least one handler is subscribed.
      if (Committing != null)
      {
        CommitPhase phase = CommitPhase.Unknown; 
        switch(e.CommitPhase)
        {
          // Persistence commit phases are mapped onto the application's commit phases. The
          // ReadTransaction phase keeps CommitPhase.Unknown, and any other value throws.
          case CommitPhaseMode.PreCallback:
            phase = CommitPhase.FireCallbacks;
            break;
          case CommitPhaseMode.PostCallback:
            phase = CommitPhase.FireInitialization;
            break;
          case CommitPhaseMode.AfterPostCallbackReadOnly:
            phase = CommitPhase.FireValidation;
            break;
          case CommitPhaseMode.ReadTransaction:
            break;
          default:
            throw new ArgumentException("Unknown commit phase.");
        }

        // The read transaction from the persistence event is passed on, so handlers can read
        // within it.
        CommittingEventArgs a = new CommittingEventArgs(this, phase, e.ReadTransaction);
        Committing(this, a);
      }
    }

    /// <summary>
    /// Raises CommitedEvent. This method optimizes event raising, not raising it if there
    /// is no subscribers.
    /// </summary>
    protected void RaiseCommitted()
    {
      if (Committed != null)
      {
        ApplicationEventArgs e = new ApplicationEventArgs(this);
        Committed(this, e);
      }
    }

    /// <summary>
    /// Raises RollingbBackEvent. This method optimizes event raising, not raising it if there
    /// is no subscribers.
    /// </summary>
    protected void RaiseRollingBack()
    {
      if (RollingBack != null)
      {
        ApplicationEventArgs e = new ApplicationEventArgs(this);
        RollingBack(this, e);
      }
    }

    /// <summary>
    /// Raises RolledBackEvent. This method optimizes event raising, not raising it if there
    /// is no subscribers.
    /// </summary>
    protected void RaiseRolledBack()
    {
      if (RolledBack != null)
      {
        ApplicationEventArgs e = new ApplicationEventArgs(this);
        RolledBack(this, e);
      }
    }

    /// <summary>
    /// Uses <see cref="Quavito.Resources.ResourceContext">ResourceContext</see> to retrive correct resource string
    /// </summary>
    /// <param name="id">Resource ID to retrive string from</param>
    /// <param name="variables">Add some string variables if is needed, same as when you using <see cref="String.Format"/></param>
    public string ResolveResourceString(string id, params string[] variables)
    {
      return ResourceContext.GetResourceString(id, variables);
    }

    /// <summary>
    /// Uses <see cref="Quavito.Resources.ResourceContext">ResourceContext</see> to retrive correct resource string
    /// </summary>
    /// <param name="id">Resource ID to retrive string from</param>
    public string ResolveResourceString(string id)
    {
      return ResourceContext.GetResourceString(id, new object[0]);
    }

    /// <summary>
    /// Resolve resource from Quavito.Eva main resource file
    /// </summary>
    public string ResolveSystemResourceString(string id, params string[] variables)
    {
      return SystemResourceContext.GetResourceString(id, variables);
    }

    /// <summary>
    /// Captures a stack trace when a root transaction begins and transaction trace is enabled.
    /// </summary>
    [Conditional("DEBUG")] // Hack: to skip parameter evaluation at run-time the conditional atribute should be added. 
    private void TraceTransactionBegin(string txKind)
    {
      // Because of the Conditional attribute, the call and the evaluation of its argument are
      // removed entirely from non-DEBUG builds. A trace is taken only when no transaction is
      // running yet, that is at the root transaction.
      if (TransactionTraceEnabled)
        if (!IsTransactionRunning)
        {
          // Three frames are skipped so that the trace starts at the caller that opened the
          // transaction.
          System.Diagnostics.StackTrace st = new StackTrace(3, true);
        }
    }

    /// <summary>
    /// Enables trace of all open and close transaction events. Stack trace is displayed
    /// if root transaction is starting.
    /// </summary>
    public bool TransactionTraceEnabled
    {
      get {return _transactionTraceEnabled;}
      set {_transactionTraceEnabled = value;}
    }
    /// <summary>
    /// The field is static, so setting TransactionTraceEnabled on one application changes it for
    /// every application in the process.
    /// </summary>
    private static bool _transactionTraceEnabled = false;

    /// <summary>
		/// Locates another object that is defined as a service availabe for this applciation.
		/// </summary>
		/// <param name="serviceType">Type of the service you're looking for.</param>
		/// <returns>An instance of requested object.</returns>
		public object GetService(System.Type serviceType)
		{
      ServiceContainer services = ServiceContainer;
      object result = null;

      // The container is locked for every access, so concurrent add, remove and lookup calls on
      // this application are serialized.
      lock(services)
      {
        result = services.GetService(serviceType);
      }
      return result;
		}

		/// <summary>
		/// Removes specified service type from application services.
		/// </summary>
		/// <param name="serviceType">Type of the service you want to remove.</param>
		/// <param name="promote">true if this operation should be propogated into the parent.</param>
		public void RemoveService(System.Type serviceType, bool promote)
		{
      ServiceContainer services = ServiceContainer;
      lock(services)
      {
        services.RemoveService(serviceType, promote);
      }
		}
  
		/// <summary>
		/// Removes specified service type from application services.
		/// </summary>
		/// <param name="serviceType">Type of the service you want to remove.</param>
		public void RemoveService(System.Type serviceType)
		{
      ServiceContainer services = ServiceContainer;
      lock(services)
      {
        services.RemoveService(serviceType);
      }
		}
  
		/// <summary>
		/// Add specified service type to application services.
		/// </summary>
		/// <param name="serviceType">Type of the service you want to add.</param>
		/// <param name="callback">Object that instantiates the service.</param>
		/// <param name="promote">true if this operation should be propogated into the parent.</param>
		public void AddService(System.Type serviceType, ServiceCreatorCallback callback, bool promote)
		{
      ServiceContainer services = ServiceContainer;
      lock(services)
      {
        services.AddService(serviceType, callback, promote);
      }
		}
  
		/// <summary>
		/// Add specified service type to application services.
		/// </summary>
		/// <param name="serviceType">Type of the service you want to add.</param>
		/// <param name="callback">Object that instantiates the service.</param>
		public void AddService(System.Type serviceType, ServiceCreatorCallback callback)
		{
      ServiceContainer services = ServiceContainer;
      lock(services)
      {
        services.AddService(serviceType, callback);
      }
		}
  
		/// <summary>
		/// Add specified service type to application services.
		/// </summary>
		/// <param name="serviceType">Type of the service you want to add.</param>
		/// <param name="serviceInstance">An instance of the service type you are adding.</param>
		/// <param name="promote">true if this operation should be propogated into the parent.</param>
		public void AddService(System.Type serviceType, object serviceInstance, bool promote)
		{
      ServiceContainer services = ServiceContainer;
      lock(services)
      {
        services.AddService(serviceType, serviceInstance, promote);
      }
		}

		/// <summary>
		/// Add specified service type to application services.
		/// </summary>
		/// <param name="serviceType">Type of the service you want to add.</param>
		/// <param name="serviceInstance">An instance of the service type you are adding.</param>
		public void AddService(System.Type serviceType, object serviceInstance)
		{
      ServiceContainer services = ServiceContainer;
      lock(services)
      {
        services.AddService(serviceType, serviceInstance);
      }
		}
  
		/// <summary>
		/// The container for services for this application.
		/// </summary>
		private ServiceContainer ServiceContainer
    {
			get {return _services;}
		}

    /// <summary>
    /// Redirects an event to applicaiton's event connected to this application instance.
    /// </summary>
    private void OnCommitting(object sender, Persistence.CommittingEventArgs e)
    {
      RaiseCommitting(e);
    }

    /// <summary>
    /// Redirects an event to applicaiton's event connected to this application instance.
    /// </summary>
    private void OnCommitted(object sender, Persistence.ContextEventArgs e)
    {
      // Only the committed and rolled-back context events are forwarded here. RollingBack is
      // raised by RaiseRollingBack only.
      RaiseCommitted();
    }

    /// <summary>
    /// Redirects an event to applicaiton's event connected to this application instance.
    /// </summary>
    private void OnRolledback(object sender, Persistence.ContextEventArgs e)
    {	
      RaiseRolledBack();
    }
  }
  #endregion
}
