/*
 * Stores one permission record that ties a User to a Node and carries a set of boolean flags about
 * what that user may create, edit or delete. Each stored property reads and writes the single
 * _data object by string key and casts the result to the property's type. The attributes on each
 * property give its column, its default and its display order. DisplayName is not stored but built
 * from the linked User and Node names. ReOrganizeNewUserAccessRightsFields switches on a fixed
 * group of flags, and Delete passes removal to the data object.
 */
using System;
using Quavito.Goma.Attributes;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Goma;

namespace ixneVio.Data
{
    /// <summary>
    /// The persistence table, the owning Application type and the formatter are declared here; the
    /// formatter uses DisplayName as the describing field, so the computed user@node text is what
    /// identifies a record.
    /// </summary>
    [PersistentClass("AccessRight", typeof(InstanceTable))]
    [TableAttribute("AccessRight", typeof(AccessRight))]
    [ManagedClass(Application = typeof(Application))]
    [Quavito.Eva.Attributes.Formatter(typeof(Quavito.Eva.Core.Formatters.DefaultClassFormatter), "DescribingField=DisplayName")]
    public class AccessRight
    {
        /// <summary>
        /// These constants spell the same keys that the accessors below index _data with, but the
        /// accessors use their own string literals, so renaming a key means changing both the
        /// constant and the literal.
        /// </summary>
        public class Fields
        {
            /// <summary>
            /// Oid is internal here, matching the private Oid property, while every permission and
            /// link name is public.
            /// </summary>
            internal const string Oid = "Oid";
            public const string CanCreateUsers = "CanCreateUsers";
            public const string Node = "Node";
            public const string User = "User";
            public const string DisplayName = "DisplayName";
            public const string CanCreateNodes = "CanCreateNodes";
            public const string CanEditJobs = "CanEditJobs";
            public const string CanCreateJobs = "CanCreateJobs";
            public const string CanChangeSelf = "CanChangeSelf";
            public const string CanCreateChannels = "CanCreateChannels";
            public const string CanCreateTradingPartners = "CanCreateTradingPartners";
            public const string CanCreateSystemPartners = "CanCreateSystemPartners";
            public const string CanCreateMaps = "CanCreateMaps";
            public const string CanEditMaps = "CanEditMaps";
            public const string CanCreateRepository = "CanCreateRepository";
            public const string CanCreateMessageBox = "CanCreateMessageBox";
            public const string CanDeleteMaps = "CanDeleteMaps";
            public const string CanDeleteJobs = "CanDeleteJobs";
            public const string CanDeleteNodes = "CanDeleteNodes";
            public const string CanDeleteRepository = "CanDeleteRepository";
            public const string CanDeleteMessageBox = "CanDeleteMessageBox";
            public const string CanDeleteChannel = "CanDeleteChannel";
            public const string CanDeletePartner = "CanDeletePartner";
        }

        /// <summary>
        /// Holds all state for this object: every stored property goes through this field, and the
        /// class keeps no other copy, so a value set here is what the persistence layer sees.
        /// </summary>
        [DataFieldAttribute]
        private Quavito.Eva.Core.IData _data;

        /// <summary>
        /// Sets eleven flags to true: the four map, repository and message box create or edit flags
        /// and all seven delete flags. It leaves CanCreateUsers, CanCreateNodes, CanEditJobs,
        /// CanCreateJobs, CanChangeSelf, CanCreateChannels and both partner create flags as they
        /// are. The writes go to _data directly rather than through the property setters, which
        /// store to the same keys.
        /// </summary>
        public void ReOrganizeNewUserAccessRightsFields()
        {
            ((Quavito.Eva.Core.Persistence.IData)_data)["CanCreateMaps"] = true;
            ((Quavito.Eva.Core.Persistence.IData)_data)["CanEditMaps"] = true;
            ((Quavito.Eva.Core.Persistence.IData)_data)["CanCreateRepository"] = true;
            ((Quavito.Eva.Core.Persistence.IData)_data)["CanCreateMessageBox"] = true;

            ((Quavito.Eva.Core.Persistence.IData)_data)["CanDeleteMaps"] = true;
            ((Quavito.Eva.Core.Persistence.IData)_data)["CanDeleteJobs"] = true;
            ((Quavito.Eva.Core.Persistence.IData)_data)["CanDeleteNodes"] = true;
            ((Quavito.Eva.Core.Persistence.IData)_data)["CanDeleteRepository"] = true;
            ((Quavito.Eva.Core.Persistence.IData)_data)["CanDeleteMessageBox"] = true;
            ((Quavito.Eva.Core.Persistence.IData)_data)["CanDeleteChannel"] = true;
            ((Quavito.Eva.Core.Persistence.IData)_data)["CanDeletePartner"] = true;
        }


        
        /// <summary>
        /// The primary key column, marked Oid and Mandatory; the property is private, so only the
        /// attribute-driven framework code reaches it.
        /// </summary>
        [PersistentField("Oid"), global::Quavito.Eva.Attributes.ManagedField, global::Quavito.Goma.Attributes.Column("Oid", Oid=true, Mandatory=true)]
        private System.Guid Oid
        {
            // Unboxes the stored value to Guid, so a missing or null entry throws here instead of
            // returning Guid.Empty.
            get {  return (System.Guid)((Quavito.Eva.Core.Persistence.IData)_data)["Oid"]; }
            set {  ((Quavito.Eva.Core.Persistence.IData)_data)["Oid"] = value; }
        }


        
        /// <summary>
        /// Read-only; it returns the data object's Application cast to this assembly's Application
        /// type, and it has no persistence attributes.
        /// </summary>
        public Application Application
        {
            get {  return (Application)_data.Application; }
        }

        /// <summary>
        /// _data is not assigned here, so any accessor called before _data is set throws
        /// NullReferenceException.
        /// </summary>
        public AccessRight()
        {
        }

        /// <summary>
        /// The only flag whose ManagedField default is false; it sits at position 4 in the Default
        /// visibility context, after User (1) and Node (2).
        /// </summary>
        [PersistentField("CanCreateUsers")]
        [VisibilityContext("Default", 4)]
        [ManagedField( Default=false)]
        [Quavito.Goma.Attributes.Column("CanCreateUsers")]
        public bool CanCreateUsers
        {
            // Like every flag getter below, this unboxes with (bool), so a null stored value
            // throws rather than reading as false.
            get {  return (bool)((Quavito.Eva.Core.Persistence.IData)_data)["CanCreateUsers"]; }
            set {  ((Quavito.Eva.Core.Persistence.IData)_data)["CanCreateUsers"] = value; }
        }

        
        /// <summary>
        /// Marked as a proxy field and carries no PersistentField or Column, so it is computed on
        /// every read and never written back.
        /// </summary>
        [ManagedField(ProxyField = true)]
        public string DisplayName
        {
            get
            {
                // Starts empty so that a record with neither link set yields an empty string
                // rather than null.
                string displayName = String.Empty;
                if (this.User != null)
                    displayName = this.User.Name;
                // Appends independently of the User check. With user name "ops" and node name
                // "edge" the result is "ops@edge". With no User it is "@edge", and with no Node it
                // is just "ops".
                if (this.Node != null)
                    displayName += "@" + this.Node.Name;
                return displayName;
            }
        }

        
        /// <summary>
        /// CanCreateNodes, CanEditJobs and CanCreateJobs give their default as 0, while the flags
        /// from CanChangeSelf onward give true; the visibility positions run upward from 5 in
        /// property order.
        /// </summary>
        [ColumnAttribute("CanCreateNodes")]
        [ManagedField(Default=0)]
        [VisibilityContext("Default", 5)]
        [PersistentField("CanCreateNodes")]
        public bool CanCreateNodes
        {
            get
            {
                // Reads the key "CanCreateNodes" from _data.
                return (bool)((Quavito.Eva.Core.Persistence.IData)_data)["CanCreateNodes"];
            }
            set
            {
                ((Quavito.Eva.Core.Persistence.IData)_data)["CanCreateNodes"] = value;
            }
        }


        
        [PersistentField("CanEditJobs")]
        [VisibilityContext("Default", 6)]
        [ManagedField(Default=0)]
        [Column("CanEditJobs")]
        public bool CanEditJobs
        {
            get
            {
                return (bool)((Quavito.Eva.Core.Persistence.IData)_data)["CanEditJobs"];
            }
            set
            {
                ((Quavito.Eva.Core.Persistence.IData)_data)["CanEditJobs"] = value;
            }
        }


        
        [ColumnAttribute("CanCreateJobs")]
        [VisibilityContext("Default", 7)]
        [ManagedField( Default=0)]
        [PersistentField("CanCreateJobs")]
        public bool CanCreateJobs
        {
            get
            {
                return (bool)((Quavito.Eva.Core.Persistence.IData)_data)["CanCreateJobs"];
            }
            set
            {
                ((Quavito.Eva.Core.Persistence.IData)_data)["CanCreateJobs"] = value;
            }
        }


        
        /// <summary>
        /// Default true; this flag is not touched by ReOrganizeNewUserAccessRightsFields.
        /// </summary>
        [VisibilityContext("Default", 8)]
        [ManagedField( Default=true)]
        [Column("CanChangeSelf")]
        [PersistentField("CanChangeSelf")]
        public bool CanChangeSelf
        {
            get
            {
                return (bool)((Quavito.Eva.Core.Persistence.IData)_data)["CanChangeSelf"];
            }
            set
            {
                ((Quavito.Eva.Core.Persistence.IData)_data)["CanChangeSelf"] = value;
            }
        }


        
        /// <summary>
        /// Default true, position 9; also left unchanged by ReOrganizeNewUserAccessRightsFields.
        /// </summary>
        [VisibilityContext("Default", 9)]
        [Column("CanCreateChannels")]
        [PersistentField("CanCreateChannels")]
        [ManagedField( Default=true)]
        public bool CanCreateChannels
        {
            get
            {
                return (bool)((Quavito.Eva.Core.Persistence.IData)_data)["CanCreateChannels"];
            }
            set
            {
                ((Quavito.Eva.Core.Persistence.IData)_data)["CanCreateChannels"] = value;
            }
        }


        
        /// <summary>
        /// CanCreateTradingPartners and CanCreateSystemPartners (positions 10 and 11) are separate
        /// flags, but there is only one delete flag, CanDeletePartner.
        /// </summary>
        [PersistentField("CanCreateTradingPartners")]
        [Column("CanCreateTradingPartners")]
        [ManagedField(Default = true)]
        [VisibilityContext("Default", 10)]
        public bool CanCreateTradingPartners
        {
            get
            {
                return (bool)((Quavito.Eva.Core.Persistence.IData)_data)["CanCreateTradingPartners"];
            }
            set
            {
                ((Quavito.Eva.Core.Persistence.IData)_data)["CanCreateTradingPartners"] = value;
            }
        }


        
        [VisibilityContext("Default", 11)]
        [ManagedField( Default=true)]
        [Column("CanCreateSystemPartners")]
        [PersistentField("CanCreateSystemPartners")]
        public bool CanCreateSystemPartners
        {
            get
            {
                return (bool)((Quavito.Eva.Core.Persistence.IData)_data)["CanCreateSystemPartners"];
            }
            set
            {
                ((Quavito.Eva.Core.Persistence.IData)_data)["CanCreateSystemPartners"] = value;
            }
        }


        
        /// <summary>
        /// From here through CanDeletePartner every flag both defaults to true and is set to true
        /// by ReOrganizeNewUserAccessRightsFields, so that method only changes records where these
        /// were turned off.
        /// </summary>
        [VisibilityContext("Default", 12)]
        [ManagedField( Default=true)]
        [Column("CanCreateMaps")]
        [PersistentField("CanCreateMaps")]
        public bool CanCreateMaps
        {
            get
            {
                return (bool)((Quavito.Eva.Core.Persistence.IData)_data)["CanCreateMaps"];
            }
            set
            {
                ((Quavito.Eva.Core.Persistence.IData)_data)["CanCreateMaps"] = value;
            }
        }


        
        [PersistentField("CanEditMaps")]
        [VisibilityContext("Default", 13)]
        [ManagedField(Default = true)]
        [Column("CanEditMaps")]
        public bool CanEditMaps
        {
            get
            {
                return (bool)((Quavito.Eva.Core.Persistence.IData)_data)["CanEditMaps"];
            }
            set
            {
                ((Quavito.Eva.Core.Persistence.IData)_data)["CanEditMaps"] = value;
            }
        }


        
        [VisibilityContext("Default", 14)]
        [PersistentField("CanCreateRepository")]
        [ManagedField( Default=true)]
        [Column("CanCreateRepository")]
        public bool CanCreateRepository
        {
            get
            {
                return (bool)((Quavito.Eva.Core.Persistence.IData)_data)["CanCreateRepository"];
            }
            set
            {
                ((Quavito.Eva.Core.Persistence.IData)_data)["CanCreateRepository"] = value;
            }
        }


        
        [VisibilityContext("Default", 15)]
        [ManagedField( Default=true)]
        [Column("CanCreateMessageBox")]
        [PersistentField("CanCreateMessageBox")]
        public bool CanCreateMessageBox
        {
            get
            {
                return (bool)((Quavito.Eva.Core.Persistence.IData)_data)["CanCreateMessageBox"];
            }
            set
            {
                ((Quavito.Eva.Core.Persistence.IData)_data)["CanCreateMessageBox"] = value;
            }
        }


        
        /// <summary>
        /// Delete flags take positions 16 to 22 in the Default visibility context, after all the
        /// create and edit flags.
        /// </summary>
        [ManagedField( Default=true)]
        [VisibilityContext("Default", 16)]
        [Column("CanDeleteMaps")]
        [PersistentField("CanDeleteMaps")]
        public bool CanDeleteMaps
        {
            get
            {
                return (bool)((Quavito.Eva.Core.Persistence.IData)_data)["CanDeleteMaps"];
            }
            set
            {
                ((Quavito.Eva.Core.Persistence.IData)_data)["CanDeleteMaps"] = value;
            }
        }


        
        [Column("CanDeleteJobs")]
        [VisibilityContext("Default", 17)]
        [PersistentField("CanDeleteJobs")]
        [ManagedField(Default = true)]
        public bool CanDeleteJobs
        {
            get
            {
                return (bool)((Quavito.Eva.Core.Persistence.IData)_data)["CanDeleteJobs"];
            }
            set
            {
                ((Quavito.Eva.Core.Persistence.IData)_data)["CanDeleteJobs"] = value;
            }
        }


        
        [VisibilityContext("Default", 18)]
        [PersistentField("CanDeleteNodes")]
        [ManagedField( Default=true)]
        [Column("CanDeleteNodes")]
        public bool CanDeleteNodes
        {
            get
            {
                return (bool)((Quavito.Eva.Core.Persistence.IData)_data)["CanDeleteNodes"];
            }
            set
            {
                ((Quavito.Eva.Core.Persistence.IData)_data)["CanDeleteNodes"] = value;
            }
        }


        
        [Column("CanDeleteRepository")]
        [VisibilityContext("Default", 19)]
        [PersistentField("CanDeleteRepository")]
        [ManagedField( Default=true)]
        public bool CanDeleteRepository
        {
            get
            {
                return (bool)((Quavito.Eva.Core.Persistence.IData)_data)["CanDeleteRepository"];
            }
            set
            {
                ((Quavito.Eva.Core.Persistence.IData)_data)["CanDeleteRepository"] = value;
            }
        }


        
        [ManagedField( Default=true)]
        [PersistentField("CanDeleteMessageBox")]
        [Column("CanDeleteMessageBox")]
        [VisibilityContext("Default", 20)]
        public bool CanDeleteMessageBox
        {
            get
            {
                return (bool)((Quavito.Eva.Core.Persistence.IData)_data)["CanDeleteMessageBox"];
            }
            set
            {
                ((Quavito.Eva.Core.Persistence.IData)_data)["CanDeleteMessageBox"] = value;
            }
        }


        
        /// <summary>
        /// The key and column are singular, "CanDeleteChannel", unlike the plural
        /// "CanCreateChannels", so the two names do not follow one pattern.
        /// </summary>
        [PersistentField("CanDeleteChannel")]
        [VisibilityContext("Default", 21)]
        [ManagedField( Default=true)]
        [Column("CanDeleteChannel")]
        public bool CanDeleteChannel
        {
            get
            {
                return (bool)((Quavito.Eva.Core.Persistence.IData)_data)["CanDeleteChannel"];
            }
            set
            {
                ((Quavito.Eva.Core.Persistence.IData)_data)["CanDeleteChannel"] = value;
            }
        }


        
        /// <summary>
        /// The last flag, at visibility position 22.
        /// </summary>
        [VisibilityContext("Default", 22)]
        [Column("CanDeletePartner")]
        [PersistentField("CanDeletePartner")]
        [ManagedField( Default=true)]
        public bool CanDeletePartner
        {
            get
            {
                return (bool)((Quavito.Eva.Core.Persistence.IData)_data)["CanDeletePartner"];
            }
            set
            {
                ((Quavito.Eva.Core.Persistence.IData)_data)["CanDeletePartner"] = value;
            }
        }


        
        /// <summary>
        /// Marked as the managed Delete operation; it removes nothing itself and passes the call to
        /// _data.Delete.
        /// </summary>
        [ManagedMethod(MethodType.Delete)]
        public void Delete()
        {
            // Any handling of the related User and Node on delete depends on _data.Delete and the
            // relationship attributes, not on code in this class.
            _data.Delete();
        }

        
        /// <summary>
        /// Mandatory reference stored in column Node_oid. It is position 2 of the unique constraint
        /// UNIQUE_AccessRight_UniqueNode, with User at position 1, so each user and node pair can
        /// have only one AccessRight. Its relationship is an association paired with
        /// Node.AccessRights, and it is listed first in the Lookup context.
        /// </summary>
        [PersistentField("Node")]
        [VisibilityContext("Default", 2)]
        [ManagedField(Mandatory = true)]
        [Column("Node_oid", Mandatory = true)]
        [VisibilityContext("Lookup", 1)]
        [Constraint("UNIQUE_AccessRight_UniqueNode", global::Quavito.Goma.Attributes.ConstraintTypes.Unique, Position=2)]
        [Reference("AccessRightAccessRightsNodeNode", typeof(Node), Association=true, First=true)]
        [Relationship(typeof(Node), Reference=true, PairField="AccessRights")]
        public Node Node
        {
            // Returns the linked Node object, or null if none is set; DisplayName relies on that
            // null to leave out the "@" part.
            get {  return (Node)((Quavito.Eva.Core.Persistence.IData)_data)["Node"]; }
            set {  ((Quavito.Eva.Core.Persistence.IData)_data)["Node"] = value; }
        }

        
        /// <summary>
        /// Mandatory reference stored in column User_oid and first in the unique user and node
        /// constraint. Unlike Node, the relationship is marked Part=true and is paired with
        /// User.AccessRights. It is shown first in the Default context and second in Lookup.
        /// </summary>
        [ColumnAttribute("User_oid", Mandatory=true)]
        [Constraint("UNIQUE_AccessRight_UniqueNode", global::Quavito.Goma.Attributes.ConstraintTypes.Unique, Position=1)]
        [VisibilityContext("Default", 1)]
        [VisibilityContext("Lookup", 2)]
        [PersistentField("User")]
        [Reference("AccessRightAccessRightsUserUser", typeof(User), Part=true)]
        [Relationship(typeof(User), Part=true, Reference=true, PairField="AccessRights")]
        [ManagedField(Mandatory = true)]
        public User User
        {
            // Returns the linked User, or null if none is set; DisplayName then begins with the
            // node part only.
            get {  return (User)((Quavito.Eva.Core.Persistence.IData)_data)["User"]; }
            set {  ((Quavito.Eva.Core.Persistence.IData)_data)["User"] = value; }
        }
    }
}
