/*
 * Stores one XML writer configuration as a managed, persisted object. Every data property reads or
 * writes a named slot of the IData held in _data, and its attributes map it to a table column, a
 * persistent field and a position in the Default visibility context. It fulfils IWriterConfig
 * through CoreObjectWriter and Name. XMLBehaviour holds one of two XML styles and defaults to
 * PropertyAsAttribute.
 */
using System;

using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Goma;
using Quavito.Goma.Attributes;

using ixneVio.Api;
using ixneVio.BaseLib;

namespace ixneVio.Data
{
	[Table("XmlWriterConfig", typeof(XmlWriterConfig))]
    [PersistentClass("XmlWriterConfig", typeof(InstanceTable))]
    [ManagedClass(Application = typeof(Application))]
	public class XmlWriterConfig : IWriterConfig
	{
		/// <summary>
	    /// Defines what type of XML style should be used for this object
	    /// </summary>
	    public enum XMLProperty
	    {
	        /// <summary>
	        /// Members start at 1, so a zero value, such as default(XMLProperty), matches no named
	        /// style.
	        /// </summary>
	        PropertyAsAttribute = 1,
	        PropertyAsText = 2,
	    }

		#region Class Data
		/// <summary>
		/// All accessors index into this store, so it must be set before any property is read or
		/// written; the class keeps no other state.
		/// </summary>
		[DataField]
	    private IData _data;

        /// <summary>
        /// These constants equal the keys the accessors below pass to _data, but the accessors use
        /// string literals, so a renamed key must be changed in both places.
        /// </summary>
        public class Fields 
        {
            internal const string Oid = "Oid";  
            public const string CoreObjectWriter = "CoreObjectWriter";
            public const string Name = "Name";  
            public const string XMLBehaviour = "XMLBehaviour";  
            public const string ContainerizationRootPath = "ContainerizationRootPath";  
            public const string SupressXmlStandAlone = "SupressXmlStandAlone";  
            public const string WriteEmptyTag = "WriteEmptyTag";  
        }

        /// <summary>
        /// Key of the persisted row. Its getter unboxes, so a null slot throws
        /// NullReferenceException rather than returning Guid.Empty.
        /// </summary>
        [ManagedField(Mandatory = true)]
        [Column("Oid", Oid = true, Mandatory = true)]
        [PersistentField("Oid")]
        private Guid Oid
        {
            get
            {
                Guid _tmp = (Guid)_data["Oid"];
                return _tmp;
            }
            set
            {
                _data["Oid"] = value;
            }
        }

        /// <summary>
        /// Mandatory reference stored in column CoreObjectWriter_oid; one of the two members
        /// IWriterConfig requires.
        /// </summary>
        [ManagedField( Mandatory=true)]
        [Column("CoreObjectWriter_oid", Mandatory=true)]
        [Reference("XmlWriterConfigXmlWriterConfigCoreObjectWriterCoreObjectWriter", typeof(CoreObjectWriter), Association=true, First=true, Bidirectional=false)]
        [Relationship(typeof(CoreObjectWriter), Reference = true)]
        [PersistentField("CoreObjectWriter")]
        public CoreObjectWriter CoreObjectWriter
        {
            get
            {
                CoreObjectWriter _tmp = (CoreObjectWriter)_data["CoreObjectWriter"];
                return _tmp;
            }
            set
            {
                _data["CoreObjectWriter"] = value;
            }
        }
        
        /// <summary>
        /// Read-only: taken from the data store itself rather than from a slot, and cast to the
        /// Application type named in ManagedClass.
        /// </summary>
        public Application Application
        {
            get
            {
                return (Application)_data.Application;
            }
        }

        /// <summary>
        /// Unlike the other data properties it has no Column or PersistentField attribute. Its
        /// ManagedField names CoreObjectWriter as reference field and Name as viewed field, and it
        /// sits first (1) in the Default context.
        /// </summary>
        [ManagedField( ViewedField = "Name", ReferenceField = "CoreObjectWriter")]
        [VisibilityContext("Default", 1)]
        public string Name
        {
            get
            {
                String _tmp = (String)_data["Name"];
                return _tmp;
            }
            set
            {
                _data["Name"] = value;
            }
        }

        /// <summary>
        /// The positions 2, 3, 40 and 50 on this and the following properties order them after Name
        /// in the Default context.
        /// </summary>
        [ManagedField( Default=XMLProperty.PropertyAsAttribute)]
        [Column("XMLBehaviour")]
        [VisibilityContext("Default", 2)]
        [PersistentField("XMLBehaviour")]
        public XMLProperty XMLBehaviour
        {
            get
            {
                XMLProperty _tmp = (XMLProperty)_data["XMLBehaviour"];
                return _tmp;
            }
            set
            {
                _data["XMLBehaviour"] = value;
            }
        }

        [ManagedField]
        [Column("ContainerizationRootPath")]
        [VisibilityContext("Default", 3)]
        [PersistentField("ContainerizationRootPath")]
        public string ContainerizationRootPath
        {
            get
            {
                String _tmp = (String)_data["ContainerizationRootPath"];
                return _tmp;
            }
            set
            {
                _data["ContainerizationRootPath"] = value;
            }
        }

        [ManagedField]
        [Column("SupressXmlStandAlone")]
        [VisibilityContext("Default", 40)]
        [PersistentField("SupressXmlStandAlone")]
        public bool SupressXmlStandAlone
        {
            get
            {
                // As with the other value-type getters, a null slot makes this cast throw instead
                // of yielding false.
                bool _tmp = (bool)_data["SupressXmlStandAlone"];
                return _tmp;
            }
            set
            {
                _data["SupressXmlStandAlone"] = value;
            }
        }

        [ManagedField]
        [Column("WriteEmptyTag")]
        [VisibilityContext("Default", 50)]
        [PersistentField("WriteEmptyTag")]
        public bool WriteEmptyTag
        {
            get
            {
                bool _tmp = (bool)_data["WriteEmptyTag"];
                return _tmp;
            }
            set
            {
                _data["WriteEmptyTag"] = value;
            }
        }
		#endregion Class Data

		#region Construction
		/// <summary>
		/// The class only implements an interface, so base() is object's constructor.
		/// </summary>
		public XmlWriterConfig()
			: base()
		{
		}
		#endregion Construction
	}
}
