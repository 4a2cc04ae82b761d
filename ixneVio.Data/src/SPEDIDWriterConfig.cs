/*
 * Each property reads or writes one named slot of the persistence IData held in _data, casting the
 * stored object to the property's type. The attributes map the same names to table columns and
 * managed fields. Fields repeats those slot names as constants.
 */
using System;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Goma;
using Quavito.Goma.Attributes;

namespace ixneVio.Data
{
	#region SPEDIDWriterConfig

	/// <summary>
	/// Writer configuration of the SPEDID writer (ixneVio.ClassLib.Maps.SPEDIDObjectWriter), persisted
	/// in its own table and linked to a core object writer.
	/// </summary>
	[Table("SPEDIDWriterConfig", typeof(SPEDIDWriterConfig))]
	[PersistentClass("SPEDIDWriterConfig", typeof(Quavito.Goma.InstanceTable))]
	[ManagedClass(Application=typeof(Application))]
	public class SPEDIDWriterConfig : IWriterConfig
	{
		/// <summary>
		/// This is the only state of the class; it is never assigned here, and every property goes
		/// through it.
		/// </summary>
		[Quavito.Goma.Attributes.DataField]
		private Quavito.Eva.Core.IData _data;

		//Oid
		[ManagedField(Mandatory=true)]
		[PersistentField("Oid")]
		[Column("Oid", Oid=true, Mandatory=true)]
		private Guid Oid
		{
			// The slot must hold a Guid; if it holds null, the unboxing cast throws.
			get
			{
				return (Guid) ((Quavito.Eva.Core.Persistence.IData)_data)["Oid"];
			}
			set
			{
				((Quavito.Eva.Core.Persistence.IData)_data)["Oid"] = value;
			}
		}

		public Application Application
		{
			get
			{
				// The IData's application is cast to this namespace's Application, the type that
				// ManagedClass names.
				return (Application)_data.Application;
			}
		}

		//Name
		[ManagedField(ViewedField="Name", ReferenceField="CoreObjectWriter")]
		[VisibilityContext("Default", 1)]
		public string Name
		{
			// Unlike the other properties, Name has no Column or PersistentField attribute; its
			// ManagedField names CoreObjectWriter as the reference field and Name as the viewed
			// field.
			get
			{
				return (string) ((Quavito.Eva.Core.Persistence.IData)_data)["Name"];
			}
			set
			{
				((Quavito.Eva.Core.Persistence.IData)_data)["Name"] = value;
			}
		}

		//CoreObjectWriter
		[PersistentField("CoreObjectWriter")]
		[ManagedField(Mandatory=true)]
		[Column("CoreObjectWriter_oid", Mandatory=true)]
		[Reference("SPEDIDWriterConfigSPEDIDWriterConfigCoreObjectWriterCoreObjectWriter", typeof(CoreObjectWriter), Association=true, First=true, Bidirectional = false)]
		[Relationship(typeof(CoreObjectWriter),Reference=true)]
		public CoreObjectWriter CoreObjectWriter
		{
			get
			{
				// The table column CoreObjectWriter_oid holds the key, while this slot yields the
				// referenced object itself.
				return (CoreObjectWriter) ((Quavito.Eva.Core.Persistence.IData)_data)["CoreObjectWriter"];
			}
			set
			{
				((Quavito.Eva.Core.Persistence.IData)_data)["CoreObjectWriter"] = value;
			}
		}

		///<summary>If enabled each record is ended by CR LF</summary>
		[ManagedField(Default=true)]
		[PersistentField("UseCRLFDelimiter")]
		[Column("UseCRLFDelimiter")]
		[VisibilityContext("Default", 2)]
		public bool UseCRLFDelimiter
		{
			get
			{
				// ManagedField declares true as the default for new records.
				return (bool) ((Quavito.Eva.Core.Persistence.IData)_data)["UseCRLFDelimiter"];
			}
			set
			{
				((Quavito.Eva.Core.Persistence.IData)_data)["UseCRLFDelimiter"] = value;
			}
		}

		#region Nested class Fields

		/// <summary>
		/// The constants must match the indexer keys used above; Oid is internal because its
		/// property is private.
		/// </summary>
		public class Fields
		{
			internal const string Oid = "Oid";
			public const string Name = "Name";
			public const string CoreObjectWriter = "CoreObjectWriter";
			public const string UseCRLFDelimiter = "UseCRLFDelimiter";
		}

		#endregion
	}
	#endregion
}
