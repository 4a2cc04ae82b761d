/*
 * Persistent configuration record, mapped to the EdifactReaderConfig table, that holds one flag
 * and a one-way link to a CoreObjectReader. Each property reads or writes a named slot of the
 * _data store that the framework supplies, and Fields lists those slot names. Name is declared as
 * a view of the referenced reader's Name and has no column of its own.
 */
using System;
using Quavito.Goma;
using Quavito.Eva;
using Quavito.Goma.Attributes;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;
using ixneVio.Api;
namespace ixneVio.Data
{
	[Table("EdifactReaderConfig", typeof(EdifactReaderConfig))]
	[Quavito.Eva.Attributes.ManagedClassAttribute(Application=typeof(Application))]
	[Quavito.Goma.Attributes.PersistentClassAttribute("EdifactReaderConfig", typeof(Quavito.Goma.InstanceTable))]
	public class EdifactReaderConfig:
		ixneVio.Data.IReaderConfig
	{
		
		public class Fields
		{
			
			internal const string Oid = "Oid";
			
			public const string Name = "Name";			
			
			public const string IgnoreUnknownUnUsSegments = "IgnoreUnknownUnUsSegments";			
			
			public const string CoreObjectReader = "CoreObjectReader";			
		}
		
		[Quavito.Goma.Attributes.DataFieldAttribute()]
		private Quavito.Eva.Core.IData _data;

		/// <summary>
		/// Private Guid identity mapped to the Oid column. The unboxing cast needs a Guid already
		/// in the slot.
		/// </summary>
		[Quavito.Eva.Attributes.ManagedFieldAttribute(Mandatory=true)]
		[PersistentField("Oid")]
		[Column("Oid", Oid=true, Mandatory=true)]
		private System.Guid Oid
		{
			get {				
				System.Guid retVal= (System.Guid) _data["Oid"];				
				return retVal;
			}
			set {
				_data["Oid"] = value;
			}
		}
		
		///<summary>If enabled USE-USH segments are ignored in the UNH Part</summary>
		[Quavito.Eva.Attributes.ManagedFieldAttribute(Default=false)]
		[PersistentField("IgnoreUnknownUnUsSegments")]
		[Column("IgnoreUnknownUnUsSegments")]
		[VisibilityContext("Default", 2)]
		public bool IgnoreUnknownUnUsSegments
		{
			// The cast unboxes a bool, so the slot must hold a value. The attribute declares false
			// as its default.
			get {				
				bool retVal= (bool) _data["IgnoreUnknownUnUsSegments"];				
				return retVal;
			}
			set {
				_data["IgnoreUnknownUnUsSegments"] = value;
			}
		}
		
		[Quavito.Eva.Attributes.ManagedFieldAttribute(ReferenceField="CoreObjectReader", ViewedField="Name")]
		[VisibilityContext("Default", 1)]
		public string Name
		{
			// Has no PersistentField or Column, so it is not saved in this table. The attributes
			// declare it as the Name seen through CoreObjectReader.
			get {				
				string retVal= (string) _data["Name"];				
				return retVal;
			}
			set {
				_data["Name"] = value;
			}

		}

		public Application Application
		{
			get {
				return (Application)_data.Application;
			}
		}
		
		[Quavito.Eva.Attributes.ManagedFieldAttribute]
		[PersistentField("CoreObjectReader")]
		[Column("CoreObjectReader_oid")]
		[Reference("CoreObjectReaderCoreObjectReaderEdifactReaderConfigEdifactReaderConfig", typeof(ixneVio.Data.CoreObjectReader), Association=true, Second=true, Bidirectional=false)]
		[Relationship(typeof(ixneVio.Data.CoreObjectReader), Reference=true)]
		public ixneVio.Data.CoreObjectReader CoreObjectReader
		{
			// Stored through the CoreObjectReader_oid column. The Reference attribute declares the
			// link one-way (Bidirectional=false).
			get {								
				ixneVio.Data.CoreObjectReader retVal= (ixneVio.Data.CoreObjectReader) _data["CoreObjectReader"];				
				return retVal;
			}
			set {
				_data["CoreObjectReader"] = value;
			}
		}
	}
}
