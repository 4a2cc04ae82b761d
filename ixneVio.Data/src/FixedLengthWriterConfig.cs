/*
 * Persisted settings for a fixed-length writer, holding only its link to a CoreObjectWriter and
 * that writer's name as a viewed field. Values are kept in the injected data record under the
 * Fields keys.
 */
using System;
using Quavito.Eva;
using Quavito.Eva.Core;
using Quavito.Eva.Attributes;
using Quavito.Goma;
using Quavito.Goma.Attributes;
using ixneVio.Data;

namespace ixneVio.Data
{
	[Table("FixedLengthWriterConfig", typeof(FixedLengthWriterConfig))]
	[ManagedClass(Application = typeof(Application))]
	[PersistentClass("FixedLengthWriterConfig", typeof(Quavito.Goma.InstanceTable))]
	public class FixedLengthWriterConfig : IWriterConfig
	{
		[Quavito.Goma.Attributes.DataField]
		private IData _data;

		[ManagedField(Mandatory = true)]
		[PersistentField("Oid")]
		[Column("Oid", Oid = true, Mandatory = true)]
		private Guid Oid
		{
			get { return (Guid)_data["Oid"]; }
			set	{ _data["Oid"] = value; }
		}
		public Application Application
		{
			get { return (Application)_data.Application; }
		}
		
		/// <summary>
		/// Unlike the reader config's link, this reference is declared Mandatory both as a managed
		/// field and as a column, and is marked First rather than Second in its association.
		/// </summary>
		[ManagedField(Mandatory = true)]
		[Reference("FixedLengthWriterConfigFixedLengthWriterConfigCoreObjectWriterCoreObjectWriter", typeof(CoreObjectWriter), Association = true, First = true, Bidirectional = false)]
		[PersistentField("CoreObjectWriter")]
		[Column("CoreObjectWriter_oid", Mandatory = true)]
		[Relationship(typeof(CoreObjectWriter), Reference = true)]
		public CoreObjectWriter CoreObjectWriter
		{
			get { return (CoreObjectWriter)_data["CoreObjectWriter"]; }
			set	{ _data["CoreObjectWriter"] = value; }
		}

		/// <summary>
		/// Declares no Column, so the name is declared as read through the CoreObjectWriter
		/// reference rather than stored here.
		/// </summary>
		[ManagedField(ReferenceField = "CoreObjectWriter", ViewedField = "Name")]
		[VisibilityContext("Default", 1)]
		public string Name
		{
			get { return (string)_data["Name"]; }
			set	{ _data["Name"] = value; }
		}

		public class Fields
		{
			internal const string Oid = "Oid";
			public const string CoreObjectWriter = "CoreObjectWriter";
			public const string Name = "Name";
		}
	}
}
