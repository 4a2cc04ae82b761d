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
	[Table("SapIDocReaderConfig", typeof(SapIDocReaderConfig))]
	[PersistentClass("SapIDocReaderConfig", typeof(Quavito.Goma.InstanceTable))]
	public class SapIDocReaderConfig : IReaderConfig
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
		/// Define relation to IReader.
		/// </summary>
		[ManagedField]
		[PersistentField("CoreObjectReader")]
		[Column("CoreObjectReader_oid")]
		[Relationship(typeof(CoreObjectReader), Reference = true)]
		[Reference("CoreObjectReaderCoreObjectReaderSapIDocReaderConfigSapIDocReader", typeof(CoreObjectReader), Second = true, Bidirectional = false, Association = true)]
		public ixneVio.Data.CoreObjectReader		CoreObjectReader
		{
			get {
				// CoreObjectReader is optional here, unlike the writer link, so this can return
				// null.
				ixneVio.Data.CoreObjectReader value =(ixneVio.Data.CoreObjectReader)_data["CoreObjectReader"];
				return value;
			}
			set { _data["CoreObjectReader"]=value; }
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
		[VisibilityContext("Default", 1)]
		[ManagedField(ViewedField = "Name", ReferenceField = "CoreObjectReader")]
		public string		Name
		{
			get {
				// Name is a viewed field of CoreObjectReader, so it mirrors the reader's name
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
			/// &lt;field ref="CoreObjectReader"
			/// 	caption="CoreObjectReaderCaption"
			/// 	hover="CoreObjectReaderHover"
			/// 	/&gt;
			/// </example>
			public const string CoreObjectReader="CoreObjectReader";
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
