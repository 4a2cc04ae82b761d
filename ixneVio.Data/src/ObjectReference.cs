/*
 * Stores a persisted link to any object that the Application knows as a managed class. The row
 * keeps the target's class name and Guid id, and the object itself is resolved lazily. All values
 * live in the _data store under the Fields names. The Reference getter finds the target through
 * the plugin type lookup and Application.FindObject, then caches it, while the setter writes
 * TypeName and RefOid from the object's meta class. DisplayName builds a readable label from the
 * resolved object.
 */
using System;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Goma.Attributes;
using Quavito.Eva.Core.Formatters;

using Quavito.Eva.Core;


using ixneVio.BaseLib;
using ixneVio.Api;

namespace ixneVio.Data
{
    [Table("ObjectReference", typeof(ObjectReference))]
    [Formatter(typeof(DefaultClassFormatter), "DescribingField=DisplayName")]
    [ManagedClass(Application=typeof(ixneVio.Data.Application))]
    [PersistentClass("ObjectReference", typeof(Quavito.Goma.InstanceTable))]
    public class ObjectReference
    {
        /// <summary>
        /// These names serve both as mapping attribute arguments and as _data keys, so renaming a
        /// constant changes the stored column and the lookup key together.
        /// </summary>
        public class Fields
        {
            internal const string Oid = "Oid";
            public const string TypeName = "TypeName";
            public const string RefOid = "RefOid";
            public const string Reference = "Reference";
            public const string DisplayName = "DisplayName";
        }

        [DataField]
        IData _data;
        
        [ManagedField]
        [PersistentField(Fields.Oid)]
        [Column(Fields.Oid, Mandatory = true, Oid = true)]
        System.Guid Oid { get { return (Guid)_data[Fields.Oid]; } set { _data[Fields.Oid] = value; } }
        public ixneVio.Data.Application Application { get { return (ixneVio.Data.Application)_data.Application; } }
        [ColumnAttribute(Fields.TypeName)]
        [PersistentField(Fields.TypeName)]
        [ManagedField]
        public string TypeName { get { return (string)_data[Fields.TypeName]; } set { _data[Fields.TypeName] = value; } }
        [PersistentField(Fields.RefOid)]
        [ManagedField]
        [Column(Fields.RefOid)]
        public System.Guid RefOid { get { return (Guid)_data[Fields.RefOid]; } set { _data[Fields.RefOid] = value; } }
        [ManagedField]
        public object Reference
        {
            get
            {
                object tmpReference = _data[Fields.Reference];
                // The lookup runs only when nothing is cached, TypeName is non-empty and a RefOid
                // entry exists.
                if (tmpReference == null&&TypeName!=null&&TypeName.Length>0&&_data[Fields.RefOid]!=null) {
                    tmpReference = Application.FindObject(PluginManager.GetTypeByName(TypeName), RefOid);
                    // A failed lookup is not cached, so each later read calls FindObject again.
                    if (tmpReference != null) {
                        _data[Fields.Reference] = tmpReference;
                    }
                }
                return tmpReference;
            }
            set
            {
                _data[Fields.Reference] = value;
                // Setting null clears the cached object and TypeName, so the next read does not
                // load the old target again.
                if (value != null) {
                    IMetaClass mc = Application[value.GetType()];
                    // Objects whose type has no meta class in this Application are refused with an
                    // exception.
                    if (mc == null) { throw new Exception("Type " + value.GetType().FullName + " is not an Eva Class and cannot be an object Reference"); }
                    TypeName = mc.FullName;
                    // Only the first element of the object id is kept, and it must be a Guid.
                    RefOid = (Guid)mc.GetObjectId(value)[0];
                } else {
                    // RefOid is left as it was, but with TypeName null the getter no longer tries
                    // a lookup.
                    TypeName = null;
                }
            }
        }
        [ManagedField(ProxyField = true)]
        [VisibilityContext("Default", eContextLevel.NoIcon)]
        public string DisplayName { get { string returnValue = string.Empty; if (Reference != null) { Type type = Reference.GetType(); IMetaClass mc = Application[type]; if (mc != null) { try { returnValue = returnValue + mc.Resources.SingleName; returnValue = returnValue + " " + mc.Formatter.Format(FormatType.String, Reference); } catch (Exception ex) { return "{ Formatting Exception for " + type.Name + " } [" + ex.Message + "]"; } } else { return "{ Unknown Type + " + type.Name + " }"; } } else { return "{ Empty Reference }"; } return returnValue; } }
        /// <summary>
        /// Removal is handed to the data record.
        /// </summary>
        [ManagedMethod(MethodType.Delete)]
        public void Delete()
        { _data.Delete(); }
    }
}
