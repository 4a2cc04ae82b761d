/*
 * Holds one value/description pair of a LookupTableValueProvider, stored in the framework's _data
 * record and linked to its owner through ValueProvider, which pairs with the owner's Entries.
 * Description is cut to 128 characters on write to match its column size, and DisplayName joins
 * Val and Description for display.
 */
using System;
using Quavito.Goma.Attributes;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using ixneVio.Api;
using Quavito.Eva.Core.Formatters;

namespace ixneVio.Data
{
    [ManagedClassAttribute(Application = typeof(ixneVio.Data.Application))]
    [PersistentClassAttribute("LookupTableValueProviderEntry", typeof(Quavito.Goma.InstanceTable))]
    [TableAttribute("LookupTableValueProviderEntry", typeof(LookupTableValueProviderEntry))]
    [FormatterAttribute(typeof(DefaultClassFormatter), "DescribingField=DisplayName")]
    public class LookupTableValueProviderEntry
    {
        /// <summary>
        /// Framework record that holds every persisted value of the entry by field name.
        /// </summary>
        [DataField]
        Quavito.Eva.Core.IData _data;
        #region "Fields"
        #region FIELD Oid
        /// <summary>
        /// Oid of the Map Table
        /// </summary>
        [ColumnAttribute("Oid", Mandatory = true, Oid = true)]
        [ManagedFieldAttribute()]
        [PersistentFieldAttribute("Oid")]
        Guid Oid
        {
            get
            {
                // Unboxing to Guid throws if the record holds null under "Oid".
                object obj = _data["Oid"];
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
        #region FIELD ValueProvider
        /// <summary>
        /// ValueProvider
        /// </summary>
        [ColumnAttribute("ValueProvider_oid", Mandatory = true)]
        [ManagedFieldAttribute(Mandatory = true)]
        [PersistentFieldAttribute("ValueProvider")]
        [RelationshipAttribute(typeof(LookupTableValueProvider), PairField = "Entries", Part = true, Reference = true)]
        [ReferenceAttribute("LookupTableValueProviderEntryEntriesLookupTableValueProviderValueProvider", typeof(LookupTableValueProvider), Part = true)]
        public LookupTableValueProvider ValueProvider 
        {
            // Read-only here; the link is set when LookupTableValueProvider.CreateEntry creates
            // the entry as a part of its provider.
            get 
            {
                object obj = _data["ValueProvider"];
                LookupTableValueProvider resultObject = (LookupTableValueProvider)obj;
                return resultObject;
            }
        }
        #endregion
        #region FIELD Val
        /// <summary>
        /// Val
        /// </summary>
        [ColumnAttribute("Val", Mandatory=false)]
        [VisibilityContext("Default", 1)]
        [PersistentFieldAttribute("Val")]
        [ManagedFieldAttribute(LookupField = true)]
        public string Val {
            get 
            {
                object obj = _data["Val"];
                string resultObject = (string)obj;
                return resultObject;
            }
            set 
            {
                _data["Val"] = value;
            }
        }
        #endregion
        #region FIELD Description
        /// <summary>
        /// Description
        /// </summary>
        [ColumnAttribute("Description", Mandatory=false, DimensionOne = 128)]
        [VisibilityContext("Default", 2)]
        [PersistentFieldAttribute("Description")]
        [ManagedFieldAttribute(LookupField = true)] 
        public string Description {
            get 
            {
                object obj = _data["Description"];
                string resultObject = (string)obj;
                return resultObject;
            }
            set 
            {
                // Keeps the value within the 128-character column; for example, a 200-character
                // description is stored as its first 128 characters, while null and shorter
                // strings pass unchanged.
                if ( value != null && value.Length > 128 )
                {
                    value = value.Substring(0, 128);
                }

                _data["Description"] = value;
            }
        }
        #endregion
        #endregion
        #region Methods - Automation
        [ManagedMethodAttribute(MethodType.Delete)]
        public void Delete()
        {
            _data.Delete();
        }
        /// <summary>
        /// Display Name that shows user value pair
        /// </summary>
        [ManagedFieldAttribute(ProxyField = true)]
        public String DisplayName
        {
            get
            {
                // Example: Val "M" with Description "Metre" gives "M - Metre"; a null or empty
                // description gives just "M"; a null Val with "Metre" gives " - Metre", since
                // concatenating null adds nothing.
                String dispName = Val;
                if (Description != null && Description != String.Empty)
                {
                    dispName += (" - " + Description);
                }

                return dispName;
            }
        }
        #endregion
        /// <summary>
        /// Key strings for the _data fields; Oid is internal because the Oid property is private,
        /// and DisplayName names a computed property with no stored value.
        /// </summary>
        public class Fields
        {
            internal const string Oid = "Oid";
            public const string ValueProvider = "ValueProvider";
            public const string Val = "Val";
            public const string Description = "Description";
            public const string DisplayName = "DisplayName";
        }
    }
}
