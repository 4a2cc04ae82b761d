/*
 * A persisted configuration record that pairs a display name with a CoreObjectReader. Both values
 * live in the _data record under the keys in the nested Fields class. The Oid key is kept private,
 * together with its constant.
 */
using System;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Goma;
using Quavito.Goma.Attributes;

namespace ixneVio.Data
{
	#region ediBoxInhouseReaderConfig

	[Table("ediBoxInhouseReaderConfig", typeof(ediBoxInhouseReaderConfig))]
	[ManagedClass(Application=typeof(Application))]
	[PersistentClass("ediBoxInhouseReaderConfig", typeof(Quavito.Goma.InstanceTable))]
	public class ediBoxInhouseReaderConfig : IReaderConfig
	{
		/// <summary>
		/// Backing record; each property casts the value stored under its key.
		/// </summary>
		[Quavito.Goma.Attributes.DataField]
		private Quavito.Eva.Core.IData _data;

		//Oid
		[ManagedField(Mandatory=true)]
		[PersistentField("Oid")]
		[Column("Oid", Oid=true, Mandatory=true)]
		private Guid Oid
		{
			get
			{
				// Unboxing cast, so the stored value must be a Guid.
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
				return (Application)_data.Application;
			}
		}

		//Name
		[ManagedField(ViewedField="Name", ReferenceField="CoreObjectReader")]
		[VisibilityContext("Default", 1)]
		public string Name
		{
			get
			{
				return (string) ((Quavito.Eva.Core.Persistence.IData)_data)["Name"];
			}
			set
			{
				((Quavito.Eva.Core.Persistence.IData)_data)["Name"] = value;
			}
		}

		//CoreObjectReader
		[ManagedField()]
		[Column("CoreObjectReader_oid")]
		[PersistentField("CoreObjectReader")]
		[Relationship(typeof(CoreObjectReader),Reference=true)]
		[Reference("ediBoxInhouseReaderConfigediBoxInhouseReaderConfigCoreObjectReaderCoreObjectReader", typeof(CoreObjectReader), Association=true, First=true, Bidirectional = false)]
		public CoreObjectReader CoreObjectReader
		{
			get
			{
				// Settable link; no attribute here marks it mandatory, unlike the writer
				// configuration.
				return (CoreObjectReader) ((Quavito.Eva.Core.Persistence.IData)_data)["CoreObjectReader"];
			}
			set
			{
				((Quavito.Eva.Core.Persistence.IData)_data)["CoreObjectReader"] = value;
			}
		}

		//Property
		#region Nested class Fields

		public class Fields
		{
			/// <summary>
			/// Internal, matching the private Oid property.
			/// </summary>
			internal const string Oid = "Oid";
			public const string Name = "Name";
			public const string CoreObjectReader = "CoreObjectReader";
		}

		#endregion
	}
	#endregion
}
