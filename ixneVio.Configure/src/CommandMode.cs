/*
 * Sets up the ixneVio database from the command line, without the wizard. The constructor parses
 * the arguments, and Run then works in a fixed order. ConfigureDatabase creates the database in
 * New mode, applies the schema through Updater and opens the application into _app. The root data
 * and the optional template import then work through _app, and the session is logged out.
 * UpdateConfig finally writes the adapter and connection string into the three config files.
 * Failures leave as exceptions; otherwise Run returns 0.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.IO;
using Finisar.SQLite;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;
using ixneVio.Data;
using Quavito.Goma;
using TSWizards;
using Quavito.Eva.Patch;
using Quavito.Collections;
using CommandLine;
using Exception = System.Exception;
using Query = Quavito.Eva.Core.Persistence.Query;


namespace ixneVio.Configure
{
    /// <summary>
    /// Filled by CommandLine.Parser from the field attributes. CmdMode, DbTyp and DbConnectionStr
    /// must be given, and the other two stay null when omitted. Values are compared
    /// case-sensitively later, so 'mssql' hits the unsupported-type exception and 'new' is handled
    /// like an update.
    /// </summary>
    public class Args {
        [Argument(ArgumentType.Required, HelpText = "CommandMode to run: 'New' or 'Update'")]
        public string CmdMode;
        [Argument(ArgumentType.Required, HelpText = "DbType: 'MSSql' or 'SQLite'")]
        public string DbTyp;
        [Argument(ArgumentType.Required, HelpText = "DbConnectionString")]
        public string DbConnectionStr;
        [Argument(ArgumentType.AtMostOnce, HelpText = "Directory for the templates to be imported")]
        public string TemplateDir;
        /// <summary>
        /// Only presence matters: any non-empty value, even 'False', turns silent mode on in the
        /// constructor.
        /// </summary>
        [Argument(ArgumentType.AtMostOnce, HelpText = "SilentMode: 'True' or 'False'")]
        public string SilentMode;
    }

    /// <summary>
    /// Summary description for CommandMode.
    /// </summary>
    class CommandMode
    {
        private Args _args;
        /// <summary>
        /// Relative names, resolved against the current working directory; UpdateConfig creates any
        /// that is missing.
        /// </summary>
        private static string[] _sConfigFiles = new string[] {
                                                            "ixneVio.Service.exe.config",
                                                            "ixneVio.WinClient.exe.config",
                                                            "ixneVio.SampleData.exe.config"
                                                        };
        /// <summary>
        /// Set by ConfigureDatabase and needed by everything Run does after it.
        /// </summary>
        private Data.Application _app;
        private ApplicationSpace _appSpace;
        private bool _silentMode;

        /// <summary>
        /// The ErrorReporter prints parse errors to the console, and a failed parse then throws
        /// with the usage text, so a constructed instance always holds a parsed Args.
        /// </summary>
        public CommandMode(string[] args) {
            CommandLine.Parser parser = new CommandLine.Parser(typeof(Args),
                new CommandLine.ErrorReporter(Console.WriteLine));
            _args = new Args();
            if (!parser.Parse(args, _args))
            {
                throw new Exception(parser.GetUsageString(45));
            }
            this.SilentMode = false;
            if ((_args.SilentMode != null) && (_args.SilentMode != string.Empty))
            {
                this.SilentMode = true;
            }
        }

        /// <summary>
        /// Determines if Configure runs in SilentMode for command mode
        /// </summary>
        public bool SilentMode
        {
            get { return _silentMode; }
            set { _silentMode = value; }
        }
        /// <summary>
        /// Executes the command mode
        /// </summary>
        /// <returns>Exit code</returns>
        public int Run()
        {
            // Must come first: it sets _app and, for SQLite, rewrites _args.DbConnectionStr, which
            // UpdateConfig reads afterwards.
            string adapter = ConfigureDatabase(_args.DbTyp, _args.DbConnectionStr, _args.CmdMode);
            if (_args.CmdMode == "New")
            {
                // Only New mode seeds the root node and admin user.
                CreateNodeAndUser();
            }
            if ((_args.TemplateDir != null) && (_args.TemplateDir != string.Empty))
            {
                TemplateImporter importer = new TemplateImporter(_app);
                importer.ImportTemplates(_args.TemplateDir);
            }
            // The config files are rewritten only after all database work has run; an exception
            // above leaves them untouched.
            _app.Logout();
            UpdateConfig(adapter, _args.DbConnectionStr);
            return 0;
        }
        /// <summary>
        /// Each file is loaded if it exists, otherwise built up from an empty document. The two
        /// appSettings entries are found or appended, their value attributes overwritten, and the
        /// file saved under the same name. The return value is always null.
        /// </summary>
        private string UpdateConfig(string adapter, string connectionString)
        {
            foreach (string file in _sConfigFiles)
            {
                XmlDocument xmlDoc = new XmlDocument();
                if (File.Exists(file))
                {
                    xmlDoc.Load(file);
                }
                XmlNode connectionStringNode = xmlDoc.SelectSingleNode("/configuration/appSettings/add[@key = 'ixneVio.ConnectionString']");
                connectionStringNode = CreateNode(connectionStringNode, "ixneVio.ConnectionString", xmlDoc);
                connectionStringNode.Attributes["value"].Value = connectionString;
                XmlNode adapterNode = xmlDoc.SelectSingleNode("/configuration/appSettings/add[@key = 'ixneVio.ConnectionAdapter']");
                adapterNode = CreateNode(adapterNode, "ixneVio.ConnectionAdapter", xmlDoc);
                adapterNode.Attributes["value"].Value = adapter;
                xmlDoc.Save(file);
            }
            return null;
        }
        /// <summary>
        /// Returns xn unchanged when it is not null. Otherwise it finds or creates configuration
        /// and then appSettings, and appends an add element carrying the key and a placeholder
        /// value. The caller overwrites that value right away. For an empty document, all three
        /// levels are created.
        /// </summary>
        private XmlNode CreateNode(XmlNode xn, string key, XmlDocument xd)
        {
            if (xn == null)
            {
                XmlNode nAppSettings = null;
                xn = xd.SelectSingleNode("/configuration/appSettings");
                if (xn == null)
                {
                    xn = xd.SelectSingleNode("/configuration");
                    if (xn == null)
                    {
                        xn = xd.CreateElement("configuration");
                        xd.AppendChild(xn);
                    }
                    nAppSettings = xd.CreateElement("appSettings");
                    xn.AppendChild(nAppSettings);
                    xn = nAppSettings;
                }
                nAppSettings = xd.CreateElement("add");
                XmlAttribute vKey = xd.CreateAttribute("key");
                vKey.Value = key;
                nAppSettings.Attributes.Append(vKey);
                XmlAttribute vSpace = xd.CreateAttribute("value");
                vSpace.Value = "space_to_be_replaced";
                nAppSettings.Attributes.Append(vSpace);
                xn.AppendChild(nAppSettings);
                xn = nAppSettings;
            }
            return xn;
        }
        /// <summary>
        /// Maps the exact type names to adapter class names and prepares the database through the
        /// matching helper. It then opens an ApplicationSpace with the resulting string and keeps
        /// its Application in _app. Any other type name throws before anything is touched.
        /// </summary>
        private string ConfigureDatabase(string dbTypes, string connectionString, string mode)
        {
            string adapter = string.Empty;
            switch (dbTypes)
            {
                case "MSSql":
                    adapter = "Quavito.Eva.Core.Persistence.DbAdapter.MsSql";
                    ConfigureMSSqlDb(adapter, connectionString, mode);
                    break;
                case "SQLite":
                    // Turns the short key into the provider's: 'Source=app.db;New=True' becomes
                    // 'Data Source=app.db;New=True'.
                    connectionString = connectionString.Replace("Source", "Data Source");
                    adapter = "Quavito.Eva.Core.Persistence.DbAdapter.SqlLite";
                    ConfigureSQLiteDb(adapter, connectionString, mode);
                    // Creation and schema update used the New=True string. Afterwards it is
                    // switched to New=False and stored in _args, so the ApplicationSpace below and
                    // the written config files both get the New=False form.
                    connectionString = connectionString.Replace("New=True", "New=False");
                    _args.DbConnectionStr = connectionString;
                    break;
                default:
                    throw new Exception("DatabaseType " + dbTypes.ToString() + " currently not supported");
            }
            _appSpace = new ApplicationSpace(connectionString, "CommandConfigurator", adapter);
            _app = _appSpace.GetApplication(typeof(ixneVio.Data.Application)) as Data.Application;
            return adapter;
        }
        private void ConfigureMSSqlDb(string adapter, string connectionString, string mode)
        {
            if (mode == "New")
            {
                CreateMSSqlDatabase(connectionString);
            }
            Updater upd = new Updater(adapter, connectionString, "DbSchema.mssql.SQL");
            upd.Update();
        }
        private void ConfigureSQLiteDb(string adapter, string connectionString, string mode)
        {
            if (mode == "New")
            {
                CreateSQLiteDatabase(connectionString);
            }
            Updater upd = new Updater(adapter, connectionString, "DbSchema.sqlite.SQL");
            upd.Update();
        }
        private IDbConnection GetConnection()
        {
            IDbConnection conn = null;
            switch (_args.DbTyp)
            {
                case "MSSql":
                    if (_args.CmdMode == "New")
                    {
                        CreateMSSqlDatabase(_args.DbConnectionStr);
                    }
                    conn = new SqlConnection(_args.DbConnectionStr);
                    break;
                case "SQLite":
                    conn = new SqlConnection(_args.DbConnectionStr);
                    break;
            }
            return conn;
        }
        /// <summary>
        /// Removes the database name from the connection string so the connection opens on the
        /// server without it, then issues CREATE DATABASE. For example, 'Server=s;Database=Jobs'
        /// becomes 'Server=s;Database='.
        /// </summary>
        private void CreateMSSqlDatabase(string connectionString)
        {
            IDbConnection conn = new SqlConnection(connectionString);
            string dbName = conn.Database;
            string modstring = connectionString.Replace(dbName, string.Empty);

            conn.ConnectionString = modstring;
            conn.Open();
            IDbCommand cmd = conn.CreateCommand();
            // Brackets quote the name, and a closing bracket inside it is doubled, so 'a]b' is
            // sent as [a]]b].
            cmd.CommandText = "CREATE DATABASE [" + dbName.Replace("]", "]]") + "];";
            cmd.ExecuteNonQuery();
            conn.Close();
        }
        /// <summary>
        /// Opening and closing a connection is the whole step; no command is run.
        /// </summary>
        private void CreateSQLiteDatabase(string connectionString)
        {
            IDbConnection conn = new SQLiteConnection(connectionString);
            conn.Open();
            conn.Close();
            return;
        }
        /// <summary>
        /// Find-or-create in one write transaction: the node System and the user Admin are looked
        /// up and created only when absent. A new user also gets an AccessRight linking it to the
        /// node, with all four flags set. An existing Admin keeps its password and rights.
        /// </summary>
        private void CreateNodeAndUser()
        {
            string nodeName = "System";
            string login = "Admin";
            string password = "Password";
            using (ITransaction t = _app.WriteTransaction())
            {
                Query q = _app.CreateQuery(typeof(Node));
                q.Criterion = q.Field("Name") == nodeName;
                IQuerySet qs = q.Execute();
                Node rootNode = null;
                if (qs.Count < 1)
                {
                    rootNode = _app.CreateInstance(typeof(Node)) as Data.Node;
                    rootNode.Name = nodeName;
                }
                else
                {
                    rootNode = qs[0] as Data.Node;
                }
                q = _app.CreateQuery(typeof(User));
                q.Criterion = q.Field("Name") == login;
                qs = q.Execute();
                User rootUsr = null;
                if (qs.Count < 1)
                {
                    rootUsr = _app.CreateInstance(typeof(User)) as Data.User;
                    rootUsr.Name = login;
                    rootUsr.Node = rootNode;
                    rootUsr.Password = password;
                    rootUsr.ViewMode = Data.ViewMode.Detail;
                    AccessRight ar = _app.CreateInstance(typeof(AccessRight)) as Data.AccessRight;
                    ar.User = rootUsr;
                    ar.Node = rootNode;
                    ar.CanCreateNodes = true;
                    ar.CanCreateUsers = true;
                    ar.CanCreateJobs = true;
                    ar.CanEditJobs = true;
                }
                t.Commit();
            }
        }
    }
}
