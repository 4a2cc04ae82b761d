/*
 * Persistent IWriterConfig record whose values live in _data under string keys: an object
 * identifier, a required link to a CoreObjectWriter and a name tied to that writer. Its layout
 * mirrors the reader configuration, except that the writer link is mandatory.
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
    /// ManagedClass AnsiX12WriterConfig(IWriterConfig)
    /// TableDefault</class>
  [ManagedClass(Application = typeof(Application))]
  [Goma.Attributes.Table("AnsiX12WriterConfig", typeof(AnsiX12WriterConfig))]
  [PersistentClass("AnsiX12WriterConfig", typeof(Quavito.Goma.InstanceTable))]
  public class AnsiX12WriterConfig : IWriterConfig
  {
    [Quavito.Goma.Attributes.DataField]
    private Quavito.Eva.Core.IData _data;

    [ManagedField(Mandatory = true),
    Goma.Attributes.Column("Oid", Mandatory = true, Oid = true)]
    [Goma.Attributes.PersistentField("Oid")]
    private System.Guid Oid
    {
      // Identifier column of the record, mandatory and marked Oid.
      get { return (System.Guid)_data["Oid"]; }
      set
      {
        _data["Oid"] = value;
      }
    }

    public Application Application { get { return (Application)_data.Application; } }

    /// <summary>
    /// public CoreObjectWriter CoreObjectWriter { get; set; }
    /// </summary>
    [ManagedField(Mandatory = true)]
    [Goma.Attributes.PersistentField("CoreObjectWriter")]
    [Goma.Attributes.Reference("AnsiX12WriterConfigAnsiX12WriterConfigCoreObjectWriterCoreObjectWriter", typeof(CoreObjectWriter), Association = true, First = true, Bidirectional = false)]
    [Relationship(typeof(CoreObjectWriter), Reference = true)]
    [Goma.Attributes.Column("CoreObjectWriter_oid", Mandatory=true)]
    public CoreObjectWriter CoreObjectWriter
    {
      // The writer link is Mandatory both as a managed field and as a column, and its reference is
      // an association with Bidirectional set to false.
      get { return (CoreObjectWriter)_data["CoreObjectWriter"]; }
      set
      {
        _data["CoreObjectWriter"] = value;
      }
    }

    /// <summary>
    /// public string Name { get; set; }
    /// </summary>
    [VisibilityContext("Default", 1)]
	[ManagedField(ViewedField="Name", ReferenceField="CoreObjectWriter")]
	public string Name
    {
      // Name has no column attribute; its ManagedField names CoreObjectWriter as the reference
      // field and Name as the viewed field.
      get { return (string)_data["Name"]; }
      set
      {
        _data["Name"] = value;
      }
    }

    /// <summary>
    /// Key constants matching the _data field names, with Oid internal like its private property.
    /// </summary>
    public class Fields
    {
      internal const string Oid = "Oid";
      public const string CoreObjectWriter = "CoreObjectWriter";
      public const string Name = "Name";
    }
  }
}
