/*
 * Holds the persistent settings of one SDF reader, exposed through IReaderConfig. These are the
 * field separator, the record tag position and the extended parser options, tied by reference to a
 * CoreObjectReader. Every property reads and writes the shared IData record by string key. Each
 * field is assigned to the Default visibility context with its own number.
 */
using System;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using ixneVio.Api;


namespace ixneVio.Data
{
	[ManagedClass(Application = typeof(Application))]
	[global::Quavito.Goma.Attributes.Table("SdfReaderConfig", typeof(SdfReaderConfig))]
	[global::Quavito.Goma.Attributes.PersistentClass("SdfReaderConfig", typeof(global::Quavito.Goma.InstanceTable))]
	public class SdfReaderConfig : IReaderConfig
	{
		#region Data

		/// <summary>
		/// Backing record for all fields; the key strings match the Fields constants and the
		/// persistent field names.
		/// </summary>
		[global::Quavito.Goma.Attributes.DataField()]
		IData _data;

		public class Fields
		{
			internal const string Oid = "Oid";
			public const string CoreObjectReader = "CoreObjectReader";
			public const string Name = "Name";
			public const string Seperator = "Seperator";
			public const string RecordTagPosition = "RecordTagPosition";
			public const string ExtendedParser = "ExtendedParser";
			public const string OpenBrackets = "OpenBrackets";
			public const string CloseBrackets = "CloseBrackets";
			public const string EscapeChars = "EscapeChars";
			public const string AdditionalSeperators = "AdditionalSeperators";
		}

		/// <summary>
		/// Mandatory identity column (Oid = true), kept private.
		/// </summary>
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
		/// Optional one-way link to the reader object, stored as the reader's Oid in column
		/// CoreObjectReader_oid. The reference is marked Second, while SdfWriterConfig marks its
		/// own link First.
		/// </summary>
		[ManagedField]
		[Relationship(typeof(CoreObjectReader), Reference = true)]
		[global::Quavito.Goma.Attributes.PersistentField("CoreObjectReader")]
		[global::Quavito.Goma.Attributes.Column("CoreObjectReader_oid")]
		[global::Quavito.Goma.Attributes.Reference("CoreObjectReaderCoreObjectReaderSdfReaderConfigSdfReaderConfig", typeof(CoreObjectReader), Association=true, Bidirectional=false, Second=true)]
		public CoreObjectReader CoreObjectReader
		{
			get { return (CoreObjectReader)_data["CoreObjectReader"]; }
			set { _data["CoreObjectReader"] = value; }
		}

		/// <summary>
		/// Not persisted in this table, since it has no PersistentField or Column. The attribute
		/// names it as the Name field viewed through CoreObjectReader.
		/// </summary>
		[ManagedField(ReferenceField = "CoreObjectReader", ViewedField = "Name")]
		[VisibilityContext("Default", 1)]
		public string Name
		{
			get { return (string)_data["Name"]; }
			set { _data["Name"] = value; }
		}

		/// <summary>
		/// Uses the same SdfSeperator enum as SdfWriterConfig, with Tab as the default.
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

		/// <summary>
		/// Stored as a plain int with no ValueRange attribute, unlike the numeric fields of
		/// ScheduleTime.
		/// </summary>
		[ManagedField]
		[VisibilityContext("Default", 30)]
		[global::Quavito.Goma.Attributes.PersistentField("RecordTagPosition")]
		[global::Quavito.Goma.Attributes.Column("RecordTagPosition")]
		public int RecordTagPosition
		{
			get { return (int)_data["RecordTagPosition"]; }
			set { _data["RecordTagPosition"] = value; }
		}

		[ManagedField]
		[VisibilityContext("Default", 40)]
		[global::Quavito.Goma.Attributes.PersistentField("ExtendedParser")]
		[global::Quavito.Goma.Attributes.Column("ExtendedParser")]
		public bool ExtendedParser
		{
			get { return (bool)_data["ExtendedParser"]; }
			set { _data["ExtendedParser"] = value; }
		}

		/// <summary>
		/// OpenBrackets, CloseBrackets, EscapeChars and AdditionalSeperators are stored as plain
		/// strings, and this class enforces no format on them.
		/// </summary>
		[ManagedField]
		[VisibilityContext("Default", 50)]
		[global::Quavito.Goma.Attributes.PersistentField("OpenBrackets")]
		[global::Quavito.Goma.Attributes.Column("OpenBrackets")]
		public string OpenBrackets
		{
			get { return (string)_data["OpenBrackets"]; }
			set { _data["OpenBrackets"] = value; }
		}
		[ManagedField]
		[VisibilityContext("Default", 60)]
		[global::Quavito.Goma.Attributes.PersistentField("CloseBrackets")]
		[global::Quavito.Goma.Attributes.Column("CloseBrackets")]
		public string CloseBrackets
		{
			get { return (string)_data["CloseBrackets"]; }
			set { _data["CloseBrackets"] = value; }
		}
		[ManagedField]
		[VisibilityContext("Default", 70)]
		[global::Quavito.Goma.Attributes.PersistentField("EscapeChars")]
		[global::Quavito.Goma.Attributes.Column("EscapeChars")]
		public string EscapeChars
		{
			get { return (string)_data["EscapeChars"]; }
			set { _data["EscapeChars"] = value; }
		}

		[ManagedField]
		[VisibilityContext("Default", 80)]
		[global::Quavito.Goma.Attributes.PersistentField("AdditionalSeperators")]
		[global::Quavito.Goma.Attributes.Column("AdditionalSeperators")]
		public string AdditionalSeperators
		{
			get { return (string)_data["AdditionalSeperators"]; }
			set { _data["AdditionalSeperators"] = value; }
		}

		/// <summary>
		/// Registered as the managed delete method; it removes the underlying record through _data.
		/// </summary>
		[ManagedMethod(MethodType.Delete)]
		public void Delete()
		{
			_data.Delete();
		}

		#endregion
	}
}
