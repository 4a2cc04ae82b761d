/*
 * LocationLookup links one Location to a LookupTableType and, optionally, to one concrete
 * LookupTable of that type. It also carries the Enabled, ValueRequired and AddNewKeys flags. Its
 * values live in _data, keyed by the Fields constants, and its Location property is the pair of
 * Location.Lookups. Choices for Table are limited by ListLookupTables to the tables of the
 * selected TableType. Location.CreateLocationLookup creates these links, and
 * Location.FindCreateLookupTableByType fills in their type and table.
 */
using System;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Formatters;
using Quavito.Eva.Core.Persistence;
using Quavito.Collections;
using Quavito.Goma;
using Quavito.Goma.Attributes;

namespace ixneVio.Data
{
    [Formatter(typeof(DefaultClassFormatter), "DescribingField=DisplayName")]
    [ManagedClass(Application = typeof(Application))]
    [PersistentClass("LocationLookup", typeof(Quavito.Goma.InstanceTable))]
    [Table("LocationLookup", typeof(LocationLookup))]
    public class LocationLookup
    {
        public class Fields
        {
            /// <summary>
            /// Internal, matching the private Oid property.
            /// </summary>
            internal const string Oid = "Oid";
            public const string Location = "Location";
            public const string TableType = "TableType";
            public const string Table = "Table";
            public const string DisplayName = "DisplayName";
            public const string Enabled = "Enabled";
            public const string ValueRequired = "ValueRequired";
            public const string AddNewKeys = "AddNewKeys";
        }

        [DataField]
        private Quavito.Eva.Core.IData _data;

        #region Fields

        [PersistentField("Oid")]
        [Column("Oid", Oid = true, Mandatory = true)]
        [ManagedField(Mandatory = true)]
        private Guid Oid
        {
            get
            {
                return (Guid)this._data[Fields.Oid];
            }
            set
            {
                this._data[Fields.Oid] = value;
            }
        }

        public Application Application
        {
            get
            {
                return (Application)this._data.Application;
            }
        }

        [ManagedMethod(MethodType.Delete)]
        public void Delete()
        {
            this._data.Delete();
        }

        /// <summary>
        /// Mandatory owner. Part and PairField "Lookups" place this link in the location's Lookups
        /// collection.
        /// </summary>
        [PersistentField("Location")]
        [Column("Location_oid", Mandatory=true)]
        [Reference("LocationLookupLookupsLocationLocation", typeof(Location), Part = true)]
        [Relationship(typeof(Location), Part = true, Reference = true, PairField = "Lookups")]
        [ManagedField(Mandatory = true)]
        public Location Location
        {
            get
            {
                return (Location)this._data[Fields.Location];
            }
            set
            {
                this._data[Fields.Location] = value;
            }
        }

        /// <summary>
        /// Mandatory. Location finds links by this type's Name or by reference to it.
        /// </summary>
        [PersistentField("TableType")]
        [Column("TableType_oid", Mandatory=true)]
        [Reference("LocationLookupLocationLookupsLookupTableTypeTableType", typeof(LookupTableType), Association = true, First = true, Bidirectional = false)]
        [Relationship(typeof(LookupTableType), Reference = true)]
        [ManagedField(Mandatory = true)]
        [VisibilityContext("Default", 20)]
        public LookupTableType TableType
        {
            get
            {
                return (LookupTableType)this._data[Fields.TableType];
            }
            set
            {
                this._data[Fields.TableType] = value;
            }
        }

        /// <summary>
        /// Optional concrete table, chosen from ListLookupTables with implicit validation off.
        /// </summary>
        [PersistentField("Table")]
        [Column("Table_oid")]
        [VisibilityContext("Default.TreeNode", 1)]
        [Reference("LocationLookupLocationLookupsLookupTableTable", typeof(LookupTable), Association = true, First = true, Bidirectional = false)]
        [Relationship(typeof(LookupTable), Reference = true)]
        [ManagedField]
        [ValueSet("ListLookupTables", ImplicitValidation = false)]
        [VisibilityContext("Default", 30)]
        public LookupTable Table
        {
            get
            {
                return (LookupTable)this._data[Fields.Table];
            }
            set
            {
                this._data[Fields.Table] = value;
            }
        }

        /// <summary>
        /// Returns null until a TableType is chosen, so there are no choices before that.
        /// </summary>
        public IReadSet ListLookupTables()
        {
            if (TableType != null)
            {
                return TableType.LookupTables;
            }
            return null;
        }
        
        /// <summary>
        /// Appends the type name to the owner's display text with no space before the bracket, for
        /// example "OtherLocation Depot, Bern[ Prices ]". Location must be set, because it is
        /// dereferenced directly.
        /// </summary>
        [ManagedField(ProxyField = true)]
        public string DisplayName
        {
            get
            {
                string name=Location.DisplayName;
                if (TableType != null)
                    name+="[ "+TableType.Name +" ]";
                return name;
            }
        }

        /// <summary>
        /// The getter unboxes to bool, so a null stored value would throw.
        /// </summary>
        [PersistentField("Enabled")]
        [Column("Enabled")]
        [VisibilityContext("Default", 10)]
        [ManagedField]
        public bool Enabled
        {
            get
            {
                return (bool)this._data[Fields.Enabled];
            }
            set
            {
                this._data[Fields.Enabled] = value;
            }
        }

        /// <summary>
        /// Unboxed like Enabled and shown at display position 40.
        /// </summary>
        [PersistentField("ValueRequired")]
        [Column("ValueRequired")]
        [VisibilityContext("Default", 40)]
        [ManagedField]
        public bool ValueRequired
        {
            get
            {
                return (bool)this._data[Fields.ValueRequired];
            }
            set
            {
                this._data[Fields.ValueRequired] = value;
            }
        }

        /// <summary>
        /// Unboxed like Enabled and shown last, at display position 50.
        /// </summary>
        [PersistentField("AddNewKeys")]
        [Column("AddNewKeys")]
        [VisibilityContext("Default", 50)]
        [ManagedField]
        public bool AddNewKeys
        {
            get
            {
                return (bool)this._data[Fields.AddNewKeys];
            }
            set
            {
                this._data[Fields.AddNewKeys] = value;
            }
        }

        #endregion
	}
}
