/*
 * Two persistent reader configurations each hold a one-way reference to a CoreObjectReader and
 * show that reader's Name. XmlReaderExConfig also stores a UseOfAdditionalXmlRootTag flag. As in
 * the channel classes, every property goes through the `_data` store by field-name key with a
 * cast.
 */
using System;
using ixneVio;
using ixneVio.Api;
using Quavito.Goma.Attributes;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Services;

namespace ixneVio.Data
{
	/// <summary>
	/// Mapped to the table "XmlReaderConfig" and registered as a managed class of `Application`,
	/// implementing IReaderConfig.
	/// </summary>
	[PersistentClass("XmlReaderConfig", typeof(Quavito.Goma.InstanceTable)), ManagedClass(Application = typeof(Application))]
	[Table("XmlReaderConfig", typeof(XmlReaderConfig))]
	public class XmlReaderConfig : IReaderConfig
	{
		[DataField] private Quavito.Eva.Core.IData _data;
		/// <summary>
		/// Private mandatory identity key, flagged with Oid = true on its column.
		/// </summary>
		[PersistentField("Oid"), ManagedField(Mandatory = true), Column("Oid", Oid = true, Mandatory = true)] private System.Guid Oid { get { return (System.Guid)_data["Oid"]; } set { _data["Oid"] = value; } }
		public ixneVio.Data.Application Application { get { return (ixneVio.Data.Application)_data.Application; } }
		/// <summary>
		/// Reference stored as the reader's oid in column CoreObjectReader_oid. The link is
		/// declared one-way (Bidirectional = false).
		/// </summary>
		[PersistentField("CoreObjectReader"), ManagedField, Reference("CoreObjectReaderCoreObjectReaderXmlReaderConfigXmlReaderConfig", typeof(ixneVio.Data.CoreObjectReader), Association = true, Second = true, Bidirectional = false), Column("CoreObjectReader_oid"), Relationship(typeof(ixneVio.Data.CoreObjectReader), Reference = true)] public ixneVio.Data.CoreObjectReader CoreObjectReader { get { return (ixneVio.Data.CoreObjectReader)_data["CoreObjectReader"]; } set { _data["CoreObjectReader"] = value; } }
		/// <summary>
		/// Declared as a view of CoreObjectReader's Name, with no persistent column, yet unlike the
		/// X.400 channels it has a setter that writes "Name" into the store.
		/// </summary>
		[ManagedField(ViewedField = "Name", ReferenceField = "CoreObjectReader"), VisibilityContext("Default", 1)] public string Name { get { return (string)_data["Name"]; } set { _data["Name"] = value; } }

		public class Fields
		{
			internal const string Oid = "Oid";
			public const string CoreObjectReader = "CoreObjectReader";
			public const string Name = "Name";
		}
	}

	/// <summary>
	/// Mapped to its own table "XmlReaderExConfig". It has the same Oid, Name and CoreObjectReader
	/// members as XmlReaderConfig, plus one stored flag.
	/// </summary>
	[PersistentClass("XmlReaderExConfig", typeof(Quavito.Goma.InstanceTable)), ManagedClass(Application = typeof(Application))]
	[Table("XmlReaderExConfig", typeof(XmlReaderExConfig))]
	public class XmlReaderExConfig : IReaderConfig
	{
		[DataField] private Quavito.Eva.Core.IData _data;
		[PersistentField("Oid"), ManagedField(Mandatory = true), Column("Oid", Oid = true, Mandatory = true)] private System.Guid Oid { get { return (System.Guid)_data["Oid"]; } set { _data["Oid"] = value; } }
		public ixneVio.Data.Application Application { get { return (ixneVio.Data.Application)_data.Application; } }
		[ManagedField(ViewedField = "Name", ReferenceField = "CoreObjectReader"), VisibilityContext("Default", 1)] public string Name { get { return (string)_data["Name"]; } set { _data["Name"] = value; } }
		[PersistentField("CoreObjectReader"), ManagedField, Reference("CoreObjectReaderCoreObjectReaderXmlReaderExConfigXmlReaderExConfig", typeof(ixneVio.Data.CoreObjectReader), Association = true, Second = true, Bidirectional = false), Column("CoreObjectReader_oid"), Relationship(typeof(ixneVio.Data.CoreObjectReader), Reference = true)] public ixneVio.Data.CoreObjectReader CoreObjectReader { get { return (ixneVio.Data.CoreObjectReader)_data["CoreObjectReader"]; } set { _data["CoreObjectReader"] = value; } }
		/// <summary>
		/// Managed default is false. The getter unboxes to bool, so it fails if the store holds
		/// null for this entry.
		/// </summary>
		[PersistentField("UseOfAdditionalXmlRootTag"), ManagedField(Default = false), Column("UseOfAdditionalXmlRootTag"), VisibilityContext("Default", 10)] public bool UseOfAdditionalXmlRootTag { get { return (bool)_data["UseOfAdditionalXmlRootTag"]; } set { _data["UseOfAdditionalXmlRootTag"] = value; } }

		/// <summary>
		/// Adds the UseOfAdditionalXmlRootTag name to the set shared with XmlReaderConfig. Oid
		/// stays internal to the assembly.
		/// </summary>
		public class Fields
		{
			internal const string Oid = "Oid";
			public const string Name = "Name";
			public const string CoreObjectReader = "CoreObjectReader";
			public const string UseOfAdditionalXmlRootTag = "UseOfAdditionalXmlRootTag";
		}
	}
}
