using System;
using System.ComponentModel.Design;
using System.Collections;
using System.Threading;

using Quavito.Collections;
using Quavito.Reflection;
using Quavito.Eva.Core.Persistence;

namespace Quavito.Eva.Core
{
	/// <summary>
    /// Container for one or more applications within a general application space. Application spaces are used to
    /// share resources, typically sessions and connections, between applications. They allow to set-up configurations
    /// for a related application entities that may used by applications and meta-framework.
	/// </summary>
	/// <remarks>
	/// ApplicationSpace is a container where you may reside application-wide configuration until application. Per default,
	/// applications use the <see cref="ApplicationSpace.DefaultApplicationSpace">Default Application Space (DAS)</see> to
	/// inherit configuration. You may provide an application space instance to application ctor, while instantiation, to
	/// override default settings. Best practice is to keep one applications per space. This will allow the
	/// space to close session when it is disposed and safely shared across thread boundaries.
	/// </remarks>
	public sealed class ApplicationSpace : IServiceContainer
	{
		/// <summary>
		/// Attaches a new anonymous instance to the currently executing thread.
		/// </summary>
		/// <returns>Returns new anonymous instance.</returns>
        [Obsolete("Only for compatibility reasons provided.", false)]
		public static ApplicationSpace GetDefaultApplicationSpace()
		{
			// The first read happens without the lock, and the second read under the lock rules
			// out a second space created by a race on the same thread.
			ApplicationSpace appSpace = DefaultApplicationSpace;
			if(appSpace == null)
			{
				lock(_spaces)
				{
					appSpace = DefaultApplicationSpace;
					if(appSpace == null)
						appSpace = new ApplicationSpace();
				}
			}

			return appSpace;
		}

		/// <summary>
		/// Gets the default application space within the currently executing context. If a thread
		/// does not contain attached data of an ApplicationSpace type, close reaching ancestor 
		/// containing such data is used.
		/// </summary>
		public static ApplicationSpace DefaultApplicationSpace
		{
			get
			{
				ApplicationSpace appSpace = null;
				lock(_spaces)
				{
					// Spaces are keyed by the Thread object, so a thread without its own entry
					// gets null and never sees the space of another thread.
					appSpace = (ApplicationSpace)_spaces[Thread.CurrentThread];
				}

				return appSpace;
			}
			set
			{
				if(value == null)
					throw new ArgumentNullException("value");

				lock(_spaces)
				{
					// This replaces any earlier space of the current thread, and the old one stays
					// alive only through other references.
					_spaces[Thread.CurrentThread] = value;
				}
			}
		}

		/// <summary>
		/// Clears application space from default application space slot.
		/// </summary>
		/// <param name="appSpace">Application space that is to be removed.</param>
		/// <remarks>
		/// Should not be used by applications.
		/// </remarks>
		public static void ClearApplicationSpace(ApplicationSpace appSpace)
		{
			lock(_spaces)
			{
				// The loop stops after the first match, because removing from a Hashtable while
				// enumerating it would invalidate the enumerator.
				foreach(DictionaryEntry entry in _spaces)
				{
					if(entry.Value == appSpace)
					{
						_spaces.Remove(entry.Key);
						// Only one thread slot is cleared, so a space registered for several
						// threads stays in the other slots.
						break;
					}
				}
			}
		}

		private EventEmitType _eventEmitType = EventEmitType.EmitEvents;
		/// <summary>
		/// Each space owns its own session factory, so applications in different spaces do not
		/// share sessions through it.
		/// </summary>
		private readonly Persistence.Application _sessionFactory = new Persistence.Application("Quavito.Eva");

        private string _defaultConnectionString = null;
        private string _defaultAdapterName = null;
        private string _defaultContextName = null;

		/// <summary>
		/// _applications holds every application created in this space and is the list that commit
		/// notices are relayed to.
		/// </summary>
		private readonly Quavito.Collections.Set _applications = new Quavito.Collections.Set();
		/// <summary>
		/// _committingContexts guards against re-entry while a commit notice is being relayed for a
		/// context.
		/// </summary>
		private readonly Quavito.Collections.Set _committingContexts = new Quavito.Collections.Set();
		/// <summary>
		/// _monioredContexts holds each context once, so every one is subscribed to MetaClassAdded
		/// a single time.
		/// </summary>
		private readonly Quavito.Collections.Set _monioredContexts = new Quavito.Collections.Set();

		private ServiceContainer _services = new ServiceContainer();

		/// <summary>
		/// Creates new application space and registers it in default application location.
		/// </summary>
		/// <remarks>
		/// If application instances are created without providing explicit space to attach and DefaultApplicationSpace within
		/// thread context is null, these instances attach to singleton application space.
		/// </remarks>
		public ApplicationSpace()
		{
			lock(_spaces)
			{
				// The constructor claims the thread slot only when it is empty, so an existing
				// default for this thread is never replaced.
				if(DefaultApplicationSpace == null)
					DefaultApplicationSpace = this;
			}
		}

		/// <summary>
		/// Creates new application space and registers it in default application location. Also initializes this instance
		/// with space-wide configuration that may be used by intrinsic physical mechanics and applications.
		/// </summary>
		/// <remarks>
		/// If application instances are created without providing explicit space to attach and DefaultApplicationSpace within
		/// thread context is null, these instances attach to singleton application space.
		/// </remarks>
		public ApplicationSpace(string defaultConnectionString, string defaultContextName) : this()
		{
			// Both values must be non-null, otherwise the setters throw, and a space built this
			// way is therefore activated at once.
			SetDefaultConnectionString(defaultConnectionString);
			SetDefaultContextName(defaultContextName);
		}

		/// <summary>
		/// Creates new application space and registers it in default application location. Also initializes this instance
		/// with space-wide configuration that may be used by intrinsic physical mechanics and applications.
		/// </summary>
		/// <remarks>
		/// If application instances are created without providing explicit space to attach and DefaultApplicationSpace within
		/// thread context is null, these instances attach to singleton application space.
		/// </remarks>
		public ApplicationSpace(string defaultConnectionString, string defaultContextName, string defaultAdapterName) 
            : this(defaultConnectionString, defaultContextName)
		{
			// A null adapter name is accepted and kept as the default.
			_defaultAdapterName = defaultAdapterName;
		}

		/// <summary>
		/// Gets applications within application space scope.
		/// </summary>
		/// <returns></returns>
		public ApplicationCollection GetApplications()
		{
			// A snapshot is returned, so callers cannot add to or remove from the applications of
			// the space.
			return new ApplicationCollection(_applications);
		}

        /// <summary>
        /// Gets default connection string.
        /// </summary>
        public string DefaultConnectionString
        {
            get { return _defaultConnectionString; }
        }

        /// <summary>
        /// Gets default adapter name.
        /// </summary>
        public string DefaultAdapterName
        {
            get { return _defaultAdapterName; }
            set { _defaultAdapterName = value; }
        }

        /// <summary>
        /// Gets name of default context.
        /// </summary>
        public string DefaultContextName
        {
            get { return _defaultContextName; }
        }

        /// <summary>
        /// Gets type of event emittation on this framework instance. By default events are emitted. You may choose disable default 
        /// event emittation and enable by call to Application's RaiseXxx methods.
        /// </summary>
        /// <remarks>
        /// Pay attention, that especially in case of ASP.NET applications, where application instances are created per request,
        /// disabling default event emittation may cause problems. This is because raising events manually must be done per frame.
        /// Be sure, that you enable events before you create new objects on specific frames.
        /// </remarks>
        public EventEmitType EventEmitType
        {
            get { return _eventEmitType; }
            set
            {
                // ParentSetting only has meaning on an application that inherits from the space,
                // and the space itself has no parent to inherit from.
                if(value == EventEmitType.ParentSetting)
                    throw new ArgumentException("EventEmitType 'ParentSetting' can not be assigned to 'ApplicationSpace.EventEmitType'. Only 'EmitEvents' " +
                                    "and 'HideEvents' are valid values at this configuration level. Please check your code.", "value");

                _eventEmitType = value;
            }
        }

        /// <summary>
        /// Indicates whether application emits events.
        /// </summary>
        public bool IsEmittingEvents
        {
            get { return _eventEmitType == EventEmitType.EmitEvents; }
        }

        /// <summary>
        /// Gets metadata-framework instance for specified type of object.
        /// </summary>
        /// <param name="type">Type for which to get metadata framework.</param>
        /// <returns>Returns class management-framework instance.</returns>
        public Application GetApplication(Type type)
        {
            return GetApplication(type, false);
        }

        /// <summary>
        /// Gets metadata-framework instance for specified type of object.
        /// </summary>
        /// <param name="type">Type for which to get metadata framework.</param>
        /// <param name="forceSeparateSession">Indicates whether application must be bound to session other than one already attached.</param>
        /// <returns>Returns class management-framework instance.</returns>
        public Application GetApplication(Type type, bool forceSeparateSession)
        {
            if (type == null)
                throw new ArgumentNullException("type");

            // A space counts as activated only when both the default connection string and the
            // default context name are set.
            if (!IsActivated)
                throw new InvalidOperationException("Can not perform request while ApplicationSpace is not yet initialized.");

            return GetApplication(type, _defaultConnectionString, _defaultContextName, forceSeparateSession);
        }

        /// <summary>
        /// Gets class-framework instance for persistent class.
        /// </summary>
        /// <param name="type">Type for which to get application.</param>
        /// <param name="connectionString">Connection string.</param>
        /// <param name="contextName">Context name.</param>
        /// <returns>Returns application instance for given object.</returns>
        /// <exception cref="InvalidCastException">Thrown if cast of returned application to specified type fails.</exception>
        public Application GetApplication(Type type, string connectionString, string contextName)
        {
            return GetApplication(type, connectionString, contextName, _defaultAdapterName);
        }

        /// <summary>
        /// Gets class-framework instance for persistent class.
        /// </summary>
        /// <param name="type">Type for which to get application.</param>
        /// <param name="connectionString">Connection string.</param>
        /// <param name="contextName">Context name.</param>
        /// <param name="forceSeparateSession">Indicates whether application must be bound to session other than one already attached.</param>
        /// <returns>Returns application instance for given object.</returns>
        /// <exception cref="InvalidCastException">Thrown if cast of returned application to specified type fails.</exception>
        public Application GetApplication(Type type, string connectionString, string contextName, bool forceSeparateSession)
        {
            return GetApplication(type, connectionString, contextName, _defaultAdapterName, forceSeparateSession);
        }

        /// <summary>
        /// Gets class-framework instance for persistent class.
        /// </summary>
        /// <param name="type">Type for which to get application.</param>
        /// <param name="connectionString">Connection string.</param>
        /// <param name="contextName">Context name.</param>
        /// <param name="adapterName">Name of DBAL adapter to use.</param>
        /// <returns>Returns application instance for given object.</returns>
        /// <exception cref="InvalidCastException">Thrown if cast of returned application to specified type fails.</exception>
        public Application GetApplication(Type type, string connectionString, string contextName, string adapterName)
        {
            return GetApplication(type, connectionString, contextName, adapterName, false);
        }

        /// <summary>
        /// Gets class-framework instance for persistent class.
        /// </summary>
        /// <param name="type">Type for which to get application.</param>
        /// <param name="connectionString">Connection string.</param>
        /// <param name="contextName">Context name.</param>
        /// <param name="adapterName">Name of DBAL adapter to use.</param>
        /// <param name="forceSeparateSession">Indicates whether application must be bound to session other than one already attached.</param>
        /// <returns>Returns application instance for given object.</returns>
        /// <exception cref="InvalidCastException">Thrown if cast of returned application to specified type fails.</exception>
        public Application GetApplication(Type type, string connectionString, string contextName, string adapterName, bool forceSeparateSession)
        {
            // Applications are registered as services keyed by their own type, so this lookup
            // returns the application already created for that type.
            Application application = (Application)GetService(type);
            if (application != null)
            {
                // An application is bound to one connection and one context per space, so asking
                // for it with other settings is an error and does not create a second instance.
                if (application.Context.Session.ConnectionString != connectionString)
                    throw new ArgumentException("Application of given type uses different connection string.", "contextName");
                if (application.Context.Name != contextName)
                    throw new ArgumentException("Application of given type uses different context.", "contextName");
            }
            else
            {
                // Only the first request for a type creates the application, and any later request
                // reuses it.
                application = CreateApplication(type, connectionString, contextName, adapterName, forceSeparateSession);
            }

            return application;
        }

        /// <summary>
        /// Creates new application for given type.
        /// </summary>
        /// <param name="type">Type of class for which application is to be created.</param>
        /// <param name="connectionString">Connection string.</param>
        /// <param name="contextName">Context name.</param>
        /// <param name="adapterName">Name of DBAL adapter to use.</param>
        /// <param name="forceSeparateSession">Indicates whether application must be bound to session other than one already attached.</param>
        /// <returns>Returns new application instance.</returns>
        private Application CreateApplication(Type type, string connectionString, string contextName, string adapterName, bool forceSeparateSession)
        {
            Application application = null;

            // The service lookup is repeated under the lock, so two threads that both missed the
            // first lookup do not both create an application for the type.
            lock(_services)
            {
                application = (Application)GetService(type);
                if (application == null)
                {
                    ClassReflector reflector = new ClassReflector(type);
                    // Constructors are tried from richest to plainest: (name, space), then
                    // (space), then (name), and last a parameterless constructor that may be
                    // non-public.
                    if (reflector.GetConstructor(new Type[] { typeof(string), typeof(ApplicationSpace) }) != null)
                    {
                        application = (Application)Activator.CreateInstance(type, 
                            new object[] { type.Name, this });
                    }
                    else if (reflector.GetConstructor(new Type[] { typeof(ApplicationSpace) }) != null)
                    {
                        application = (Application)Activator.CreateInstance(type, new object[] { this });
                    }
                    else if (reflector.GetConstructor(new Type[] { typeof(string) }) != null)
                    {
                        application = (Application)Activator.CreateInstance(type, new object[] { type.Name });
                    }
                    else
                    {
                        application = (Application)Activator.CreateInstance(type, true);
                    }
                    // Login must run before AddMonitoredContext, because Context is only available
                    // after the application has logged in.
                    application.Login(connectionString, contextName, adapterName, forceSeparateSession);
                    AddMonitoredContext(application.Context);
                    application.InitializeInstance(application);
                    // The handler is attached after initialization, so commits made during
                    // initialization are not relayed.
                    application.ChangeSetCommitted += new ChangeSetEventHandler(OnChangeSetCommitted);
                    // Nothing in this method registers the application as a service, so GetService
                    // finds it only if the application adds itself, for example during
                    // initialization.
                    _applications.Insert(application);
                }
            }

            return application;
        }

		/// <summary>
		/// Indicates whether application space is activated. Application space becomes activated when connection to 
		/// a persistent store is established.
		/// </summary>
		/// <seealso cref="ApplicationSpace.SetDefaultConnectionString">ApplicationSpace.SetDefaultConnectionString</seealso>
		public bool IsActivated
		{
			get
			{
				return _defaultConnectionString != null && _defaultContextName != null;
			}
		}

		/// <summary>
		/// Clears caches.
		/// </summary>
		public void ClearCaches()
		{
			lock(_monioredContexts.SyncRoot)
			{
				// Each context is cleared once even when several applications share it.
				foreach(Context context in _monioredContexts)
				{
					context.ClearCaches();
				}
			}
		}

		/// <summary>
		/// Handles onCommitObject event of the holder.
		/// </summary>
		/// <param name="sender">Event issuer.</param>
		/// <param name="e">Event data.</param>
		private void OnChangeSetCommitted(object sender, ChangeSetEventArgs e)
		{
			//When a commit is performed on one application, we must notify other applications
			//using the same context.
			Application application = (Application) sender;
			// A relayed RaiseChangeSetCommitted can fire this handler again for the same context,
			// and this guard stops that loop.
			if(!_committingContexts.Contains(application.Context))
			{
				try
				{
					_committingContexts.Insert(application.Context);
					foreach(Application other in _applications)
					{
						// Only the other applications that share the committing context are
						// notified, and the sender is skipped.
						if(other != application && other.Context == application.Context)
							other.RaiseChangeSetCommitted();
					}
				}
				finally
				{
					// The context is released even when a handler throws, so later commits on it
					// are still relayed.
					_committingContexts.Remove(application.Context);
				}
			}
		}

		/// <summary>
		/// Adds provided context into collection of monitored contexts.
		/// </summary>
		/// <param name="context">Context reference.</param>
		private void AddMonitoredContext(Context context)
		{
			if(context == null)
				throw new ArgumentNullException("context");

			// The containment check keeps a shared context from getting a second MetaClassAdded
			// handler.
			if(!_monioredContexts.Contains(context))
			{
				context.MetaClassAdded += new MetaClassEventHandler(OnMetaClassAdded);
				_monioredContexts.Insert(context);
			}
		}

		/// <summary>
		/// Removes provided context from collection of monitored contexts.
		/// </summary>
		/// <param name="context">Context reference.</param>
		private void RemoveMonitoredContext(Context context)
		{
			if(context == null)
				throw new ArgumentNullException("context");

			if(_monioredContexts.Contains(context))
			{
				context.MetaClassAdded -= new MetaClassEventHandler(OnMetaClassAdded);
				_monioredContexts.Remove(context);
			}
		}

		internal Persistence.Application SessionFactory
		{
			get { return _sessionFactory; }
		}

        internal void SetDefaultConnectionString(string defaultConnectionString)
        {
            if(defaultConnectionString == null)
                throw new ArgumentNullException("defaultConnectionString");

            _defaultConnectionString = defaultConnectionString;
        }

        internal void SetDefaultContextName(string defaultContextName)
        {
            if(defaultContextName == null)
                throw new ArgumentNullException("defaultContextName");

            _defaultContextName = defaultContextName;
        }

		#region IServiceProvider Members

		/// <summary>
		/// Gets the service object of the specified type.
		/// </summary>
		/// <param name="serviceType">The Type of service object to get.</param>
		/// <returns>An Object that implements the IServiceProvider.</returns>
		public object GetService(Type serviceType)
		{
			// All calls to the service container are serialized on the container itself, and
			// CreateApplication locks the same object.
			ServiceContainer services = ServiceContainer;
			object service = null;
			lock(services)
			{
				service = services.GetService(serviceType);
			}

			return service;
		}

		#endregion

		#region IServiceContainer Members

		/// <summary>
		/// Removes the specified service type from the service container, optionally promoting it to parent containers.
		/// </summary>
		/// <param name="serviceType">A Type specifying the type of service to remove.</param>
		/// <param name="promote">true to promote this request to any parent service containers; otherwise, false.</param>
		public void RemoveService(Type serviceType, bool promote)
		{
			ServiceContainer services = ServiceContainer;
			lock(services)
			{
				services.RemoveService(serviceType, promote);
			}
		}

		/// <summary>
		/// Removes the specified service type from the service container.
		/// </summary>
		/// <param name="serviceType">A Type specifying the type of service to remove.</param>
		public void RemoveService(Type serviceType)
		{
			ServiceContainer services = ServiceContainer;
			lock(services)
			{
				services.RemoveService(serviceType);
			}
		}

		/// <summary>
		/// Adds the specified service to the service container, specifying whether the service can be promoted to parent service containers.
		/// </summary>
		/// <param name="serviceType">A Type that represents the type of service that you want to add.</param>
		/// <param name="callback">A ServiceCreatorCallback object that can instantiate the specified service type.</param>
		/// <param name="promote">true to promote this request to any parent service containers; otherwise, false.</param>
		public void AddService(Type serviceType, ServiceCreatorCallback callback, bool promote)
		{
			ServiceContainer services = ServiceContainer;
			lock(services)
			{
				services.AddService(serviceType, callback, promote);
			}
		}

		/// <summary>
		/// Adds the specified service to the service container.
		/// </summary>
		/// <param name="serviceType">The type of service to add.</param>
		/// <param name="callback">The callback method to use when the service is created.</param>
		public void AddService(Type serviceType, ServiceCreatorCallback callback)
		{
			ServiceContainer services = ServiceContainer;
			lock(services)
			{
				services.AddService(serviceType, callback);
			}
		}

		/// <summary>
		/// Adds the specified service instance to the service container, specifying whether the service can be promoted to parent service containers.
		/// </summary>
		/// <param name="serviceType">The type of service to add.</param>
		/// <param name="serviceInstance">The instance of the service implementation.</param>
		/// <param name="promote">true to promote this request to any parent service containers; otherwise, false.</param>
		public void AddService(Type serviceType, object serviceInstance, bool promote)
		{
			ServiceContainer services = ServiceContainer;
			lock(services)
			{
				services.AddService(serviceType, serviceInstance, promote);
			}
		}

		/// <summary>
		/// Adds the specified service to the service container.
		/// </summary>
		/// <param name="serviceType">A Type that represents the type of service that you want to add.</param>
		/// <param name="serviceInstance">An instance of the service type to add.</param>
		public void AddService(Type serviceType, object serviceInstance)
		{
			ServiceContainer services = ServiceContainer;
			lock(services)
			{
				services.AddService(serviceType, serviceInstance);
			}
		}

		/// <summary>
		/// Gets the service container for this framework instance.
		/// </summary>
		internal ServiceContainer ServiceContainer
		{
			get
			{
				return _services;
			}
		}

		#endregion

		/// <summary>
		/// Handles actions required for composite class loading.
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="e">The event arguments.</param>
		private void OnMetaClassAdded(object sender, MetaClassEventArgs e)
		{
			ClassReflector reflector = new ClassReflector(e.MetaClass.Type);
			Attributes.ManagedClassAttribute mca = (Attributes.ManagedClassAttribute)reflector.GetAttribute(typeof(Attributes.ManagedClassAttribute));
			//If type of class we are creating does not require a class-management-framework structure, we skip loading phase for these types.
			if (mca != null && mca.Application != null)
			{
				// This can create the managing application, which can in turn raise MetaClassAdded
				// on another context again.
				Application application = this.GetApplication(mca.Application);
				if (!e.CompositeMetaClass)
				{
					// The pending check keeps the meta-class from being created twice while its
					// creation is already under way.
					if(!application.GetIsCreationOfMetaClassPending(e.MetaClass.Type))
						application.GetMetaClass(e.MetaClass.Type);
				}
				else
				{
					// A composite meta-class is wrapped here, and the instance is not kept because
					// the constructor is called only for its side effects.
					new PersistentMetaClass(application, reflector, e.MetaClass);
				}
			}
		}

		#region Class-Scope Variables

		/// <summary>
		/// This static map goes from Thread to ApplicationSpace, and every access to it happens
		/// under a lock on the map.
		/// </summary>
		private static Hashtable _spaces = new Hashtable();

		#endregion
	}
}
