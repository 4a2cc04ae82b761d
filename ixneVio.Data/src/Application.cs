using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Reflection;

using ixneVio.Api;
using ixneVio.BaseLib;

using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Collections;

using Quavito.Services;
using Quavito.Goma;

namespace ixneVio.Data
{
    /// <summary>
    /// Application with database support
    /// </summary>
    [ManagedClass(Application = typeof(Application))]
    [Resource("SingleName", ResourceType.String, "AppSingleCaption")]
    [Resource("SingleIcon", ResourceType.Icon, "AppSingleIcon")]
    [Formatter(typeof(Quavito.Eva.Core.Formatters.DefaultClassFormatter), "DescribingField=AppNameAndVersion")]
    public class Application : Quavito.Eva.Core.Application
    {
        /// <summary>
        /// Field name constants used as keys into the data record and in framework attributes; a
        /// value must match the property name it stands for.
        /// </summary>
        public class Fields
        {
            public const string Self = "Self";
            public const string RuntimeSession = "RuntimeSession"; //fieldname for retrieving the runtimesession instance
            public const string Node = "Node";
            public const string User = "User";
            public const string ActiveSessions = "ActiveSessions";
            public const string AppNameAndVersion = "AppNameAndVersion";
            public const string SessionId = "SessionId";
            public const string AppName = "AppName";
            public const string SchemaVersions = "SchemaVersions";
        }

        #region Fields and properties

        /// <summary>
        /// Backing delegate for OnBeginChangeSet; add and remove are synchronized, but
        /// AutoBeginChangeSet reads it without a lock.
        /// </summary>
        private BeginChangeSetHandler m_BeginChangeSet;
        [Quavito.Goma.Attributes.DataField]
        IData _data;
        private IMessageStore _messageStore;

        [ManagedField(Mandatory = true, ProxyField = true)]
        [Relationship(typeof(Application), Reference = true)]
        public Application Self { get { return this; } }

        [RelationshipAttribute(typeof(RuntimeSession), Reference = true)]
        [ManagedField]
        [VisibilityContext("Default.TreeNode", 3)]
        public RuntimeSession RuntimeSession
        {
            get { return (RuntimeSession)_data[Fields.RuntimeSession]; }
        }

        [RelationshipAttribute(typeof(Node), Reference = true)]
        [ManagedField(ReferenceField = "RuntimeSession", ViewedField = "Node")]
        [VisibilityContextAttribute("Default.TreeNode", 2)]
        [VisibilityContextAttribute("ViewMode.Beginner", 1)]
        [ResourceAttribute("Tooltip", ResourceType.String, "NodeSingleCaption")]
        [ResourceAttribute("SingleIcon", ResourceType.Icon, "NodeSingleIcon")]
        public Node Node
        {
            get { return (Node)_data[Fields.Node]; }
            set { _data[Fields.Node] = value; }
        }

        [RelationshipAttribute(typeof(User), Reference = true)]
        [ManagedField(ReferenceField = "RuntimeSession", ViewedField = "User")]		//subject to change regarding Connection-Pooling, as long as one client = one DB-Connection
        [VisibilityContext("Default.TreeNode", 1)]
        [ResourceAttribute("Tooltip", ResourceType.String, "UserSingleCaption")]
        [ResourceAttribute("SingleIcon", ResourceType.Icon, "UserSingleIcon")]
        public User User
        {
            get { return (User)_data[Fields.User]; }
            set { _data[Fields.User] = value; }
        }

        /// <summary>
        /// MessageStore
        /// </summary>
        public IMessageStore MessageStore
        {
            get
            {
                return _messageStore;
            }
            set
            {
                _messageStore = value;
            }
        }
        #endregion
        /// <summary>
        /// Common initialization code for Ctor's
        /// </summary>
        private void Initialize()
        {
            // Registers this instance as a service under its runtime type, so a subclass is
            // registered under the subclass type.
            AddService(GetType(), this);
            ResourceAssembly = Assembly.GetExecutingAssembly();
        }

        /// <summary>
        /// Create application with specific name and application space (usually in-memory object store
        /// specified by an OID).
        /// </summary>
        /// <remarks>
        /// Creating ixneVio application with this ctor will NOT create an activ Session.
        /// Session Management will be handled by the client. Most likely by CreateNewRuntimeSession
        /// and Sesion attach.
        /// </remarks>
        /// <param name="appName">application name</param>
        /// <param name="appSpace">application space</param>
        public Application(string appName, ApplicationSpace appSpace)
            : base(appName, appSpace)
        {
            // Resources are looked up in the assembly of the runtime type, which for a subclass is
            // not this assembly.
            ResourceAssembly = GetType().Assembly;
            // Must be created here, because RegisterChange, ClearChanges and ChangeTypeHash
            // dereference it without a null check.
            _changeTypeHash = new Hashtable();
        }

        [ManagedMethod(MethodType.Create, Property = "ActiveSessions")]
        public RuntimeSession CreateNewRuntimeSession(User u)
        {
            return (RuntimeSession)_data.Application.CreateInstance(typeof(RuntimeSession), u);
        }
        /// <summary>
        /// <code>SessionAttach</code> attaches the given and defined runtimesession to the given user,
        /// if possible. This means, that the session's inscription to the conversant matches and 
        /// if the session's is (still) alive. If these conditions don't match <code>RuntimeSession</code> 
        /// will become null. If the User don't match, a new runtimesession is created, probably by the
        /// user session manager. The guiding point is the succesfull conclusion of a <code>ClientSession</code>.
        /// </summary>
        /// <param name="oid_session"></param>
        /// <returns>attached runtime session</returns>
        public RuntimeSession SessionAttach(Guid oid_session)
        {
            // Only a session with the given Oid that has no EndDate can be attached; an ended
            // session yields null.
            Query q = CreateQuery(typeof(RuntimeSession));
            q.Criterion = q.Field("Oid") == oid_session;
            q.Criterion &= q.Field("EndDate") == null;
            Quavito.Eva.Core.Persistence.IQuerySet qs = q.Execute();

            // When nothing matches, the current RuntimeSession is left as it was, not cleared.
            if (qs.Count == 0)
            {
                return null;
            }
            // The session is stored before its State is set, because the next line reaches it
            // through the RuntimeSession property.
            _data[Fields.RuntimeSession] = qs[0] as RuntimeSession;
            // BRING THIS SESSION ALIVE:
            RuntimeSession.State = SessionState.Active;
            return RuntimeSession;
        }

        /// <summary>
        /// Finds the given object in the given list, matching the given value with the instance's field
        /// name;
        /// </summary>
        /// <param name="irs">list to search in</param>
        /// <param name="field">field to compare for the given value</param>
        /// <param name="value">object to compare</param>
        /// <returns>object of the given list</returns>
        public object FindObject(System.Collections.IEnumerable irs, string field, object value)
        {

            // The enumerator is only created for a non-null list, so an empty or null list returns
            // null before any metadata lookup.
            IEnumerator e = irs == null ? null : irs.GetEnumerator();

            if (irs == null || !e.MoveNext())
            {
                return null;
            }

            // Metadata is resolved from the first element only; every later element is read
            // through the same field, so the list is expected to hold one type.
            Type t = e.Current.GetType();

            if (t == null)
            {
                throw new ArgumentException("Cannot obtain Type from list.", "irs");
            }

            IMetaClass mc = this[t];

            if (mc == null)
            {
                throw new ArgumentException("No such MetaClass " + t.FullName, "irs");
            }

            IMetaField mf = mc.MetaFields[field];

            if (mf == null)
            {
                throw new ArgumentException("Unable to find field " + field, "field");
            }

            // do/while because MoveNext has already advanced to the first element; a while loop
            // would skip it.
            do
            {
                object obj = mf.GetValue(e.Current);

                // Comparison is value.Equals on the field value, so a null field never matches,
                // even when value is null. The first match wins.
                if (obj != null && obj.Equals(value))
                {
                    return e.Current;
                }
            } while (e.MoveNext());

            return null;

        }

        /// <summary>
        /// An event handler that is being fired during staring a new ChangeSet is fired in case associated components do interact.
        /// </summary>
        public event ixneVio.Api.BeginChangeSetHandler OnBeginChangeSet
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { m_BeginChangeSet += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { m_BeginChangeSet -= value; }
        }


        /// <summary>
        /// Diese Methode wird bei jeder manchen Statements mit Commit aufgerufen. Wenn keine ChangeSets vorhanden sind
        /// wird ein "versteckter" Transaktions aufgerufen.
        /// </summary>
        public void AutoBeginChangeSet()
        {
            // Records whether this call opened the change set, so that handlers can tell through
            // the event args that it was started implicitly.
            bool autoRelease = !this.IsChangeSetActive;
            if (autoRelease)
            {
                this.BeginChangeSet();
            }

            // Now, call all delegates which are registered for this event:
            if (m_BeginChangeSet != null)
            {
                BeginChangeSetEventArgs msce = new BeginChangeSetEventArgs(autoRelease);
                m_BeginChangeSet(this, msce);
            }
        }

        /// <summary>
        /// Searches for an object with a particular Id in a Given Type.
        /// Example: FindObject(ixneVio.Api.User, oid);
        /// </summary>
        /// <param name="t">Type for the id</param>
        /// <param name="oid">Id of desired object</param>
        /// <returns>null or target object</returns>
        public object FindObject(System.Type t, System.Guid oid)
        {
            Quavito.Goma.Query q = CreateQuery(t);
            // Returns the first match or null; Oid is expected to be unique.
            q.Criterion = q.Field("Oid") == oid;

            Quavito.Collections.IReadSet items = q.Execute();
            if (items.Count > 0)
            {
                return items[0];
            }
            return null;
        }

        /// <summary>
        /// Creates a Hashtable from a IReadSet for fast access to the object via an index.
        /// </summary>
        /// <example>
        /// foreach( ApplicationUser u in session.Users)
        /// {
        /// 	hash[u.UserName] = u; // calls GetUser(u.Username) 200 times
        /// }
        /// 					from
        /// hash = session.GetHashtable(session.Users, "UserName");
        /// // only once
        /// ApplicationUser u = hash["some.user"]; // that calls ONE time GetUser(...)
        /// </example>
        /// <param name="irs">IReadSet of objects</param>
        /// <param name="indexFieldName">Name of the indexing field</param>
        /// <returns></returns>
        public System.Collections.Hashtable GetHashtable(Quavito.Collections.IReadSet irs, string indexFieldName)
        {
            System.Collections.Hashtable ht = new System.Collections.Hashtable();

            // The field name is checked before the list, so an empty list with a missing name
            // still throws.
            if (indexFieldName == null || indexFieldName.Length == 0)
            {
                throw new ArgumentNullException("indexFieldName");
            }

            if (irs == null || irs.Count == 0)
            {
                return ht;
            }

            // As in FindObject, the metadata comes from the first element, so all items are read
            // with that type's field.
            Type t = irs[0].GetType();

            if (t == null)
            {
                throw new ArgumentException("Cannot obtain Type from list.", "irs");
            }

            IMetaClass mc = this[t];

            if (mc == null)
            {
                throw new ArgumentException("No such MetaClass " + t.FullName, "irs");
            }

            IMetaField mf = mc.MetaFields[indexFieldName];

            if (mf == null)
            {
                throw new ArgumentException("Unable to find field " + indexFieldName, "indexFieldName");
            }

            foreach (object o in irs)
            {
                object obj = mf.GetValue(o);

                // For duplicate keys the first object wins and later ones are dropped; a null key
                // value makes Hashtable.Add throw.
                if (!ht.ContainsKey(obj))
                {
                    ht.Add(obj, o);
                }
            }

            return ht;
        }

        /// <summary>
        /// Alle aktiven Sessions der letzten 14 Tage inkl. der eigenen Session (!)
        /// </summary>
        [ManagedField(ProxyField = true)]
        [Relationship(typeof(RuntimeSession), Relation = true)]
        [VisibilityContext("Detailed.TreeNode", 3)]
        [VisibilityContext("Default.TreeNode", 4)]
        public IReadSet ActiveSessions
        {
            get
            {
                Query q = CreateQuery(typeof(RuntimeSession));
                // Active sessions started in the last 14 days, excluding this application's own
                // session.
                q.Criterion = q.Field("State") == SessionState.Active;
                q.Criterion &= q.Field("StartDate") >= System.DateTime.Now.AddDays(-14);
                // Dereferences RuntimeSession, so this throws when no session is attached.
                q.Criterion &= q.Field("Oid") != RuntimeSession.Oid;

                return q.Execute();
            }
        }

        /// <summary>
        /// Never returns null: a missing icon gives an empty bitmap of the requested size, 16x16 or
        /// 48x48 when large.
        /// </summary>
        internal Bitmap SafeGetBitmap(string id, bool large)
        {
            Size iconSize = new Size(16, 16);
            if (large)
            {
                iconSize = new Size(48, 48);
            }

            Icon icon = ResourceContext.GetResourceIcon(id);
            if (icon == null)
            {
                return new Bitmap(iconSize.Height, iconSize.Width);
            }
            else
            {
                return new Icon(icon, iconSize).ToBitmap();
            }
        }

        internal Bitmap SafeGetBitmap(string id)
        {
            return SafeGetBitmap(id, false);
        }

        [ManagedField(ProxyField = true)]
        public string AppNameAndVersion
        {
            get
            {
                return AppName + " " + GetType().Assembly.GetName().Version.ToString();
            }
        }

        #region Tracking Aenderungen
        ISession _clientSession;
        Hashtable _changeTypeHash;

        /// <summary>
        /// Datenbank Session (liegt nur auf dem Client nicht im Server laufzeitsystem)
        /// </summary>
        public ISession ClientSession
        {
            get
            {
                return _clientSession;
            }
            set
            {
                _clientSession = value;
            }
        }

        /// <summary>
        /// LaufzeitSession Id
        /// </summary>
        [ManagedField(ProxyField = true)]
        public Guid SessionId
        {
            get
            {
                if (null == RuntimeSession)
                {
                    return Guid.Empty;
                }
                else
                {
                    return RuntimeSession.Oid;
                }
            }
        }

        /// <summary>
        /// Änderung registrieren
        /// </summary>
        /// <param name="ct"></param>
        /// <param name="instance"></param>
        public void RegisterChange(ChangeType ct, object instance)
        {
            // Keyed by type, so only the last registered instance per type is kept; the change
            // type is not stored.
            _changeTypeHash[instance.GetType()] = instance;
        }

        /// <summary>
        /// Änderungen löschen
        /// </summary>
        public void ClearChanges()
        {
            _changeTypeHash.Clear();
        }

        /// <summary>
        /// Geänderte Typen
        /// </summary>
        public System.Collections.Hashtable ChangeTypeHash
        {
            get
            {
                return _changeTypeHash;
            }
        }
        #endregion

        #region AdminStuff
        [ManagedField(ProxyField = true)]
        public string AppName
        {
            get
            {
                // An absent or empty setting falls back to "ixneVio".
                string cusAppName = ConfigurationSettings.AppSettings["ixneVio.Client.CustomApplicationName"];

                if (cusAppName == null || cusAppName == String.Empty)
                {
                    cusAppName = "ixneVio";
                }
                return cusAppName;
            }

        }

        public IReadSet CreateInheritanceSortedList(IReadSet src)
        {
            InheritanceComparer ic = new InheritanceComparer();
            // Sorts src in place, so the caller's set is reordered before duplicates are removed
            // into the returned set.
            src.Sort(ic);

            return ic.RemoveDuplicates(src);
        }

        [ManagedField(ProxyField = true)]
        [Relationship(typeof(AssemblySchemaVersion), Relation = true)]
        [VisibilityContext("Default.TreeNode", 10)]
        public IReadSet SchemaVersions
        {
            get
            {
                Query q = CreateQuery(typeof(AssemblySchemaVersion));
                return q.Execute();
            }
        }

        [ManagedMethod(MethodType.Create, Property = "SchemaVersions")]
        public AssemblySchemaVersion CreateAssemblySchemaVersion()
        {
            return (AssemblySchemaVersion)_data.Application.CreateInstance(typeof(AssemblySchemaVersion));
        }

        public void Upgrade(ixneVio.Api.IProgress watcher)
        {
            Assembly asb = GetType().Assembly;
            Version ver = asb.GetName().Version;
            string asbName = asb.GetName().Name;
            // When no schema record exists for this assembly, the upgrade starts from version
            // 0.0.0.0.
            Version currentVersion = new Version(0, 0, 0, 0);
            using (ITransaction t = WriteTransaction())
            {
                // The schema record is looked up by assembly name among all stored schema
                // versions.
                AssemblySchemaVersion avSchemaV = (AssemblySchemaVersion)FindObject(SchemaVersions, AssemblySchemaVersion.Fields.AssemblyName, asbName);
                if (avSchemaV == null)
                {
                    avSchemaV = CreateAssemblySchemaVersion();
                    avSchemaV.AssemblyName = asbName;
                }
                else
                {
                    currentVersion = new Version(avSchemaV.Version);
                }
                // Any difference, including a stored version newer than the assembly, runs the
                // upgrade.
                if (ver != currentVersion)
                {
                    ReOrganizer ro = (ReOrganizer)CreateInstance(typeof(ReOrganizer), watcher);
                    ro.Upgrade(currentVersion);
                    // The version is recorded only after ro.Upgrade returns, and everything
                    // commits together, so a failed upgrade leaves the old version stored.
                    avSchemaV.Version = ver.ToString();
                    avSchemaV.LastUpgrade = System.DateTime.Now;
                }
                t.Commit();
            }
        }

        public void ReOrganize(ixneVio.Api.IProgress watcher)
        {
            using (ITransaction t = WriteTransaction())
            {
                ReOrganizer ro = (ReOrganizer)CreateInstance(typeof(ReOrganizer), watcher);
                ro.ReOrganize();
                t.Commit();
            }
        }
        #endregion

        /// <summary>
        /// returns all object with matching field value
        /// </summary>
        /// <param name="list">list of object</param>
        /// <param name="fieldName">field's name</param>
        /// <param name="val">field's value</param>
        /// <returns></returns>
        public object[] FindObjects(System.Collections.IEnumerable list, string fieldName, object val)
        {
            System.Collections.ArrayList matches = new System.Collections.ArrayList();
            System.Collections.IEnumerator e = list == null ? null : list.GetEnumerator();

            // Unlike an empty match, which returns an empty array, a null or empty list returns
            // null.
            if (list == null || !e.MoveNext())
            {
                return null;
            }

            Type t = e.Current.GetType();

            if (t == null)
            {
                throw new ArgumentException("Cannot obtain Type from list.", "irs");
            }

            IMetaClass mc = this[t];

            if (mc == null)
            {
                throw new ArgumentException("No such MetaClass " + t.FullName, "irs");
            }

            IMetaField mf = mc.MetaFields[fieldName];

            if (mf == null)
            {
                throw new ArgumentException("Unable to find field " + fieldName, "field");
            }

            // do/while because the first element has already been fetched by MoveNext.
            do
            {
                object obj = mf.GetValue(e.Current);

                // A null field value never matches, so a null val finds nothing.
                if (obj != null && obj.Equals(val))
                {
                    matches.Add(e.Current);
                }
            } while (e.MoveNext());

            return matches.ToArray();
        }


        public System.Data.IDbConnection CreateNativeConnection()
        {
            //was liegt an connectionstring und adapter im app.config?
            string adapter = System.Configuration.ConfigurationSettings.AppSettings["ixneVio.ConnectionAdapter"];
            string connectionString = System.Configuration.ConfigurationSettings.AppSettings["ixneVio.ConnectionString"];
            string connectionTypeName = null;
            // Only these two adapter names are mapped to a connection type name; anything else,
            // including a missing setting, throws.
            switch (adapter)
            {
                case "Quavito.Eva.Core.Persistence.DbAdapter.MsSql":
                    connectionTypeName = "System.Data.SqlClient.SqlConnection";
                    break;
                case "Quavito.Eva.Core.Persistence.DbAdapter.SqlLite":
                    connectionTypeName = "Finisar.SQLite.SQLiteConnection"; //nicht angetested
                    break;
                default:
                    throw new Exception("AdapterType '" + adapter + "' not supported");
            }
            // The connection string is passed to the connection's constructor; the result is null
            // when the created object is not an IDbConnection.
            return PluginManager.CreateInstance(connectionTypeName, new object[] { connectionString }) as System.Data.IDbConnection;
        }
    }
}
