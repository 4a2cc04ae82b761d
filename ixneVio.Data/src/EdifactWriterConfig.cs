/*
 * Persistent configuration record, mapped to the EdifactWriterConfig table, that holds two flags
 * and a one-way link to a CoreObjectWriter. Each property maps a named slot of the _data store
 * that the framework supplies, and Fields lists the slot names. Name is declared as a view of the
 * writer's Name instead of a column.
 */
using System;
using Quavito.Goma;
using Quavito.Eva;
using Quavito.Goma.Attributes;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;
using ixneVio.Api;
namespace ixneVio.Data
{
	[Table("EdifactWriterConfig", typeof(EdifactWriterConfig))]
	[Quavito.Eva.Attributes.ManagedClassAttribute(Application=typeof(Application))]
	[Quavito.Goma.Attributes.PersistentClassAttribute("EdifactWriterConfig", typeof(Quavito.Goma.InstanceTable))]
	public class EdifactWriterConfig:
		ixneVio.Data.IWriterConfig
	{
		
		/// <summary>
		/// Slot names used with _data. Oid is internal because its property is private.
		/// </summary>
		public class Fields
		{
			
			internal const string Oid = "Oid";
			
			public const string CoreObjectWriter = "CoreObjectWriter";			
			
			public const string Name = "Name";			
			
			public const string WriteLinebreak = "WriteLinebreak";			
			
			public const string ContainerizationSuppressUNA = "ContainerizationSuppressUNA";			
		}
		
		[Quavito.Goma.Attributes.DataFieldAttribute()]
		private Quavito.Eva.Core.IData _data;

		/// <summary>
		/// Private Guid identity in the Oid column. The cast unboxes, so the slot must already hold
		/// a Guid.
		/// </summary>
		[Quavito.Eva.Attributes.ManagedFieldAttribute(Mandatory=true)]
		[PersistentField("Oid")]
		[Column("Oid", Oid=true, Mandatory=true)]
		private System.Guid Oid
		{
			get {				
				System.Guid retVal= (System.Guid) _data["Oid"];				
				return retVal;
			}
			set {
				_data["Oid"] = value;
			}
		}

		public Application Application
		{
			get {
				return (Application)_data.Application;
			}
		}
		
		[Quavito.Eva.Attributes.ManagedFieldAttribute]
		[PersistentField("CoreObjectWriter")]
		[Column("CoreObjectWriter_oid")]
		[Reference("EdifactWriterConfigEdifactWriterConfigCoreObjectWriterCoreObjectWriter", typeof(ixneVio.Data.CoreObjectWriter), Association=true, First=true, Bidirectional=false)]
		[Relationship(typeof(ixneVio.Data.CoreObjectWriter), Reference=true)]
		public ixneVio.Data.CoreObjectWriter CoreObjectWriter
		{
			// Stored through the CoreObjectWriter_oid column. The Reference attribute marks this
			// class as the first end of a non-bidirectional association.
			get {								
				ixneVio.Data.CoreObjectWriter retVal= (ixneVio.Data.CoreObjectWriter) _data["CoreObjectWriter"];				
				return retVal;
			}
			set {
				_data["CoreObjectWriter"] = value;
			}
		}

		/// <summary>
		/// Not persisted here, since it has no PersistentField or Column. The attributes declare it
		/// as the Name viewed through CoreObjectWriter.
		/// </summary>
		[Quavito.Eva.Attributes.ManagedFieldAttribute(ReferenceField="CoreObjectWriter", ViewedField="Name")]
		[VisibilityContext("Default", 1)]
		public string Name
		{
			get {
				string retVal= (string) _data["Name"];				
				return retVal;
			}
			set {
				_data["Name"] = value;
			}
		}
		
		///<summary>If enabled a linebreak is written after the message is written</summary>
		[Quavito.Eva.Attributes.ManagedFieldAttribute(Default=true)]
		[PersistentField("WriteLinebreak")]
		[Column("WriteLinebreak")]
		[VisibilityContext("Default", 2)]
		public bool WriteLinebreak
		{
			// Unboxes a bool from the store. The attribute declares true as the default.
			get {				
				bool retVal= (bool) _data["WriteLinebreak"];				
				return retVal;
			}
			set {
				_data["WriteLinebreak"] = value;
			}
		}
		
		///<summary>Enables/disables writing of UNA-Segments at the start of each Unb-Block</summary>
		[Quavito.Eva.Attributes.ManagedFieldAttribute]
		[PersistentField("ContainerizationSuppressUNA")]
		[Column("ContainerizationSuppressUNA")]
		[VisibilityContext("Default", 3)]
		public bool ContainerizationSuppressUNA
		{
			// Unlike WriteLinebreak, this attribute declares no Default. The cast still needs a
			// boxed bool in the slot, because unboxing null throws.
			get {				
				bool retVal= (bool) _data["ContainerizationSuppressUNA"];				
				return retVal;
			}
			set {
				_data["ContainerizationSuppressUNA"] = value;
			}
		}
	}
}
