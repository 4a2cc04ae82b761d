/*
 * Type-specific view over an AddressBase that splits the owner's Uri at '*' into Type and Url, and
 * rebuilds Uri as Type*Url whenever either part is set. AddressBase.CreateAddressViewClass passes
 * the owning record as the creation argument, and Initialize stores it before reading the parts
 * from its Uri. Every later read or write of the address goes through that owner, and Parse
 * replaces the owner's Uri before reading the parts back.
 */
using System;
using System.Linq;
using System.Text;
using Quavito.Eva;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;
using Quavito.Goma;
using Quavito.Eva.Attributes;
using Quavito.Goma.Attributes;
using Quavito.Eva.Core.Formatters;

namespace ixneVio.Data
{
    ///<class>
    
    /// ManagedClass AnsiX12ISAAddress
    /// </class>
    [ManagedClass(Application = typeof(Application))]
    public class AnsiX12ISAAddress : IAddressView
    {
        [Quavito.Goma.Attributes.DataField]
        private Quavito.Eva.Core.IData _data;

        public Application Application
        {
            get { return (Application)_data.Application; }
        }

        /// <summary>
        /// public string Url
        /// </summary>
        [ManagedField]
        public string Url
        {
            get { return (string)_data["Url"]; }
            set
            {
                // Stores the part, then rewrites the owner's Uri from both parts, so Uri follows
                // the latest Type and Url.
                _data["Url"] = value;
                ToAddress();
            }
        }

        /// <summary>
        /// public string Type
        /// </summary>
        [ManagedField]
        public string Type
        {
            get { return (string)_data["Type"]; }
            set
            {
                // Same pattern as Url: store the part, then rebuild the owner's Uri.
                _data["Type"] = value;
                ToAddress();
            }
        }

        /// <summary>
        /// public AddressBase AddressBase
        /// </summary>
        [ManagedField(Mandatory = true)]
        [Relationship(typeof(AddressBase), Reference = true)]
        public AddressBase AddressBase
        {
            // There is no setter; the owner is assigned only in Initialize.
            get { return (AddressBase)_data["AddressBase"]; }
        }
        ///<summary>
        /// Initialize   </summary>
        [ManagedMethod(MethodType.Initialize)]
        private void Initialize(AddressBase ab)
        {
            // The owner must be set before FromAddress, which reads its Uri; a null Uri there
            // leaves the fields unset.
            _data["AddressBase"] = ab;
            FromAddress();
        }

        protected void FromAddress()
        {
            if (AddressBase.Uri == null)
                return;
            // Split always yields at least one element. For example, "ZZ*RCV" gives Type ZZ and
            // Url RCV, while "ZZ" sets only Type and leaves Url as it was. Parts after the second
            // are dropped, so "A*B*C" reads as A and B.
            string[] p = AddressBase.Uri.Split('*');
            if (p.Length > 0)
            {
                // Writes _data directly rather than through the setters, which would call
                // ToAddress and rewrite Uri while it is still being parsed.
                _data["Type"] = p[0];
                if (p.Length > 1)
                {
                    _data["Url"] = p[1];                    
                }
            }

        }

        protected void ToAddress()
        {
            // A null part appends nothing, so with both parts unset the owner's Uri becomes "*".
            System.Text.StringBuilder b = new System.Text.StringBuilder();
            b.Append(Type);
            b.Append('*');
            b.Append(Url);
            AddressBase.Uri = b.ToString();
        }

        #region Fulfilled by AddressBase

        /// <summary>
        /// public bool Parse(string s)
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public bool Parse(string s)
        {
            // Always returns true; the owner's Uri is replaced by s before the parts are read back
            // from it.
            AddressBase.Uri = s;
            FromAddress();
            return true;
        }

        #endregion

        /// <summary>
        /// public static string[] ParseGetParts(string addr)
        /// </summary>
        /// <param name="addr"></param>
        /// <returns></returns>
        public static string[] ParseGetParts(string addr)
        {
            // Being public, static and taking one string, this matches the reflective call in
            // AddressBase.GetAddressParts; it returns the address whole as a one-element array.
            return new string[] { addr };
        }

        public class Fields
        {
            public const string Url = "Url";
            public const string Type = "Type";
            public const string AddressBase = "AddressBase";
        }
    }
}
