using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.Reflection;

using Quavito.Eva.Core.Persistence.Caching;
using Quavito.Eva.Core.Persistence.Common;
using Quavito.Eva.Core.Persistence.DbAdapter;
using Quavito.Services.Exceptions;

namespace Quavito.Eva.Core.Persistence
{
	/// <summary>
	/// Owns one adapter connection and the contexts attached to it. All contexts share the
	/// connection, so only one db-transaction can be open on it at a time.
	/// </summary>
	public class Session : IDisposable
	{
		private Application _application = null;
		private Capabilities _capabilities;
		private IConnection _connection;
		private readonly string _sessionName;
		private string _connectionString;
		private Context _defaultContext;

		/// <summary>
		/// Default for CascadeClient read by changesets and datasets; true unless changed.
		/// </summary>
		private bool _defaultCascadeClientCascade = true;

		/// <summary>
		/// Identifies the current transaction running at the database
		/// </summary>
		private bool _dbTransactionRunning = false;

		/// <summary>
		/// Object that generates unique keys for objects
		/// </summary>
		private IGenerator _generator = new GuidGenerator();

		private Contexts _contexts = new Contexts();

		/// <summary>
		/// By default the adapter's capabilities decide whether the connection is dropped between
		/// db-transactions (see AutoDisconnect).
		/// </summary>
		private DbConnectionOptionsType _dbConnectionOptions = DbConnectionOptionsType.UseAdapterReconnectOption;

		/// <summary>
		///  Constructor. Creates an application less session.
		///  Just to allow to overload the Goma relevant parts of db
		///  access with an extended framework or access layer.
		/// </summary>
		public Session()
		{
			// Without an application, Close skips removal from an application and Connect must be
			// called by the user.
			_sessionName = "application less";
			_application = null;
		}

		/// <summary>
		///  Internal constructor. To be able to create sessions
		///  only by using the Application object. So the session
		///  never exists without valid application object.
		/// </summary>
		internal Session(Application application, string connectionString, string sessionName, string adapterName)
		{
			_sessionName = sessionName;
			_application = application;
			// Connects at once with the default connection options, since nobody can set
			// DbConnectionOptions before this runs.
			Connect(connectionString, adapterName);
		}

		/// <summary>
		///  Defines the way db-connections will
		///  be used.
		///  
		///  Note:
		///  In most cases the value will only
		///  take effect on next full reconnect!
		/// </summary>
		public DbConnectionOptionsType DbConnectionOptions
		{
			get { return _dbConnectionOptions; }
			set { _dbConnectionOptions = value; }
		}

		/// <summary>
		///  Reconnects the session.
		///  
		///  Note:
		///  Not possible while a db-transaction is running.
		/// </summary>
		public void Reconnect()
		{
			// Locks the same monitor as the db-transaction methods, so a reconnect cannot
			// interleave with begin, commit or rollback.
			lock (this)
			{
				if (_dbTransactionRunning)
				{
					throw new Exception(ExceptionType.Usage, "Reconnect is not possible, while there is an open transaction.");
				}

				// A failed disconnect is only traced; the reconnect still goes ahead with the
				// stored connection string.
				try
				{
					_connection.Disconnect();
				}
				catch (System.Exception ex)
				{
					if (GomaTrace.TraceSwitch.TraceError)
					{
						GomaTrace.WriteLine("Error during reconnect: " + ex.ToString(), GomaTrace.TraceSwitch.Category);
					}
				}

				_connection.Connect(_connectionString);
			}
		}

		/// <summary>
		///  Connect to a database using the configured settings.
		/// </summary>
		public void Connect()
		{
			// Empty values mean: take the adapter name from the application settings, falling back
			// to the default adapter.
			Connect("", "");
		}

		/// <summary>
		///  Connect to a database
		/// </summary>
		/// <param name="connectionString">connection string</param>
		public void Connect(string connectionString)
		{
			Connect(connectionString, "");
		}

		/// <summary>
		///  Connect to a database
		/// </summary>
		/// <param name="connectionString">connection string</param>
		/// <param name="adapterName">database adapter: "Sql", "OleDb" or ?</param>
		public void Connect(string connectionString, string adapterName)
		{
			// Works on a copy of the application settings, so an explicit adapter name affects
			// only this connection.
			NameValueCollection nvc = new NameValueCollection(ConfigurationSettings.AppSettings);
			if (adapterName != null && adapterName != string.Empty)
			{
				nvc["Quavito.Persistence.DbAdapter"] = adapterName;
			}
			Connect(connectionString, nvc);
		}

		/// <summary>
		///  Connect to a database
		/// </summary>
		/// <param name="connectionString">connection string</param>
		/// <param name="valueCollection">list of setting data to be passed to the adapter</param>
		public void Connect(string connectionString, NameValueCollection valueCollection)
		{
			// NOTE: Connection string can be empty, for example
			// to allow to pass connection string in
			// 'connectonString' settings
			if (connectionString == null)
			{
				connectionString = "";
			}

			// Determine database adapter to use
			string adapterName = null;
			object adapName = valueCollection["Quavito.Persistence.DbAdapter"];
			if (adapName != null)
			{
				adapterName = adapName.ToString();
			}
			// If neither the argument nor the settings name an adapter, the MsSql adapter is used.
			if (adapterName == null || adapterName == string.Empty)
			{
				adapterName = "Quavito.Eva.Core.Persistence.DbAdapter.MsSql";
			}

			_connection = DbAdapterFactory.Create(adapterName);
			// Init must run before Connect; it returns the capabilities that AutoDisconnect
			// consults.
			_capabilities = _connection.Init(valueCollection);

			// With DontConnectDuringConnect the first physical connect waits until
			// BeginDbTransaction finds the connection closed.
			if ((_dbConnectionOptions & DbConnectionOptionsType.DontConnectDuringConnect) == 0)
			{
				_connection.Connect(connectionString);
			}

			// May drop the connection right after opening it, depending on the options and the
			// adapter's pooling support.
			AutoDisconnect();

			// Kept for Reconnect and for the lazy connect in BeginDbTransaction.
			_connectionString = connectionString;

			// Every Connect call creates and attaches a new default context.
			_defaultContext = new Context(this, "default context");
			_contexts.Attach(_defaultContext);
		}

		/// <summary>
		/// Starts a new Goma context. Context are used to partition
		/// transactions on a session.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public Context CreateContext(string name)
		{
			Context c = new Context(this, name);
			_contexts.Attach(c);
			return c;
		}
		
		/// <summary>
		/// Close database connection
		/// </summary>
		public void Close()
		{
			// Checks the default context first, then every attached context; any open transaction
			// blocks the close.
			bool running = false;
			if (_defaultContext != null && _defaultContext.Transaction != null)
			{
				running = true;
			}
			else
			{
				foreach(Context context in _contexts)
				{
					if (context.Transaction != null)
					{
						running = true;
						break;
					}
				}
			}

			if (running)
			{
				throw new Exception(
					ExceptionType.InvalidOperation,
					"Session close is not permitted while a transaction is running."
					);
			}

			// Shut down if running
			if (_connection != null)
			{
				// Only ApplicationException from the adapter is swallowed; any other exception
				// escapes before the session leaves its application.
				try
				{
					_connection.Disconnect();
				}
				catch (ApplicationException)
				{
				}
			}
			if (_application != null)
			{
				_application.Remove(this);
				_application = null;
			}

			// Only the default context is detached; contexts made with CreateContext stay
			// attached.
			if (_defaultContext != null)
			{
				_contexts.Detach(_defaultContext);
			}
			_defaultContext = null;
		}

		/// <summary>
		/// Dikonnect database
		/// </summary>
		public void Disconnect()
		{
			this.Close();
		}

		/// <summary>
		/// Closes a database connection
		/// </summary>
		public void Dispose()
		{
			Close();

			if (_defaultContext != null)
				_defaultContext.Dispose();
		}

		/// <summary>
		///  Starts a write transaction
		/// </summary>
		/// <returns>created transaction</returns>
		[Obsolete("Use context method")]
		public Transaction WriteTransaction()
		{
			return _defaultContext.WriteTransaction();
		}

		/// <summary>
		///  Starts a write transaction
		/// </summary>
		/// <param name="openMode">Transaction open mode</param>
		/// <returns>Transaction</returns>
		[Obsolete("Use context method")]
		public Transaction WriteTransaction(TXMode openMode)
		{
			return _defaultContext.WriteTransaction(openMode);
		}

		/// <summary>
		///  Starts a read transaction
		/// </summary>
		/// <returns>created transaction</returns>
		[Obsolete("Use context method")]
		public Transaction ReadTransaction()
		{
			return _defaultContext.ReadTransaction();
		}

		/// <summary>
		///  Starts a read transaction
		/// </summary>
		/// <param name="openMode">Transaction open mode</param>
		/// <returns>Transaction</returns>
		[Obsolete("Use context method")]
		public Transaction ReadTransaction(TXMode openMode)
		{
			return _defaultContext.ReadTransaction(openMode);
		}

		/// <summary>
		///  Starts a read transaction that can be upgraded
		///  to a write transaction
		/// </summary>
		/// <returns>created transaction</returns>
		[Obsolete("Use context method")]
		public Transaction ReadUpgradeableTransaction()
		{
			return _defaultContext.ReadUpgradeableTransaction();
		}

		/// <summary>
		/// Create a new changeset for the session
		/// </summary>
		/// <returns>Changeset</returns>
		[Obsolete("Use context method")]
		public ChangeSet BeginChangeSet()
		{
			return _defaultContext.BeginChangeSet();
		}

		/// <summary>
		/// Global default value for the CascadeClient property.
		/// This is used by changesets and datasets to establish
		/// the default cascade behavior.
		/// </summary>
		public bool DefaultCascadeClientCascade
		{
			get { return _defaultCascadeClientCascade; }
			set { _defaultCascadeClientCascade = value; }
		}

		/// <summary>
		/// Session capabilities retrieved from database adapter
		/// </summary>
		public Capabilities Capabilities
		{
			get { return _capabilities; }
		}

		/// <summary>
		/// List of meta classes, that have been mapped from persistent classes
		/// </summary>
		[Obsolete("Use context property")]
		public MetaClasses Classes
		{
			get { return _defaultContext.Classes; }
		}

		/// <summary>
		/// General access to the generator used to create unique object keys
		/// </summary>
		public IGenerator Generator
		{
			get { return _generator; }
			set { _generator = value; }
		}

		/// <summary>
		/// Gets the transaction within a session
		/// </summary>
		[Obsolete("Use context property")]
		public Transaction Transaction
		{
			get { return _defaultContext.Transaction; }
		}

		public Application Application
		{
			get { return _application; }
		}

		public bool Connected
		{
			get
			{
				// Null before the first Connect, e.g. after the parameterless constructor.
				if (_connection == null)
				{
					return false;
				}
				return _connection.Connected;
			}
		}

		public string ConnectionString
		{
			get { return _connectionString; }
		}

		/// <summary>
		/// Name of the session.
		/// </summary>
		public string Name
		{
			get { return _sessionName; }
		}

		/// <summary>
		/// Gets a set of all contexts belonging to the session.
		/// By default there is at least one context existing,
		/// named "default context", that is always used if no
		/// explicit one is provided to object API methods.
		/// </summary>
		public Contexts Contexts
		{
			get { return _contexts; }
		}

		/// <summary>
		/// Gets the default context created by default.
		/// </summary>
		public Context DefaultContext
		{
			get { return _defaultContext; }
		}

		/// <summary>
		///  Returns the main database adapter connection
		/// 
		///  Note:
		///  This punches a hole in the entire framework. Since
		///  there are only few concrete adapters only this will
		///  work until there are more adapters out there to cover
		///  all different functionality-sets for Goma.
		/// </summary>
		public IConnection Connection
		{
			get { return _connection; }
		}

		public Assembly AdapterAssembly
		{
			get 
			{ 
				if (_connection != null)
				{
					// Null before the first Connect.
					return _connection.GetType().Assembly;
				}
				return null;
			}
		}

		#region DbTransaction management

		internal void BeginDbTransaction(bool readOnly)
		{
			lock (this)
			{
				// Connects lazily, because AutoDisconnect or DontConnectDuringConnect may have
				// left the connection closed.
				if (!_connection.Connected)
				{
					_connection.Connect(_connectionString);
				}

				// One db-transaction per session; a second begin without commit or rollback
				// throws.
				if (_dbTransactionRunning)
				{
					throw new Exception(
						ExceptionType.InvalidOperation,
						"Try to start a db-transaction a second time!"
						);
				}

				_connection.BeginTransaction(readOnly);
				_dbTransactionRunning = true;
			}
		}

		internal bool DbTransactionIsRunning
		{
			get { return _dbTransactionRunning; }
		}

		internal void CommitDbTransaction()
		{
			lock (this)
			{
				if (!_dbTransactionRunning)
				{
					throw new Exception(
						ExceptionType.InvalidOperation,
						"Try to commit db-transaction while no db transaction is running!"
						);
				}

				// The flag is cleared before the adapter call, so the session accepts a new
				// db-transaction even if Commit throws.
				_dbTransactionRunning = false;
				_connection.Commit();
				// Releases the connection after each db-transaction when the options or pooling
				// call for it.
				AutoDisconnect();
			}
		}

		internal void RollbackDbTransaction()
		{
			lock (this)
			{
				if (!_dbTransactionRunning)
				{
					throw new Exception(
						ExceptionType.InvalidOperation,
						"Try to commit db-transaction while no db transaction is running!"
						);
				}

				_dbTransactionRunning = false;
				_connection.Rollback();
				AutoDisconnect();
			}
		}
		#endregion // DbTransaction management

		/// <summary>
		/// DoReconnect always disconnects. Otherwise UseAdapterReconnectOption disconnects only
		/// when the adapter supports connection pooling. With neither flag the connection stays
		/// open.
		/// </summary>
		private void AutoDisconnect()
		{
			if ((_dbConnectionOptions & DbConnectionOptionsType.DoReconnect) ==
				DbConnectionOptionsType.DoReconnect)
			{
				_connection.Disconnect();
			}
			else
			{
				if ((_dbConnectionOptions & DbConnectionOptionsType.UseAdapterReconnectOption) ==
					DbConnectionOptionsType.UseAdapterReconnectOption)
				{
					// Use capabilities system
					if (_capabilities.SupportsConnectionPooling)
					{
						_connection.Disconnect();
					}
				}
			}
		}
	}
}
