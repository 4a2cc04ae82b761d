using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using Finisar.SQLite;

namespace DBDumpLib
{
	public class DumpDB
	{
		public string Currenttable;

		public int Progress = 0;
		public int todo = 0;

		#region attributes
		private string mUsername = null;
		private string mPassword = null;
		private string mHost = null;
		private string mDatabase = null;
		private DatabaseType mDbtype;
        #endregion attributes

		#region properties
        /// <summary>
        /// The Username to be used in connection-string 
        /// </summary>
        public string Username
		{
			get
			{
				return mUsername;
			}
			set
			{
				mUsername = value;
				// Changing any connection setting drops the cached connections so the next call
				// builds one from the new values; the old connection is not closed here.
				sqlConnection = null;
				sqlliteConnection = null;
			}
		}

        /// <summary>
        /// The Password to be used in connection-string 
        /// </summary>
        public string Password
		{
			get
			{
				return mPassword;
			}
			set
			{
				mPassword = value;
				sqlConnection = null;
				sqlliteConnection = null;
			}
		}

        /// <summary>
        /// The Host to be used in connection-string 
        /// </summary>
        public string Host
		{
			get
			{
				return mHost;
			}
			set
			{
				mHost = value;
				sqlConnection = null;
				sqlliteConnection = null;
			}
		}

        /// <summary>
        /// The database-name to be used in connection-string
        /// </summary>
        public string Database
		{
			get
			{
				return mDatabase;
			}
			set
			{
				mDatabase = value;
				sqlConnection = null;
				sqlliteConnection = null;
			}
		}
		/// <summary>
        /// enum of supported databasetypes
        /// </summary>
		public enum DatabaseType
		{
			MSSQL = 0,
			SQLite = 1
		}

        /// <summary>
        /// the currently configured database-type 
        /// </summary>
		public DatabaseType DatabaseTyp
		{
			get
			{
				return mDbtype;
			}
			set
			{
				mDbtype = value;
				sqlConnection = null;
				sqlliteConnection = null;
			}
		}
        #endregion properties 


        #region c'tors

        public DumpDB(DatabaseType Dbtyp)
		{
			mDbtype = Dbtyp;
		}

		public DumpDB(DatabaseType Dbtyp, string Database, string Host, string Username, string Password)
		{
			mUsername = Username;
			mPassword = Password;
			mDatabase = Database;
			mHost = Host;

			mDbtype = Dbtyp;
		}
        #endregion c'tors


        #region getters

        /// <summary>
        /// Connectionstring-generator
        /// </summary>
        public string GetConnectionString(DatabaseType Type, string Database, string Host, string Username, string Password)
		{
			if (Type == DatabaseType.MSSQL)
			{
				// Integrated security is used when no username is given; null and empty are
				// treated alike.
				string s = "data source=" + Host + ";initial catalog=" + Database;
				if ((Username != null) && (Username != string.Empty))
				{
					s = s + ";user id=" + Username + ";password=" + Password;
				}
				else
				{
					s = s + ";integrated security=SSPI;";
				}
				return s;

			}
			else if (Type == DatabaseType.SQLite)
			{
				// For SQLite the Host value holds the database file path; Database, Username and
				// Password are ignored. New=False expects the file to exist already.
				return "Data Source=" + Host +  ";New=False;Compress=False;Version=3";
			}
			// Unknown types yield an empty string, which later fails when the connection is
			// opened.
			return string.Empty;
		}
		
		/// <summary>
        /// Loads a stored dump into the configure sqllite-database
        /// </summary>
        /// <param name="Dumppath">Path to the directory containing the dumps infos</param>
        public void WriteDumpToSQLiteDB(string Dumppath)
		{
			if (DatabaseTyp != DatabaseType.SQLite)
			{
				throw new Exception("Please configure SQLLite-Connection");
			}

			
			ArrayList Tables = new ArrayList();
			Tables.AddRange(Directory.GetFiles(Dumppath,"*.xml"));

			if (sqlliteConnection == null)
			{
				this.CreateSQLConnection(this.GetConnectionString(this.DatabaseTyp,mDatabase,mHost,mUsername,mPassword),this.DatabaseTyp);
			}
			if (sqlliteConnection.State != ConnectionState.Open)
			{
				sqlliteConnection.Open();
			}


			todo = Tables.Count;
			Progress = 0;
			foreach (string Tablepath in Tables)
			{
				Progress++;
				Currenttable = Tablepath;
				// The table name is taken from the file name, so each dump file must be named
				// after its table, as WriteTableContent writes it.
				string Tablename = Path.GetFileNameWithoutExtension(Tablepath);
				SQLiteDataAdapter sqlAdapter = new SQLiteDataAdapter("Select * from " + QuoteTableName(Tablename) ,sqlliteConnection);
				
				//update
				DataSet originalTable = new DataSet();
				DataSet XMLTable = new DataSet();

				//deleted all rows
				sqlAdapter.Fill(originalTable,Tablename);
				// Row count is captured before deleting; Delete marks rows but keeps them in the
				// collection, so indexes stay valid.
				int rows = originalTable.Tables[0].Rows.Count;
				for (int i = 0; i<rows ; i++)
				{
					originalTable.Tables[0].Rows[i].Delete();
				}

				//map commands
				SQLiteCommandBuilder sqlCommBui = new SQLiteCommandBuilder(sqlAdapter);
                
				IDbCommand insert = sqlCommBui.GetInsertCommand();
				IDbCommand update = sqlCommBui.GetUpdateCommand();
				IDbCommand delete = sqlCommBui.GetDeleteCommand();

				// The generated commands are copied as fresh SQLiteCommand objects bound to the
				// open connection, taking only the builder's command text.
				sqlAdapter.UpdateCommand = new SQLiteCommand(update.CommandText, sqlliteConnection);
				sqlAdapter.InsertCommand = new SQLiteCommand(insert.CommandText, sqlliteConnection);
				sqlAdapter.DeleteCommand = new SQLiteCommand(delete.CommandText,sqlliteConnection);

				// Runs the deletes before inserting; the command builder needs a primary key on
				// the table to build the delete command, otherwise this throws.
				sqlAdapter.Update(originalTable,Tablename);
				//rows should be deleted

				XMLTable.ReadXml(Path.Combine(Dumppath,Tablename + ".xml"), XmlReadMode.Auto);

				// The XML columns are copied positionally through ItemArray, so the dump file's
				// column order must match the table's column order; an extra or missing column
				// makes the assignment fail.
				for(int i = 0;i<XMLTable.Tables[0].Rows.Count; i++)
				{
					//create new row
					DataRow newdRow = originalTable.Tables[0].NewRow();

					//begin edit
					newdRow.BeginEdit();
					//copy values from xml to newrow
					newdRow.ItemArray = XMLTable.Tables[0].Rows[i].ItemArray;

					newdRow.EndEdit();
					originalTable.Tables[0].Rows.Add(newdRow);
				}

				// Sends the newly added rows as inserts; deleted rows were already accepted by the
				// earlier Update, so they are not sent again.
				sqlAdapter.Update(originalTable,Tablename);
			}
		}


		/// <summary>
        /// Loads a stored dump into the configured MS-SQL-database
        /// </summary>
        /// <param name="Dumppath">Path to the directory containing the dumps infos</param>
        public void WriteDumpToMSSQLDB(string Dumppath)
		{
			if (DatabaseTyp != DatabaseType.MSSQL)
			{
				throw new Exception("Please configure MSSQL-Connection");
			}

			ArrayList Tables = new ArrayList();
			Tables.AddRange(Directory.GetFiles(Dumppath,"*.xml"));
			
			if (sqlConnection == null)
			{
				this.CreateSQLConnection(this.GetConnectionString(this.DatabaseTyp,mDatabase,mHost,mUsername,mPassword), this.DatabaseTyp);
			}
			if (sqlConnection.State != ConnectionState.Open)
			{
				sqlConnection.Open();
			}
			
			Progress = 0;
			todo = Tables.Count;
            
			foreach (string Tablepath in Tables)
			{
				Progress++;
				Currenttable = Tablepath;
				string Tablename = Path.GetFileNameWithoutExtension(Tablepath);
				SqlDataAdapter sqlAdapter = new SqlDataAdapter("Select * from " + QuoteTableName(Tablename) ,sqlConnection);
				
				//update
				DataSet originalTable = new DataSet();
				DataSet XMLTable = new DataSet();

				//deleted all rows
				sqlAdapter.Fill(originalTable,Tablename);
				int rows = originalTable.Tables[0].Rows.Count;
				for (int i = 0; i<rows ; i++)
				{
					originalTable.Tables[0].Rows[i].Delete();
				}

				//map commands
				SqlCommandBuilder sqlCommBui = new SqlCommandBuilder(sqlAdapter);
				
				sqlAdapter.UpdateCommand = sqlCommBui.GetUpdateCommand();
				sqlAdapter.InsertCommand = sqlCommBui.GetInsertCommand();
				sqlAdapter.DeleteCommand = sqlCommBui.GetDeleteCommand();

				// This first Update only sends the deletes, so the table is emptied before any
				// dumped rows are inserted; a failure part way leaves the table partly emptied.
				sqlAdapter.Update(originalTable,Tablename);
				//rows should be deleted

				XMLTable.ReadXml(Path.Combine(Dumppath,Tablename + ".xml"), XmlReadMode.Auto);

				for(int i = 0;i<XMLTable.Tables[0].Rows.Count; i++)
				{
					//create new row
					DataRow newdRow = XMLTable.Tables[0].NewRow();

					//begin edit
					newdRow.BeginEdit();
					//copy values from xml to newrow
					
					foreach (DataColumn datacolumn in XMLTable.Tables[0].Columns)
					{
						//Get Cell Type 
						SqlParameter foundParameter = new SqlParameter();
						// The GUID check uses the update command's parameters as the type source;
						// a column with no matching parameter leaves foundParameter with an empty
						// name.
						foreach (SqlParameter param in sqlAdapter.UpdateCommand.Parameters)
						{
							if (param.SourceColumn == datacolumn.ColumnName)
								foundParameter = param;
						}
	
						//create new guid if
						//  - xmlValue is not null
						//  - nothing convert needed when tpye is string
						if 	(sqlAdapter.UpdateCommand.Parameters[foundParameter.ParameterName].DbType == DbType.Guid && XMLTable.Tables[0].Rows[i][datacolumn].ToString() != string.Empty)
						{
							newdRow[datacolumn] = new Guid(XMLTable.Tables[0].Rows[i][datacolumn].ToString());
						}
						else
						{
							newdRow[datacolumn] = XMLTable.Tables[0].Rows[i][datacolumn];
						}
					}

					newdRow.EndEdit();
					DataRow targetRow = originalTable.Tables[0].NewRow();
					targetRow.ItemArray = newdRow.ItemArray;
					originalTable.Tables[0].Rows.Add(targetRow);
				}

				sqlAdapter.Update(originalTable,Tablename);
			}
		}

	

        /// <summary>
        /// Initialize Type-specific connection object 
        /// </summary>
        /// <param name="ConnectionString">Connectionstring to be used</param>
		private void CreateSQLConnection(string ConnectionString, DatabaseType type)
		{
			if ( type == DatabaseType.MSSQL)
			{
				sqlConnection = new SqlConnection(ConnectionString);
			}
			else if (type == DatabaseType.SQLite)
			{
				sqlliteConnection = new SQLiteConnection(ConnectionString);
			}
		}

        /// <summary>
        /// Quotes a table name as an identifier for the configured database type
        /// </summary>
		private string QuoteTableName(string tablename)
		{
			if (this.DatabaseTyp == DatabaseType.MSSQL)
			{
				// Closing brackets are doubled so a name containing "]" stays one identifier;
				// SQLite names double their quote characters the same way.
				return "[" + tablename.Replace("]", "]]") + "]";
			}
			return "\"" + tablename.Replace("\"", "\"\"") + "\"";
		}
  
        /// <summary>
        /// This function determines which sql-command selects the table-names from the desired databaase type
        /// </summary>
		public string GetTableSelectStatement(DatabaseType Type)
		{
			if (Type == DatabaseType.MSSQL)
			{
				// Only user tables (type 'U') are listed, so system tables are not dumped.
				return "select name from sysobjects where type='U'";
			}
			else if (Type == DatabaseType.SQLite)
			{
				// sqlite_master also lists internal tables such as sqlite_sequence, which are
				// left out of the dump.
				return "Select name from sqlite_master where type = 'table' and substr(name,1,7) <> 'sqlite_'";
			}
			return string.Empty;
		}

        /// <summary>
        /// This function dumps all tables as xml-files
        /// </summary>
        /// <param name="Path">Path where the dump should be saved</param>
		public void WriteDump(string Path)
		{
			// One XML file per table is written, named after the table and overwriting any
			// existing file of that name.
			ArrayList tables = GetTables(this.GetConnectionString(this.DatabaseTyp,Database,Host,Username,Password),this.GetTableSelectStatement(this.DatabaseTyp));
			foreach(string tablename in tables)
			{
				WriteTableContent(tablename, Path);
			}
		}
		/// <summary>
        /// Write XML-Content of one table to configured path
        /// </summary>
		public void WriteTableContent(string tablename, string targetpath)
		{
			SqlDataAdapter SqlAdapter;
			SQLiteDataAdapter SQLiteAdapter;
		    DataSet set=null;
			if (this.DatabaseTyp == DatabaseType.MSSQL)
			{
				if (sqlConnection == null)
				{
					this.CreateSQLConnection(this.GetConnectionString(this.DatabaseTyp,mDatabase,mHost,mUsername,mPassword),this.DatabaseTyp);
				}
				if (sqlConnection.State != ConnectionState.Open)
				{
					sqlConnection.Open();
				}

				SqlAdapter = new SqlDataAdapter("select * from " + QuoteTableName(tablename) ,sqlConnection);
				set = new DataSet(tablename);
				SqlAdapter.Fill(set);
			} 
			else if (this.DatabaseTyp == DatabaseType.SQLite)
			{
				// The SQLite branch creates the cached connection when none exists;
				// the adapter opens and closes it for Fill when it is closed.
				if (sqlliteConnection == null)
				{
					this.CreateSQLConnection(this.GetConnectionString(this.DatabaseTyp,mDatabase,mHost,mUsername,mPassword),this.DatabaseTyp);
				}
				SQLiteAdapter = new SQLiteDataAdapter("Select * from " + QuoteTableName(tablename), sqlliteConnection);

                set = new DataSet(tablename);
				SQLiteAdapter.Fill(set);
			}
			// Writing the schema lets ReadXml with XmlReadMode.Auto restore the column types when
			// the dump is loaded again.
			set.WriteXml(Path.Combine(targetpath,tablename) + ".xml" ,XmlWriteMode.WriteSchema);
		}
		/// <summary>
        /// Return a list of tables
        /// </summary>
		public ArrayList GetTables(string ConnectionString, string TableSelectStatement)
		{
			SqlDataAdapter SqlAdapter;
			SQLiteDataAdapter SQLiteAdapter;
			
			ArrayList tables = new ArrayList();
			DataSet set = new DataSet();
			if (this.DatabaseTyp == DatabaseType.MSSQL)
			{
				if (sqlConnection == null)
				{
					// The connection is only created when none is cached, so a passed connection
					// string is ignored once a connection exists.
					this.CreateSQLConnection(ConnectionString,this.mDbtype);
				}
				
				if (sqlConnection.State != ConnectionState.Open)
				{
					sqlConnection.Open();
				}
				// The query text is fixed here, so the TableSelectStatement argument is not used
				// for either database type.
				SqlAdapter = new SqlDataAdapter("select name from sysobjects where type='U'",sqlConnection);
				SqlAdapter.Fill(set);
			}
			else if (this.DatabaseTyp == DatabaseType.SQLite)
			{
				if (sqlliteConnection == null)
				{
					this.CreateSQLConnection(ConnectionString,this.mDbtype);
				}

				SQLiteAdapter = new SQLiteDataAdapter("Select name from sqlite_master where type = 'table' and substr(name,1,7) <> 'sqlite_'", sqlliteConnection);


				SQLiteAdapter.Fill(set);
			}
			foreach (DataRow row in set.Tables[0].Rows)
			{
				tables.Add(row["name"].ToString());
			}
			return tables;
		}
        #endregion getters

		#region privatefields

		private SqlConnection sqlConnection;
        private SQLiteConnection sqlliteConnection;
        #endregion privatefields
    }
}
