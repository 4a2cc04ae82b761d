/*
 * Persistent partner address record whose values all live in the framework data object _data, read
 * and written by string keys that the nested Fields class also lists. The record's AddressType
 * selects a type-specific view class through GetTypeByAddressType. AddressView creates that view
 * on first read and caches it, and GetAddressParts reaches the same class by reflection to call
 * its static ParseGetParts. Each address belongs to a Partner and takes its Node from it, both in
 * Initialize and whenever Partner is set. Default handling is split between the IsDefault setter,
 * which notifies the partner when set to true, and OnCommit, which marks the address default when
 * its partner has none for the address's main type.
 */
using System;
using Quavito.Eva;
using Quavito.Collections;
using Set = Quavito.Collections.Set;
using Quavito.Goma;
using Quavito.Eva.Attributes;
using Quavito.Goma.Attributes;

using ixneVio.Api;
using Quavito.Eva.Core.Persistence;
using Quavito.Eva.Core.Formatters;
using Quavito.Eva.Core;
using System.Reflection;
using Goma = Quavito.Goma;

namespace ixneVio.Data
{
///<class>
    /// Eva.ManagedClass AddressBase
    /// Resource Icon AddressBase.ico.AddressBaseSingleIcon;

/// Goma.Table AddressBase
/// Goma.PersistenceContainer AddressBase
/// Goma.TableInheritanceKind Joined
/// Eva.Formatter Quavito.Eva.Core.Formatters.DefaultClassFormatter
/// Eva.Formatter@DefaultClassFormatter DescribingField DisplayName
/// TableDefault</class>

    [Quavito.Goma.Attributes.Table("AddressBase", typeof(AddressBase))]
    [Quavito.Goma.Attributes.PersistentClass("AddressBase", typeof(Quavito.Goma.InstanceTable))]
    [Quavito.Eva.Attributes.Resource("SingleIcon", Quavito.Eva.ResourceType.Icon, "AddressBaseSingleIcon")]
    [Quavito.Eva.Attributes.Formatter(typeof(Quavito.Eva.Core.Formatters.DefaultClassFormatter), "DescribingField=DisplayName")]
    [ManagedClass(Application = typeof(Application))]
    public class AddressBase
    {
        /// <summary>
        /// Framework data object that holds every managed and persisted value of this record; each
        /// property below reads and writes it by field name and casts the result to its own type.
        /// </summary>
        [Quavito.Goma.Attributes.DataField]
        private Quavito.Eva.Core.IData _data;

        /// <summary>
        /// Casts the data object's application to this program's Application type;
        /// CreateAddressViewClass uses it to create view instances.
        /// </summary>
        public Application Application
        {
            get { return (Application)_data.Application; }
        }

        /// <summary>
        /// public static string[] GetAddressParts(ixneVio.Api.AddressType at, string adr)
        /// </summary>
        /// <param name="at"></param>
        /// <param name="adr"></param>
        /// <returns></returns>
        public static string[] GetAddressParts(AddressType at, string adr)
        {
            // Resolves the view class for the type first. The call below then invokes that class's
            // public static ParseGetParts with adr as its only argument, and the as cast yields
            // null when the result is not a string array.
            Type type = GetTypeByAddressType(at);
            return type.InvokeMember("ParseGetParts",
              BindingFlags.Static | BindingFlags.Public | BindingFlags.InvokeMethod,
              null, null, new object[] { adr }) as string[];
        }


        /// <summary>
        /// public string Address { get; set; }
        /// </summary>
        [ManagedField(ProxyField = true)]
        public string Address
        {
            // Address is a proxy with no storage of its own: it reads and writes the same Uri
            // value.
            get { return Uri; }
            set
            {
                Uri = value;
                // The change is raised under the name Address so listeners on the proxy field are
                // told; Uri's own setter only writes its data slot.
                _data.RaiseFieldChanged("Address");
            }
        }

        /// <summary>
        /// public void Initialize(ixneVio.Api.AddressType at)
        /// </summary>
        /// <param name="at"></param>
        [ManagedMethod(MethodType.Initialize)]
        public void Initialize(AddressType at)
        {
            // When the partner is already known, the node is copied from it so both agree from the
            // start; without a partner, Node stays unset here.
            if (Partner != null)
            {
                Node = Partner.Node;
            }
            // The type is set last through the AddressType setter, which clears Uri when the new
            // type differs from the stored one.
            AddressType = at;
        }

        /// <summary>
        /// public Quavito.Collections.IReadSet GetAddressTypes()
        /// </summary>
        /// <returns></returns>
        public IReadSet GetAddressTypes()
        {
            // Builds the value set that the ValueSet attribute on AddressType names, in the order
            // inserted below.
            Set s = new Set();
            s.Insert(AddressType.EdifactUNB);
            s.Insert(AddressType.CustomInterchange);
            s.Insert(AddressType.EMail);
            s.Insert(AddressType.Http);
            s.Insert(AddressType.Harddisk);
            s.Insert(AddressType.EdiInt);
            s.Insert(AddressType.X400);
            s.Insert(AddressType.Ftp);
            s.Insert(AddressType.CustomCommunication);
            s.Insert(AddressType.DocumentAddress);
            return s;
        }

        /// <summary>
        /// public bool IsDefault { get; set; }
        /// </summary>
        [ManagedField]
        [Goma.Attributes.Column("IsDefault")]
        [Goma.Attributes.PersistentField("IsDefault")]
        public bool IsDefault
        {
            // Unboxes the stored flag; the cast expects a bool to be present under this key.
            get { return (bool)_data["IsDefault"]; }
            set
            {
                // The value is stored first. Only a true value is reported to the partner through
                // SetDefaultAddress, so a partner must be set before assigning true; assigning
                // false just clears the flag on this record.
                _data["IsDefault"] = value;
                if (value)
                {
                    Partner.SetDefaultAddress(this);
                }
            }
        }

        /// <summary>
        /// public void OnCommit()
        /// </summary>
        [ManagedMethod(MethodType.OnCommit)]
        public void OnCommit()
        {
            // At commit, if the partner reports no default address for this address's MainType,
            // this address becomes the default, and the IsDefault setter then notifies the
            // partner.
            if (Partner.GetDefaultAddress(MainType) == null)
            {
                IsDefault = true;
            }
        }

        [ManagedField(ProxyField=true, Default=AddressType.None)]
        public AddressType MainType
        {
            get
            {
                
                    // Integer division drops the last three decimal digits of the type's
                    // underlying value, grouping subtypes under their main type. For example, a
                    // value of 2003 gives 2003 / 1000 * 1000 = 2000, and any value from 0 to 999
                    // gives 0.
                    return (AddressType)((int)AddressType / 1000 * 1000);
            }
        }

        /// <summary>
        /// public ZipType CompressionMode { get; set; }
        /// </summary>
        [ManagedField(Default = ZipType.None)]
        [Goma.Attributes.Column("CompressionMode")]
        [Goma.Attributes.PersistentField("CompressionMode")]
        public ZipType CompressionMode
        {
            // Unboxes the stored mode; the ManagedField default for this field is ZipType.None.
            get { return (ZipType)_data["CompressionMode"]; }
            set { _data["CompressionMode"] = value; }
        }

        
        /// <summary>
        /// private System.Guid Oid { get; set; }
        /// </summary>
        [ManagedField]
        [Goma.Attributes.Column("Oid", Mandatory = true, Oid = true)]
        [Goma.Attributes.PersistentField("Oid")]
        private Guid Oid
        {
            // Identifier column of the record, marked Oid and Mandatory in its column attribute.
            get { return (Guid)_data["Oid"]; }
            set { _data["Oid"] = value; }
        }

      /// <summary>
      /// public string Name { get; set; }
      /// </summary>
        [ManagedField]
        [VisibilityContext("Lookup", 1)]
        [Goma.Attributes.Column("Name")]
		[Goma.Attributes.PersistentField("Name")]
        public string Name
        {
            // Name is first in the Lookup visibility context, and BuildDisplayName prefers it over
            // Uri.
            get { return (string)_data["Name"]; }
            set { _data["Name"] = value; }
        }

        /// <summary>
        /// public ixneVio.Api.AddressType AddressType { get; set; }
        /// </summary>
        [ManagedField]
        [Goma.Attributes.Column("AddressType")]
        [ValueSet("GetAddressTypes", ImplicitValidation= false)]
		[Goma.Attributes.PersistentField("AddressType")]
        public ixneVio.Api.AddressType AddressType
        {
            get { return (ixneVio.Api.AddressType)_data["AddressType"]; }
            set
            {
                // Compares against the stored type before writing. A different type clears Uri so
                // an address string from the old type is not kept under the new one, while
                // assigning the same type keeps Uri.
                if ((ixneVio.Api.AddressType)_data["AddressType"] != value)
                {
                    Uri = string.Empty;
                }
                _data["AddressType"] = value;
            }
        }

        /// <summary>
        /// public string Uri { get; set; }
        /// </summary>
        [ManagedField]
        [VisibilityContext("Lookup", 2)]
        [Goma.Attributes.Column("Uri", DimensionOne = 254)]
		[Goma.Attributes.PersistentField("Uri")]
        public string Uri
        {
            // Holds the full address string that Address proxies and that type views parse and
            // rebuild; it is second in the Lookup context.
            get { return (string)_data["Uri"]; }
            set { _data["Uri"] = value; }
        }

        /// <summary>
        /// public string Options { get; set; }
        /// </summary>
        [ManagedField]
        [Goma.Attributes.Column("Options")]
		[Goma.Attributes.PersistentField("Options")]
        public string Options
        {
            // Free-form options string stored as is.
            get { return (string)_data["Options"]; }
            set { _data["Options"] = value; }
        }

        /// <summary>
        /// public ixneVio.Data.IAddressView AddressView { get; }
        /// </summary>
        [Relationship(typeof(IAddressView), Reference = true, PairField = "AddressBase")]
        [ManagedField]
        public IAddressView AddressView
        {
            get
            {
                // Reads the cached view first; a new one is created and stored only when none is
                // cached, so later reads return that same instance.
                IAddressView addressView = (IAddressView)_data["AddressView"];
                if(addressView == null)
                {
                    // When the type has no view class, null is stored, so creation is tried again
                    // on the next read.
                    addressView = CreateAddressViewClass();
                    _data["AddressView"] = addressView;
                }
                return addressView;
            }
        }

        /// <summary>
        /// public ixneVio.Data.IAddressView CreateAddressViewClass()
        /// </summary>
        /// <returns></returns>
        public IAddressView CreateAddressViewClass()
        {
            Type t = GetTypeByAddressType(AddressType);
            // Types that GetTypeByAddressType does not map, including None, give null instead of
            // an instance.
            if (t == null)
                return null;
            // The record itself is the only creation argument; views such as AnsiX12ISAAddress
            // receive it in their Initialize method as their owning AddressBase.
            return Application.CreateInstance(t, new object[] { this }) as IAddressView;
        }
        /// <summary>
        /// public void Delete()
        /// </summary>
        [ManagedMethod(MethodType.Delete)]
        public void Delete()
        {
            // Deletion is handed to the data object as a whole.
            _data.Delete();
        }

        /// <summary>
        /// public static System.Type GetTypeByAddressType(ixneVio.Api.AddressType at)
        /// </summary>
        /// <param name="at"></param>
        /// <returns></returns>
        public static Type GetTypeByAddressType(ixneVio.Api.AddressType at)
        {
            Type t = null;
            // Maps each type to its view class. CustomInterchange and CustomCommunication both map
            // to CustomAddress, and any type not listed, including None, yields null.
            switch(at)
            {
                case ixneVio.Api.AddressType.EdifactUNB:
                    t = typeof(EdifactUNBAddress);
                    break;
                case ixneVio.Api.AddressType.EMail:
                    t = typeof(EMailAddress);
                    break;
                case ixneVio.Api.AddressType.Harddisk:
                    t = typeof(HarddiskAddress);
                    break;
                case ixneVio.Api.AddressType.DocumentAddress:
                    t = typeof(DocumentAddress);
                    break;
                case ixneVio.Api.AddressType.CustomInterchange:
                    t = typeof(CustomAddress);
                    break;
                case ixneVio.Api.AddressType.Http:
                    t = typeof(HttpAddress);
                    break;
                case ixneVio.Api.AddressType.Ftp:
                    t = typeof(FtpAddress);
                    break;
                case ixneVio.Api.AddressType.EdiInt:
                    t = typeof(EdiIntAddress);
                    break;
                case ixneVio.Api.AddressType.X400:
                    t = typeof(X400Address);
                    break;
                case ixneVio.Api.AddressType.CustomCommunication:
                    t = typeof(CustomAddress);
                    break;
                case ixneVio.Api.AddressType.AnsiX12ISA:
                    t = typeof(AnsiX12ISAAddress);
                    break;
                default:
                    t = null;
                    break;
            }
            return t;
        }


        /// <summary>
        /// public static string[] ParseGetParts(ixneVio.Api.AddressType at, string addr)
        /// </summary>
        /// <param name="at"></param>
        /// <param name="addr"></param>
        /// <returns></returns>
        public static string[] ParseGetParts(ixneVio.Api.AddressType at, string addr)
        {
            // Returns the address unchanged as a one-element array, whatever the type: (EMail,
            // "x") gives { "x" }.
            return new string[] { addr };
        }

        /// <summary>
        /// public Partner Partner
        /// </summary>
        [ManagedField(Mandatory = true)]
        [Relationship(typeof(Partner), Part = true, Reference = true, PairField = "Addresses")]
        [Goma.Attributes.Column("Partner_oid", Mandatory = true)]
        [Goma.Attributes.PersistentField("Partner")]
        [Goma.Attributes.Reference("AddressBaseAddressesPartnerPartner", typeof(Partner), Part = true)]
        public Partner Partner
        {
            get { return (Partner)_data["Partner"]; }
            set
            {
                // Stores the partner, then copies its Node so the address and its partner share a
                // node; value must be non-null because its Node is read.
                _data["Partner"] = value;
                Node = value.Node;
            }
        }

        /// <summary>
        /// public Node Node
        /// </summary>
        [ManagedField(Mandatory = true)]
        [Goma.Attributes.Reference("AddressBaseAddressBaseNodeNode", typeof(Node), Association = true, First = true, Bidirectional = false)]
        [Relationship(typeof(Node),  Reference = true)]
        [Goma.Attributes.Column("Node_oid", Mandatory = true)]
        [Goma.Attributes.PersistentField("Node")]
        public Node Node
        {
            // Mandatory node reference, set directly or taken from the partner in Initialize and
            // in the Partner setter.
            get { return (Node)_data["Node"]; }
            set { _data["Node"] = value; }
        }


        /// <summary>
        /// public string DisplayName
        /// </summary>
        [VisibilityContext("Default", 1)]
        [ManagedField(ProxyField = true)]
        public string DisplayName { get { return BuildDisplayName(); } }

        public string BuildDisplayName()
        {
            // Starts from the type name and appends Name if present, otherwise Uri. For example,
            // EMail with an empty Name and Uri "a@b" gives "EMail a@b", and with both empty it
            // gives just "EMail". DisplayName, the formatter's describing field, recomputes this
            // on every read.
            string displayName = AddressType.ToString();
            if(!string.IsNullOrEmpty(Name))
            {
                displayName = displayName + " " + Name;
            }
            else if(!string.IsNullOrEmpty(Uri))
            {
                displayName = displayName + " " + Uri;
            }
            return displayName;
        }
        /// <summary>
        /// public static ixneVio.Api.AddressType GetAddressTypeByType(System.Type t)
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public static ixneVio.Api.AddressType GetAddressTypeByType(Type t)
        {
               // Matches on the simple type name without namespace, and t must be non-null.
               // Because CustomAddress maps back to CustomInterchange, CustomCommunication taken
               // through GetTypeByAddressType and back returns CustomInterchange. Any name not
               // listed gives None.
               switch (t.Name)
        {
            case "EdifactUNBAddress":
            return ixneVio.Api.AddressType.EdifactUNB;
            case "EMailAddress":
            return ixneVio.Api.AddressType.EMail;
            case "HarddiskAddress":
            return ixneVio.Api.AddressType.Harddisk;
            case "DocumentAddress":
            return ixneVio.Api.AddressType.DocumentAddress;
            case "CustomAddress":
            return ixneVio.Api.AddressType.CustomInterchange;
            case "HttpAddress":
            return ixneVio.Api.AddressType.Http;
            case "FtpAddress":
            return ixneVio.Api.AddressType.Ftp;
            case "EdiIntAddress":
            return ixneVio.Api.AddressType.EdiInt;
            case "X400Address":
            return ixneVio.Api.AddressType.X400;
            case "CustomCommunicationAddress":
            return ixneVio.Api.AddressType.CustomCommunication;
            case "AnsiX12ISAAddress":
                return ixneVio.Api.AddressType.AnsiX12ISA;
            default:
            return ixneVio.Api.AddressType.None;

        }
        }
      /// <summary>
      /// Field-name constants that match the keys used with _data; Oid is internal, as its property
      /// is private.
      /// </summary>
      public class Fields
      {
        internal const string Oid = "Oid";
            public const string Name = "Name";
            public const string AddressType = "AddressType";
            public const string Uri = "Uri";
            public const string Options = "Options";
            public const string AddressView = "AddressView";
            public const string Node = "Node";
            public const string Partner = "Partner";
            public const string Address = "Address";
            public const string IsDefault = "IsDefault";
            public const string MainType = "MainType";
            public const string CompressionMode = "CompressionMode";
            public const string DisplayName = "DisplayName";
      
      }
   }
}
