/*
 * Persisted settings for a fixed-length reader, linked to a CoreObjectReader, holding where a
 * record tag sits in each record, how long it is, and a partial-search flag. All values live in
 * the injected data record under the keys listed in Fields.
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
	[Table("FixedLengthReaderConfig", typeof(FixedLengthReaderConfig))]
	[ManagedClass(Application = typeof(Application))]
	[PersistentClass("FixedLengthReaderConfig", typeof(Quavito.Goma.InstanceTable))]
	public class FixedLengthReaderConfig : IReaderConfig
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
		/// Optional link to the reader these settings belong to (not Mandatory), declared with
		/// Bidirectional = false.
		/// </summary>
		[ManagedField()]
		[Reference("CoreObjectReaderCoreObjectReaderFixedLengthReaderConfigFixedLengthReaderConfig", typeof(CoreObjectReader), Association = true, Second = true, Bidirectional = false)]
		[Column("CoreObjectReader_oid")]
		[PersistentField("CoreObjectReader")]
		[Relationship(typeof(CoreObjectReader), Reference = true)]
		public CoreObjectReader CoreObjectReader
		{
			get { return (CoreObjectReader)_data["CoreObjectReader"]; }
			set	{ _data["CoreObjectReader"] = value; }
		}

		/// <summary>
		/// Has no Column or PersistentField of its own; it is declared as viewing the Name of the
		/// referenced CoreObjectReader and is shown first, at visibility 1.
		/// </summary>
		[ManagedField(ReferenceField = "CoreObjectReader", ViewedField = "Name")]
		[VisibilityContext("Default", 1)]
		public string Name
		{
			get { return (string)_data["Name"]; }
			set	{ _data["Name"] = value; }
		}

		/// <summary>
		/// Defaults to -1, while RecordTagPosition declares no default; position is shown before
		/// length, at visibility 30 against 40.
		/// </summary>
		[ManagedField(Default = -1)]
		[Column("RecordTagLength")]
		[VisibilityContext("Default", 40)]
		[PersistentField("RecordTagLength")]
		public int RecordTagLength
		{
			get { return (int)_data["RecordTagLength"]; }
			set	{ _data["RecordTagLength"] = value; }
		}

		[ManagedField()]
		[Column("RecordTagPosition")]
		[VisibilityContext("Default", 30)]
		[PersistentField("RecordTagPosition")]
		public int RecordTagPosition
		{
			get { return (int)_data["RecordTagPosition"]; }
			set	{ _data["RecordTagPosition"] = value; }
		}
		
		[ManagedField(Default = false)]
		[Column("SearchPartial")]
		[VisibilityContext("Default", 50)]
		[PersistentField("SearchPartial")]
		public bool SearchPartial
		{
			get { return (bool)_data["SearchPartial"]; }
			set	{ _data["SearchPartial"] = value; }
		}

		public class Fields
		{
			internal const string Oid = "Oid";
			public const string CoreObjectReader = "CoreObjectReader";
			public const string Name = "Name";
			public const string RecordTagLength = "RecordTagLength";
			public const string RecordTagPosition = "RecordTagPosition";
			private const string SearchPartial = "SearchPartial";
		}
	}
}
