namespace ixneVio.Data
{
	using System;
	using ixneVio;
	using Quavito.Eva;
	using Quavito.Eva.Attributes;
	using Quavito.Goma.Attributes;
	using PersistentData = Quavito.Eva.Core.Persistence.IData;

	/// <summary>
	///	Represents an assembly schema version in its table.
	/// </summary>
	/// <remarks>
	///	DataMapper encantation for AssemblySchemaVersion type from project Data.
	/// </remarks>
	[Table("AssemblySchemaVersion", typeof(AssemblySchemaVersion))]
	[PersistentClass("AssemblySchemaVersion", typeof(Quavito.Goma.InstanceTable))]
	[ManagedClass(Application = typeof(Application))]
	[Resource("SingleIcon", ResourceType.Icon, "AssemblySchemaVersionSingleIcon")]
	public class AssemblySchemaVersion
	{
		/// <summary>
		///	The associated IData.
		/// </summary>
		[DataField]
		private Quavito.Eva.Core.IData _data;

		[PersistentField("Oid")]
		[Column("Oid", Oid = true, Mandatory = true)]
		[ManagedField(Mandatory = true)]
		private Guid Oid
		{
			get { return (Guid)((PersistentData)_data)["Oid"]; }
			set { ((PersistentData)_data)["Oid"] = value; }
		}

		/// <exception cref="T:NullReferenceException">Thrown when the Application of the instance cannot be determined.</exception>
		public Application Application
		{
			get { return /*<property(_data,ReferenceType:Application:Application)>*/(Application)/*</property>*/_data.Application; }
		}

		/// <summary>
		/// AssemblyName is the key that LastUpgrade's documentation refers to. The attributes
		/// declare it mandatory but not unique.
		/// </summary>
		[VisibilityContext("Default", 1)]
		[PersistentField("AssemblyName")]
		[Column("AssemblyName", Mandatory = true)]
		[ManagedField(Mandatory = true)]
		public string AssemblyName
		{
			get { return (string)((PersistentData)_data)["AssemblyName"]; }
			set { ((PersistentData)_data)["AssemblyName"] = value; }
		}

		/// <summary>
		/// Version is held as a string, so ordinal comparison is textual. For example, "10.0" sorts
		/// before "9.0".
		/// </summary>
		[PersistentField("Version")]
		[Column("Version")]
		[VisibilityContext("Default", 2)]
		[ManagedField]
		public string Version
		{
			get { return (string)((PersistentData)_data)["Version"]; }
			set { ((PersistentData)_data)["Version"] = value; }
		}

		/// <summary>
		///	Time the particular assembly (identified by its name) was last upgraded.
		/// </summary>
		[Column("LastUpgrade")]
		[ManagedField(Default = "01/01/1980")]
		[PersistentField("LastUpgrade")]
		[VisibilityContext("Default", 3)]
		public DateTime LastUpgrade
		{
			// Unboxing throws if the stored value is null, so rows need this default or an
			// explicit value.
			get { return (DateTime)((PersistentData)_data)["LastUpgrade"]; }
			set { ((PersistentData)_data)["LastUpgrade"] = value; }
		}
		
		/// <summary>
		///	Lists the exposed field names of AssemblySchemaVersion.
		/// </summary>
		public class Fields
		{
			internal const string Oid = "Oid";
			public const string AssemblyName = "AssemblyName";
			public const string Version = "Version";
			/// <summary>
			///	Time the particular assembly (identified by its name) was last upgraded.
			/// </summary>
			public const string LastUpgrade = "LastUpgrade";
		}
	}
}
