/*
 * Holds the persistent settings of one SDF writer for IWriterConfig: a mandatory link to its
 * CoreObjectWriter and the field separator, with all values kept in the shared IData record.
 */
using System;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using ixneVio.Api;


namespace ixneVio.Data
{
	[ManagedClass(Application = typeof(Application))]
	[global::Quavito.Goma.Attributes.Table("SdfWriterConfig", typeof(SdfWriterConfig))]
	[global::Quavito.Goma.Attributes.PersistentClass("SdfWriterConfig", typeof(global::Quavito.Goma.InstanceTable))]
	public class SdfWriterConfig : IWriterConfig
	{
		#region Data

		/// <summary>
		/// Backing record; every accessor uses the same key string as its persistent field.
		/// </summary>
		[global::Quavito.Goma.Attributes.DataField()]
		IData _data;

		public class Fields
		{
			internal const string Oid = "Oid";
			public const string CoreObjectWriter = "CoreObjectWriter";
			public const string Name = "Name";
			public const string Seperator = "Seperator";
		}

		[ManagedField(Mandatory = true)]
		[global::Quavito.Goma.Attributes.PersistentField("Oid")]
		[global::Quavito.Goma.Attributes.Column("Oid", Oid = true, Mandatory = true)]
		Guid Oid
		{
			get { return (Guid)_data["Oid"]; }
			set { _data["Oid"] = value; }
		}

		public Application Application
		{
			get
			{
				return (Application)_data.Application;
			}
		}
		/// <summary>
		/// Mandatory, unlike the reader config's optional link. It is stored as the writer's Oid in
		/// CoreObjectWriter_oid, is one-way and is marked First.
		/// </summary>
		[ManagedField(Mandatory = true)]
		[Relationship(typeof(CoreObjectWriter), Reference = true)]
		[global::Quavito.Goma.Attributes.PersistentField("CoreObjectWriter")]
		[global::Quavito.Goma.Attributes.Column("CoreObjectWriter_oid", Mandatory = true)]
		[global::Quavito.Goma.Attributes.Reference("SdfWriterConfigSdfWriterConfigCoreObjectWriterCoreObjectWriter", typeof(CoreObjectWriter), Association=true, Bidirectional=false, First=true)]
		public CoreObjectWriter CoreObjectWriter
		{
			get { return (CoreObjectWriter)_data["CoreObjectWriter"]; }
			set { _data["CoreObjectWriter"] = value; }
		}

		/// <summary>
		/// Has no persistent column; the attributes present it as the Name of the linked
		/// CoreObjectWriter.
		/// </summary>
		[ManagedField(ReferenceField = "CoreObjectWriter", ViewedField = "Name")]
		[VisibilityContext("Default", 1)]
		public string Name
		{
			get { return (string)_data["Name"]; }
			set { _data["Name"] = value; }
		}

		/// <summary>
		/// Same separator enum and Tab default as SdfReaderConfig.
		/// </summary>
		[ManagedField(Default = SdfSeperator.Tab)]
		[VisibilityContext("Default", 2)]
		[global::Quavito.Goma.Attributes.PersistentField("Seperator")]
		[global::Quavito.Goma.Attributes.Column("Seperator")]
		public SdfSeperator Seperator
		{
			get { return (SdfSeperator)_data["Seperator"]; }
			set { _data["Seperator"] = value; }
		}

		#endregion
	}
}
