/*
 * A LookupTableEntry maps a Key in a LookupTable to a LookupTableValueProviderEntry. That entry
 * comes from the ValueProvider of the table's LookupTableType. Val and ValDescription are proxy
 * fields that read through ValueEntry and return String.Empty when no value is linked. Setting Val
 * first strips a tab-separated suffix, then links an existing provider entry with that value, or
 * creates one if the provider allows it. Value creation, value search and the provider list all
 * follow LookupTable to LookupTableType to ValueProvider, so the entry's LookupTable must be set
 * before any of them is used.
 */
using System;
using Quavito.Collections;
using Set = Quavito.Collections.Set;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Formatters;
using Quavito.Eva.Core.Persistence;
using Quavito.Goma;
using Quavito.Goma.Attributes;
using ixneVio.Api;
using Application=ixneVio.Data.Application;
using IData=Quavito.Eva.Core.IData;
using Query=Quavito.Goma.Query;

namespace ixneVio.Data
{
    //[c] LookupTableEntry
    [PersistentClass("LookupTableEntry", typeof (Quavito.Goma.InstanceTable))]
    [Table("LookupTableEntry", typeof (LookupTableEntry))]
    [Formatter(typeof (DefaultClassFormatter), "DescribingField=DisplayString")]
    [ManagedClass(Application = typeof (Application))]
    public class LookupTableEntry : IMapObjectItem
    {
        #region Data

        //[f] IData
        [Quavito.Goma.Attributes.DataField]
        IData _data;

        public Application Application
        {
            get { return (Application) _data.Application; }
        }

        //[p] LookupTable
        [Column("LookupTable_oid", Mandatory = true)]
        [PersistentField("LookupTable")]
        [Reference("LookupTableEntryEntriesLookupTableLookupTable", typeof (
                                                                        LookupTable), Part
                                                                        = true)]
        [ManagedField(Mandatory = true)]
        [Relationship(typeof (LookupTable), Reference = true, Part = true, PairField = "Entries")]
        public LookupTable LookupTable
        {
            get { return (LookupTable) _data["LookupTable"]; }
            set { _data["LookupTable"] = value; }
        }

        #endregion

        //[c] Row Fields
        public class Fields
        {
            #region Field Constants

            public const string Oid = "Oid";
            public const string LookupTable = "LookupTable";
            public const string Key = "Key";
            public const string Description = "Description";
            public const string ValueEntry = "ValueEntry";
            public const string Val = "Val";
            public const string ValDescription = "ValDescription";
            public const string DisplayString = "DisplayString";
            public const string LastRequested = "LastRequested";

            #endregion
        }

        #region Columns

        //[p] Oid
        [Column("Oid", Oid = true, Mandatory = true)]
        [ManagedField]
        [PersistentField("Oid")]
        public Guid Oid
        {
            get { return (Guid) _data["Oid"]; }
            set { _data["Oid"] = value; }
        }

        //[p] Key
        [Column("_Key")]
        [PersistentField("Key")]
        [VisibilityContext("Default", 1)]
        [ManagedField(LookupField = true)]
        public string Key
        {
            get { return (string) _data["Key"]; }
            set { _data["Key"] = value; }
        }

        //[p] Description
        [Column("Description", DimensionOne = 128)]
        [PersistentField("Description")]
        [VisibilityContext("Default", 2)]
        [ManagedField(LookupField = true)]
        public string Description
        {
            get { return (string) _data["Description"]; }
            set
            {
                // Cuts Description to the 128 characters of its column. For example, a
                // 200-character text keeps only its first 128 characters, while null is stored
                // unchanged.
                if (value != null && value.Length > 128)
                    value = value.Substring(0, 128);

                _data["Description"] = value;
            }
        }

        //[p] ValueEntry
        [Column("ValueEntry_oid")]
        [PersistentField("ValueEntry")]
        [Reference("LookupTableEntryLookupTableEntryLookupTableValueProviderEntryValueEntry",
            typeof (LookupTableValueProviderEntry), Association
                                                        = true, First = true, Bidirectional = false)]
        [VisibilityContext("Default", 4)]
        [ManagedField]
        [Relationship(typeof (LookupTableValueProviderEntry), Reference = true)]
        public LookupTableValueProviderEntry ValueEntry
        {
            get { return (LookupTableValueProviderEntry) _data["ValueEntry"]; }
            set { _data["ValueEntry"] = value; }
        }

        [ManagedField(ProxyField = true)]
        public string Val
        {
            // An entry with no linked value reads as an empty string, never null.
            get { return (ValueEntry != null) ? ValueEntry.Val : String.Empty; }
            // Setter trace for "A1\tAlpha": the tab is at index 2 > 0, so value becomes "A1". If
            // the linked value is already "A1", nothing happens and no event is raised. Otherwise
            // ValueEntry is replaced by the provider entry found for "A1", which is null when none
            // exists. A value with its tab at index 0 is not split.
            set
            {
                //	Strip out trailing description
                if (value != null && value.IndexOf("\t") > 0)
                    value = value.Split('\t')[0];

                //	Don't bother doing anything if there is no change
                if (ValueEntry != null && ValueEntry.Val == value)
                    return;

                //	Find the matching value
                ValueEntry = FindValueEntry(value);
                // An existing provider entry was linked. No Val change event is raised on this
                // path.
                if (ValueEntry != null)
                    return;

                //	Create a new value
                if (!CanCreateValueEntry())
                    return;

                // Reached only when no match exists and the provider allows creation. If creation
                // is refused, the earlier lookup has already left ValueEntry null.
                ValueEntry = CreateValueEntry();
                ValueEntry.Val = value;
                _data.RaiseFieldChanged("Val");
            }
        }

        [ManagedField(ProxyField = true)]
        public string ValDescription
        {
            // With no ValueEntry, the assigned description is discarded, but the change event is
            // still raised.
            get { return (ValueEntry != null) ? ValueEntry.Description : String.Empty; }
            set
            {
                if (ValueEntry != null)
                    ValueEntry.Description = value;

                _data.RaiseFieldChanged("ValDescription");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Only code inside this class can call this constructor. Entries are obtained through
        /// LookupTable.CreateEntry, which asks the Application to create the part.
        /// </summary>
        LookupTableEntry()
        {
        }

        [ManagedMethod(MethodType.Create, Property = "ValueEntry")]
        public LookupTableValueProviderEntry CreateValueEntry()
        {
            // New values are created by the provider of this entry's table type, so every table of
            // that type draws from the same provider.
            return LookupTable.LookupTableType.ValueProvider.CreateEntry();
        }

        [ManagedMethod(MethodType.CanCreate, Property = "ValueEntry")]
        public bool CanCreateValueEntry()
        {
            return LookupTable.LookupTableType.ValueProvider.CanCreateEntry();
        }

        /// <summary>
        /// Formats each provider entry as Val, a tab, " - " and Description, for example "A1\t -
        /// Alpha". The Val setter cuts such a string back to "A1" at the tab.
        /// </summary>
        IReadSet GetValidProviderEntriesAsStrings()
        {
            var s = new Set();
            string str;

            foreach (LookupTableValueProviderEntry e in GetValidProviderEntries())
            {
                str = e.Val + "\t - " + e.Description;
                s.Insert(str);
            }

            return s;
        }

        //[m] FindValueEntry
        public LookupTableValueProviderEntry FindValueEntry(string key)
        {
            // Queries only entries of this table type's provider whose Val equals key exactly. It
            // returns null when there are none and the first result when several match.
            Query q = Application.CreateQuery(typeof (LookupTableValueProviderEntry));

            q.Criterion = (q.Field("ValueProvider") == LookupTable.LookupTableType.ValueProvider);
            q.Criterion &= (q.Field("Val") == key);

            IReadSet results = q.Execute();

            if (results.Count == 0)
                return null;

            return (results[0] as LookupTableValueProviderEntry);
        }

        #endregion

        #region Fields

        //[p] DisplayString
        [ManagedField(ProxyField = true)]
        public string DisplayString
        {
            // Describing field for the formatter. For example, Key "K1" with Description "First"
            // reads "K1 - First".
            get { return Key + " - " + Description; }
        }

        //[p] LastRequested
        [Column("LastRequested")]
        [PersistentField("LastRequested")]
        [VisibilityContext("Default", 3)]
        [ManagedField(Default = "01/01/1980")]
        public DateTime LastRequested
        {
            // Second sort key for LookupTable.Entries, after Val.
            get { return (DateTime) _data["LastRequested"]; }
            set { _data["LastRequested"] = value; }
        }

        #endregion

        #region Methods

        //[m] Delete
        [ManagedMethod(MethodType.Delete)]
        public void Delete()
        {
            _data.Delete();
        }

        #endregion

        IReadSet GetValidProviderEntries()
        {
            // The full entry set of this type's ValueProvider.
            return LookupTable.LookupTableType.ValueProvider.Entries;
        }
    }
}
