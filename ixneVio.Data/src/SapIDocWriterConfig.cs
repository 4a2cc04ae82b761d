using System;

using Quavito.Collections;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Goma.Attributes;

namespace ixneVio.Data
{
	/// <summary>
	/// Auto-generated ixneVio data implementation class.
	/// </summary>
	[ManagedClass(Application=typeof(Application))]
	[Table("SapIDocWriterConfig", typeof(SapIDocWriterConfig))]
	[PersistentClass("SapIDocWriterConfig", typeof(Quavito.Goma.InstanceTable))]
	public class SapIDocWriterConfig : IWriterConfig
	{
		#region Field
		/// <summary>
		/// All state lives in this data record; properties read and write it by field name.
		/// </summary>
		[DataField]
		private IData _data;
		
		/// <summary>
		/// Attribute marked field.
		/// This is the instance's primary key.
		/// </summary>
		[ManagedField(Mandatory=true)]
		[Column("Oid", Oid=true, Mandatory=true)]
		[PersistentField("Oid")]
		private System.Guid		Oid
		{
			get {
				// Unboxing means a missing key value throws rather than giving Guid.Empty.
				System.Guid value =(System.Guid)_data["Oid"];
				return value;
			}
			set { _data["Oid"]=value; }
		}
		/// <summary>
		/// In order to help facilitate an implicit context.
		/// </summary>
		public Application Application {
			get { return (Application)_data.Application; }
		}
		/// <summary>
		/// Attribute marked field.
		/// Define relation to IWriter.
		/// </summary>
		[ManagedField(Mandatory=true)]
		[PersistentField("CoreObjectWriter")]
		[Column("CoreObjectWriter_oid", Mandatory=true)]
		[Relationship(typeof(ixneVio.Data.CoreObjectWriter), Reference = true)]
		[Reference("SapIDocWriterConfigSapIDocWriterConfigCoreObjectWriterCoreObjectWriter", typeof(CoreObjectWriter), First = true, Bidirectional = false, Association = true)]
		public ixneVio.Data.CoreObjectWriter		CoreObjectWriter
		{
			get {
				// The writer link is mandatory in both the managed field and the column, so a
				// config cannot be stored without one.
				ixneVio.Data.CoreObjectWriter value =(ixneVio.Data.CoreObjectWriter)_data["CoreObjectWriter"];
				return value;
			}
			set { _data["CoreObjectWriter"]=value; }
		}
		/// <summary>
		/// Attribute marked field.
		/// </summary>
		/// <example>
		/// &lt;field ref="Name"
		/// 	caption="NameCaption"
		/// 	hover="NameHover"
		/// 	context="Default(1)"
		/// 	/&gt;
		/// </example>
		[ManagedField(ViewedField="Name", ReferenceField="CoreObjectWriter")]
		[VisibilityContext("Default", 1)]
		public string		Name
		{
			get {
				// Name is a viewed field of CoreObjectWriter, so it mirrors the writer's name
				// through the link.
				string value =(string)_data["Name"];
				return value;
			}
			set { _data["Name"]=value; }
		}
		#endregion
		
		#region Field Enum
		public class Fields {
			/// <summary>
			/// Attribute marked field.
			/// This is the instance's primary key.
			/// </summary>
			internal const string Oid="Oid";
			/// <example>
			/// &lt;field ref="CoreObjectWriter"
			/// 	caption="CoreObjectWriterCaption"
			/// 	hover="CoreObjectWriterHover"
			/// 	/&gt;
			/// </example>
			public const string CoreObjectWriter="CoreObjectWriter";
			/// <example>
			/// &lt;field ref="Name"
			/// 	caption="NameCaption"
			/// 	hover="NameHover"
			/// 	context="Default(1)"
			/// 	/&gt;
			/// </example>
			public const string Name="Name";
		}
		#endregion
	}
}
