/*
 * A persisted configuration record that pairs a display name with a CoreObjectWriter. Both values
 * live in the _data record under the keys in the nested Fields class. Here the writer link is
 * marked mandatory, and the Oid key is kept private.
 */
using System;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Goma;
using Quavito.Goma.Attributes;

namespace ixneVio.Data
{
	#region ediBoxInhouseWriterConfig

	[Table("ediBoxInhouseWriterConfig", typeof(ediBoxInhouseWriterConfig))]
	[PersistentClass("ediBoxInhouseWriterConfig", typeof(Quavito.Goma.InstanceTable))]
	[ManagedClass(Application=typeof(Application))]
	public class ediBoxInhouseWriterConfig : IWriterConfig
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
		[ManagedField(ViewedField="Name", ReferenceField="CoreObjectWriter")]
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

		//CoreObjectWriter
		[PersistentField("CoreObjectWriter")]
		[ManagedField(Mandatory=true)]
		[Column("CoreObjectWriter_oid", Mandatory=true)]
		[Reference("ediBoxInhouseWriterConfigediBoxInhouseWriterConfigCoreObjectWriterCoreObjectWriter", typeof(CoreObjectWriter), Association=true, First=true, Bidirectional = false)]
		[Relationship(typeof(CoreObjectWriter),Reference=true)]
		public CoreObjectWriter CoreObjectWriter
		{
			get
			{
				// Marked mandatory in both its ManagedField and Column attributes.
				return (CoreObjectWriter) ((Quavito.Eva.Core.Persistence.IData)_data)["CoreObjectWriter"];
			}
			set
			{
				((Quavito.Eva.Core.Persistence.IData)_data)["CoreObjectWriter"] = value;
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
			public const string CoreObjectWriter = "CoreObjectWriter";
		}

		#endregion
	}
	#endregion
}
