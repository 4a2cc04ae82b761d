/*
 * Stores a mapping definition: its metadata in the framework's _data record and the mapping itself
 * serialized into MapBytes. The Mapping getter turns MapBytes into an IMapping once and caches it
 * in _mapping; SaveMapping goes the other way, copying name, description and type names from the
 * cached mapping and serializing it back into MapBytes. LoadOldMapping fills the same cache
 * through a different serializer. Version and VersionString are kept in step by their setters, and
 * SourceEntityType and TargetEntityType find EntityType objects by the stored type names among the
 * types the owning Node can reach.
 */
using System;
using System.IO;
using Quavito.Collections;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using ixneVio.Api;
using ixneVio.BaseLib;
using Quavito.Goma.Attributes;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Formatters;

namespace ixneVio.Data
{

    [FormatterAttribute(typeof(DefaultClassFormatter), "DescribingField=Name")]
    [ManagedClassAttribute(Application = typeof(Data.Application))]
    [PersistentClassAttribute("MapDef", typeof(Quavito.Goma.InstanceTable))]
	[ResourceAttribute("SingleIcon", ResourceType.Icon, "MapDefSingleIcon")]
	[ResourceAttribute("SingleName", ResourceType.String, "MapDefSingleCaption")]
	[TableAttribute("MapDef", typeof(MapDef))]
	public class MapDef : IComparable
	{
        /// <summary>
        /// Framework record holding every persisted value by field name.
        /// </summary>
        [DataField]
		Quavito.Eva.Core.IData _data;
		/// <summary>
		/// Cache of the deserialized mapping, shared by Mapping, SaveMapping and LoadOldMapping;
		/// changing MapBytes does not clear it.
		/// </summary>
		IMapping _mapping;

        #region FIELD Oid
        /// <summary>
        /// Oid of the Map Definition
        /// </summary>
        [ManagedFieldAttribute]
        [ColumnAttribute( "Oid", Mandatory = true, Oid = true )]
        [PersistentFieldAttribute( "Oid" )]
        Guid Oid {
            get {
                object obj = _data["Oid"];
                // Unboxing to Guid throws if the record holds null under "Oid".
                Guid resultObject = (Guid) obj;
                return resultObject;
            }
            set {
                _data["Oid"] = value;
            }
        }
        #endregion
        #region FIELD Application
        /// <summary>
        /// Application
        /// </summary>
        public Application Application
        {
            get
            {
                object obj = _data.Application;
                Application val = (Application)obj;
                return val;
            }
        }
        #endregion
        #region FIELD Name
        /// <summary>
        /// Name
        /// </summary>
        [ManagedFieldAttribute]
        [ColumnAttribute("Name", Mandatory = false)]
        [VisibilityContext("Default", 10)]
        [VisibilityContext("Lookup", 10)]
        [PersistentFieldAttribute("Name")]
        public string Name
        {
            get
            {
                object obj = _data["Name"];
                string resultObject = (string)obj;
                return resultObject;
            }
            set
            {
                _data["Name"] = value;
            }
        }
        #endregion
        #region FIELD Description
        /// <summary>
        /// Description
        /// </summary>
        [VisibilityContext("Default", 20)]
        [VisibilityContext("Lookup", 30)]
        [ManagedFieldAttribute]
        [ColumnAttribute("Description", Mandatory = false, DimensionOne = 256)]
        [PersistentFieldAttribute("Description")]
        public string Description
        {
            get
            {
                object obj = _data["Description"];
                string resultObject = (string)obj;
                return resultObject;
            }
            set
            {
                _data["Description"] = value;
            }
        }
        #endregion
        #region FIELD VersionString
        /// <summary>
        /// VersionString
        /// </summary>
        [ManagedFieldAttribute]
        [ColumnAttribute("VersionString", Mandatory = false)]
        [VisibilityContext("Default", 40)]
        [PersistentFieldAttribute("VersionString")]
        public string VersionString
        {
            get
            {
                object obj = _data["VersionString"];
                string resultObject = (string)obj;
                return resultObject;
            }
            set
            {
                // Parsing checks the format and normalizes the text; "1.02.3" is stored as
                // "1.2.3", and null or badly formed text throws before anything is written.
                Version version = new Version( value );
                value = version.ToString();
                // Both fields are written here, so Version and VersionString stay in step
                // whichever one is set.
                _data["Version"] = version;
                _data["VersionString"] = value;
            }
        }
        #endregion
        #region FIELD Node
        /// <summary>
        /// Node
        /// </summary>
        [VisibilityContext("Lookup", 20)]
        [ManagedFieldAttribute(Mandatory = true)]
        [ColumnAttribute("Node_oid", Mandatory = true)]
        [PersistentFieldAttribute("Node")]
        [RelationshipAttribute(typeof(Node), PairField = "Mappings", Reference = true, Part = true)]
        [ReferenceAttribute("MapDefMappingsNodeNode", typeof(Node), Part = true)]
        public Node Node
        {
            get
            {
                object obj = _data["Node"];
                Node val = (Node)obj;
                return val;
            }
            set
            {
                _data["Node"] = value;
            }
        }
        #endregion
        #region FIELD Owner
        /// <summary>
        /// Owner
        /// </summary>
        [VisibilityContext("Default", 50)]
        [ManagedFieldAttribute(Mandatory = true)]
        [ColumnAttribute("Owner_oid", Mandatory = true)]
        [PersistentFieldAttribute("Owner")]
        [RelationshipAttribute(typeof(User), Reference = true)]
        [ReferenceAttribute("UserOwnerMapDefMappings", typeof(User), Association = true, Bidirectional = false, Second = true)]
        public User Owner
        {
            get
            {
                object obj = _data["Owner"];
                User val = (User)obj;
                return val;
            }
            set
            {
                _data["Owner"] = value;
            }
        }
        #endregion
        #region FIELD MapBytes
        /// <summary>
        /// MapBytes
        /// </summary>
        [ManagedFieldAttribute]
        [ColumnAttribute("MapBytes", Mandatory = false)]
        [PersistentFieldAttribute("MapBytes")]
        public byte[] MapBytes
        {
            get
            {
                object obj = _data["MapBytes"];
                byte[] resultObject = (byte[])obj;
                return resultObject;
            }
            set
            {
                _data["MapBytes"] = value;
            }
        }
        #endregion
        #region FIELD Mapping
        /// <summary>
        /// Mapping
        /// </summary>
        public IMapping Mapping
        {
            get
            {
                if( _mapping != null )
                    return _mapping;
                // Null or empty MapBytes gives null, and nothing is cached, so a later read tries
                // again.
                if(  MapBytes == null || MapBytes.Length == 0 )
                    return null;

                MemoryStream mapDefStream = new MemoryStream( MapBytes );
                mapDefStream.Seek( 0, SeekOrigin.Begin );

                // Deserialize mapping
                XmlSerializer serializer = new XmlSerializer();
                // Only the first read deserializes; later reads return this cached object even if
                // MapBytes has been replaced since.
                _mapping = (IMapping) serializer.Deserialize( mapDefStream );
                mapDefStream.Close();

                return _mapping;
            }
            set
            {
               // Only replaces the cache; nothing reaches MapBytes or the other fields until
               // SaveMapping runs.
               _mapping = value;
            }
        }
        #endregion
        #region FIELD Version
        /// <summary>
        /// Version
        /// </summary>
        [ManagedFieldAttribute]
        public Version Version
        {
            get
            {
                object obj = _data["Version"];
                Version resultObject = (Version)obj;
                return resultObject;
            }
            set
            {
                // Setting VersionString next formats this value, parses it again and writes both
                // fields once more; a null value throws on ToString after Version has already been
                // written.
                _data["Version"] = value;
                VersionString = value.ToString();
            }
        }
        #endregion
        #region FIELD LastModified
        /// <summary>
        /// LastModified
        /// </summary>
        [VisibilityContext("Default", 60)]
        [ManagedFieldAttribute(Default = "01/01/1980")]
        [ColumnAttribute("LastModified", Mandatory = false)]
        [PersistentFieldAttribute("LastModified")]
        public DateTime LastModified
        {
            get
            {
                object obj = _data["LastModified"];
                DateTime resultObject = (DateTime)obj;
                return resultObject;
            }
            set
            {
                _data["LastModified"] = value;
            }
        }
        #endregion
        #region FIELD LastModifiedBy
        /// <summary>
        /// LastModifiedBy
        /// </summary>
        [VisibilityContext("Default", 70)]
        [ManagedFieldAttribute]
        [ColumnAttribute("LastModifiedBy_oid", Mandatory = false)]
        [PersistentFieldAttribute("LastModifiedBy")]
        [RelationshipAttribute(typeof(User), Reference = true)]
        [ReferenceAttribute("MapDefMapDefUserLastModifiedBy", typeof(User), Association = true, Bidirectional = false, First = true)]
        public User LastModifiedBy
        {
            get
            {
                object obj = _data["LastModifiedBy"];
                User val = (User)obj;
                return val;
            }
            set
            {
                _data["LastModifiedBy"] = value;
            }
        }
        #endregion
        #region FIELD SourceTypeName
        /// <summary>
        /// SourceTypeName
        /// </summary>
        [VisibilityContext("Default", 80)]
        [ManagedFieldAttribute]
        [ColumnAttribute("SourceTypeName", Mandatory = false)]
        [PersistentFieldAttribute("SourceTypeName")]
        public string SourceTypeName
        {
            get
            {
                object obj = _data["SourceTypeName"];
                string resultObject = (string)obj;
                return resultObject;
            }
            set
            {
                _data["SourceTypeName"] = value;
            }
        }
        #endregion
        #region FIELD TargetTypeName
        /// <summary>
        /// TargetTypeName
        /// </summary>
        [VisibilityContext("Default", 90)]
        [ManagedFieldAttribute]
        [ColumnAttribute("TargetTypeName", Mandatory = false)]
        [PersistentFieldAttribute("TargetTypeName")]
        public string TargetTypeName
        {
            get
            {
                object obj = _data["TargetTypeName"];
                string resultObject = (string)obj;
                return resultObject;
            }
            set
            {
                _data["TargetTypeName"] = value;
            }
        }
        #endregion
        #region FIELD IsPublic
        /// <summary>
        /// IsPublic
        /// </summary>
        /// <remarks>
        /// This field is to support public/private visibility
        /// </remarks>
        [VisibilityContext("Default", 30)]
        [ManagedFieldAttribute]
        [ColumnAttribute("IsPublic", Mandatory = false)]
        [PersistentFieldAttribute("IsPublic")]
        public bool IsPublic
        {
            get
            {
                object obj = _data["IsPublic"];
                bool resultObject = (bool)obj;
                return resultObject;
            }
            set
            {
                _data["IsPublic"] = value;
            }
        }
        #endregion
        #region Methods - Automation
        /// <summary>
        /// Private, so instances come from the framework rather than from direct construction.
        /// </summary>
        private MapDef()
        {}

        /// <summary>
        /// Initialize map def
        /// </summary>
        [ManagedMethodAttribute(MethodType.Initialize)]
		void Initialize()
		{
		   // The owning Node must already be set, since the name below reads its Mappings.
		   Owner = Application.User;
		   // Example: if Node.Mappings holds 2 entries, the name is "New Mapping 3".
		   Name = "New Mapping " + (Node.Mappings.Count + 1);
           Version = new Version("1.0.1.1");
		   LastModified = DateTime.Now;
		   LastModifiedBy = Application.User;
		}

        /// <summary>
        /// Deletion needs the "CanDeleteMaps" right on the owning Node; a null Node throws.
        /// </summary>
        [ManagedMethodAttribute(MethodType.CanDelete)]
        public bool CanDelete()
        {
            // Check Rights
            if (Node.HasRight("CanDeleteMaps"))
            {
                return true;
            }
            return false;
        }

		[ManagedMethodAttribute(MethodType.Delete)]
		public void Delete()
		{
			_data.Delete();
		}

        public void SaveMapping()
        {
            // Without a loaded or assigned mapping there is nothing to write, and no field
            // changes.
            if (_mapping == null)
                return;
            else
            {
				// The record's descriptive fields are copied from the mapping, so after saving
				// they mirror it.
				Name = _mapping.Name;
				Description = _mapping.Description;
				LastModified = DateTime.Now;
				LastModifiedBy = Application.User;
				SourceTypeName = _mapping.SourceTypeName;
				TargetTypeName = _mapping.TargetTypeName;
				MemoryStream mapDefStream = new MemoryStream();
				// The mapping writes itself into the stream; ToArray copies the whole buffer
				// whatever the stream position, and that becomes the stored MapBytes.
				_mapping.Save( mapDefStream );
				MapBytes = mapDefStream.ToArray();
				mapDefStream.Close();
            }
        }

        /// <summary>
        /// Key strings for the _data fields; SourceEntityType and TargetEntityType name computed
        /// properties that have no stored value.
        /// </summary>
        public class Fields {
            internal const string Oid = "Oid";
            public const string Name = "Name";
            public const string Description = "Description";
            public const string VersionString = "VersionString";
            public const string Node = "Node";
            public const string Owner = "Owner";
            public const string MapBytes = "MapBytes";
            public const string Version = "Version";
            public const string LastModified = "LastModified";
            public const string LastModifiedBy = "LastModifiedBy";
            public const string SourceEntityType = "SourceEntityType";
            public const string TargetEntityType = "TargetEntityType";
            public const string SourceTypeName = "SourceTypeName";
            public const string TargetTypeName = "TargetTypeName";
            public const string IsPublic = "IsPublic";
        }
        #endregion

        #region Managed Methods
        /// <summary>
        /// Compare to be managable on grid
        /// </summary>
        public int CompareTo(object obj)
        {
            // Anything that is not a MapDef, including null, makes this instance sort after it.
            MapDef mapDef = obj as MapDef;
            if (mapDef == null)
                return 1;

            // A null Name sorts first, even when the other name is also null.
            if (Name == null)
                return -1;

            // When the other Name is null, string.CompareTo returns a positive value, so named
            // definitions sort after unnamed ones.
            return Name.CompareTo(mapDef.Name);
        }
        #endregion

        #region ManagedFields
        [ManagedFieldAttribute(ProxyField = true)]
        [RelationshipAttribute(typeof(EntityType), Reference = true)]
        public EntityType SourceEntityType
        {
            get
            {
                // Searches the types the Node can reach for one whose EntityTypeName equals
                // SourceTypeName; a result that is not an EntityType becomes null.
                return Application.FindObject(Node.GetAccessableTypes(),"EntityTypeName", SourceTypeName) as EntityType;
            }
        }

        [ManagedFieldAttribute(ProxyField = true)]
        [RelationshipAttribute(typeof(EntityType), Reference = true)]
        public EntityType TargetEntityType
        {
            get
            {
                // Same lookup as SourceEntityType, but matched on TargetTypeName.
                return Application.FindObject(Node.GetAccessableTypes(), "EntityTypeName", TargetTypeName) as EntityType;
            }
        }
        #endregion

        /// <summary>
        /// Fills the mapping cache from MapBytes with LazySerializer instead of the XmlSerializer
        /// the Mapping getter uses, replacing any cached mapping; empty or null MapBytes leaves the
        /// cache as it is.
        /// </summary>
        public void LoadOldMapping()
        {
            //Exit if nothing serialized to map
            if (MapBytes == null || MapBytes.Length == 0)
                return;

            //Read the map into a stream
            MemoryStream mapDefStream = new MemoryStream(MapBytes);

            // Deserialize mapping
            _mapping = (IMapping)LazySerializer.Deserialize(mapDefStream);
            mapDefStream.Close();
        }
    }
}
