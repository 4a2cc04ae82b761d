/*
 * Runs SQL against an ADO.NET connection that a subclass opens in DoConnect, and hands out
 * inserters, deletors and updaters that share that connection and its current transaction. Init
 * sets up AdapterMain and creates the Capabilities that Inserter reads; Connect stores the
 * connection and installs the shared type converter. Queries build their SQL and positional @Var_n
 * parameters through the criterion builder, run inside whatever transaction BeginTransaction
 * stored, and route failures through EvalException, which turns them into the adapter's own
 * exception types. Commit and Rollback dispose the command cache before ending the transaction.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Quavito.Eva.Core.Persistence;
using Quavito.Eva.Core.Persistence.Common;
using Quavito.Eva.Core.Persistence.Criterions;
using Quavito.Eva.Core.Persistence.DbAdapter.AdoTemplate;
using Quavito.Eva.Core.Persistence.DbAdapter.PatchService;
using Quavito.Services;
using Quavito.Services.Exceptions;
using Quavito.Services.Tracing;

namespace Quavito.Eva.Core.Persistence.DbAdapter.AdoTemplate
{
	public abstract class Connection : IConnectionEx, IConnection
	{
		private const string TracePrefix = "Persistence.DbAdapter.Ado.Connection";
		/// <summary>
		/// Static, so every Connection instance shares one converter; each Connect replaces it
		/// through PostConnect, and HostVariableContainer reads it through StaticTypeConverter.
		/// </summary>
		static private TypeConverter _typeConverter;
		private readonly CommandCache _commandCache;
		private Capabilities _capabilities;
		private IDbTransaction _dbTransaction = null;
		private IDbConnection _dbConnection = null;
		/// <summary>
		/// One builder instance serves every query on this connection, so per-query state such as
		/// ResultIsEmpty must be reset before each build.
		/// </summary>
		private CriterionBuilder _builder = new SqlCriterionBuilder();
		private string _connectString = null;

		public Connection()
		{
			using ( new ScopeTrace( AdapterTraces.Adapter.TraceVerbose, TracePrefix ) )
			{
				_commandCache = new CommandCache(this);
			}
		}

		/// <summary>
		/// _capabilities is cleared first so that a failure during setup leaves it null.
		/// AdapterMain is initialised before the capabilities are created and then initialised from
		/// the same values. CreateCapabilities is the hook a subclass overrides.
		/// </summary>
		Capabilities IConnection.Init(NameValueCollection valueCollection)
		{
			_capabilities = null;
			using (new ScopeTrace(AdapterTraces.Adapter.TraceVerbose, "Persistence.DbAdapter.Ado.Connection.Init"))
			{
				AdapterMain.InitAdatper(valueCollection);
				_capabilities = CreateCapabilities();
				_capabilities.TraceCapabilities("Created capabilities:");
				_capabilities.Init(valueCollection);
				_capabilities.TraceCapabilities("Capabilities after init capabilities.Init(valueCollection):");
			}
			return _capabilities;
		}

		protected virtual Capabilities CreateCapabilities()
		{
			return new Capabilities();
		}		
		
		public AdapterConfig Configuration
		{
			get { return AdapterMain.Configuration; }
		}

		public void SqlNoneQuery(string command, IRemoteSQLHostVariableContainer hostvariables, bool suppressException)
		{
			if (AdapterTraces.DbAccess.TraceInfo)
				AdapterTraces.DbAccess.WriteLine("SqlNoneQuery: " + command);

			IDbCommand sqlCommand = _dbConnection.CreateCommand();
			// A negative configured timeout leaves the provider's default in place.
			if (AdapterMain.Configuration.CommandTimeoutInSeconds >= 0)
				sqlCommand.CommandTimeout = AdapterMain.Configuration.CommandTimeoutInSeconds;
			sqlCommand.Transaction = this.DbTransaction;

			StreamTo(hostvariables, sqlCommand);
			sqlCommand.CommandText = command;

			try 
			{
				sqlCommand.ExecuteNonQuery();
			}
			catch(System.Exception ex)
			{
				if (suppressException)
				{
					if (AdapterTraces.Adapter.TraceVerbose)
						GomaTrace.TraceError(string.Empty, ex);
				}
				else
					EvalException(ex, null, command, null);
			}
		}

		public ArrayList SqlQuery(string command, IRemoteSQLHostVariableContainer hostvariables)
		{
			if (AdapterTraces.DbAccess.TraceInfo)
				AdapterTraces.DbAccess.WriteLine("SqlQuery:  " + command);

			ArrayList resultArray = new ArrayList();

			IDbCommand sqlCommand = _dbConnection.CreateCommand();
			if (AdapterMain.Configuration.SelectCommandTimeoutInSeconds >= 0)
				sqlCommand.CommandTimeout = AdapterMain.Configuration.SelectCommandTimeoutInSeconds;
			sqlCommand.Transaction = this.DbTransaction;

			StreamTo(hostvariables, sqlCommand);
			sqlCommand.CommandText = command;
			// There is no try/catch here, so provider errors propagate unwrapped. The reader is
			// cast to SqlDataReader, so this path needs a SqlClient-backed connection. Each result
			// row is stored as an object[] in column order.
			SqlDataReader dataReader = sqlCommand.ExecuteReader() as SqlDataReader;
			while(fillData(resultArray, dataReader)){}
			dataReader.Close();
			return resultArray;
		}

		/// <summary>
		/// Reads one row and returns false once the reader is exhausted, which ends SqlQuery's
		/// loop. DBNull values become plain null in the stored array.
		/// </summary>
		private bool fillData(ArrayList arrayList, SqlDataReader dataReader)
		{
			bool retval = false;
			if (dataReader.Read())
			{
				object[] values = new object[dataReader.FieldCount];
				int columnNumber = 0;
				for (int i = 0; i < dataReader.FieldCount; i++)
				{
					values[i] = dataReader[columnNumber];
					columnNumber += 1;
					if (values[i] == DBNull.Value)
						values[i] = null;
				}
				arrayList.Add(values.Clone());
				retval = true;
			}
			return retval;
		}

		private void StreamTo(IRemoteSQLHostVariableContainer hostvariables, IDbCommand sqlCommand)
		{			
			SqlCommand sqlClientCommand = sqlCommand as SqlCommand;
			for(int i = 0; i < hostvariables.Count; i++)
			{
				string varName = "@Var_" + (i + 1);
				object varValue = hostvariables.Value(i);
				if (AdapterTraces.Adapter.TraceVerbose)
					AdapterTraces.Adapter.WriteLine(varName + " = " + varValue.ToString());
				sqlClientCommand.Parameters.Add(varName, varValue);
			}
		}

		virtual public IInserter CreateInserter(ITable table, ICollection insertColumns)
		{
			return _commandCache.GetCreateInserter(table, insertColumns);
		}

		virtual public IDeletor CreateDeletor(ITable table, QueryElement whereClauses)
		{
			return _commandCache.GetCreateDeletor(table, whereClauses);
		}

		/// <summary>
		/// Unlike inserters and deletors, updaters do not come from the command cache; each call
		/// builds a new one.
		/// </summary>
		virtual public IUpdater CreateUpdater(ITable table)
		{
			return new Updater(this, table);
		}

		public virtual IQueryResult ExecuteFunctionQuery(FunctionQuery query)
		{
			IQueryResult result = null;
			string sql = null;
			try
			{
				IDbCommand sqlCommand = _dbConnection.CreateCommand();
				if (AdapterMain.Configuration.SelectCommandTimeoutInSeconds >= 0)
					sqlCommand.CommandTimeout = AdapterMain.Configuration.SelectCommandTimeoutInSeconds;
                CriterionBuilder builder = this.Builder;
			    // The builder is shared, so a true flag from an earlier empty query would
			    // otherwise suppress this one.
			    builder.ResultIsEmpty = false;
				sql = buildFunctionQuery(query,sqlCommand,builder);
				// When the builder decides the criterion can match nothing, no SQL runs and
				// QueryResult receives a null reader in place of a result set.
				if (builder.ResultIsEmpty == false)
				{
					sqlCommand.CommandText = sql;
					if (AdapterTraces.DbAccess.TraceInfo)
						AdapterTraces.DbAccess.WriteLine(sql);
					sqlCommand.Transaction =_dbTransaction;
					IDataReader sqlResult = sqlCommand.ExecuteReader();
					result = new QueryResult(this,query,sqlResult);
				}
				else
				{
					result = new QueryResult(this,query,null);
				}
			}
			catch(System.Exception ex)
			{
				// sql is still null here if the failure happened before the query text was built.
				EvalException(ex, null, sql, null);
			}
			return result;
		}


		/// <summary>
		/// Same flow as ExecuteFunctionQuery, except that the statement comes from the builder's
		/// BuildSelect.
		/// </summary>
		public virtual IQueryResult ExecuteQuery(BaseQuery query)
		{
			string sql = null;
			IQueryResult result = null;
			try
			{
				IDbCommand sqlCommand = _dbConnection.CreateCommand();
				if (AdapterMain.Configuration.SelectCommandTimeoutInSeconds >= 0)
					sqlCommand.CommandTimeout = AdapterMain.Configuration.SelectCommandTimeoutInSeconds;
                CriterionBuilder builder = this.Builder;
                builder.ResultIsEmpty = false;
                sql = buildQuery(query, sqlCommand,builder);
			    if (builder.ResultIsEmpty == false)
				{					
					sqlCommand.CommandText = sql;
					if (AdapterTraces.DbAccess.TraceInfo)
						AdapterTraces.DbAccess.WriteLine(sql);
					sqlCommand.Transaction =_dbTransaction;
					IDataReader sqlResult = sqlCommand.ExecuteReader();
					result = new QueryResult(this,query,sqlResult);
				}
				else
				{
					result = new QueryResult(this,query,null);
				}
			}
			catch(System.Exception ex)
			{
				EvalException(ex, null, sql, null);
			}
			return result;
		}

		/// <summary>
		/// Runs raw SQL with no host variables. Suppressed failures are written to the trace as
		/// exception type, message and stack trace.
		/// </summary>
		public virtual void Execute(string commandString,bool suppressException)
		{
			IDbCommand sqlCommand = _dbConnection.CreateCommand();
			sqlCommand.CommandText = commandString;
			if (AdapterMain.Configuration.CommandTimeoutInSeconds >= 0)
				sqlCommand.CommandTimeout = AdapterMain.Configuration.CommandTimeoutInSeconds;
			if (AdapterTraces.DbAccess.TraceVerbose)
				AdapterTraces.DbAccess.WriteLine(commandString);
			try
			{
				sqlCommand.Transaction =_dbTransaction;
				sqlCommand.ExecuteNonQuery();
			}
			catch(System.Exception ex)
			{
				if (suppressException)
				{
					QuavitoTrace.WriteLine("Exception: " + ex.GetType().ToString(), AdapterTraces.Adapter.Category);
					QuavitoTrace.WriteLine(ex.Message,  AdapterTraces.Adapter.Category);
					QuavitoTrace.WriteLine(ex.StackTrace,  AdapterTraces.Adapter.Category);
				}
				else
				{
					EvalException(ex, null, commandString, null);
				}
			}
		}

		void IConnection.Connect(string connectString)
		{
			using (new ScopeTrace(AdapterTraces.Adapter.TraceVerbose, "Persistence.DbAdapter.Ado.Connection.Connect"))
			{
				try
				{
					if (AdapterTraces.Adapter.TraceVerbose)
						AdapterTraces.Adapter.WriteLine("Connect");
					// The connect string is recorded and PostConnect runs only after DoConnect
					// succeeds.
					_dbConnection = DoConnect(connectString);
					_connectString = connectString;
					PostConnect();
				}
				catch (System.Exception ex)
				{
					// Clearing the field makes Connected report false after a failed connect.
					_dbConnection = null;
					EvalException(ex, null, "Connect", null);
				}
			}
		}

		/// <summary>
		/// Because the converter field is static, replacing it here affects every Connection
		/// instance, not only this one.
		/// </summary>
		virtual protected void PostConnect()
		{
			TypeConverter = new TypeConverter();
		}

	    protected abstract IDbConnection DoConnect(string connectString);

	    /// <summary>
	    /// Errors from Close are swallowed, and the finally block nulls the connection either way,
	    /// so Connected becomes false. The transaction field is not touched.
	    /// </summary>
	    void IConnection.Disconnect()
		{
			using (new ScopeTrace(AdapterTraces.Adapter.TraceVerbose, "Persistence.DbAdapter.Ado.Connection.Connect"))
			{
				if (_dbConnection != null)
				{
					try
					{
						if (AdapterTraces.Connection.TraceVerbose)
							AdapterTraces.Connection.WriteLine("Disconnect");

						_dbConnection.Close();
					}
					catch(System.Exception)
					{
					}
					finally
					{
						_dbConnection = null;
					}
				}
			}
		}


		protected internal TypeConverter TypeConverter
		{
			get { return _typeConverter; }
			set { _typeConverter = value; }
		}

		static internal TypeConverter StaticTypeConverter
		{
			get { return _typeConverter; }
		}

		/// <summary>
		/// readOnly appears only in the trace text. The isolation level comes from configuration.
		/// Only one transaction is held; commands created afterwards pick it up through
		/// DbTransaction.
		/// </summary>
		virtual public void BeginTransaction(bool readOnly)
		{
			try
			{
				if (AdapterTraces.Transaction.TraceVerbose)
					AdapterTraces.Transaction.WriteLine("BeginTransaction (" + readOnly + ", with isolation level: "
						+ AdapterMain.Configuration.TransactionIsolationLevel + " ) (" + DateTime.Now.ToString() + ")");

				_dbTransaction = _dbConnection.BeginTransaction(AdapterMain.Configuration.TransactionIsolationLevel);
			}
			catch(System.Exception ex)
			{
				EvalException(ex, null, "BeginTransaction", null);
			}
		}

		virtual public void Rollback()
		{
			try
			{
				if (AdapterTraces.Transaction.TraceVerbose)
					AdapterTraces.Transaction.WriteLine("Rollback (" + DateTime.Now.ToString() + ")");

				// The command cache is disposed before the rollback. Every exception in this
				// method is swallowed, and the transaction field is cleared in finally regardless.
				_commandCache.Dispose();
				if (_dbTransaction != null)
				{
					_dbTransaction.Rollback();
					_dbTransaction.Dispose();
				}
			}
			catch(System.Exception)
			{
			}
			finally
			{
				_dbTransaction = null;
			}
		}

		/// <summary>
		/// Unlike Rollback, failures are rethrown through EvalException, and _dbTransaction is
		/// cleared only after a successful commit.
		/// </summary>
		virtual public void Commit()
		{
			try
			{
				if (AdapterTraces.Transaction.TraceVerbose)
					AdapterTraces.Transaction.WriteLine("Commit (" + DateTime.Now.ToString() + ")");

				_commandCache.Dispose();
				if (_dbTransaction != null)
				{
					_dbTransaction.Commit();
					_dbTransaction.Dispose();
					_dbTransaction = null;
				}
			}
			catch(System.Exception ex)
			{
				EvalException(ex, null, "Commit", null);
			}
		}

		bool IConnection.Connected
		{
			get
			{
				return _dbConnection != null;
			}
		}

		/// <summary>
		/// Example: Min on A and Count on B over table T produce "SELECT min(A), count(B) FROM T",
		/// followed by any criterion text. Any other function value writes nothing for that column.
		/// </summary>
		internal string buildFunctionQuery(FunctionQuery query,IDbCommand sqlCommand,CriterionBuilder criterionBuilder)
		{
			StringBuilder sqlCommandString = new StringBuilder();

			query.SelectColumns();
			bool first = false;

			if (AdapterTraces.DbAccess.TraceVerbose)
				AdapterTraces.DbAccess.WriteLine("Persistence.DbAdapter.Ado.Connection.buildFunctionQuery");

			sqlCommandString.Append("SELECT ");
			foreach(FunctionQueryColumn dataFunction in query.FunctionColumns)
			{
				// Despite its name, first becomes true once a column has been written, so the
				// comma goes before every later column.
				if (first == true)
					sqlCommandString.Append(", ");
				switch(dataFunction.QueryFunction)
				{
					case QueryFunction.Min:
						sqlCommandString.Append("min(" + dataFunction.MetaField.Name +")");
						first = true;
						break;
					case QueryFunction.Max:
						sqlCommandString.Append("max(" + dataFunction.MetaField.Name +")");
						first = true;
						break;		
					case QueryFunction.Sum:
						sqlCommandString.Append("sum(" + dataFunction.MetaField.Name +")");
						first = true;
						break;
					case QueryFunction.Count:
						sqlCommandString.Append("count(" + dataFunction.MetaField.Name +")");
						first = true;
						break;
				}
			}
			sqlCommandString.Append(" FROM ");
			sqlCommandString.Append(query.Table.Name);
			// The criterion text is appended directly after the table name with no separator, and
			// its host variables are added to sqlCommand as @Var_n parameters.
			if(query.Criterion != null)
			{
				sqlCommandString.Append (criterionBuilder.Build(query.Criterion, new HostVariableContainer(sqlCommand)));
			}
			
			return sqlCommandString.ToString();
		}


		/// <summary>
		/// The SQL is built through this.Builder; ExecuteQuery passes that same instance as
		/// criterionBuilder.
		/// </summary>
		internal string buildQuery(BaseQuery baseQuery,IDbCommand sqlCommand, CriterionBuilder criterionBuilder)
		{			
			return this.Builder.BuildSelect(baseQuery, new HostVariableContainer(sqlCommand));
		}
   
      /// <summary>
      /// DbConnection of derived specialized architecture,
      /// for instance Ads spezific AdsConnection
      /// </summary>
      public IDbConnection DbConnection
      {
         get
         {
            return _dbConnection;
         }
      }

      public IDbTransaction DbTransaction
      {
         get
         {
            return _dbTransaction; 
         }
      }

      public virtual CriterionBuilder Builder
      {
         get
         {
            return _builder;
         }
      }

      internal Capabilities Capabilities
      {
         get { return _capabilities; }
      }

	  /// <summary>
	  /// byte[], Guid and TimeSpan are checked first because their TypeCode is Object. Any type not
	  /// listed maps to DbType.Object.
	  /// </summary>
	  static internal DbType SystemToDbType(Type systemType)
      {
         DbType result = DbType.Object;
         if (systemType == typeof(byte[]))
            result = DbType.Binary;
         else if (systemType == typeof(Guid))
            result = DbType.Guid;
         else if (systemType == typeof(TimeSpan))
            result = DbType.Time;
         else
         {
            // Example: typeof(int) gives TypeCode.Int32 and so DbType.Int32, while typeof(float)
            // gives TypeCode.Single, which has no case and stays DbType.Object.
            switch(Type.GetTypeCode(systemType))
            {
               case TypeCode.Boolean: result = DbType.Boolean; break;
               case TypeCode.Byte: result = DbType.Byte; break;
               case TypeCode.DateTime: result = DbType.DateTime; break;
               case TypeCode.Decimal: result = DbType.Decimal; break;
               case TypeCode.Double: result = DbType.Double; break;
               case TypeCode.Int16: result = DbType.Int16; break;
               case TypeCode.Int32: result = DbType.Int32; break;
               case TypeCode.Int64: result = DbType.Int64; break;
               case TypeCode.String: result = DbType.String; break;
             } 
           }
  
         return result;

      }

      virtual public IPatchService GetPatchService()
      {
         return new PatchService.PatchService(this);
      }

	  /// <summary>
	  /// This implementation always throws. currentRow and sqlCommand are accepted but unused here.
	  /// The original exception is kept as InnerException, and Inserter's duplicate-key check
	  /// depends on that.
	  /// </summary>
	  virtual public void EvalException(System.Exception ex, IRow currentRow, string command, IDbCommand sqlCommand)
	  {

		  using (ScopeTrace trace = new ScopeTrace(AdapterTraces.Adapter.TraceVerbose, "Persistence.DbAdapter.Ado.ConnectionConvertToGOMAException(System.Exception)"))
		  {
			  Exception goma;
			  string message = null;

			  // A thread abort is reported as a lost connection with Number 4. Every other error
			  // becomes Number 1 with an "Error: " prefix; both are marked Technical.
			  if (ex is System.Threading.ThreadAbortException)
			  {
				  goma = new ConnectionLostException("Connection lost", ex);
				  goma.ExceptionType = ExceptionType.Technical;
				  goma.Number = 4;
			  }
			  else
			  {
				  // message is always null at this point, so it always comes from ex.
				  if ((message == null) || (message == ""))
					  message = ex.Message;
				  goma = new Exception("Error: " + message, ex);
				  goma.Number = 1;
					goma.ExceptionType = Quavito.Services.Exceptions.ExceptionType.Technical;
				  trace.WriteLine("Exception: " + goma);
			  }

			  throw goma;
		  }
	  }
	}
}
