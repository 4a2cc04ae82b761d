/*
 * Persistent type record that owns LookupTables under a Node and points to one mandatory
 * ValueProvider. The value entries of every table of this type are found in, and created by, that
 * provider. CreateLookupTable adds tables as owned parts, and each new table copies
 * AutoAddKeysDefault in its own Initialize. Deletion depends on the Node granting "CanDeleteMaps",
 * the same right LookupTable.CanDelete checks. Name is cut to 64 characters before it is stored.
 */
using System;
using Quavito.Collections;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Formatters;
using Quavito.Eva.Core.Persistence;
using Quavito.Goma;
using Quavito.Goma.Attributes;
using Application=ixneVio.Data.Application;
using IData=Quavito.Eva.Core.IData;

namespace ixneVio.Data
{
    //[c] LookupTableType
    [Table("LookupTableType", typeof (LookupTableType))]
    [PersistentClass("LookupTableType", typeof (Quavito.Goma.InstanceTable))]
    [Resource("SingleIcon", ResourceType.Icon, "LookupTableTypeSingleIcon")]
    [Resource("SingleName", ResourceType.String, "LookupTableTypeSingleCaption")]
    [Formatter(typeof (DefaultClassFormatter), "DescribingField=Name")]
    [ManagedClass(Application = typeof (Application))]
    public class LookupTableType
    {
        #region Data

        //[f] IData
        [Quavito.Goma.Attributes.DataField]
        IData _data;

        public Application Application
        {
            get { return (Application) _data.Application; }
        }

        #endregion

        //[c] Row Fields
        public class Fields
        {
            #region Column Constants

            /// <summary>
            /// Internal column name for the identity field.
            /// </summary>
            internal const string Oid = "Oid";

            #endregion

            #region Field Constants

            public const string Name = "Name";
            public const string Node = "Node";
            public const string LookupTables = "LookupTables";
            public const string ValueProvider = "ValueProvider";
            public const string AutoAddNewTables = "AutoAddNewTables";
            public const string AutoAddKeysDefault = "AutoAddKeysDefault";

            #endregion
        }

        #region Columns

        //[p] Oid
        [Column("Oid", Oid = true, Mandatory = true)]
        [ManagedField]
        [PersistentField("Oid")]
        Guid Oid
        {
            get { return (Guid) _data["Oid"]; }
            set { _data["Oid"] = value; }
        }

        //[p] Name
        [Column("Name")]
        [PersistentField("Name")]
        [VisibilityContext("Default", 1)]
        [VisibilityContext("Detailed", 2)]
        [ManagedField]
        public string Name
        {
            get { return (string) _data["Name"]; }
            set
            {
                // Cuts Name to 64 characters. For example, a 70-character name keeps its first 64
                // characters, while null is stored unchanged.
                if (value != null && value.Length > 64)
                    value = value.Substring(0, 64);

                _data["Name"] = value;
            }
        }

        #endregion

        //[p] Node
        [Column("Node_oid", Mandatory = true)]
        [PersistentField("Node")]
        [Reference("LookupTableTypeLookupTableTypesNodeNode", typeof (Node), Part = true)]
        [VisibilityContext("Detailed", 1)]
        [VisibilityContext("Detailed.TreeNode", 2)]
        [Relationship(typeof (Node), Part = true, Reference = true, PairField = "LookupTableTypes")]
        [ManagedField(Mandatory = true)]
        public Node Node
        {
            // Mandatory owner, paired with the Node's LookupTableTypes relation. CanDelete reads
            // its rights.
            get { return (Node) _data["Node"]; }
            set { _data["Node"] = value; }
        }

        //[p] LookupTables
        [PersistentField("LookupTables")]
        [Relation("LookupTableLookupTablesLookupTableTypeType", typeof (LookupTable), Aggregation =
            true)]
        [VisibilityContext("Default.TreeNode", 1)]
        [VisibilityContext("Detailed.TreeNode", 1)]
        [Relationship(typeof (LookupTable), Container = true, Relation = true, PairField = "LookupTableType")]
        [ManagedField]
        public IReadSet LookupTables
        {
            // Returned as stored, without the sorting that LookupTable.Entries applies to its
            // entries.
            get { return (IReadSet) _data["LookupTables"]; }
        }

        //[p] ValueProvider
        [Column("ValueProvider_oid", Mandatory = true)]
        [PersistentField("ValueProvider")]
        [Reference("LookupTableTypeTableTypesLookupTableValueProviderValueProvider", typeof (
                                                                                         LookupTableValueProvider), Association
                                                                                         = true, First = true, Bidirectional =
                                                                                             false)]
        [VisibilityContext("Detailed.TreeNode", 3)]
        [VisibilityContext("Detailed", 3)]
        [VisibilityContext("Default", 2)]
        [Relationship(typeof (LookupTableValueProvider), Reference = true)]
        [ManagedField(Mandatory = true)]
        public LookupTableValueProvider ValueProvider
        {
            // Mandatory link shared by all tables of this type. LookupTableEntry reaches it
            // through LookupTable.LookupTableType when it searches for or creates values.
            get { return (LookupTableValueProvider) _data["ValueProvider"]; }
            set { _data["ValueProvider"] = value; }
        }

        #region Methods

        //[m] CreateLookupTable
        [ManagedMethod(MethodType.Create, Property = "LookupTables")]
        public LookupTable CreateLookupTable()
        {
            // Creates the table as a part owned by this type and then adds it to the LookupTables
            // relation. The new table's Initialize reads this type to copy AutoAddKeysDefault.
            var l = (LookupTable) _data.Application.CreatePart(typeof (LookupTable), this);

            _data.Relations["LookupTables"].Add(l);

            return l;
        }

        //[m] CanDelete
        [ManagedMethod(MethodType.CanDelete)]
        public bool CanDelete()
        {
            // Delegates the permission to the owning Node.
            if (Node.HasRight("CanDeleteMaps"))
                return true;

            return false;
        }

        //[m] Delete
        [ManagedMethod(MethodType.Delete)]
        public void Delete()
        {
            // Removes this type through its data object.
            _data.Delete();
        }

        #endregion

        #region Fields

        //[p] AutoAddNewTables
        [Column("AutoAddNewTables")]
        [PersistentField("AutoAddNewTables")]
        [VisibilityContext("Default", 3)]
        [ManagedField(Default = true)]
        public bool AutoAddNewTables
        {
            // Defaults to true for new records. It is only stored and exposed by this class.
            get { return (bool) _data["AutoAddNewTables"]; }
            set { _data["AutoAddNewTables"] = value; }
        }

        //[p] AutoAddKeysDefault
        [Column("AutoAddKeysDefault")]
        [PersistentField("AutoAddKeysDefault")]
        [VisibilityContext("Default", 4)]
        [ManagedField(Default = true)]
        public bool AutoAddKeysDefault
        {
            // Defaults to true for new records. LookupTable.Initialize copies it into AutoAddKeys
            // of each new table.
            get { return (bool) _data["AutoAddKeysDefault"]; }
            set { _data["AutoAddKeysDefault"] = value; }
        }

        #endregion
    }
}
