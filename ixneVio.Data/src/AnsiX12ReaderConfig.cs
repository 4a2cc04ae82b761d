/*
 * Persistent IReaderConfig record whose values live in _data under string keys: an object
 * identifier, a name and a link to a CoreObjectReader. Each property casts what it reads from the
 * data object, and the nested Fields class lists the same keys.
 */
using System;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;
using Quavito.Goma;
using Quavito.Eva.Attributes;
using Quavito.Goma.Attributes;
using Quavito.Eva.Core.Formatters;
using Goma = Quavito.Goma;

namespace ixneVio.Data
{
///<class>
/// UIState DomainCommands
/// UIState DomainUI
/// ManagedClass AnsiX12ReaderConfig(IReaderConfig)
/// Goma.Table AnsiX12ReaderConfig
/// Goma.PersistenceContainer AnsiX12ReaderConfig
/// Goma.TableInheritanceKind NoTable
/// TableDefault</class>
    [ManagedClass(Application = typeof(Application))]
    [Goma.Attributes.Table("AnsiX12ReaderConfig", typeof(AnsiX12ReaderConfig))]
    [Quavito.Goma.Attributes.PersistentClass("AnsiX12ReaderConfig", typeof(Quavito.Goma.InstanceTable))]
    public class AnsiX12ReaderConfig : IReaderConfig
    {
    [Quavito.Goma.Attributes.DataField]
    private Quavito.Eva.Core.IData _data;

    /// <summary>
    /// Casts the data object's application to this program's Application type.
    /// </summary>
    public Application Application {get    {return (Application)_data.Application;}}

    /// <summary>
    /// private System.Guid Oid { get; set; }
    /// </summary>
    [ManagedField(Mandatory = true)]
    [Goma.Attributes.Column("Oid", Mandatory = true, Oid = true)]
    [Goma.Attributes.PersistentField("Oid")]    private System.Guid Oid
	    {
	      // Identifier column of the record, mandatory and marked Oid.
	      get { return (System.Guid)_data["Oid"];}
	      set
	      {	        _data["Oid"] = value;
	      }
	    }

   /// <summary>
   /// public string Name { get; set; }
   /// </summary>
   [ManagedField(ViewedField="Name", ReferenceField="CoreObjectReader")]
  	[VisibilityContext("Default", 1)]
	public string Name
	{
	  // Name has no column or persistent-field attribute. Its ManagedField names CoreObjectReader
	  // as the reference field and Name as the viewed field.
	  get { return (string)_data["Name"];}
	  set
	  {
	    _data["Name"] = value;
	  }
	}

   /// <summary>
   /// public CoreObjectReader CoreObjectReader { get; set; }
   /// </summary>
   [ManagedField]
   [Relationship(typeof(CoreObjectReader), Reference = true)]
  [Goma.Attributes.Reference("AnsiX12ReaderConfigAnsiX12ReaderConfigCoreObjectReaderCoreObjectReader", typeof(CoreObjectReader), Association = true, First = true, Bidirectional = false)]  [Goma.Attributes.Column("CoreObjectReader_oid")]
		[Goma.Attributes.PersistentField("CoreObjectReader")]	public CoreObjectReader CoreObjectReader
	{
	  // Unlike the writer config's link, this one is not marked Mandatory, so it may be unset. It
	  // is declared as an association with Bidirectional set to false.
	  get { return (CoreObjectReader)_data["CoreObjectReader"];}
	  set
	  {
	    _data["CoreObjectReader"] = value;
	  }
	}

    /// <summary>
    /// Key constants matching the _data field names; Oid is internal, as its property is private.
    /// </summary>
    public class Fields
        {
        internal const string Oid = "Oid";
            public const string Name = "Name";
            public const string CoreObjectReader = "CoreObjectReader";
        }
    }
}
