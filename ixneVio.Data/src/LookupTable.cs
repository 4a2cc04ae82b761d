/*
 * Persistent lookup table that belongs to a LookupTableType and holds LookupTableEntry parts, each
 * carrying a Key. Entries is re-sorted on every read by Val and then LastRequested, and FindEntry
 * and FindEntryByVal scan that sorted set linearly, so the first match in sort order wins.
 * FindCreateEntry calls FindEntry and falls back to CreateEntry, setting only the Key on the new
 * entry. Initialize reads LookupTableType to copy its AutoAddKeysDefault, so the owning type must
 * already be set by then. Deletion is permitted only when the type's Node grants the
 * "CanDeleteMaps" right.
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
    //[c] LookupTable
    [PersistentClass("LookupTable", typeof (Quavito.Goma.InstanceTable))]
    [Table("LookupTable", typeof (LookupTable))]
    [Resource("SingleIcon", ResourceType.Icon, "LookupTableSingleIcon")]
    [Resource("SingleName", ResourceType.String, "LookupTableSingleCaption")]
    [Formatter(typeof (DefaultClassFormatter), "DescribingField=Name")]
    [ManagedClass(Application = typeof (Application))]
    public class LookupTable
    {
        #region Data

        //[f] IData
        [Quavito.Goma.Attributes.DataField]
        IData _data;

        public Application Application
        {
            get { return (Application) _data.Application; }
        }

        //[p] LookupTableType
        [Column("LookupTableType_oid", Mandatory = true)]
        [PersistentField("LookupTableType")]
        [Reference("LookupTableLookupTablesLookupTableTypeType", typeof (LookupTableType), Part =
            true)]
        [VisibilityContext("Default", 3)]
        [Relationship(typeof (LookupTableType), Reference = true, Part = true, PairField = "LookupTables")]
        [ManagedField(Mandatory = true)]
        public LookupTableType LookupTableType
        {
            // Mandatory owner, paired with the LookupTables relation on LookupTableType.
            // Initialize, CanDelete and entry value lookups all go through it.
            get { return (LookupTableType) _data["LookupTableType"]; }
            set { _data["LookupTableType"] = value; }
        }

        //[p] Entries
        [PersistentField("Entries")]
        [Relation("LookupTableEntryEntriesLookupTableLookupTable", typeof (LookupTableEntry),
            Aggregation = true)]
        [Relationship(typeof (LookupTableEntry), Container = true, Relation = true, PairField = "LookupTable")]
        [ManagedField]
        public IReadSet Entries
        {
            get
            {
                // The raw relation is unsorted, so it is sorted here before anything sees it. The
                // comparer orders by Val first and uses LastRequested to break ties.
                IReadSet entries = (IReadSet) _data["Entries"];

                //Sort entries by value, then by last request date
                entries = entries.Sort(Application.CreateComparer(typeof (LookupTableEntry), "Val", "LastRequested"));

                return entries;
            }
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

            public const string LookupTableType = "LookupTableType";
            public const string Entries = "Entries";
            public const string Name = "Name";
            public const string Public = "Public";
            public const string AutoAddKeys = "AutoAddKeys";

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
        [ManagedField]
        public string Name
        {
            get { return (string) _data["Name"]; }
            set { _data["Name"] = value; }
        }

        //[p] Public
        [Column("_Public")]
        [PersistentField("Public")]
        [VisibilityContext("Default", 2)]
        [ManagedField]
        public bool Public
        {
            get { return (bool) _data["Public"]; }
            set { _data["Public"] = value; }
        }

        #endregion

        #region Methods

        //[m] CreateEntry
        [ManagedMethod(MethodType.Create, Property = "Entries")]
        public LookupTableEntry CreateEntry()
        {
            // Creates the entry as a part owned by this table and then adds it to the Entries
            // relation. The entry comes back with no Key set.
            var e = (LookupTableEntry) _data.Application.CreatePart(typeof (LookupTableEntry), this);

            _data.Relations["Entries"].Add(e);

            return e;
        }

        //[m] FindEntry
        public LookupTableEntry FindEntry(string key)
        {
            // Linear scan over the sorted entries using string equality, which is ordinal and
            // case-sensitive. For example, key "abc" does not match an entry keyed "ABC". A null
            // key matches the first entry whose Key is null.
            foreach (LookupTableEntry e in Entries)
                if (e.Key == key)
                    return e;

            return null;
        }

        //	Find or Create Entry in one method call
        public LookupTableEntry FindCreateEntry(string key)
        {
            // Reuses an existing entry when one has the same key, so repeated calls with "K1"
            // return the same entry. A new entry is created only when none is found.
            LookupTableEntry e = FindEntry(key);

            if (e != null)
                return e;

            e = CreateEntry();
            e.Key = key;

            return e;
        }

        //[m] CanDelete
        [ManagedMethod(MethodType.CanDelete)]
        public bool CanDelete()
        {
            // Permission comes from the Node of the owning type. This is the same right that
            // LookupTableType.CanDelete checks.
            if (LookupTableType.Node.HasRight("CanDeleteMaps"))
                return true;

            return false;
        }

        //[m] Delete
        [ManagedMethod(MethodType.Delete)]
        public void Delete()
        {
            _data.Delete();
        }


        /// <summary>
        /// Compares against the proxy Val, which reads as String.Empty for an entry with no
        /// ValueEntry. Passing "" therefore finds the first such entry in sort order.
        /// </summary>
        public LookupTableEntry FindEntryByVal(string val)
        {
            foreach (LookupTableEntry e in Entries)
                if (e.Val == val)
                    return e;

            return null;
        }

        #endregion

        #region Fields

        //[p] AutoAddKeys
        [Column("AutoAddKeys")]
        [PersistentField("AutoAddKeys")]
        [VisibilityContext("Default", 3)]
        [ManagedField(Default = true)]
        public bool AutoAddKeys
        {
            get { return (bool) _data["AutoAddKeys"]; }
            set { _data["AutoAddKeys"] = value; }
        }

        #endregion

        [ManagedMethod(MethodType.Initialize)]
        protected void Initialize()
        {
            // Seeds this table's AutoAddKeys from its type's default. After that, the two values
            // are stored independently.
            AutoAddKeys = LookupTableType.AutoAddKeysDefault;
        }
    }
}
