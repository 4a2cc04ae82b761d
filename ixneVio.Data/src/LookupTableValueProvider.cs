/*
 * Stores a lookup table whose values are LookupTableValueProviderEntry parts, kept either by hand
 * or filled from a plug-in backend provider. Every persisted value is read from and written to the
 * framework's _data record by field name. The backend is picked by its type name; PluginManager
 * turns that name into a Type and then into an instance, which is cached in _backendProvider until
 * the type name changes or a refresh asks for a new one. RefreshBackendValues asks that instance
 * for key/description pairs under BackendLookupProviderReference and makes Entries match them,
 * updating, creating and deleting entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ixneVio.Api;
using ixneVio.BaseLib;
using Quavito.Collections;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Formatters;
using Quavito.Goma.Attributes;

namespace ixneVio.Data
{
    [FormatterAttribute(typeof(DefaultClassFormatter), "DescribingField=Name")]
    [ResourceAttribute("SingleIcon", ResourceType.Icon, "ValueProviderSingleIcon")]
    [ResourceAttribute("SingleName", ResourceType.String, "ValueProviderSingleCaption")]
    [TableAttribute("LookupTableValueProvider", typeof(LookupTableValueProvider))]
    [PersistentClassAttribute("LookupTableValueProvider", typeof(Quavito.Goma.InstanceTable))]
    [ManagedClassAttribute(Application = typeof(ixneVio.Data.Application))]
    public class LookupTableValueProvider
    {
        /// <summary>
        /// Framework record behind every persisted property; each getter casts what it holds under
        /// the field's key.
        /// </summary>
        [DataField]
        Quavito.Eva.Core.IData _data;

        /// <summary>
        /// Cached
        /// </summary>
        IBackendLookupTableProvider _backendProvider;

        #region "Fields"
        #region FIELD Oid
        /// <summary>
        /// Oid of the Map Table
        /// </summary>
        [ColumnAttribute("Oid", Mandatory = true, Oid = true)]
        [ManagedFieldAttribute()]
        [PersistentFieldAttribute("Oid")]
        public Guid Oid
        {
            get
            {
                object obj = _data["Oid"];
                // Unboxing to Guid throws if the record holds null under "Oid".
                Guid val = (Guid)obj;
                return val;
            }
            set
            {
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
        #region FIELD Entries
        /// <summary>
        /// Entries
        /// </summary>
        [ManagedFieldAttribute()]
        [RelationshipAttribute(typeof(LookupTableValueProviderEntry), PairField = "ValueProvider", Container = true, Relation = true)]
        [PersistentFieldAttribute("Entries")]
        [RelationAttribute("LookupTableValueProviderEntryEntriesLookupTableValueProviderValueProvider", typeof(LookupTableValueProviderEntry), Aggregation = true)]
        public IReadSet Entries 
        {
            get 
            {
                // The same collection is cast to ISet in CreateEntry so entries can be inserted;
                // through this property it can only be read.
                object obj = _data["Entries"];
                IReadSet resultObject = (IReadSet)obj;
                return resultObject;
            }
        }
        #endregion
        #region FIELD Name
        /// <summary>
        /// Name
        /// </summary>
        [ColumnAttribute("Name", Mandatory=false)]
        [VisibilityContext("Default", 1)]
        [ManagedFieldAttribute()]
        [PersistentFieldAttribute("Name")]
        public string Name {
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
        #region FIELD BackendLookupProviderTypeName
        /// <summary>
        /// BackendLookupProviderTypeName
        /// </summary>
        [ColumnAttribute("BackendLookupProviderTypeName", Mandatory=false)]
        [VisibilityContext("Default", 2)]
        [ValueSet("GetBackendLookupProviderTypeNames", ImplicitValidation = false)]
        [ManagedFieldAttribute(LookupField = true)]
        [PersistentFieldAttribute("BackendLookupProviderTypeName")]
        public string BackendLookupProviderTypeName {
            get 
            {
                // The ValueSet attribute names GetBackendLookupProviderTypeNames as the source of
                // choices for this value.
                object obj = _data["BackendLookupProviderTypeName"];
                string resultObject = (string)obj;
                return resultObject;
            }
            set 
            {
                _data["BackendLookupProviderTypeName"] = value;
                // Clearing the cache makes BackendProviderInstance create an instance of the newly
                // named type on its next read.
                _backendProvider = null;
            }
        }
        #endregion
        #region FIELD BackendLookupProviderType
        /// <summary>
        /// BackendLookupProviderType
        /// </summary>
        /// <remarks>
        /// Used for Lookup and Usage, not for Storage
        /// </remarks>
        [ManagedFieldAttribute(ProxyField = true)]
        public Type BackendLookupProviderType
        {
            get
            {
                // Null or empty means no backend, so the Type is null and BackendProviderInstance
                // gets no instance type to create.
                if (BackendLookupProviderTypeName == null || BackendLookupProviderTypeName.Length == 0) 
                {
                    return null;
                }
                // Resolved again on every read; nothing caches the Type.
                return PluginManager.GetTypeByName(BackendLookupProviderTypeName);
            }
            set 
            {
                // This writes the name field directly, bypassing the BackendLookupProviderTypeName
                // setter, so the cached provider instance is cleared here as well. A null value throws
                // on FullName.
                _data["BackendLookupProviderTypeName"] = value.FullName;
                _backendProvider = null;
                _data.RaiseFieldChanged("BackendLookupProviderType");
            }
        }
        #endregion
        #region FIELD Node
        /// <summary>
        /// Node
        /// </summary>
        [ColumnAttribute("Node_oid", Mandatory=true)]
        [ManagedFieldAttribute(Mandatory=true)]
        [PersistentFieldAttribute("Node")]
        [RelationshipAttribute(typeof(Node), PairField = "ValueProviders", Reference = true, Part = true)]
        [ReferenceAttribute("LookupTableValueProviderValueProvidersNodeNode", typeof(Node), Part = true)]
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
        #region FIELD BackendLookupProviderReference
        /// <summary>
        /// Provider reference
        /// </summary>
        [ColumnAttribute("BackendLookupProviderReference", Mandatory=false)]
        [VisibilityContext("Default", 3)]
        [ManagedFieldAttribute(LookupField = true)]
        [ValueSet("GetBackendProviderReferences", ImplicitValidation = false)]
        [PersistentFieldAttribute("BackendLookupProviderReference")]
        public string BackendLookupProviderReference 
        {
            get 
            {
                object obj = _data["BackendLookupProviderReference"];
                string resultObject = (string)obj;
                return resultObject;
            }
            set 
            {
                _data["BackendLookupProviderReference"] = value;
            }
        }
        #endregion
        #region FIELD BackendProviderInstance
        /// <summary>
        /// Backend Provider
        /// </summary>
        public IBackendLookupTableProvider BackendProviderInstance
        {
            get
            {
                // A null cache is retried on every read, so a type that cannot be created or does
                // not implement IBackendLookupTableProvider costs a new attempt each time.
                if ( _backendProvider == null )
                {
                    // The "as" cast turns an object of any other type into null, and callers such
                    // as RefreshBackendValues treat null as no backend.
                    _backendProvider = PluginManager.CreateInstance(BackendLookupProviderType) as IBackendLookupTableProvider;
                }

                return _backendProvider;
            }
        }
        #endregion
        #endregion
        #region Methods - Automation
        /// <summary>
        /// Create Entry for LookupTableValueProvider
        /// </summary>
        /// <returns>
        /// A LookupTableValueProviderEntry.
        /// </returns>
        [ManagedMethodAttribute(MethodType.Create, Property = "Entries")]
        public LookupTableValueProviderEntry CreateEntry()
        {
            // Created as a part owned by this provider, and then added to the Entries set so that
            // it shows in the collection at once.
            LookupTableValueProviderEntry resultObject = (LookupTableValueProviderEntry) Application.CreatePart(typeof (LookupTableValueProviderEntry), this);
            (_data["Entries"] as ISet).Insert(resultObject);
            return resultObject;
        }

        /// <summary>
        /// Only allow user defined entries if the BackendProvider is null
        /// </summary>
        [ManagedMethodAttribute(MethodType.CanCreate, Property = "Entries")]
        public bool CanCreateEntry()
        {
            // The stored name is tested, not the resolved instance, so a name that resolves to no
            // usable provider still blocks hand-made entries.
            if ( BackendLookupProviderTypeName == null || BackendLookupProviderTypeName.Length == 0)
                return true;

            return false;
        }
        /// <summary>
        /// GetBackendLookupProviderTypeNames
        /// </summary>
        /// <returns>
        /// A IReadSet.
        /// </returns>
        public IReadSet GetBackendLookupProviderTypeNames()
        {
            // Plug-in types are found by interface name; for each one its full name is stored,
            // which is the form BackendLookupProviderType later resolves.
            Type[] allBackendProviders = PluginManager.GetTypesByInterface("IBackendLookupTableProvider");

            Quavito.Collections.Set result = new Quavito.Collections.Set();
            foreach ( Type itemType in allBackendProviders )
            {
                result.Insert(itemType.FullName);
            }

            return result;
        }
        #endregion

        public IReadSet GetBackendProviderReferences()
        {
            Set result = new Set();

            // Without a backend instance the choice list is empty rather than null.
            if (BackendProviderInstance == null)
                return result;

            // References are whatever the current instance reports; the ValueSet attribute on
            // BackendLookupProviderReference names this method as their source.
            String[] references = BackendProviderInstance.GetReferencesSupported();

            result.InsertRange(references);

            return result;

        }
        #region Methods - Logic
        public int RefreshBackendValues()
        {
            // Returns 0 and changes nothing when there is no backend instance.
            if (BackendProviderInstance == null)
                return 0;

            // An empty or null result skips the whole sync below, so existing entries, including
            // any made by hand, are kept.
            ILookupTableEntry[] entries = BackendProviderInstance.GetLookupValues(BackendLookupProviderReference);

            // Counts every backend row processed, not only the ones that changed.
            int retVal = 0;

            if (entries != null && entries.Length > 0)
            {

                // Existing entries keyed by their Val, so each backend Key finds the entry it
                // replaces; this table is built once, so an entry created in this loop is not
                // found again if the same key repeats, and each repeat of a new key creates one
                // more entry.
                Hashtable existingEntries = Application.GetHashtable(Entries, "Val");
                Hashtable retrievedEntries = new Hashtable();

                LookupTableValueProviderEntry foundEntry;

                foreach (ILookupTableEntry entry in entries)
                {
                    retVal++;
                    foundEntry = existingEntries[entry.Key] as LookupTableValueProviderEntry;

                    //Only Update Descriptions from Backend, the Fld remains to allow local len 
                    //measures cause current schema does not support a dimension field
                    if (foundEntry != null)
                    {
                        // The entry setter cuts descriptions at 128 characters, so a longer
                        // backend description never equals the stored one and is assigned again on
                        // each refresh.
                        if (foundEntry.Description != entry.Description)
                        {
                            foundEntry.Description = entry.Description;
                        }
                    }
                    else
                    {
                        foundEntry = CreateEntry();
                        foundEntry.Val = entry.Key;
                        foundEntry.Description = entry.Description;
                    }

                    // Used as a set of entries to keep, with the entry as both key and value.
                    retrievedEntries[foundEntry] = foundEntry;
                }

                // Example: entries A and B, backend returns A and C; A keeps its Val and gets the
                // new description, C is created, B is deleted here, and the method returns 2.
                foreach (LookupTableValueProviderEntry entry in Entries)
                {
                    if ( retrievedEntries[entry] == null )
                    {
                        Application.DeleteInstance(entry);
                    }
                }
            }

            return retVal;
        }
        #endregion

        public LookupTableValueProviderEntry FindLookupEntry(String val)
        {

            // Linear scan with string equality, which is ordinal and case-sensitive; the first
            // match wins and null means no match, while a null val matches an entry whose Val is
            // null.
            foreach (LookupTableValueProviderEntry entry in Entries)
            {
                if (entry.Val == val)
                {
                    return entry;
                }
            }

            return null;
        }

        /// <summary>
        /// Deletion needs the "CanDeleteMaps" right on the owning Node; a null Node throws.
        /// </summary>
        [ManagedMethodAttribute(MethodType.CanDelete)]
        public bool CanDelete()
        {
            // Check Rights
            if ( Node.HasRight("CanDeleteMaps") )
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
        /// <summary>
        /// Key strings for the _data fields; BackendLookupProviderType names a proxy property that
        /// has no stored value of its own.
        /// </summary>
        public class Fields {
            public const string Oid = "Oid";
            public const string Entries = "Entries";
            public const string Name = "Name";
            public const string BackendLookupProviderTypeName = "BackendLookupProviderTypeName";
            public const string BackendLookupProviderType = "BackendLookupProviderType";
            public const string Node = "Node";
            public const string BackendLookupProviderReference = "BackendLookupProviderReference";
        }

        public int RefreshBackendValuesUnCached()
        {
            // Dropping the cache forces a new backend instance before the refresh runs.
            _backendProvider = null;
            return RefreshBackendValues();
        }
    }
}
